// Stand-in declarations of the CAD host's property-manager page API (sldworks): the page, its groups and the
// controls the add-in adds, as far as the add-in calls them.
namespace SolidWorks.Interop.sldworks
{
    /// <summary>A property-manager page; its events go to the handler given when it was created.</summary>
    public interface IPropertyManagerPage2
    {
        /// <summary>The page's title.</summary>
        string Title { get; set; }

        /// <summary>Adds a group box.</summary>
        object AddGroupBox(int id, string caption, int options);

        /// <summary>Adds a group box.</summary>
        IPropertyManagerPageGroup IAddGroupBox(int id, string caption, int options);

        /// <summary>Shows the page.</summary>
        void Show2(int options);

        /// <summary>Closes the page as its OK (true) or Cancel (false) button does.</summary>
        void Close(bool okay);

        /// <summary>Enables or disables a page button (swPropertyManagerPageButtons_e or the add-in's ids).</summary>
        void EnableButton(int buttonType, bool enable);

        /// <summary>Shows a message at the top of the page.</summary>
        void SetMessage3(string message, int visibility, int expanded, string caption);
    }

    /// <summary>A group box of a property-manager page.</summary>
    public interface IPropertyManagerPageGroup
    {
        /// <summary>The group's caption.</summary>
        string Caption { get; set; }

        /// <summary>Whether the group is expanded.</summary>
        bool Expanded { get; set; }

        /// <summary>Whether the group shows.</summary>
        bool Visible { get; set; }

        /// <summary>Adds a control (swPropertyManagerPageControlType_e) and answers it.</summary>
        object AddControl(int id, short controlType, string caption, short leftAlign, int options, string tip);
    }

    /// <summary>A selection box control.</summary>
    public interface IPropertyManagerPageSelectionbox
    {
        /// <summary>Whether one entity may be listed twice.</summary>
        bool AllowMultipleSelectOfSameEntity { get; set; }

        /// <summary>Whether a selection may also go to other boxes.</summary>
        bool AllowSelectInMultipleBoxes { get; set; }

        /// <summary>Whether the box keeps one entity only.</summary>
        bool SingleEntityOnly { get; set; }

        /// <summary>Height of the box.</summary>
        int Height { get; set; }

        /// <summary>The kinds of entities the box takes (swSelectType_e array).</summary>
        void SetSelectionFilters(object filters);
    }

    /// <summary>A control that hosts a window given by its handle.</summary>
    public interface IPropertyManagerPageWindowFromHandle
    {
        /// <summary>Height of the control.</summary>
        int Height { get; set; }

        /// <summary>The window shown in the control.</summary>
        void SetWindowHandlex64(long handle);
    }

    /// <summary>A check box control.</summary>
    public interface IPropertyManagerPageCheckbox
    {
    }

    /// <summary>A combo box control.</summary>
    public interface IPropertyManagerPageCombobox
    {
    }

    /// <summary>A label control.</summary>
    public interface IPropertyManagerPageLabel
    {
    }

    /// <summary>A number box control.</summary>
    public interface IPropertyManagerPageNumberbox
    {
    }
}
