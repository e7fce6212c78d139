using System.Runtime.InteropServices;

namespace SolidWorksImporter
{
    /// <summary>
    /// Base of the creation page. Unlike UserPMPage (the edit page's base, whose handler is a
    /// static PMPHandler and whose CreatePropertyManagerPage is public), each page here owns its
    /// own SubdCreationPMPHandler, so flags set for one creation never reach the next, and the
    /// page is built only through Show/UpdateUI of the subclass.
    /// </summary>
    [ComVisible(true)]
    public class UserPMPage2
    {
        #region Protected Variables

        /// <summary>
        /// Callback handler of this page; the subclass creates it before it creates the page.
        /// </summary>
        protected SubdCreationPMPHandler handler;

        #endregion

        public UserPMPage2()
        {
        }

        #region PMP Setup Code

        /// <summary>
        /// The base does nothing; a subclass creates its page here and then calls AddControls.
        /// </summary>
        protected virtual void CreatePropertyManagerPage()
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
