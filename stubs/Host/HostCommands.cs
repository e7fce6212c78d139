// Stand-in for the CAD host's command manager: keeps the command groups, items, spacers, flyouts, command
// tabs and callback strings the add-in registers, and hands out command ids.
using System.Collections.Generic;
using System.Linq;
using SolidWorks.Interop.sldworks;

namespace Host
{
    /// <summary>The command manager of one add-in (one cookie).</summary>
    public class HostCommandManager : ICommandManager
    {
        private int m_nextCommandId = 1;

        public HostCommandManager(int cookie)
        {
            Cookie = cookie;
            Groups = new List<HostCommandGroup>();
            Flyouts = new List<HostFlyoutGroup>();
            Tabs = new List<HostCommandTab>();
        }

        public int Cookie { get; private set; }

        /// <summary>Command groups in creation order (removed ones are taken out).</summary>
        public List<HostCommandGroup> Groups { get; private set; }

        /// <summary>Flyout groups in creation order (removed ones are taken out).</summary>
        public List<HostFlyoutGroup> Flyouts { get; private set; }

        /// <summary>Command tabs in creation order (removed ones are taken out).</summary>
        public List<HostCommandTab> Tabs { get; private set; }

        /// <summary>A new command id, unique in this manager.</summary>
        public int NewCommandId()
        {
            return m_nextCommandId++;
        }

        /// <summary>The item, flyout or flyout item with this command id, as text, or null.</summary>
        public string DescribeCommandId(int commandId)
        {
            foreach (HostCommandGroup group in Groups)
            {
                foreach (HostCommandItem item in group.Items)
                {
                    if (item.CommandId == commandId)
                    {
                        return "item '" + item.Name + "'";
                    }
                }
            }

            foreach (HostFlyoutGroup flyout in Flyouts)
            {
                if (flyout.CmdID == commandId)
                {
                    return "flyout '" + flyout.Title + "'";
                }
            }

            return null;
        }

        /// <summary>Every callback string registered through this manager (items, flyouts and flyout items).</summary>
        public IEnumerable<string> Callbacks()
        {
            foreach (HostCommandGroup group in Groups)
            {
                foreach (HostCommandItem item in group.Items)
                {
                    yield return item.Callback;
                    yield return item.EnableMethod;
                }
            }

            foreach (HostFlyoutGroup flyout in Flyouts)
            {
                yield return flyout.Callback;
                yield return flyout.UpdateCallback;
                foreach (HostCommandItem item in flyout.Items)
                {
                    yield return item.Callback;
                    yield return item.EnableMethod;
                }
            }
        }

        /// <summary>The enable callback registered with this callback string (items, flyout items, flyouts), or null.</summary>
        public string EnableMethodOf(string callback)
        {
            HostCommandItem item = Groups.SelectMany(g => g.Items).Concat(Flyouts.SelectMany(f => f.Items)).FirstOrDefault(i => i.Callback == callback);
            if (item != null)
            {
                return item.EnableMethod;
            }

            HostFlyoutGroup flyout = Flyouts.FirstOrDefault(f => f.Callback == callback);
            return flyout != null ? flyout.UpdateCallback : null;
        }

        public ICommandGroup CreateCommandGroup2(int userId, string title, string toolTip, string hint, int position, bool ignorePreviousVersion, ref int errors)
        {
            // ignorePreviousVersion is ignored here and errors is always set to 0, whereas
            // SolidWorks uses that flag to decide whether the group's earlier registry data is
            // kept or discarded.
            HostCommandGroup group = new HostCommandGroup(this, userId, title, toolTip, hint, position);
            Groups.Add(group);
            errors = 0;
            return group;
        }

        public void RemoveCommandGroup(int userId)
        {
            Groups.RemoveAll(g => g.UserId == userId);
        }

        /// <summary>The stand-in keeps no registry, so there is never stored data.</summary>
        public bool GetGroupDataFromRegistry(int userId, out object idObject)
        {
            idObject = null;
            return false;
        }

        public FlyoutGroup CreateFlyoutGroup(int userId, string title, string toolTip, string hint, string smallMainIcon, string largeMainIcon, string smallIconList, string largeIconList, string callbackFunction, string updateCallbackFunction)
        {
            // The four icon arguments are dropped here and never stored, whereas SolidWorks uses
            // them as the flyout's main and item images.
            HostFlyoutGroup flyout = new HostFlyoutGroup(userId, NewCommandId(), title, toolTip, hint, callbackFunction, updateCallbackFunction);
            Flyouts.Add(flyout);
            return flyout;
        }

        public FlyoutGroup GetFlyoutGroup(int userId)
        {
            return Flyouts.FirstOrDefault(f => f.UserId == userId);
        }

        public void RemoveFlyoutGroup(int userId)
        {
            Flyouts.RemoveAll(f => f.UserId == userId);
        }

        public CommandTab AddCommandTab(int documentType, string title)
        {
            HostCommandTab tab = new HostCommandTab(documentType, title);
            Tabs.Add(tab);
            return tab;
        }

        public CommandTab GetCommandTab(int documentType, string title)
        {
            return Tabs.FirstOrDefault(t => t.DocumentType == documentType && t.Title == title);
        }

        public void RemoveCommandTab(CommandTab tab)
        {
            Tabs.Remove(tab as HostCommandTab);
        }
    }

    /// <summary>A menu or toolbar item, or a flyout item.</summary>
    public class HostCommandItem
    {
        public string Name { get; set; }
        public int Position { get; set; }
        public string Hint { get; set; }
        public string ToolTip { get; set; }
        public int ImageIndex { get; set; }
        public string Callback { get; set; }
        public string EnableMethod { get; set; }
        public int UserId { get; set; }
        public int MenuToolbarOption { get; set; }

        /// <summary>The command id (0 for flyout items, which get none).</summary>
        public int CommandId { get; set; }

        /// <summary>True for a spacer (no command).</summary>
        public bool IsSpacer { get; set; }
    }

    /// <summary>A command group with its items and spacers.</summary>
    public class HostCommandGroup : ICommandGroup
    {
        private readonly HostCommandManager m_manager;

        public HostCommandGroup(HostCommandManager manager, int userId, string title, string toolTip, string hint, int position)
        {
            m_manager = manager;
            UserId = userId;
            Title = title;
            ToolTip = toolTip;
            Hint = hint;
            Position = position;
            Items = new List<HostCommandItem>();
            Entries = new List<HostCommandItem>();
        }

        public int UserId { get; private set; }
        public string Title { get; private set; }
        public string ToolTip { get; private set; }
        public string Hint { get; private set; }
        public int Position { get; private set; }

        /// <summary>Command items, by the index AddCommandItem2 answered.</summary>
        public List<HostCommandItem> Items { get; private set; }

        /// <summary>Items and spacers in the order they were added.</summary>
        public List<HostCommandItem> Entries { get; private set; }

        /// <summary>Whether Activate was called.</summary>
        public bool IsActive { get; private set; }

        public bool HasToolbar { get; set; }
        public bool HasMenu { get; set; }
        public string SmallIconList { get; set; }
        public string LargeIconList { get; set; }
        public string SmallMainIcon { get; set; }
        public string LargeMainIcon { get; set; }

        public int AddCommandItem2(string name, int position, string hintString, string toolTip, int imageListIndex, string callbackFunction, string enableMethod, int userId, int menuTBOption)
        {
            HostCommandItem item = new HostCommandItem
            {
                Name = name,
                Position = position,
                Hint = hintString,
                ToolTip = toolTip,
                ImageIndex = imageListIndex,
                Callback = callbackFunction,
                EnableMethod = enableMethod,
                UserId = userId,
                MenuToolbarOption = menuTBOption,
                CommandId = m_manager.NewCommandId(),
            };
            Items.Add(item);
            Entries.Add(item);
            return Items.Count - 1;
        }

        public void AddSpacer2(int position, int menuTBOption)
        {
            Entries.Add(new HostCommandItem { IsSpacer = true, Position = position, MenuToolbarOption = menuTBOption });
        }

        public int get_CommandID(int index)
        {
            return Items[index].CommandId;
        }

        public void Activate()
        {
            IsActive = true;
        }
    }

    /// <summary>A flyout with its items.</summary>
    public class HostFlyoutGroup : FlyoutGroup
    {
        public HostFlyoutGroup(int userId, int commandId, string title, string toolTip, string hint, string callback, string updateCallback)
        {
            UserId = userId;
            CmdID = commandId;
            Title = title;
            ToolTip = toolTip;
            Hint = hint;
            Callback = callback;
            UpdateCallback = updateCallback;
            Items = new List<HostCommandItem>();
        }

        public int UserId { get; private set; }
        public string Title { get; private set; }
        public string ToolTip { get; private set; }
        public string Hint { get; private set; }
        public string Callback { get; private set; }
        public string UpdateCallback { get; private set; }
        public List<HostCommandItem> Items { get; private set; }

        public int CmdID { get; private set; }
        public int FlyoutType { get; set; }

        public void AddCommandItem(string name, string hint, int imageIndex, string callbackFunction, string updateCallbackFunction)
        {
            Items.Add(new HostCommandItem { Name = name, Hint = hint, ImageIndex = imageIndex, Callback = callbackFunction, EnableMethod = updateCallbackFunction });
        }

        public void RemoveAllCommandItems()
        {
            Items.Clear();
        }
    }

    /// <summary>A command tab for one document type.</summary>
    public class HostCommandTab : CommandTab
    {
        public HostCommandTab(int documentType, string title)
        {
            DocumentType = documentType;
            Title = title;
            Boxes = new List<HostCommandTabBox>();
        }

        public int DocumentType { get; private set; }
        public string Title { get; private set; }
        public List<HostCommandTabBox> Boxes { get; private set; }

        public CommandTabBox AddCommandTabBox()
        {
            HostCommandTabBox box = new HostCommandTabBox();
            Boxes.Add(box);
            return box;
        }

        public void AddSeparator(CommandTabBox box, int commandId)
        {
            HostCommandTabBox hostBox = box as HostCommandTabBox;
            if (hostBox != null)
            {
                hostBox.SeparatorsBefore.Add(commandId);
            }
        }
    }

    /// <summary>A box of buttons on a tab: command ids with their text display options.</summary>
    public class HostCommandTabBox : CommandTabBox
    {
        public HostCommandTabBox()
        {
            CommandIds = new List<int>();
            TextDisplays = new List<int>();
            SeparatorsBefore = new List<int>();
        }

        public List<int> CommandIds { get; private set; }
        public List<int> TextDisplays { get; private set; }

        /// <summary>Command ids that have a separator before them.</summary>
        public List<int> SeparatorsBefore { get; private set; }

        public void AddCommands(int[] commandIds, int[] textDisplays)
        {
            if (commandIds != null)
            {
                CommandIds.AddRange(commandIds);
            }

            if (textDisplays != null)
            {
                TextDisplays.AddRange(textDisplays);
            }
        }
    }
}
