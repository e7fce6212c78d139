/*
 * Numeric input box that registers itself as the active box on each text change and keeps its own
 * gizmo snapping flag.
 */
using System.Windows.Forms;

namespace SolidWorksImporter
{
    public class NumberBoxManualUpdate : NumericUpDown, IAcceptEnterControl
    {
        /// <summary>
        /// Defaults to true and is read or changed only through the two methods below.
        /// </summary>
        private bool m_shouldSnapTransformGizmo;
        public NumberBoxManualUpdate()
        {
            this.CausesValidation = false;
            // Runs on every text change, so DocViewHandler holds whichever box was edited last.
            this.TextChanged += (sender, e) => { DocViewHandler.ActiveNumberBox = this; };
            m_shouldSnapTransformGizmo = true;
        }

        public bool ShouldSnapTransformGizmo() 
        {
            return m_shouldSnapTransformGizmo;
        }
        public void SetTransformGizmoSnapping(bool shouldSnap) 
        {
            m_shouldSnapTransformGizmo = shouldSnap;
        }

        public void ForceValueChanged() 
        {
            this.Value = this.Value;
        }

        public void NewMouseEvent()
        {

        }
    }
}
