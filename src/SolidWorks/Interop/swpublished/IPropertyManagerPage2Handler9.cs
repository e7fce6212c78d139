/*
 * Callback contract, declared for COM on IUnknown, that the page's host calls as the page
 * activates and closes and as its controls change. The interface binds by vtable slot, so these
 * methods must keep this exact order and these signatures. Inserting, removing or reordering a
 * method shifts every later slot and sends calls to the wrong method. Most per-control callbacks
 * pass the control's integer Id first.
 */
using System.Runtime.InteropServices;

namespace SolidWorks.Interop.swpublished
{

#pragma warning disable CS1591


  [Guid("46bb87b4-aff4-4e3f-b77e-b459356f660c")]
  [ComImport]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [TypeIdentifier]
  public  interface IPropertyManagerPage2Handler9
  {
    void AfterActivation();

    void OnClose([In] int Reason);

    void AfterClose();

    bool OnHelp();

    bool OnPreviousPage();

    bool OnNextPage();

    bool OnPreview();

    void OnWhatsNew();

    void OnUndo();

    void OnRedo();

    bool OnTabClicked([In] int Id);

    void OnGroupExpand([In] int Id, [In] bool Expanded);

    void OnGroupCheck([In] int Id, [In] bool Checked);

    void OnCheckboxCheck([In] int Id, [In] bool Checked);

    void OnOptionCheck([In] int Id);

    void OnButtonPress([In] int Id);

    /// <summary>
    /// Text arrives as a BSTR and is marshalled into a managed string.
    /// </summary>
    void OnTextboxChanged([In] int Id, [In, MarshalAs(UnmanagedType.BStr)] string Text);

    void OnNumberboxChanged([In] int Id, [In] double Value);

    void OnComboboxEditChanged([In] int Id, [In, MarshalAs(UnmanagedType.BStr)] string Text);

    void OnComboboxSelectionChanged([In] int Id, [In] int Item);

    void OnListboxSelectionChanged([In] int Id, [In] int Item);

    void OnSelectionboxFocusChanged([In] int Id);

    void OnSelectionboxListChanged([In] int Id, [In] int Count);

    void OnSelectionboxCalloutCreated([In] int Id);

    void OnSelectionboxCalloutDestroyed([In] int Id);

    /// <summary>
    /// Selection arrives marshalled as an IDispatch object. ItemText is a BSTR passed by reference,
    /// so a value the handler assigns to it is marshalled back to the caller.
    /// </summary>
    bool OnSubmitSelection([In] int Id, [In, MarshalAs(UnmanagedType.IDispatch)] object Selection, [In] int SelType, [In, MarshalAs(UnmanagedType.BStr), Out] ref string ItemText);

    int OnActiveXControlCreated([In] int Id, [In] bool Status);

    void OnSliderPositionChanged([In] int Id, [In] double Value);

    void OnSliderTrackingCompleted([In] int Id, [In] double Value);

    bool OnKeystroke([In] int Wparam, [In] int Message, [In] int Lparam, [In] int Id);

    void OnPopupMenuItem([In] int Id);

    void OnPopupMenuItemUpdate([In] int Id, [In] ref int retval);

    void OnGainedFocus([In] int Id);

    void OnLostFocus([In] int Id);

    int OnWindowFromHandleControlCreated([In] int Id, [In] bool Status);

    void OnListboxRMBUp([In] int Id, [In] int PosX, [In] int PosY);

    void OnNumberBoxTrackingCompleted([In] int Id, [In] double Value);
  }

#pragma warning restore CS1591
}
