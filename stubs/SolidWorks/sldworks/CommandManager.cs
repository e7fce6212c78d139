// Stand-in declarations of the CAD host's command manager API (sldworks): command groups, flyouts and
// command tabs, as far as the add-in calls them.
namespace SolidWorks.Interop.sldworks
{
    /// <summary>Keeps the add-in's command groups, flyout groups and command tabs.</summary>
    public interface ICommandManager
    {
        /// <summary>Creates a command group.</summary>
        ICommandGroup CreateCommandGroup2(int userId, string title, string toolTip, string hint, int position, bool ignorePreviousVersion, ref int errors);

        /// <summary>Removes a command group by its user id.</summary>
        void RemoveCommandGroup(int userId);

        /// <summary>The item ids the host stored for a group, when it has any.</summary>
        bool GetGroupDataFromRegistry(int userId, out object idObject);

        /// <summary>Creates a flyout group.</summary>
        FlyoutGroup CreateFlyoutGroup(int userId, string title, string toolTip, string hint, string smallMainIcon, string largeMainIcon, string smallIconList, string largeIconList, string callbackFunction, string updateCallbackFunction);

        /// <summary>A flyout group by its user id.</summary>
        FlyoutGroup GetFlyoutGroup(int userId);

        /// <summary>Removes a flyout group by its user id.</summary>
        void RemoveFlyoutGroup(int userId);

        /// <summary>Adds a command tab for a document type.</summary>
        CommandTab AddCommandTab(int documentType, string title);

        /// <summary>A command tab for a document type by its title, or null.</summary>
        CommandTab GetCommandTab(int documentType, string title);

        /// <summary>Removes a command tab.</summary>
        void RemoveCommandTab(CommandTab tab);
    }

    /// <summary>A command group: menu and toolbar items with their callbacks.</summary>
    public interface ICommandGroup
    {
        /// <summary>Whether the group shows a toolbar.</summary>
        bool HasToolbar { get; set; }

        /// <summary>Whether the group shows a menu.</summary>
        bool HasMenu { get; set; }

        /// <summary>Path of the small icon strip.</summary>
        string SmallIconList { get; set; }

        /// <summary>Path of the large icon strip.</summary>
        string LargeIconList { get; set; }

        /// <summary>Path of the small main icon.</summary>
        string SmallMainIcon { get; set; }

        /// <summary>Path of the large main icon.</summary>
        string LargeMainIcon { get; set; }

        /// <summary>Adds an item and answers its index in the group.</summary>
        int AddCommandItem2(string name, int position, string hintString, string toolTip, int imageListIndex, string callbackFunction, string enableMethod, int userId, int menuTBOption);

        /// <summary>Adds a spacer.</summary>
        void AddSpacer2(int position, int menuTBOption);

        /// <summary>The command id of the item at this index.</summary>
        int get_CommandID(int index);

        /// <summary>Shows the group's menu and toolbar.</summary>
        void Activate();
    }

    /// <summary>A flyout: one button that opens a list of command items.</summary>
    public interface FlyoutGroup
    {
        /// <summary>The command id of the flyout button.</summary>
        int CmdID { get; }

        /// <summary>How the flyout shows.</summary>
        int FlyoutType { get; set; }

        /// <summary>Adds an item to the flyout.</summary>
        void AddCommandItem(string name, string hint, int imageIndex, string callbackFunction, string updateCallbackFunction);

        /// <summary>Removes every item of the flyout.</summary>
        void RemoveAllCommandItems();
    }

    /// <summary>A command tab (ribbon page) for a document type.</summary>
    public interface CommandTab
    {
        /// <summary>Adds a box of buttons.</summary>
        CommandTabBox AddCommandTabBox();

        /// <summary>Adds a separator in a box before the button with this command id.</summary>
        void AddSeparator(CommandTabBox box, int commandId);
    }

    /// <summary>A box of buttons on a command tab.</summary>
    public interface CommandTabBox
    {
        /// <summary>Adds buttons: command ids with their text display options.</summary>
        void AddCommands(int[] commandIds, int[] textDisplays);
    }
}
