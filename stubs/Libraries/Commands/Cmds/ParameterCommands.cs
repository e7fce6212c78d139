// Stand-in for the vendor's SubD modelling commands with parameters (bevel, bridge, hinge, extrude, ...):
// plain stand-ins that keep the parameters they are given, tell their panels when one changes, and go on the
// command stack when sent. The modelling itself is the vendor engine's and is not rebuilt.
namespace TeltaZo.SubdivisionLibrary
{
    using System;
    using TeltaZo.IwGeometry;
    using TeltaZo.Platform;
    using TeltaZo.Power;

    /// <summary>
    /// The bevel command.
    /// </summary>
    [Serializable]
    public class FaceBevelCmd : AbstractParameterCommand
    {
        private Distance m_extrudeDistance = new Distance(0.0);
        private Distance m_bevelDistance = new Distance(0.0);
        private int m_numberSections = 1;
        private IwPolyFaceGroupingType m_groupingType;
        private IwNormalComputationType m_normalComputationType;

        public FaceBevelCmd(AbstractExecutive executive)
            : base(executive, "FaceBevelCmd")
        {
        }

        public Distance ExtrudeDistance
        {
            get { return m_extrudeDistance; }
            set
            {
                m_extrudeDistance = value;
                ParameterChanged("ExtrudeDistance");
            }
        }

        public Distance BevelDistance
        {
            get { return m_bevelDistance; }
            set
            {
                m_bevelDistance = value;
                ParameterChanged("BevelDistance");
            }
        }

        public int NumberSections
        {
            get { return m_numberSections; }
            set
            {
                m_numberSections = value;
                ParameterChanged("NumberSections");
            }
        }

        public IwPolyFaceGroupingType GroupingType
        {
            get { return m_groupingType; }
            set
            {
                m_groupingType = value;
                ParameterChanged("GroupingType");
            }
        }

        public IwNormalComputationType NormalComputationType
        {
            get { return m_normalComputationType; }
            set
            {
                m_normalComputationType = value;
                ParameterChanged("NormalComputationType");
            }
        }
    }

    /// <summary>
    /// The bridge command.
    /// </summary>
    [Serializable]
    public class TopoBridgeCmd : AbstractParameterCommand
    {
        private int m_numberSegments = 1;
        private double m_startWeight = 1.0;
        private double m_endWeight = 1.0;
        private bool m_extendedBridge;

        public TopoBridgeCmd(AbstractExecutive executive)
            : base(executive, "TopoBridgeCmd")
        {
        }

        public int NumberSegments
        {
            get { return m_numberSegments; }
            set
            {
                m_numberSegments = value;
                ParameterChanged("NumberSegments");
            }
        }

        public double StartWeight
        {
            get { return m_startWeight; }
            set
            {
                m_startWeight = value;
                ParameterChanged("StartWeight");
            }
        }

        public double EndWeight
        {
            get { return m_endWeight; }
            set
            {
                m_endWeight = value;
                ParameterChanged("EndWeight");
            }
        }

        public bool extendedBridge
        {
            get { return m_extendedBridge; }
            set
            {
                m_extendedBridge = value;
                ParameterChanged("extendedBridge");
            }
        }
    }

    /// <summary>
    /// The face hinge command.
    /// </summary>
    [Serializable]
    public class FaceHingeCmd : AbstractParameterCommand
    {
        private Angle m_rotationAngle = new Angle(AngleUnits.Degrees, 0.0);
        private int m_numberSections = 1;

        public FaceHingeCmd(AbstractExecutive executive)
            : base(executive, "FaceHingeCmd")
        {
        }

        public Angle RotationAngle
        {
            get { return m_rotationAngle; }
            set
            {
                m_rotationAngle = value;
                ParameterChanged("RotationAngle");
            }
        }

        public int NumberSections
        {
            get { return m_numberSections; }
            set
            {
                m_numberSections = value;
                ParameterChanged("NumberSections");
            }
        }
    }

    /// <summary>
    /// The edge extrude command.
    /// </summary>
    [Serializable]
    public class EdgeExtrudeCmd : AbstractParameterCommand
    {
        private Distance m_extrudeHeightDistance = new Distance(0.0);
        private double m_extrudeParameter;
        private IwMagnitudeType m_extrudeEdgeType;
        private IwNormalComputationType m_normalComputationType;

        public EdgeExtrudeCmd(AbstractExecutive executive)
            : base(executive, "EdgeExtrudeCmd")
        {
        }

        public Distance ExtrudeHeightDistance
        {
            get { return m_extrudeHeightDistance; }
            set
            {
                m_extrudeHeightDistance = value;
                ParameterChanged("ExtrudeHeightDistance");
            }
        }

        public double ExtrudeParameter
        {
            get { return m_extrudeParameter; }
            set
            {
                m_extrudeParameter = value;
                ParameterChanged("ExtrudeParameter");
            }
        }

        public IwMagnitudeType ExtrudeEdgeType
        {
            get { return m_extrudeEdgeType; }
            set
            {
                m_extrudeEdgeType = value;
                ParameterChanged("ExtrudeEdgeType");
            }
        }

        public IwNormalComputationType NormalComputationType
        {
            get { return m_normalComputationType; }
            set
            {
                m_normalComputationType = value;
                ParameterChanged("NormalComputationType");
            }
        }
    }

    /// <summary>
    /// The extend command.
    /// </summary>
    [Serializable]
    public class TopoExtendCmd : AbstractParameterCommand
    {
        private Distance m_extensionDistance = new Distance(0.0);
        private double m_initialExtendDistance;
        private IwMagnitudeType m_magnitudeType;

        public TopoExtendCmd(AbstractExecutive executive)
            : base(executive, "TopoExtendCmd")
        {
        }

        public Distance ExtensionDistance
        {
            get { return m_extensionDistance; }
            set
            {
                m_extensionDistance = value;
                ParameterChanged("ExtensionDistance");
            }
        }

        public double InitialExtendDistance
        {
            get { return m_initialExtendDistance; }
            set
            {
                m_initialExtendDistance = value;
                ParameterChanged("InitialExtendDistance");
            }
        }

        public IwMagnitudeType MagnitudeType
        {
            get { return m_magnitudeType; }
            set
            {
                m_magnitudeType = value;
                ParameterChanged("MagnitudeType");
            }
        }
    }

    /// <summary>
    /// The thicken command.
    /// </summary>
    [Serializable]
    public class FaceThickenCmd : AbstractParameterCommand
    {
        private Distance m_thickenDistance = new Distance(0.0);

        public FaceThickenCmd(AbstractExecutive executive)
            : base(executive, "FaceThickenCmd")
        {
        }

        public Distance ThickenDistance
        {
            get { return m_thickenDistance; }
            set
            {
                m_thickenDistance = value;
                ParameterChanged("ThickenDistance");
            }
        }
    }

    /// <summary>
    /// The set angle command.
    /// </summary>
    [Serializable]
    public class TopoSetAngleAlignCmd : AbstractParameterCommand
    {
        private Angle m_desiredAngle = new Angle(AngleUnits.Degrees, 0.0);

        public TopoSetAngleAlignCmd(AbstractExecutive executive)
            : base(executive, "TopoSetAngleAlignCmd")
        {
        }

        public Angle DesiredAngle
        {
            get { return m_desiredAngle; }
            set
            {
                m_desiredAngle = value;
                ParameterChanged("DesiredAngle");
            }
        }
    }

    /// <summary>
    /// The set length command.
    /// </summary>
    [Serializable]
    public class TopoSetLengthDistCmd : AbstractParameterCommand
    {
        private Distance m_desiredLength = new Distance(0.0);

        public TopoSetLengthDistCmd(AbstractExecutive executive)
            : base(executive, "TopoSetLengthDistCmd")
        {
        }

        public Distance DesiredLength
        {
            get { return m_desiredLength; }
            set
            {
                m_desiredLength = value;
                ParameterChanged("DesiredLength");
            }
        }
    }

    /// <summary>
    /// The override tangency command.
    /// </summary>
    [Serializable]
    public class OverrideTangencyCmd : AbstractParameterCommand
    {
        private Angle m_rotationAngle = new Angle(AngleUnits.Degrees, 0.0);
        private double m_tangencyStrength;
        private OneOffConstraintType m_tangencyType;

        public OverrideTangencyCmd(AbstractExecutive executive)
            : base(executive, "OverrideTangencyCmd")
        {
        }

        public Angle RotationAngle
        {
            get { return m_rotationAngle; }
            set
            {
                m_rotationAngle = value;
                ParameterChanged("RotationAngle");
            }
        }

        public double TangencyStrength
        {
            get { return m_tangencyStrength; }
            set
            {
                m_tangencyStrength = value;
                ParameterChanged("TangencyStrength");
            }
        }

        public OneOffConstraintType TangencyType
        {
            get { return m_tangencyType; }
            set
            {
                m_tangencyType = value;
                ParameterChanged("TangencyType");
            }
        }
    }

    /// <summary>
    /// The bend command.
    /// </summary>
    [Serializable]
    public class BendSelectedCmd : AbstractParameterCommand
    {
        private Angle m_bendAngle = new Angle(AngleUnits.Degrees, 0.0);
        private int m_snapAngleDeg;

        public BendSelectedCmd(AbstractExecutive executive)
            : base(executive, "BendSelectedCmd")
        {
        }

        public Angle BendAngle
        {
            get { return m_bendAngle; }
            set
            {
                m_bendAngle = value;
                ParameterChanged("BendAngle");
            }
        }

        public int SnapAngleDeg
        {
            get { return m_snapAngleDeg; }
            set
            {
                m_snapAngleDeg = value;
                ParameterChanged("SnapAngleDeg");
            }
        }
    }

    /// <summary>
    /// The insert loops command.
    /// </summary>
    [Serializable]
    public class InsertLoopsCmd : AbstractParameterCommand
    {
        private int m_numberSegments = 1;
        private double m_slideParameter = 0.5;
        private double m_pinchParameter;
        private bool m_cosmeticEdge;

        public InsertLoopsCmd(AbstractExecutive executive)
            : base(executive, "InsertLoopsCmd")
        {
        }

        public int NumberSegments
        {
            get { return m_numberSegments; }
            set
            {
                m_numberSegments = value;
                ParameterChanged("NumberSegments");
            }
        }

        public double SlideParameter
        {
            get { return m_slideParameter; }
            set
            {
                m_slideParameter = value;
                ParameterChanged("SlideParameter");
            }
        }

        public double PinchParameter
        {
            get { return m_pinchParameter; }
            set
            {
                m_pinchParameter = value;
                ParameterChanged("PinchParameter");
            }
        }

        public bool CosmeticEdge
        {
            get { return m_cosmeticEdge; }
            set
            {
                m_cosmeticEdge = value;
                ParameterChanged("CosmeticEdge");
            }
        }
    }

    /// <summary>
    /// The smooth command.
    /// </summary>
    [Serializable]
    public class FaceSmoothCmd : AbstractParameterCommand
    {
        private double m_radius;
        private double m_strength;

        public FaceSmoothCmd(AbstractExecutive executive)
            : base(executive, "FaceSmoothCmd")
        {
        }

        public double Radius
        {
            get { return m_radius; }
            set
            {
                m_radius = value;
                ParameterChanged("Radius");
            }
        }

        public double Strength
        {
            get { return m_strength; }
            set
            {
                m_strength = value;
                ParameterChanged("Strength");
            }
        }
    }

    /// <summary>
    /// The insert edges command.
    /// </summary>
    [Serializable]
    public class CreatePolyEdgeCmd : AbstractParameterCommand
    {
        private bool m_viewportAngleSnapping;
        private bool m_viewportPurpendicularSnapping;
        private bool m_viewportParallelSnapping;
        private bool m_viewportVertexAlignmentSnapping;

        public CreatePolyEdgeCmd(AbstractExecutive executive)
            : base(executive, "CreatePolyEdgeCmd")
        {
        }

        public bool ViewportAngleSnapping
        {
            get { return m_viewportAngleSnapping; }
            set
            {
                m_viewportAngleSnapping = value;
                ParameterChanged("ViewportAngleSnapping");
            }
        }

        public bool ViewportPurpendicularSnapping
        {
            get { return m_viewportPurpendicularSnapping; }
            set
            {
                m_viewportPurpendicularSnapping = value;
                ParameterChanged("ViewportPurpendicularSnapping");
            }
        }

        public bool ViewportParallelSnapping
        {
            get { return m_viewportParallelSnapping; }
            set
            {
                m_viewportParallelSnapping = value;
                ParameterChanged("ViewportParallelSnapping");
            }
        }

        public bool ViewportVertexAlignmentSnapping
        {
            get { return m_viewportVertexAlignmentSnapping; }
            set
            {
                m_viewportVertexAlignmentSnapping = value;
                ParameterChanged("ViewportVertexAlignmentSnapping");
            }
        }
    }
}
