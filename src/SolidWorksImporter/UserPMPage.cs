/*
 * Empty base class, visible to COM, whose page creation, control setup, Show and Close methods are
 * virtual no-ops that subclasses override.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SWF = System.Windows.Forms;
using SWPublished = SolidWorks.Interop.swpublished;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;


namespace SolidWorksImporter
{
    [ComVisible(true)]
    public class UserPMPage
    {
        #region Public Variables

        /// <summary>
        /// Static, so one handler is shared across every instance and subclass.
        /// </summary>
        public static PMPHandler handler;
        #endregion

        public UserPMPage()
        {
        }

        #region PMP Setup Code

        public virtual void CreatePropertyManagerPage()
        {
        }

        protected virtual void AddControls()
        {
        }

        #endregion

        #region Event Methods

        public virtual void Show()
        {
        }

        public virtual void Close()
        {
        }

        #endregion
    }
}
