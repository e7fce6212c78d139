/*
 * Zooms the active SolidWorks model view to an object's bounding box, only on the first call that
 * finds an open document. Every such call records the latest bounds in the fields.
 */
using System;
using TeltaZo.IwGeometry;
using SolidWorks.Interop.sldworks;
using static SolidWorksImporter.SubdivisionEditor;

namespace SolidWorksImporter
{
    public class ViewportResizer
    {
        double m_minX, m_maxX;
        double m_minY, m_maxY;
        double m_minZ, m_maxZ;
        double m_objRangeX, m_objRangeY, m_objRangeZ;
        /// <summary>
        /// Cleared at the first zoom, so each instance fits the view only once.
        /// </summary>
        bool m_firstResize = true;

        double m_resizeSmallerFactor = 0.5;
        double m_resizeLargerFactor = 1.25;

        public ViewportResizer()
        {
            // no op
        }

        public ViewportResizer(double resizeSmaller, double resizeLarger)
        {
            m_resizeLargerFactor = resizeLarger;
            m_resizeSmallerFactor = resizeSmaller;
        }

        void UpdateBounds(IwExtent3d bounds)
        {
            m_minX = bounds.Min.x;
            m_maxX = bounds.Max.x;
            m_minY = bounds.Min.y;
            m_maxY = bounds.Max.y;
            m_minZ = bounds.Min.z;
            m_maxZ = bounds.Max.z;

            // Half the extent along each axis; for example, min 2 and max 10 give 4.
            m_objRangeX = Math.Abs((m_maxX - m_minX)/2);
            m_objRangeY = Math.Abs((m_maxY - m_minY)/2);
            m_objRangeZ = Math.Abs((m_maxZ - m_minZ)/2);
        }

        public void UpdateView(IwExtent3d objectBounds)
        {
            ModelDoc2 modelDoc = Addin.ActiveModDoc;

            // With no active document nothing is recorded and the flag stays set, so a later call
            // can still zoom.
            if (modelDoc != null)
            {
                UpdateBounds(objectBounds);

                if (m_firstResize)
                {
                    m_firstResize = false;
                    // The zoom box is the enlarged extent, read back into the fields, not the raw
                    // bounds.
                    objectBounds.ExpandRelative(0.5);
                    UpdateBounds(objectBounds);
                    modelDoc.ViewZoomTo2(m_minX, m_minY, m_minZ, m_maxX, m_maxY, m_maxZ);
                }
            }
        }
    }
}
