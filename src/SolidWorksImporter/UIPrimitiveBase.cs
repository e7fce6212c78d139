using System.Windows.Forms;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.Power;

namespace SolidWorksImporter
{
    /// <summary>
    /// Base of the option panels hosted by the creation page (primitives, sketch and surface
    /// conversion). It keeps the SubD being built and its placement, and rebuilds the preview
    /// whenever a panel calls UpdatePrimitive.
    /// </summary>
    public class UIPrimitiveBase : UserControl
    {
        #region Protected Members

        /// <summary>
        /// The SubD object the panel builds its control mesh into.
        /// </summary>
        protected VPGASubDObject m_subD;

        /// <summary>
        /// The placement picked in the host (or the default one) the primitive starts from.
        /// </summary>
        protected IwAxis2Placement m_lastSelectedPlane;

        /// <summary>
        /// True to centre the primitive on its plane instead of standing on it.
        /// </summary>
        protected bool m_midPlane;

        /// <summary>
        /// True while the rotation offset is switched on.
        /// </summary>
        protected bool m_isRotated;

        /// <summary>
        /// Rotation offset about the placement's Z axis, in degrees.
        /// </summary>
        protected double m_rotationAngle;

        /// <summary>
        /// Set while a panel writes its starting values; UpdatePrimitive does nothing meanwhile.
        /// </summary>
        protected bool m_inInit;

        /// <summary>
        /// Zooms the host view to the preview on the first update.
        /// </summary>
        protected ViewportResizer m_resizer;

        /// <summary>
        /// Length unit of the active document, filled by SwUtilities.CheckUnits.
        /// </summary>
        protected swLengthUnit_e m_units;

        /// <summary>
        /// Decimal places of the active document, filled by SwUtilities.CheckUnits.
        /// </summary>
        protected int m_sigFigs;

        #endregion

        public UIPrimitiveBase()
        {
        }

        #region Overridables

        /// <summary>
        /// Called by the creation page when another host plane was picked.
        /// </summary>
        public virtual void SetPlane()
        {
        }

        /// <summary>
        /// Called by the creation page when another sketch was picked.
        /// </summary>
        public virtual void SetSketch()
        {
        }

        /// <summary>
        /// Called by the creation page when the picked surfaces changed.
        /// </summary>
        /// <param name="count">Number of entries in the surface selection list.</param>
        public virtual void SampleSurface(int count = 1)
        {
        }

        /// <summary>
        /// Rebuilds the control mesh of m_subD from the panel's values.
        /// </summary>
        protected virtual void UpdateInternal()
        {
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Rebuilds the preview: UpdateInternal, then the SubD is invalidated, the view zoomed to
        /// it (when asked and a resizer exists) and the host view redrawn.
        /// </summary>
        /// <param name="resizeView">True to let the resizer frame the new mesh.</param>
        protected void UpdatePrimitive(bool resizeView)
        {
            if (m_inInit || m_subD == null)
                return;

            UpdateInternal();
            m_subD.Invalidate(ValidationTypes.Geometry);

            if (resizeView && m_resizer != null && m_subD.SubDExec.ControlMesh != null)
            {
                IwExtent3d bounds = new IwExtent3d();
                bounds.Init();
                m_subD.SubDExec.ControlMesh.CalculateBoundingBox(ref bounds);
                m_resizer.UpdateView(bounds);
            }

            if (SubdivisionEditor.Addin != null && SubdivisionEditor.Addin.SubDEditor != null)
                SubdivisionEditor.Addin.SubDEditor.Redraw();
        }

        /// <summary>
        /// The box value (document units) as a length in internal units.
        /// </summary>
        protected Distance GetLength(ParsedNumberBox numberBox)
        {
            return new Distance(GetDoubleFromNumberBox(numberBox));
        }

        /// <summary>
        /// The box value (document units) converted to internal units.
        /// </summary>
        protected double GetDoubleFromNumberBox(ParsedNumberBox numberBox)
        {
            return SwUtilities.SwToIwUnitValConvert((double)numberBox.Value);
        }

        /// <summary>
        /// The box value as a whole number (segment and side counts).
        /// </summary>
        protected int GetIntegerFromNumberBox(ParsedNumberBox numberBox)
        {
            return (int)numberBox.Value;
        }

        /// <summary>
        /// Selects the host plane the default placement lies on (origin, X along world X, normal
        /// along world Y), so the plane selector shows where the primitive is placed.
        /// </summary>
        protected void ShowInitialSWPlane()
        {
            ModelDoc2 modDoc = SubdivisionEditor.Addin.ActiveModDoc;
            if (modDoc != null)
            {
                modDoc.Extension.SelectByID2("Top Plane", "PLANE", 0, 0, 0, false, 0, null, 0);
            }
        }

        #endregion
    }
}
