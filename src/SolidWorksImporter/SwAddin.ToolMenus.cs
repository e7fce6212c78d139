/*
 * Builds the add-in's SolidWorks menus and toolbar flyouts. Two builder methods create command
 * groups through CmdGrpMgr, each under a backslash-separated path that starts with the dropdown
 * title. Each flyout callback fetches its flyout from iCmdMgr by an ID field held elsewhere in the
 * class, clears it and re-adds its items. Every item names its execute and enable handlers as
 * strings. Each flyout has a paired Enable method that sets the button's state by OR-ing the
 * enable checks of the labels it lists. CmdGrpMgr, iCmdMgr, the flyout ID fields and the
 * EnableFunction, EnableInterpolation and mode-check methods are shared with the rest of the
 * partial class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;

using SolidWorks.Interop.swconst;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swpublished;

using SolidWorksTools;
using SolidWorksTools.File;

using Microsoft.Win32;

using ActiproSoftware.Text;
using ActiproSoftware.Windows.Shapes;

using comtypes;

using TeltaZo.Geometry;
using TeltaZo.Adapters.SolidWorks.SolidManagement;

using TeltaZo.Power.Platform;
using TeltaZo.Power.Platform.ActionManager;
using TeltaZo.Power.Platform.Resources.Strings;
using TeltaZo.Power.Platform.Utilities;

using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.AddIn;
using TeltaZo.SubdivisionLibrary.API;
using TeltaZo.SubdivisionLibrary.Composite;
using TeltaZo.SubdivisionLibrary.Commands.Generic;
using TeltaZo.SubdivisionLibrary.Resources.Strings;

using TeltaZo.Validation;

namespace SolidWorksImporter
{
    public partial class SwAddin : ISwAddin
    {
        #region UI Methods

        /// <summary>
        /// Creates the "Specialized Tools" command group, adds seven items to it and nests a
        /// "Boundary" sub-group with three boundary items. Each AddCommandItem call passes a label,
        /// a tooltip, an icon index and a command label. The icon index is an int cast from
        /// whichever icon enum holds that picture (StdIcons16, Std32Icons or MeshIcons25 here). The
        /// nested group is finalized before the parent, and the method returns nothing, unlike
        /// AddAlignMenu.
        /// </summary>
        private void AddSpecializedToolsMenu()
        {
            // The path is the dropdown title and the group title joined by a backslash, e.g.
            // "<dropdown>\<specialized tools>". The Boundary sub-group below extends it by a third
            // segment.
            string path =
                CommandStrings.UI_DropdownTitle + "\\" +
                CommandStrings.UI_SpecToolsGroupTitle;

            // Only the path comes from CommandStrings; the second argument is the fixed English
            // string "Specialized Tools".
            CommandGroup menu = CmdGrpMgr.CreateCommandGroup(
                path, "Specialized Tools"
                );
  
            
            // Only this item passes explicit callback strings. "CommandStackPlayer" is the method
            // to run, and "EnableFunction(CommandStackPlayer)" is the enable check with its
            // argument. The other items in this group pass a CommandLabels value instead.
            menu.AddCommandItem(
                CommandStrings.ScriptPlayer_Lbl_CmdStackPlayer,
                CommandStrings.ScriptPlayer_Tip_CmdStackPlayer,
                (int)StdIcons16.CommandStackPlayer,
                "CommandStackPlayer",
                "EnableFunction(CommandStackPlayer)");
                
            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_Hinge,
                CommandStrings.UISubDMod_Tip_Hinge,
                (int)StdIcons16.FaceHinge,
                CommandLabels.FaceHinge);

            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_SubDSelected,
                CommandStrings.UISubDMod_Tip_SubDSelected,
                (int)Std32Icons.SubDSelected,
                CommandLabels.SubDSelected);

            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_CurveSelected,
                CommandStrings.UISubDMod_Tip_CurveSelected,
                (int)MeshIcons25.CurveTool,
                CommandLabels.CurveSelected);
                             
            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_FlipFaces,
                CommandStrings.UISubDMod_Tip_FlipFaces,
                (int)Std32Icons.FlipNormals,
                CommandLabels.FlipFaces);

            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_Thicken,
                CommandStrings.UISubDMod_Tip_Thicken,
                (int)StdIcons16.Thicken,
                CommandLabels.Thicken);

            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_CollapseCmdStack,
                CommandStrings.UISubDMod_Tip_CollapseCmdStack,
                (int)Std32Icons.CollapseCommandStack,
                CommandLabels.CollapseCommandStack
                );

            // The sub-group path rebuilds the parent's two segments instead of reusing path.
            // Renaming either title string moves parent and child together, but changing how path
            // is composed above does not carry over to this line.
            CommandGroup submenu = CmdGrpMgr.CreateSubCommandGroup(
                CommandStrings.UI_DropdownTitle + "\\" +
                CommandStrings.UI_SpecToolsGroupTitle + "\\" +
                CommandStrings.UI_BoundaryGroupTitle,
                "Boundary");
            
            // The three boundary items, for a surface boundary, clearing all boundaries and
            // clearing one, all use CommandLabels values and go into the sub-group, not the parent
            // menu.
            submenu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_Boundary,
                CommandStrings.UISubDMod_Tip_Boundary,
                (int)MeshIcons20.StepThrough,
                CommandLabels.SurfaceBoundary
                );

            submenu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_ClearAllBoundary,
                CommandStrings.UISubDMod_Tip_CleraAllBoundary,
                (int)MeshIcons20.DeleteFaceBoundaries,
                CommandLabels.ClearAllSurfaceBoundaries
                );

            submenu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_BoundaryClear,
                CommandStrings.UISubDMod_Tip_BoundaryClear,
                (int)StdIcons16.LocalEarth,
                CommandLabels.ClearSurfaceBoundary
                );

            // The child group is finalized first, with true, and only then the parent; both
            // finalize calls keep that child-then-parent order.
            submenu.FinalizeGroup(true);

            // The parent is finalized last, after its sub-group is complete.
            menu.FinalizeGroup(true);
        }

        /// <summary>
        /// Builds the "Alignment Tools" group in four blocks separated by AddSpacer: axis alignment
        /// (X, Y, Z), relational alignment (linear, parallel, perpendicular, equal length,
        /// coplanar), flattening (general and per axis) and snap to plane. It returns the finalized
        /// group so the caller can keep a reference to it.
        /// </summary>
        private CommandGroup AddAlignMenu()
        {
            // This uses the same dropdown-title-plus-group-title scheme as the specialized tools
            // path, with the alignment group title as the second segment.
            string path =
                CommandStrings.UI_DropdownTitle + "\\" +
                CommandStrings.UI_AlignmentToolsGroupTitle;

            CommandGroup menu = CmdGrpMgr.CreateCommandGroup(
                path, "Alignment Tools"
                );

            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_AlignXAxis,
                CommandStrings.UISubDMod_Tip_AlignXAxis,
                (int)StdIcons16.AlignX,
                CommandLabels.AlignX);
  
            
            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_AlignYAxis,
                CommandStrings.UISubDMod_Tip_AlignYAxis,
                (int)StdIcons16.AlignY,
                CommandLabels.AlignY);

            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_AlignZAxis,
                CommandStrings.UISubDMod_Tip_AlignZAxis,
                (int)StdIcons16.AlignZ,
                CommandLabels.AlignZ);

            // The spacer splits the axis items from the relational ones. Moving an AddCommandItem
            // call across a spacer moves that item into the neighbouring visual block.
            menu.AddSpacer();

            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_AlignLinear,
                CommandStrings.UISubDMod_Tip_AlignLinear,
                (int)StdIcons16.AlignLinear,
                CommandLabels.AlignLinear);

            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_AlignParallel,
                CommandStrings.UISubDMod_Tip_AlignParallel,
                (int)StdIcons16.AlignParallel,
                CommandLabels.AlignParallel);
                
            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_AlignPerp,
                CommandStrings.UISubDMod_Tip_AlignPerp,
                (int)StdIcons16.AlignPerpendicular,
                CommandLabels.AlignPerpendicular);
              
            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_AlignEqLength,
                CommandStrings.UISubDMod_Tip_AlignEqLength,
                (int)StdIcons16.AlignEqualLength,
                CommandLabels.AlignEqualLength);

            // The coplanar item takes its icon from Std32Icons, while the other alignment items
            // use StdIcons16.
            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_AlignCoplanar,
                CommandStrings.UISubDMod_Tip_AlignCoplanar,
                (int)Std32Icons.MatchField,
                CommandLabels.AlignCoplanar);
                
               
            // Second spacer, between the relational alignment items and the flatten items.
            menu.AddSpacer();

            // The four flatten items all take icons from SubDIcons24; the general Flatten comes
            // first, then X, Y and Z.
            menu.AddCommandItem(
                  CommandStrings.UISubDMod_Lbl_Flatten,
                  CommandStrings.UISubDMod_Tip_Flatten,
                  (int)SubDIcons24.Flatten,
                  CommandLabels.Flatten);
            
            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_FlattenX,
                CommandStrings.UISubDMod_Tip_FlattenX,
                (int)SubDIcons24.FlattenXAxis,
                CommandLabels.FlattenX);

            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_FlattenY,
                CommandStrings.UISubDMod_Tip_FlattenY,
                (int)SubDIcons24.FlattenYAxis,
                CommandLabels.FlattenY);

            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_FlattenZ,
                CommandStrings.UISubDMod_Tip_FlattenZ,
                (int)SubDIcons24.FlattenZAxis,
                CommandLabels.FlattenZ);

            // Third spacer, isolating the snap-to-plane item at the end of the group.
            menu.AddSpacer();
                     
            // The label, tooltip and icon match the snap item in the edit-mesh flyout, but this
            // one runs CommandLabels.SnapGeomToPlane rather than SnapMeshGeomToPlane.
            menu.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_SnapGeomToPlane,
                CommandStrings.UISubDMod_Tip_SnapGeomToPlane,
                (int)SubDIcons24.XYPlane,
                CommandLabels.SnapGeomToPlane);

           

            // The group is finalized before it is returned, so the caller receives a completed
            // group.
            menu.FinalizeGroup(true);
            return menu;

        }

        /// <summary>
        /// Refills the flip-normals flyout. It looks up the group by flipNormalsFlyoutGroupID,
        /// empties it and adds the whole-mesh and selected-mesh flip items.
        /// </summary>
        public void AddNormalsFlyoutCallback()
        {
            FlyoutGroup flyGrp = iCmdMgr.GetFlyoutGroup(flipNormalsFlyoutGroupID);
           // Clearing first keeps the flyout at exactly two items on every call; without it each
           // call would append another pair.
           flyGrp.RemoveAllCommandItems();
     
            // The callback strings wrap one label in two methods: "ExecuteCommand(" + label + ")"
            // runs it and "EnableFunction(" + label + ")" decides its item state. The run and
            // enable handlers therefore always refer to the same command.
            flyGrp.AddCommandItem(
                 CommandStrings.UISubDMod_Lbl_FlipRefMeshNormals,
                CommandStrings.UISubDMod_Tip_FlipRefMeshNormals,
                (int)Std32Icons.FlipNormals,
                "ExecuteCommand(" + CommandLabels.FlipMeshNormals + ")",
                "EnableFunction(" + CommandLabels.FlipMeshNormals + ")");

            // This item has its own label but reuses the whole-mesh item's tooltip and icon.
            flyGrp.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_FlipSelRefMeshNormals,
                CommandStrings.UISubDMod_Tip_FlipRefMeshNormals,
                (int)Std32Icons.FlipNormals,
                "ExecuteCommand(" + CommandLabels.FlipSelectedMeshNormals + ")",
                "EnableFunction(" + CommandLabels.FlipSelectedMeshNormals + ")");
           
            // The flyout type is set after the items are added, to swToolbarItem.
            flyGrp.FlyoutType = (int)swCommandItemType_e.swToolbarItem;
        }

        /// <summary>
        /// Enables the flip-normals button if any of three labels gets 1 from EnableFunction. The
        /// || stops at the first 1. If FlipMeshNormals gives 0 and FlipSelectedMeshNormals gives 1,
        /// RebuildMeshNormals is never called and enable1 is returned. If all three give anything
        /// other than 1, the result is disable0.
        /// </summary>
        public int AddNormalsFlyoutEnable()
        {
            if (EnableFunction(CommandLabels.FlipMeshNormals) == 1 ||
                EnableFunction(CommandLabels.FlipSelectedMeshNormals) == 1 ||
                EnableFunction(CommandLabels.RebuildMeshNormals) == 1)                
                return (int)CommandManagerItemEnableState.enable1;
            // Reached only when none of the three checks returned exactly 1.
            return (int)CommandManagerItemEnableState.disable0;
        }

        /// <summary>
        /// Refills the edit-mesh flyout from editMeshFlyoutGroupID with the same clear-then-add
        /// pattern: orient to plane, center the selection on the plane, and snap mesh geometry to
        /// the plane.
        /// </summary>
        public void AddEditMeshFlyoutCallback()
        {
            FlyoutGroup flyGrp = iCmdMgr.GetFlyoutGroup(editMeshFlyoutGroupID);
            flyGrp.RemoveAllCommandItems();

            flyGrp.AddCommandItem(
                 CommandStrings.UISubDMod_Lbl_OrientToPlane,
                CommandStrings.UISubDMod_Tip_OrientToPlane,
                (int)ActionIcons20.AlignToPlane,
                "ExecuteCommand(" + CommandLabels.OrientToPlane + ")",
                "EnableFunction(" + CommandLabels.OrientToPlane + ")");

            flyGrp.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_CenterSelection,
                CommandStrings.UISubDMod_Tip_CenterSelection,
                (int)ActionIcons20.CenterSelectedPatchByBB,
                "ExecuteCommand(" + CommandLabels.CenterSelectionOnPlane + ")",
                "EnableFunction(" + CommandLabels.CenterSelectionOnPlane + ")");

            flyGrp.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_SnapGeomToPlane,
                CommandStrings.UISubDMod_Tip_SnapGeomToPlane,
                (int)SubDIcons24.XYPlane,
                "ExecuteCommand(" + CommandLabels.SnapMeshGeomToPlane + ")",
                "EnableFunction(" + CommandLabels.SnapMeshGeomToPlane + ")");

            // Set last, once the three items are in place.
            flyGrp.FlyoutType = (int)swCommandItemType_e.swToolbarItem;

        }

        /// <summary>
        /// Checks exactly the three labels the edit-mesh callback adds, so the button enables
        /// whenever at least one of its items would, and evaluation stops at the first 1.
        /// </summary>
        public int AddEditMeshFlyoutEnable()
        {
            if (EnableFunction(CommandLabels.OrientToPlane) == 1 ||
                EnableFunction(CommandLabels.CenterSelectionOnPlane) == 1 ||
                EnableFunction(CommandLabels.SnapMeshGeomToPlane) == 1)
                return (int)CommandManagerItemEnableState.enable1;
            return (int)CommandManagerItemEnableState.disable0;
        }

        /// <summary>
        /// Refills the interpolation flyout from interpolationFlyoutGroupID. Its items go through
        /// ExecuteInterpolation and EnableInterpolation rather than ExecuteCommand and
        /// EnableFunction, so both running and enabling use that separate pair.
        /// </summary>
        public void AddInterpolationFlyoutCallback()
        {
            FlyoutGroup flyGrp = iCmdMgr.GetFlyoutGroup(interpolationFlyoutGroupID);
            flyGrp.RemoveAllCommandItems();

            flyGrp.AddCommandItem(
                 CommandStrings.UISubDApp_Lbl_AddInterpolationMesh,
                CommandStrings.UISubDApp_Tip_AddInterpolationMesh,
                (int)FileMenuIconsList.ToolsMenu,
                "ExecuteInterpolation(" + CommandLabels.AddInterpolation + ")",
                "EnableInterpolation(" + CommandLabels.AddInterpolation + ")");

            // Label, tooltip and icon come from the BrepTweak strings and StdIcons16, but the item
            // still goes through the interpolation pair.
            flyGrp.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_BrepTweakRemoveAll,
                CommandStrings.UISubDMod_Tip_BrepTweakRemoveAll,
                (int)StdIcons16.RemoveAllTags,
                "ExecuteInterpolation(" + CommandLabels.BrepTweakRemoveAll + ")",
                "EnableInterpolation(" + CommandLabels.BrepTweakRemoveAll + ")");
         
            flyGrp.FlyoutType = (int)swCommandItemType_e.swToolbarItem;

        }

        /// <summary>
        /// Uses EnableInterpolation on the same two labels the interpolation callback adds,
        /// matching the handlers named in those items' enable strings.
        /// </summary>
        public int AddInterpolationFlyoutEnable()
        {
            if (EnableInterpolation(CommandLabels.AddInterpolation) == 1 ||
                EnableInterpolation(CommandLabels.BrepTweakRemoveAll) == 1)
                return (int)CommandManagerItemEnableState.enable1;
            return (int)CommandManagerItemEnableState.disable0;
        }

        /// <summary>
        /// Refills the constraint flyout from constraintFlyoutGroupID with twelve items. It clears
        /// the group first, and every item uses the ExecuteCommand/EnableFunction pair around its
        /// CommandLabels value.
        /// </summary>
        public void ConstraintFlyoutCallback()
        {
            FlyoutGroup flyGrp = iCmdMgr.GetFlyoutGroup(constraintFlyoutGroupID);
            flyGrp.RemoveAllCommandItems();

            // The first item's label and tooltip come from the UI_Constraints strings, not
            // UISubDMod, and it runs AddSurfaceConstraint.
            flyGrp.AddCommandItem(
                 CommandStrings.UI_Constraints_Lbl_ImportReference,
                CommandStrings.UI_Constraints_Tip_ImportReference,
                (int)Std32Icons.ImportMeshColors,
                "ExecuteCommand(" + CommandLabels.AddSurfaceConstraint + ")",
                "EnableFunction(" + CommandLabels.AddSurfaceConstraint + ")");

            flyGrp.AddCommandItem(
                 CommandStrings.UISubDMod_Lbl_ConstrainToFace,
                CommandStrings.UISubDMod_Tip_ConstrainToFace,
                (int)StdIcons16.RingFee,
                "ExecuteCommand(" + CommandLabels.ConstrainToFace + ")",
                "EnableFunction(" + CommandLabels.ConstrainToFace + ")");

            flyGrp.AddCommandItem(
                 CommandStrings.UISubDMod_Lbl_ConstrainToEdge,
                CommandStrings.UISubDMod_Tip_ConstrainToEdge,
                (int)StdIcons16.LineCap,
                "ExecuteCommand(" + CommandLabels.ConstrainToEdge + ")",
                "EnableFunction(" + CommandLabels.ConstrainToEdge + ")");
                

            flyGrp.AddCommandItem(
                 CommandStrings.UISubDMod_Lbl_ConstrainToVertex,
                CommandStrings.UISubDMod_Tip_ConstrainToVertex,
                (int)SubDIcons24.Vertex,
                "ExecuteCommand(" + CommandLabels.ConstrainToVertex + ")",
                "EnableFunction(" + CommandLabels.ConstrainToVertex + ")");

            flyGrp.AddCommandItem(
                 CommandStrings.UISubDMod_Lbl_RemoveReferenceConstraint,
                CommandStrings.UISubDMod_Tip_RemoveReferenceConstraint,
                (int)SubDIcons24.Remove,
                "ExecuteCommand(" + CommandLabels.RemoveBrepConstraints + ")",
                "EnableFunction(" + CommandLabels.RemoveBrepConstraints + ")");

            flyGrp.AddCommandItem(
                 CommandStrings.UI_Constraints_Lbl_UpdateConstraint,
                CommandStrings.UI_Constraints_Tip_UpdateConstraint,
                (int)Std32Icons.ActionToComponent,
                "ExecuteCommand(" + CommandLabels.UpdateSurfaceConstraint + ")",
                "EnableFunction(" + CommandLabels.UpdateSurfaceConstraint + ")");

            flyGrp.AddCommandItem(
                 CommandStrings.UISubDMod_Lbl_RetainRatio,
                CommandStrings.UISubDMod_Tip_RetainRatio,
                (int)SubDIcons24.RetainRatio,
                "ExecuteCommand(" + CommandLabels.RetainRatio + ")",
                "EnableFunction(" + CommandLabels.RetainRatio + ")");

            flyGrp.AddCommandItem(
                 CommandStrings.UISubDMod_Lbl_RetainOffset,
                CommandStrings.UISubDMod_Tip_RetainOffset,
                (int)SubDIcons24.RetainOffset,
                "ExecuteCommand(" + CommandLabels.RetainOffset + ")",
                "EnableFunction(" + CommandLabels.RetainOffset + ")");

            flyGrp.AddCommandItem(
                 CommandStrings.UISubDMod_Lbl_SpacialConstraint,
                CommandStrings.UISubDMod_Tip_SpacialConstraint,
                (int)SubDIcons24.UpdateData,
                "ExecuteCommand(" + CommandLabels.SpacialConstraint + ")",
                "EnableFunction(" + CommandLabels.SpacialConstraint + ")");

          // Clearing constraint data and toggling constraint visibility sit next to each other
          // near the end of the list.
          flyGrp.AddCommandItem(
                 CommandStrings.UI_Constraints_Lbl_ClearBrepConstraints,
                CommandStrings.UI_Constraints_Tip_ClearBrepConstraints,
                (int)SubDIcons24.Clear,
                "ExecuteCommand(" + CommandLabels.ClearBrepConstraintData + ")",
                "EnableFunction(" + CommandLabels.ClearBrepConstraintData + ")");

            flyGrp.AddCommandItem(
                 CommandStrings.UI_Constraints_Lbl_ToggleVisibility,
                CommandStrings.UI_Constraints_Tip_ToggleVisibility,
                (int)SubDIcons24.ToggleConstraintView,
                "ExecuteCommand(" + CommandLabels.ToggleBrepConstraintVisibility + ")",
                "EnableFunction(" + CommandLabels.ToggleBrepConstraintVisibility + ")");

            flyGrp.AddCommandItem(
                CommandStrings.UISubDMod_Lbl_OverrideTangency,
                CommandStrings.UISubDMod_Tip_OverrideTangency,
                (int)StdIcons16.Tangent,
                "ExecuteCommand(" + CommandLabels.OverrideTangency + ")",
                "EnableFunction(" + CommandLabels.OverrideTangency + ")");

            // Set after all twelve items are added, as in the other flyouts.
            flyGrp.FlyoutType = (int)swCommandItemType_e.swToolbarItem;

        }
        /// <summary>
        /// Enables the constraint button if any of twelve labels gets 1 from EnableFunction; when
        /// all give 0, all twelve are evaluated. This list is kept separately from the callback. It
        /// checks AddPlaneConstraint, which the callback does not add, and does not check
        /// ToggleBrepConstraintVisibility, so that item alone never enables the button. A label
        /// added to the flyout must be added here too for it to count.
        /// </summary>
        public int ConstraintFlyoutEnable()
        {
            if (EnableFunction(CommandLabels.AddSurfaceConstraint) == 1 ||
                EnableFunction(CommandLabels.AddPlaneConstraint) == 1 ||
                EnableFunction(CommandLabels.ConstrainToFace) == 1 ||
                EnableFunction(CommandLabels.ConstrainToEdge) == 1 ||
                EnableFunction(CommandLabels.ConstrainToVertex) == 1 ||
                EnableFunction(CommandLabels.UpdateSurfaceConstraint) == 1 ||
                EnableFunction(CommandLabels.RemoveBrepConstraints) == 1 ||
                EnableFunction(CommandLabels.ClearBrepConstraintData) == 1 ||
                EnableFunction(CommandLabels.RetainRatio) == 1 ||
                EnableFunction(CommandLabels.RetainOffset) == 1 ||
                EnableFunction(CommandLabels.SpacialConstraint) == 1 ||
                
                EnableFunction(CommandLabels.OverrideTangency) == 1)
                return (int)CommandManagerItemEnableState.enable1;
            // Reached only after every listed check returned something other than 1.
            return (int)CommandManagerItemEnableState.disable0;
        }

        /// <summary>
        /// Refills the advanced flyout from advancedFlyoutGroupID with six items that open option
        /// panels and editors. Each callback is a bare method name with no argument. All six share
        /// the enable string "IsEditingModeAndNotCreating", and each item uses one string as both
        /// label and tooltip.
        /// </summary>
        public void CreateAdvancedFlyoutCallBack()
        {
            FlyoutGroup flyGrp = iCmdMgr.GetFlyoutGroup(advancedFlyoutGroupID);
            flyGrp.RemoveAllCommandItems();

            flyGrp.AddCommandItem(
                 CommandStrings.PMP_SelectionOptions,
                CommandStrings.PMP_SelectionOptions,
                (int)StdIcons16.Select,
                "SoftSelBoxClicked",
                "IsEditingModeAndNotCreating");

            flyGrp.AddCommandItem(
                CommandStrings.UIAdvGrp_SelectedVertexEditor,
                CommandStrings.UIAdvGrp_SelectedVertexEditor,
                (int)StdIcons16.Properties,
                "VertEditorClicked",
                "IsEditingModeAndNotCreating");

            flyGrp.AddCommandItem(
                 CommandStrings.UISectionGrp_SectionOptions,
                CommandStrings.UISectionGrp_SectionOptions,
                (int)StdIcons16.Section,
                "SectionClicked",
                "IsEditingModeAndNotCreating");

            flyGrp.AddCommandItem(
                 CommandStrings.UIAdvTriad_Header,
                CommandStrings.UIAdvTriad_Header,
                (int)Std32Icons.CoordinateSystem,
                "TriadClicked",
                "IsEditingModeAndNotCreating");

            // This item reuses the alignment group's title string and runs AlignmentClicked, not a
            // CommandLabels command.
            flyGrp.AddCommandItem(
                 CommandStrings.UI_AlignmentToolsGroupTitle,
                CommandStrings.UI_AlignmentToolsGroupTitle,
                (int)Std32Icons.Align,
                "AlignmentClicked",
                "IsEditingModeAndNotCreating");

            // The selection set manager item is last, with the same shared enable check as the
            // rest.
            flyGrp.AddCommandItem(
                CommandStrings.UIAdvGrp_SelectionSetManager,
                CommandStrings.UIAdvGrp_SelectionSetManager,
                (int)StdIcons16.Manage,
                "SelectionSetManagerClicked",
                "IsEditingModeAndNotCreating");

            // The toolbar item type is applied once all six panels are listed.
            flyGrp.FlyoutType = (int)swCommandItemType_e.swToolbarItem;
        }

        /// <summary>
        /// Enables the advanced flyout when its panel toggles are, that is while editing and not
        /// creating (the enable method every item of the flyout shares).
        /// </summary>
        public int CreateAdvancedFlyoutEnable()
        {
            // Every item shares this one check, so the button state follows it directly: a return
            // of 1 gives enable1 and any other value gives disable0.
            if (IsEditingModeAndNotCreating() == 1)
                return (int)CommandManagerItemEnableState.enable1;
            return (int)CommandManagerItemEnableState.disable0;
        }

        /// <summary>
        /// Refills the create flyout from createSubDFlyoutGroupID with seven creation items. Five
        /// primitives (box, torus, cylinder, plane, cone) need only IsNotEditingMode; creating from
        /// a sketch or a surface uses a stricter check.
        /// </summary>
        public void CreateSubDFlyoutCallback()
        {
            FlyoutGroup flyGrp = iCmdMgr.GetFlyoutGroup(createSubDFlyoutGroupID);

            // The group is emptied before the first item is added, so the seven items never
            // accumulate across calls.
            flyGrp.RemoveAllCommandItems();
            flyGrp.AddCommandItem(
                 CommandStrings.UIPrim_Lbl_CreateBox,
                CommandStrings.UIPrim_Tip_CreateBox,
                (int)StdIcons20.Assem_ProdDesign_Box,
                "CreateBoxPrimitive",
                "IsNotEditingMode");

            flyGrp.AddCommandItem(
                CommandStrings.UIPrim_Lbl_CreateTorus,
                CommandStrings.UIPrim_Tip_CreateTorus,
                (int)StdIcons20.Assem_ProdDesign_Torus,
                "CreateTorusPrimitive",
                "IsNotEditingMode");

            flyGrp.AddCommandItem(
                 CommandStrings.UIPrim_Lbl_CreateCylinder,
                CommandStrings.UIPrim_Tip_CreateCylinder,
                (int)StdIcons20.Assem_ProdDesign_Cylinder,
                "CreateCylinderPrimitive",
                "IsNotEditingMode");

            flyGrp.AddCommandItem(
                 CommandStrings.UIPrim_Lbl_CreatePlanar,
                CommandStrings.UIPrim_Tip_CreatePlanar,
                (int)StdIcons20.Assem_ProdDesign_Plane,
                "CreatePlanePrimitive",
                "IsNotEditingMode");

            flyGrp.AddCommandItem(
                 CommandStrings.UIPrim_Lbl_CreateCone,
                CommandStrings.UIPrim_Tip_CreateCone,
                (int)StdIcons20.Assem_ProdDesign_Cone,
                "CreateConePrimitive",
                "IsNotEditingMode");

            // This item and the next one use "IsNotEditingModeAndHasActiveDoc", so they can be
            // unavailable while the primitives above are available.
            flyGrp.AddCommandItem(
                 CommandStrings.UIPrim_Lbl_CreateFromSketch,
                CommandStrings.UIPrim_Tip_CreateFromSketch,
                (int)SubDIcons24.CreateFromSketch,
                "CreateFromSketch",
                "IsNotEditingModeAndHasActiveDoc");

            flyGrp.AddCommandItem(
                 CommandStrings.UIPrim_Lbl_CreateFromSurf,
                CommandStrings.UIPrim_Tip_CreateFromSurf,
                (int)SubDIcons24.CreateFromSurface,
                "CreateFromSurface",
                "IsNotEditingModeAndHasActiveDoc");

            // Flyout type assigned after all seven items are added.
            flyGrp.FlyoutType = (int)swCommandItemType_e.swToolbarItem;

        }

        /// <summary>
        /// Enables the create flyout when any of its items is: all of them need IsNotEditingMode,
        /// the sketch and surface items also an active document.
        /// </summary>
        public int CreateSubDFlyoutEnable()
        {
            // If IsNotEditingMode returns 1, the second check is not called. Otherwise the button
            // is enabled only if IsNotEditingModeAndHasActiveDoc returns 1.
            if (IsNotEditingMode() == 1 ||
                IsNotEditingModeAndHasActiveDoc() == 1)
                return (int)CommandManagerItemEnableState.enable1;
            return (int)CommandManagerItemEnableState.disable0;
        }


        #endregion
    }
}
