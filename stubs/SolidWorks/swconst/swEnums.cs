// Stand-in for the CAD host's constant enums (swconst), as far as the add-in names them.
// Values are sequential unless the add-in's code implies them (noted per enum).
namespace SolidWorks.Interop.swconst
{
    /// <summary>
    /// Length units. The add-in casts combo box indices to this enum (UIImportOptions, GlobalOptionsWindow),
    /// listing "Millimeters, Centimeters, Meters, Inches, Feet, Feet Inches, Angstroms, Nanometers, Microns,
    /// Mils, UIN" in that order, so the values follow that order.
    /// </summary>
    public enum swLengthUnit_e
    {
        swMM = 0,
        swCM = 1,
        swMETER = 2,
        swINCHES = 3,
        swFEET = 4,
        swFEETINCHES = 5,
        swANGSTROM = 6,
        swNANOMETER = 7,
        swMICRON = 8,
        swMIL = 9,
        swUIN = 10,
    }

    /// <summary>Icon of a message to the user.</summary>
    public enum swMessageBoxIcon_e
    {
        swMbWarning,
    }

    /// <summary>Buttons of a message to the user.</summary>
    public enum swMessageBoxBtn_e
    {
        swMbOk,
        swMbYesNo,
    }

    /// <summary>
    /// The button the user pressed in a message to the user (the host answers with all three). SwUtilities.cs
    /// compares the Yes/No answer with DialogResult.Yes, so Yes is 6; SwAddin.EnableAndEvents.cs stops on 3 from a Yes/No
    /// message, so No is 3.
    /// </summary>
    public enum swMessageBoxResult_e
    {
        swMbHitOk,
        swMbHitYes = 6,
        swMbHitNo = 3,
    }

    /// <summary>
    /// Kinds of documents. SwAddin.Menus.cs builds its command tabs for the document types 1, 2 and 3 and
    /// names them "1 part, 2 assembly, 3 drawing", so part is 1 and assembly 2.
    /// </summary>
    public enum swDocumentTypes_e
    {
        swDocPART = 1,
        swDocASSEMBLY = 2,
    }

    /// <summary>Options of a property-manager page control; the add-in combines them with |.</summary>
    public enum swAddControlOptions_e
    {
        swControlOptions_Visible = 1,
        swControlOptions_Enabled = 2,
    }

    /// <summary>Kinds of property-manager page controls.</summary>
    public enum swPropertyManagerPageControlType_e
    {
        swControlType_Selectionbox,
        swControlType_WindowFromHandle,
    }

    /// <summary>Left alignment of a property-manager page control.</summary>
    public enum swPropertyManagerPageControlLeftAlign_e
    {
        swControlAlign_LeftEdge,
        swControlAlign_Indent,
    }

    /// <summary>Buttons of a property-manager page.</summary>
    public enum swPropertyManagerPageButtons_e
    {
        swPropertyManagerPageButton_Okay = 1,
        swPropertyManagerPageButton_Cancel,
    }

    /// <summary>
    /// Options of a property-manager page; the add-in combines them with |, and EditSubdPMPage passes
    /// 18435 (bits 1 and 2 set) for a page with both buttons.
    /// </summary>
    public enum swPropertyManagerPageOptions_e
    {
        swPropertyManagerOptions_OkayButton = 1,
        swPropertyManagerOptions_CancelButton = 2,
    }

    /// <summary>Status of creating a property-manager page.</summary>
    public enum swPropertyManagerPageStatus_e
    {
        swPropertyManagerPage_Okay,
    }


    /// <summary>Visibility of a property-manager page message.</summary>
    public enum swPropertyManagerPageMessageVisibility
    {
        swImportantMessageBox,
    }

    /// <summary>
    /// Whether a property-manager page message is expanded. EditSubdPMPage passes its own constant
    /// MessageExpand = 1 in the same argument, so swMessageBoxExpand is 1.
    /// </summary>
    public enum swPropertyManagerPageMessageExpanded
    {
        swMessageBoxExpand = 1,
    }

    /// <summary>Kinds of bodies.</summary>
    public enum swBodyType_e
    {
        swAllBodies,
        swSolidBody,
    }

    /// <summary>Kinds of camera positions.</summary>
    public enum swCameraPositionType_e
    {
        swCameraPositionType_Cartesian,
    }

    /// <summary>Styles of a command flyout.</summary>
    public enum swCommandFlyoutStyle_e
    {
        swCommandFlyoutStyle_Simple,
    }

    /// <summary>Where a command item shows; the add-in passes it as an int.</summary>
    public enum swCommandItemType_e
    {
        swToolbarItem,
    }

    /// <summary>
    /// Flyout style of a command tab button. SwAddin.Menus.cs ORs it with a swCommandTabButtonTextDisplay_e value
    /// (1, 2 or 4) "into one options value", so it is a flag of its own: the next bit, 8.
    /// </summary>
    public enum swCommandTabButtonFlyoutStyle_e
    {
        swCommandTabButton_ActionFlyout = 8,
    }

    /// <summary>Feature suppression actions.</summary>
    public enum swFeatureSuppressionAction_e
    {
        swSuppressFeature,
    }

    /// <summary>Configurations a change applies to.</summary>
    public enum swInConfigurationOpts_e
    {
        swThisConfiguration,
    }

    /// <summary>Where the rollback bar moves to.</summary>
    public enum swMoveRollbackBarTo_e
    {
        swMoveRollbackBarToBeforeFeature,
        swMoveRollbackBarToPreviousPosition,
    }

    /// <summary>
    /// Result of comparing two persistent ids. The add-in compares IsSamePersistentID both with
    /// swObjectSame and with 1, so swObjectSame is 1 (the host answers swObjectNotSame for different ids).
    /// </summary>
    public enum swObjectEquality_e
    {
        swObjectNotSame = 0,
        swObjectSame = 1,
    }

    /// <summary>Which display state a query names.</summary>
    public enum swDisplayStateOpts_e
    {
        swSpecifyDisplayState,
    }

    /// <summary>Which display-state setting a query reads.</summary>
    public enum swDisplayStateSetting_e
    {
        swDisplayStateComponentMode,
    }

    /// <summary>Display mode of a component; the add-in switches on these values.</summary>
    public enum swComponentDisplaySetting_e
    {
        swComponentResolved,
        swComponentLightweight,
        swComponentLarge,
        swComponentSuppressed,
        swComponentHideOpt,
    }

    /// <summary>
    /// Which sketch lines a count includes. SwUtilities.TessellationAndSketch.cs passes 1 where SwSketchToIw.cs passes
    /// swSketchLineFilterData for the same count, so swSketchLineFilterData is 1.
    /// </summary>
    public enum swSketchLineFilter_e
    {
        swSketchLineFilterData = 1,
    }
}
