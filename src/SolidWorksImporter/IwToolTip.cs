namespace SolidWorksImporter
{
    /// <summary>
    /// A ToolTip that appears and hides at once, in the plain rectangular style.
    /// </summary>
    public class IwToolTip : System.Windows.Forms.ToolTip
    {
        /// <summary>
        /// Turn off default visualization enhancements.
        /// </summary>        
        public IwToolTip() : base()
        {
            UseFading = false;
            UseAnimation = false;
            IsBalloon = false;
        }
    };    
}
