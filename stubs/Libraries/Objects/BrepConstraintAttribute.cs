// Stand-in for the vendor's brep constraint attribute: ties a cage element to a face, edge or vertex of the
// constraint brep and to the host entity it came from (by tag string).
namespace TeltaZo.SubdivisionLibrary
{
    using System;

    /// <summary>
    /// A constraint of a cage element to an element of the constraint brep.
    /// </summary>
    [Serializable]
    public class BrepConstraintAttribute
    {
        /// <summary>
        /// The host entity's persistent id, as a string; null when none.
        /// </summary>
        public string TagString { get; set; }

        /// <summary>
        /// The id of the constraint brep's face; 0 when none.
        /// </summary>
        public int SurfaceFaceID { get; set; }

        /// <summary>
        /// The id of the constraint brep's edge; 0 when none.
        /// </summary>
        public int CurveEdgeID { get; set; }

        /// <summary>
        /// The id of the constraint brep's vertex; 0 when none.
        /// </summary>
        public int PointVertexID { get; set; }

        /// <summary>
        /// The surface constraint of a face constraint.
        /// </summary>
        public SurfaceConstraint SurfaceConstraint { get; set; }

        /// <summary>
        /// True when the constraint refers to a brep element.
        /// </summary>
        public bool IsValid(bool checkGeometry)
        {
            return SurfaceFaceID > 0 || CurveEdgeID > 0 || PointVertexID > 0;
        }
    }

    /// <summary>
    /// The constraint of cage elements to a surface.
    /// </summary>
    [Serializable]
    public class SurfaceConstraint
    {
    }
}
