using System;
using System.Collections.Generic;
using System.Reflection;

using TeltaZo.IwGeometry;

using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

using SolidWorksTools.File;

namespace SolidWorksImporter
{
    /// <summary>
    /// A class to simply the interactions with solidworks command groups and provide a simple interface for Apis
    /// </summary>
    public class CommandGroupManager : IDisposable
    {
        /// <summary>
        /// The main command group id for all API groups
        /// </summary>
        public const int MainCmdGroupID = 5;
        /// <summary>
        /// This is the only item ID compared against the registry data. Changing it makes the
        /// stored IDs differ, so IgnorePrev becomes true.
        /// </summary>
        const int m_mainItemID1 = 100;

        /// <summary>
        /// Indicates if the previous command group data in the registry should be used
        /// </summary>
        public bool IgnorePrev { get; private set; }
        /// <summary>
        /// If the registry data was retrieved. Side-consequence of specifing the IgnorePrev flag
        /// </summary>
        public bool GetDataResult { get; private set; }
        /// <summary>
        /// The MangerMenuToolbarOption
        /// </summary>
        public int MenuToolbarOption { get; private set; }

        BitmapHandler m_bmpHandler;
        Assembly m_assembly;

        Stack<int> m_commandPositions;

        string m_largeIconList;
        string m_smallIconList;
        string m_largeMainIcon;
        string m_smallMainIcon;

        IwTArray<CommandGroup> m_commandGroups;
        IwTArray<int> m_flyoutGroups;

        /// <summary>
        /// Starts at -2 so the first GetNextCommandPos for the first group returns -1, which is
        /// passed as the group's position.
        /// </summary>
        int m_commandPos = -2;
        /// <summary>
        /// Group IDs count upward from MainCmdGroupID, one per created group. These are the IDs
        /// Dispose removes.
        /// </summary>
        int m_groupPos = MainCmdGroupID;

        private ICommandManager m_CmdMgr
        {
            get
            {
                return SubdivisionEditor.Addin.CmdMgr;
            }
        }

        /// <summary>
        /// Class to store and simplfy SolidWorks command group creation and interactions
        /// </summary>
        public CommandGroupManager(string smallIconList, string largeIconList, string smallMainIcon, string largeMainIcon)
        {
            // Make sure that the previous items are loaded and if they are not overridden it
            object storedIDs;
            // The host keeps each group's item IDs in the registry. If they differ from the
            // current IDs, IgnorePrev is set so the groups are rebuilt instead of reusing the
            // stale layout.
            GetDataResult = m_CmdMgr.GetGroupDataFromRegistry(MainCmdGroupID, out storedIDs);
            int[] addinIDs = new int[] { m_mainItemID1 };

            if (GetDataResult && !CompareIDs((int[])storedIDs, addinIDs))
                IgnorePrev = true;

            // The same option is passed to every spacer and command item.
            MenuToolbarOption = 3;

            m_commandGroups = new IwTArray<CommandGroup>();
            m_flyoutGroups = new IwTArray<int>();
            m_commandPositions = new Stack<int>();

            //setup the bitmaps
            m_bmpHandler = new BitmapHandler();
            // The icon resources are read from the assembly that defines this class.
            m_assembly = Assembly.GetAssembly(this.GetType());

            //create the small icon lists
            m_smallIconList = m_bmpHandler.CreateFileFromResourceBitmap(smallIconList, m_assembly);
            m_largeIconList = m_bmpHandler.CreateFileFromResourceBitmap(largeIconList, m_assembly);
            m_smallMainIcon = m_bmpHandler.CreateFileFromResourceBitmap(smallMainIcon, m_assembly);
            // Writes the embedded bitmaps out to files, because the host takes icon paths.
            // BitmapHandler owns these files and is disposed in Dispose.
            m_largeMainIcon = m_bmpHandler.CreateFileFromResourceBitmap(largeMainIcon, m_assembly);
        }

        /// <summary>
        /// Creates a command group with the specified toolbar icons
        /// </summary>
        /// <param name="title"></param>
        /// <param name="tooltip"></param>
        /// <returns></returns>
        public CommandGroup CreateCommandGroup(string title, string tooltip)
        {
            // Saves the current position so FinalizeGroup can restore it and step past this group.
            // Every create call must be matched by exactly one FinalizeGroup.
            PushCommandPos();

            //create the command group
            int cmdGroupErr = 0;

            int tempGroupPos;
            // Post-increment: this group gets the current ID, and the next group gets the
            // following one.
            tempGroupPos = m_groupPos++;

            CommandGroup commandGroup = new CommandGroup( 
                m_CmdMgr.CreateCommandGroup2(tempGroupPos, title, tooltip, "", GetNextCommandPos(), IgnorePrev, ref cmdGroupErr), tempGroupPos, this);

            commandGroup.SwCmdGroup.SmallIconList = m_smallIconList;
            commandGroup.SwCmdGroup.LargeIconList = m_largeIconList;
            commandGroup.SwCmdGroup.SmallMainIcon = m_smallMainIcon;
            commandGroup.SwCmdGroup.LargeMainIcon = m_largeMainIcon;

            m_commandGroups.Add(commandGroup);
            return commandGroup;
        }

        /// <summary>
        /// Creates a command group in the solidworks tool bar.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="tooltip"></param>
        /// <param name="smallIconList">Path to a file containing resource bitmap of small icons in the icon list</param>
        /// <param name="largeIconList">Path to a file containing resource bitmap of large icons in the icon list</param>
        /// <returns></returns>
        public CommandGroup CreateCommandGroup(string title, string tooltip, string smallIconList, string largeIconList)
        {
            PushCommandPos();
            // Create the command group
            int cmdGroupErr = 0;
            int tempGroupPos;

            tempGroupPos = m_groupPos++;
            CommandGroup commandGroup = new CommandGroup(
                m_CmdMgr.CreateCommandGroup2(tempGroupPos, title, tooltip, "", GetNextCommandPos(), IgnorePrev, ref cmdGroupErr), tempGroupPos, this);

            // Per-group icon lists replace the manager's lists, but the main icons stay shared.
            commandGroup.SwCmdGroup.SmallIconList = m_bmpHandler.CreateFileFromResourceBitmap(smallIconList, m_assembly);
            commandGroup.SwCmdGroup.LargeIconList = m_bmpHandler.CreateFileFromResourceBitmap(largeIconList, m_assembly);
            commandGroup.SwCmdGroup.SmallMainIcon = m_smallMainIcon;
            commandGroup.SwCmdGroup.LargeMainIcon = m_largeMainIcon;

            m_commandGroups.Add(commandGroup);

            return commandGroup;
        }

        /// <summary>
        /// Creates a command group that is a menu group
        /// </summary>
        /// <param name="title">Cmd Group Title</param>
        /// <param name="tooltip">Cmd Group ToolTip</param>
        /// <returns>A CommandGroup</returns>
        public CommandGroup CreateSubCommandGroup(string title, string tooltip)
        {
            CommandGroup cmdGroup = CreateCommandGroup(title, tooltip);
            // Item positions in a sub group restart at 1, because the first GetNextCommandPos
            // after this returns 1. The saved parent position is still on the stack and is
            // restored on FinalizeGroup.
            m_commandPos = 0;
            return cmdGroup;
        }

        /// <summary>
        /// Creates a command group that is a menu group
        /// </summary>
        /// <param name="title">Cmd Group Title</param>
        /// <param name="tooltip">Cmd Group ToolTip</param>
        /// <param name="smallIconList">Path to a file containing resource bitmap of small icons in the icon list</param>
        /// <param name="largeIconList">Path to a file containing resource bitmap of large icons in the icon list</param>
        /// <returns>A CommandGroup</returns>
        public CommandGroup CreateSubCommandGroup(string title, string tooltip, string smallIconList, string largeIconList)
        {
            CommandGroup cmdGroup = CreateCommandGroup(title, tooltip, smallIconList, largeIconList);
            m_commandPos = 0;
            return cmdGroup;
        }

        /// <summary>
        /// Creates a flyout group with the given icons from the manager
        /// </summary>
        /// <param name="userID">an arbitrary user id number</param>
        /// <param name="title">the group title</param>
        /// <param name="tooltip">the group tooltip</param>
        /// <param name="hintString">the groups hint string</param>
        /// <param name="executeFunc">the function to execute an error when selected</param>
        /// <param name="enableFunc">Enable function for the command group</param>
        /// <param name="removeAllCommandItems">If true the group is cleared, otherwise the manager specifiedCommand items are added</param>
        /// <returns></returns>
        public FlyoutGroup CreateFlyoutGroup(int userID, string title, string tooltip, string hintString,
            string executeFunc, string enableFunc, bool removeAllCommandItems = true)
        {
            // Create the new group and create the first group
            FlyoutGroup flyout = m_CmdMgr.CreateFlyoutGroup(userID, title,
                tooltip, hintString, m_smallMainIcon, m_largeMainIcon, m_smallIconList, m_largeIconList, executeFunc, enableFunc);
            // When true (the default), the items the host adds to a new flyout are removed so the
            // caller starts with an empty one.
            if (removeAllCommandItems)
                flyout.RemoveAllCommandItems();

            // The user ID is recorded so Dispose can remove the flyout. Using the same ID twice
            // records it twice.
            m_flyoutGroups.Add(userID);
            return flyout;
        }

        /// <summary>
        /// Creates a flyout group with the given icons from the manager
        /// </summary>
        /// <param name="removeAllCommandItems">If true the group is cleared, otherwise the manager specifiedCommand items are added</param>
        /// <returns></returns>
        public FlyoutGroup CreateFlyoutGroup(int userID, string title, string tooltip, string hintString,
            string executeFunc, string enableFunc, string smallIconList, string largeIconList, bool removeAllCommandItems = true)
        {
            // Create the new group and create the first group
            FlyoutGroup flyout = m_CmdMgr.CreateFlyoutGroup(userID, title,
                tooltip, hintString, m_smallMainIcon, m_largeMainIcon,
                m_bmpHandler.CreateFileFromResourceBitmap(smallIconList, m_assembly), m_bmpHandler.CreateFileFromResourceBitmap(largeIconList, m_assembly), executeFunc, enableFunc);
            if (removeAllCommandItems)
                flyout.RemoveAllCommandItems();

            m_flyoutGroups.Add(userID);
            return flyout;
        }

        /// <summary>
        /// Activates all the command groups in the manager
        /// </summary>
        public void ActivateAllMenus()
        {
            // Loop through the command groups and activate
            for (int i = 0; i < m_commandGroups.Size; i++)
            {
                // Groups activate in creation order.
                m_commandGroups[i].Activate();
            }
        }

        /// <summary>
        /// Standard dispose method used to clean up the command groups
        /// </summary>
        public void Dispose()
        {
            // Deletes the extracted icon files before the groups that point at them are removed
            // from the host.
            m_bmpHandler.Dispose();

            // Remove children command groups
            for (int i = 0; i < m_commandGroups.Size; i++)
            {
                // Groups are removed by the ID used to create them, the UserID, and not by any
                // host-side handle.
                m_CmdMgr.RemoveCommandGroup(m_commandGroups[i].UserID);
            }

            // Remove flyout groups
            for (int i = 0; i < m_flyoutGroups.Size; i++)
            {
                m_CmdMgr.RemoveFlyoutGroup(m_flyoutGroups[i]);
            }
        }

        /// <summary>
        /// Pushes the Command Position to the stack so it can be restored later
        /// </summary>
        public void PushCommandPos()
        {
            m_commandPositions.Push(m_commandPos);
        }

        /// <summary>
        /// Pops the command position and increment it for the next command item
        /// </summary>
        public void PopAndIncrementCommandPos()
        {
            m_commandPos = m_commandPositions.Pop();
            m_commandPos++;
        }

        /// <summary>
        /// Gets the next unused command position (the positon of the last added item incremented)
        /// </summary>
        /// <returns></returns>
        public int GetNextCommandPos()
        {
            // Pre-increment: returns the slot after the last one handed out.
            m_commandPos++;
            return m_commandPos;
        }

        /// <summary>
        /// Compares the stored ids to the current ids to make sure the entries are the SolidWorks version loaded
        /// </summary>
        /// <param name="storedIDs"></param>
        /// <param name="addinIDs"></param>
        /// <returns></returns>
        private bool CompareIDs(int[] storedIDs, int[] addinIDs)
        {
            List<int> storedList = new List<int>(storedIDs);
            List<int> addinList = new List<int>(addinIDs);

            // Sorting both lists makes the comparison ignore order, so the same IDs in any order
            // match. Duplicates still count toward the length check.
            addinList.Sort();
            storedList.Sort();

            if (addinList.Count != storedList.Count)
            {
                return false;
            }

            for (int i = 0; i < addinList.Count; ++i)
            {
                if (addinList[i] != storedList[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
