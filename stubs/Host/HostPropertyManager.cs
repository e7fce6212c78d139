// Stand-in for the CAD host's property-manager pages: keeps the groups and controls the add-in adds and
// calls the page's handler the way the page's buttons do (OnClose, then AfterClose).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swpublished;

namespace Host
{
    /// <summary>A property-manager page with its handler.</summary>
    public class HostPropertyManagerPage : IPropertyManagerPage2
    {
        /// <summary>The reason OnClose gets for the OK button; the add-in treats any other as cancel.</summary>
        public const int OkayReason = 1;

        /// <summary>The reason OnClose gets for the Cancel button.</summary>
        public const int CancelReason = 2;

        private readonly HostApplication m_app;

        public HostPropertyManagerPage(HostApplication app, string title, int options, object handler)
        {
            m_app = app;
            Title = title;
            Options = options;
            Handler = handler;
            Groups = new List<HostPageGroup>();
            DisabledButtons = new HashSet<int>();
        }

        public string Title { get; set; }
        public int Options { get; private set; }
        public object Handler { get; private set; }
        public List<HostPageGroup> Groups { get; private set; }
        public HashSet<int> DisabledButtons { get; private set; }
        public bool IsShown { get; private set; }
        public string Message { get; private set; }
        public string MessageCaption { get; private set; }

        private IPropertyManagerPage2Handler9 PageHandler
        {
            get { return Handler as IPropertyManagerPage2Handler9; }
        }

        public object AddGroupBox(int id, string caption, int options)
        {
            return IAddGroupBox(id, caption, options);
        }

        public IPropertyManagerPageGroup IAddGroupBox(int id, string caption, int options)
        {
            HostPageGroup group = new HostPageGroup(id, caption, options);
            Groups.Add(group);
            return group;
        }

        /// <summary>Shows the page (it becomes the host's open page) and tells the handler it is active.</summary>
        public void Show2(int options)
        {
            IsShown = true;
            m_app.OpenPage = this;
            if (PageHandler != null)
            {
                PageHandler.AfterActivation();
            }
        }

        /// <summary>Closes the page as its OK (true) or Cancel (false) button does.</summary>
        public void Close(bool okay)
        {
            CloseWith(okay ? OkayReason : CancelReason);
        }

        /// <summary>
        /// Calls the handler's OnClose with the reason; when it throws a COMException the page stays open
        /// (that is how a handler refuses to close) and false is returned. Otherwise the page closes and the
        /// handler's AfterClose runs.
        /// </summary>
        public bool CloseWith(int reason)
        {
            if (!IsShown)
            {
                return false;
            }

            if (PageHandler != null)
            {
                try
                {
                    PageHandler.OnClose(reason);
                }
                catch (COMException e)
                {
                    m_app.Log("page '" + Title + "' stays open: OnClose refused (" + e.Message + ")");
                    return false;
                }
            }

            IsShown = false;
            if (m_app.OpenPage == this)
            {
                m_app.OpenPage = null;
            }

            if (PageHandler != null)
            {
                PageHandler.AfterClose();
            }

            return true;
        }

        public void EnableButton(int buttonType, bool enable)
        {
            if (enable)
            {
                DisabledButtons.Remove(buttonType);
            }
            else
            {
                DisabledButtons.Add(buttonType);
            }
        }

        /// <summary>
        /// A pick made while the page is open goes to the first selection box whose filters take its type
        /// (OnSubmitSelection, then OnSelectionboxListChanged). Answers the box, or null when none took it.
        /// </summary>
        public HostPageControl SubmitSelection(object item, swSelectType_e selType)
        {
            foreach (HostPageGroup group in Groups)
            {
                foreach (HostPageControl box in group.Controls)
                {
                    if (box.ControlType != swPropertyManagerPageControlType_e.swControlType_Selectionbox || !box.Takes(selType))
                    {
                        continue;
                    }

                    string itemText = "";
                    if (PageHandler != null && !PageHandler.OnSubmitSelection(box.Id, item, (int)selType, ref itemText))
                    {
                        return null;
                    }

                    if (box.SingleEntityOnly)
                    {
                        box.Items.Clear();
                    }

                    box.Items.Add(item);
                    if (PageHandler != null)
                    {
                        PageHandler.OnSelectionboxListChanged(box.Id, box.Items.Count);
                    }

                    return box;
                }
            }

            return null;
        }

        public void SetMessage3(string message, int visibility, int expanded, string caption)
        {
            Message = message;
            MessageCaption = caption;
        }
    }

    /// <summary>A group box of a page with its controls.</summary>
    public class HostPageGroup : IPropertyManagerPageGroup
    {
        public HostPageGroup(int id, string caption, int options)
        {
            Id = id;
            Caption = caption;
            Options = options;
            Controls = new List<HostPageControl>();
            Visible = true;
        }

        public int Id { get; private set; }
        public int Options { get; private set; }
        public List<HostPageControl> Controls { get; private set; }
        public string Caption { get; set; }
        public bool Expanded { get; set; }
        public bool Visible { get; set; }

        public object AddControl(int id, short controlType, string caption, short leftAlign, int options, string tip)
        {
            HostPageControl control = new HostPageControl(id, (swPropertyManagerPageControlType_e)controlType, caption, tip);
            Controls.Add(control);
            return control;
        }
    }

    /// <summary>A control of a page (selection box or window holder, as the add-in adds them).</summary>
    public class HostPageControl : IPropertyManagerPageSelectionbox, IPropertyManagerPageWindowFromHandle,
        IPropertyManagerPageCheckbox, IPropertyManagerPageCombobox, IPropertyManagerPageLabel, IPropertyManagerPageNumberbox
    {
        public HostPageControl(int id, swPropertyManagerPageControlType_e controlType, string caption, string tip)
        {
            Id = id;
            ControlType = controlType;
            Caption = caption;
            Tip = tip;
        }

        public int Id { get; private set; }
        public swPropertyManagerPageControlType_e ControlType { get; private set; }
        public string Caption { get; private set; }
        public string Tip { get; private set; }
        public bool AllowMultipleSelectOfSameEntity { get; set; }
        public bool AllowSelectInMultipleBoxes { get; set; }
        public bool SingleEntityOnly { get; set; }
        public int Height { get; set; }
        public object SelectionFilters { get; private set; }

        /// <summary>The handle of the window shown in a window holder.</summary>
        public long WindowHandle { get; private set; }

        /// <summary>What a selection box holds.</summary>
        public List<object> Items { get; } = new List<object>();

        /// <summary>Whether a selection box's filters take this type (no filters: every type).</summary>
        public bool Takes(swSelectType_e selType)
        {
            System.Collections.IEnumerable filters = SelectionFilters as System.Collections.IEnumerable;
            if (filters == null)
            {
                return true;
            }

            foreach (object filter in filters)
            {
                if (Convert.ToInt32(filter) == (int)selType)
                {
                    return true;
                }
            }

            return false;
        }

        public void SetSelectionFilters(object filters) { SelectionFilters = filters; }
        public void SetWindowHandlex64(long handle) { WindowHandle = handle; }
    }
}
