// Stand-in for the vendor framework's property-change event data: the property name and whether the command
// itself is to be updated.
namespace TeltaZo.Platform
{
    using System.ComponentModel;

    /// <summary>
    /// A property change of a command mode or command.
    /// </summary>
    public class IwPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        public IwPropertyChangedEventArgs(string propertyName, bool updateCommand)
            : base(propertyName)
        {
            UpdateCommand = updateCommand;
        }

        /// <summary>
        /// True when the change is to be applied to the command.
        /// </summary>
        public bool UpdateCommand { get; private set; }
    }
}
