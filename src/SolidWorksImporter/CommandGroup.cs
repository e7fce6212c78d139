using System.Collections.Generic;
using TeltaZo.IwGeometry;

using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SolidWorksImporter
{
    /// <summary>
    /// Class for simplifying solidworks command group interactions
    /// </summary>
    public class CommandGroup
    {
        // Private member variables
        CommandGroupManager m_mgr;

        bool m_hasToolbar = false;
        bool m_hasMenu = false;

        IwTArray<int> m_cmdIDs = null;
        IwTArray<int> m_textDisplays = null;
        Dictionary<string, int> m_commandIDs = null;
        CommandTabBox m_buttonPanel = null;

        int m_defaultTextDisplay;

        /// <summary>
        /// The command group corresponding to this command group
        /// </summary>
        public ICommandGroup SwCmdGroup { get; private set; }
        /// <summary>
        /// The user specificed id of this command group
        /// </summary>
        public int UserID { get; private set; }

        /// <summary>
        /// Internal constructor
        /// </summary>
        /// <param name="group"></param>
        /// <param name="userID"></param>
        /// <param name="mgr"></param>
        public CommandGroup(ICommandGroup group, int userID, CommandGroupManager mgr)
        {
            UserID = userID;
            SwCmdGroup = group;
            m_mgr = mgr;
            m_commandIDs = new Dictionary<string, int>();
            m_cmdIDs = new IwTArray<int>();
            m_textDisplays = new IwTArray<int>();
        }

        /// <summary>
        /// Finalizes the command group
        /// </summary>
        /// <param name="hasToolbar">If the command group has a toolbar</param>
        /// <param name="hasMenu">If the command group has a menu</param>
        public void FinalizeGroup(bool hasToolbar, bool hasMenu)
        {
            m_hasToolbar = hasToolbar;
            m_hasMenu = hasMenu;
            // Pops the position pushed when the group was created and moves one past it, so the
            // next group or item starts after the slot this group took. Calling this without a
            // matching push throws, because the stack is empty.
            m_mgr.PopAndIncrementCommandPos();
        }

        /// <summary>
        /// Finalizes the command group
        /// </summary>
        /// <param name="hasMenu">If the command group has a menu</param>
        public void FinalizeGroup(bool hasMenu)
        {

            // The toolbar flag is left as it is, false unless an earlier call set it, so groups
            // finalized with this overload get no toolbar when activated.
            m_hasMenu = hasMenu;
            m_mgr.PopAndIncrementCommandPos();
        }

        /// <summary>
        /// Activates the command group
        /// </summary>
        public void Activate()
        {
            // HasToolbar is only written when true, so the host's value stays as it is for
            // menu-only groups.
            if (m_hasToolbar)
                SwCmdGroup.HasToolbar = m_hasToolbar;
            SwCmdGroup.HasMenu = m_hasMenu;

            SwCmdGroup.Activate();
        }

        /// <summary>
        /// Adds a spacer to the menu
        /// </summary>
        public void AddSpacer()
        {
            SwCmdGroup.AddSpacer2(m_mgr.GetNextCommandPos(), m_mgr.MenuToolbarOption);
        }

        /// <summary>
        /// Adds a command item to the menu
        /// </summary>
        /// <param name="name">Name explicitly used for storing in command map</param>
        /// <param name="hintString">Status bar hint string</param>
        /// <param name="toolTip">Tool tip for the item</param>
        /// <param name="iconIndex">Index of the icon used in the icon lists</param>
        /// <param name="commandName">Name of the command to execute</param>
        public void AddCommandItem(string name, string hintString, string toolTip, int iconIndex, string commandName)
        {
            // Every command item draws the next shared position from the manager, so the order of
            // Add calls across all groups sets the menu order. A duplicate name makes
            // Dictionary.Add throw after the host item already exists. The execute and enable
            // callbacks are built as strings such as "ExecuteCommand(Save)" for a command named
            // Save.
            m_commandIDs.Add(name, SwCmdGroup.AddCommandItem2(name, m_mgr.GetNextCommandPos(), 
                hintString, toolTip, iconIndex, "ExecuteCommand(" + commandName + ")", "EnableFunction(" + commandName + ")",
                5,
                m_mgr.MenuToolbarOption));
        }

        /// <summary>
        /// Adds a command item to the menu
        /// </summary>
        /// <param name="name">Name explicitly used for storing in command map</param>
        /// <param name="hintString">Status bar hint string</param>
        /// <param name="toolTip">Tool tip for the item</param>
        /// <param name="iconIndex">Index of the icon used in the icon lists</param>
        /// <param name="executeFunc">The addin's function to execute when selected</param>
        /// <param name="enableFunc">The function used to enabled/disable the item</param>
        public void AddCommandItem(string name, string hintString, string toolTip, int iconIndex, string executeFunc, string enableFunc)
        {
            m_commandIDs.Add(name, SwCmdGroup.AddCommandItem2(name, m_mgr.GetNextCommandPos(), 
                hintString, toolTip, iconIndex, executeFunc, enableFunc,
                5,
                m_mgr.MenuToolbarOption));
        }

        /// <summary>
        /// Adds a command item to the menu
        /// </summary>
        /// <param name="name">Name explicitly used for storing in command map</param>
        /// <param name="hintString">Status bar hint string</param>
        /// <param name="iconIndex">Index of the icon used in the icon lists</param>
        /// <param name="executeFunc">The addin's function to execute when selected</param>
        /// <param name="enableFunc">The function used to enabled/disable the item</param>
        public void AddCommandItem(string name, string hintString, int iconIndex, string executeFunc, string enableFunc)
        {
            // The tooltip is the item name in this overload.
            m_commandIDs.Add(name, SwCmdGroup.AddCommandItem2(name, m_mgr.GetNextCommandPos(),
                hintString, name, iconIndex, executeFunc, enableFunc,
                5,
                m_mgr.MenuToolbarOption));
        }

        /// <summary>
        /// Adds a command item to the menu
        /// </summary>
        /// <param name="name">Name explicitly used for storing in command map</param>
        /// <param name="hintString">Status bar hint string</param>
        /// <param name="iconIndex">Index of the icon used in the icon lists</param>
        /// <param name="commandName">Name of the command to execute</param>
        public void AddCommandItem(string name, string hintString, int iconIndex, string commandName)
        {
            m_commandIDs.Add(name, SwCmdGroup.AddCommandItem2(name, m_mgr.GetNextCommandPos(),
                hintString, name, iconIndex, "ExecuteCommand(" + commandName + ")", "EnableFunction(" + commandName + ")",
                5,
                m_mgr.MenuToolbarOption));
        }

        /// <summary>
        /// Adds a command item to the menu (Legacy)
        /// </summary>
        /// <param name="name">Name explicitly used for storing in command map</param>
        /// <param name="hintString">Status bar hint string</param>
        /// <param name="iconIndex">Index of the icon used in the icon lists</param>
        /// <param name="commandName">Name of the command to execute</param>
        public void AddCommandItemRetopo(string name, string hintString, int iconIndex, string commandName)
        {
            // Same as the name-based overload, except the enable callback is EnableFunctionRetopo
            // rather than EnableFunction.
            m_commandIDs.Add(name, SwCmdGroup.AddCommandItem2(name, m_mgr.GetNextCommandPos(),
                hintString, name, iconIndex, "ExecuteCommand(" + commandName + ")", "EnableFunctionRetopo(" + commandName + ")",
                5,
                m_mgr.MenuToolbarOption));
        }

        /// <summary>
        /// Gets the command ID for the given button name
        /// </summary>
        /// <param name="name"></param>
        /// <returns>The command ID of the given button</returns>
        public int GetCommandID(string name)
        {
            // The map holds the index returned by AddCommandItem2, and the host turns it into the
            // command ID. An unknown name throws KeyNotFoundException.
            return SwCmdGroup.get_CommandID(m_commandIDs[name]);
        }

        /// <summary>
        /// Creates the layout of the button panel
        /// </summary>
        /// <param name="cmdTab">The ribbon to add this panel to</param>
        /// <param name="textDisplay">Where to the display text on the buttons</param>
        public void AddButtonPanel(CommandTab cmdTab, swCommandTabButtonTextDisplay_e textDisplay)
        {
            // Reset state
            m_cmdIDs.ReSet();
            // Clears both lists so each panel starts with no buttons. The command-ID list and the
            // text-display list must stay the same length because they are passed as matched
            // arrays.
            m_textDisplays.ReSet();

            m_buttonPanel = cmdTab.AddCommandTabBox();
            // Stored as an int because the panel API takes plain int arrays of text-display
            // values.
            m_defaultTextDisplay = (int)textDisplay;
        }

        /// <summary>
        /// Adds a button to the button panel
        /// </summary>
        /// <param name="name">The explicit button name</param>
        /// <param name="textDisplay">Where to display the button text</param>
        public void AddButton(string name, swCommandTabButtonTextDisplay_e textDisplay)
        {
            // Only names already added through AddCommandItem resolve. The ID and its display mode
            // are appended together so both lists stay index-aligned.
            m_cmdIDs.Add(SwCmdGroup.get_CommandID(m_commandIDs[name]));
            m_textDisplays.Add((int)textDisplay);
        }

        /// <summary>
        /// Adds a button to the button panel
        /// </summary>
        /// <param name="name">The explicit button name</param>
        public void AddButton(string name)
        {
            m_cmdIDs.Add(SwCmdGroup.get_CommandID(m_commandIDs[name]));
            m_textDisplays.Add(m_defaultTextDisplay);
        }

        /// <summary>
        /// Adds a button to the button panel
        /// </summary>
        /// <param name="commandID"></param>
        /// <param name="textDisplay"></param>
        public void AddButton(int commandID, int textDisplay)
        {
            m_cmdIDs.Add(commandID);
            m_textDisplays.Add(textDisplay);
        }

        /// <summary>
        /// Adds a button to the button panel
        /// </summary>
        /// <param name="commandID"></param>
        public void AddButton(int commandID)
        {
            m_cmdIDs.Add(commandID);
            m_textDisplays.Add(m_defaultTextDisplay);
        }

        /// <summary>
        /// Activates the buttons on the panel
        /// </summary>
        public void ActivateButtons()
        {
            // Set the sizes
            m_cmdIDs.SetSizeExact(m_cmdIDs.Size);
            // Trims each array to its used size, so GetDataArray returns exactly as many entries
            // as buttons were added. AddCommands needs two arrays of equal length.
            m_textDisplays.SetSizeExact(m_textDisplays.Size);

            // Add the commands
            m_buttonPanel.AddCommands(m_cmdIDs.GetDataArray(), m_textDisplays.GetDataArray());
        }

        /// <summary>
        /// Adds a speration to the command ribbon
        /// </summary>
        /// <param name="cmdTab"></param>
        /// <param name="buttonIndex"></param>
        public void AddSeparator(CommandTab cmdTab, int buttonIndex)
        {
            // buttonIndex counts buttons in this panel in the order they were added, not command
            // positions. An index past the added buttons is out of range.
            cmdTab.AddSeparator(m_buttonPanel, m_cmdIDs[buttonIndex]);
        }
    }
}
