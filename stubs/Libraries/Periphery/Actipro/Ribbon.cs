// Stand-in for the third-party ribbon controls (ActiproSoftware.Windows.Controls.Ribbon*): the command and size the add-in's context menu uses.
namespace ActiproSoftware.Windows.Controls.Ribbon
{
    /// <summary>
    /// The ribbon namespace. The add-in imports it and uses none of its types here.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
    /// <summary>
    /// The size a ribbon control is shown at.
    /// </summary>
    public enum VariantSize
    {
        Small
    }
}

namespace ActiproSoftware.Windows.Controls.Ribbon.Input
{
    /// <summary>
    /// A ribbon command: the label it is run by and its small icon. The stand-in has no icons.
    /// </summary>
    public class RibbonCommand
    {
        public RibbonCommand(string label)
        {
            Label = label;
        }

        /// <summary>
        /// The command's name, as the framework runs it.
        /// </summary>
        public string Label { get; private set; }

        /// <summary>
        /// The command's small icon. Always null: the stand-in has no images (and keeps no WPF object, which Mono cannot load).
        /// </summary>
        public System.Windows.Media.ImageSource ImageSourceSmall
        {
            get { return null; }
        }
    }
}
