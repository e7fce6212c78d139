/*
 * Builds the add-in's menu tree and command tabs. AddPowerSurfacingMenus fills the main command
 * group passed to it and calls helper methods that each create, fill and finalize one submenu. It
 * then activates all menus through CmdGrpMgr, creates the flyout groups and fills each one by
 * calling its callback directly. Finally, for each document type in a fixed list, it rebuilds or
 * keeps the main tab and the retopo tab on iCmdMgr. The order matters because tab buttons use
 * command IDs taken from the returned groups and flyouts, so those objects have to exist before
 * the tab loop runs.
 */
using SolidWorks;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swpublished;
using SolidWorksTools;
using SolidWorksTools.File;
using TeltaZo.Power.Platform.Resources.Strings;
using TeltaZo.SubdivisionLibrary.Resources.Strings;

namespace SolidWorksImporter
{
	public partial class SwAddin : ISwAddin
	{
		#region Menu

		/// <summary>
		/// Items go into the main group in display order, with AddSpacer calls splitting them into
		/// sections. Each AddCommandItem call takes a label, a tooltip, an image index and a
		/// callback name, plus an enable-method name when one is given. Submenus are built by
		/// helper methods at the point where they should appear among these items.
		/// </summary>
		private void AddPowerSurfacingMenus(CommandGroup cmdGroup)
		{
			// The option is read once, before anything is built. It only decides whether the
			// retopo tab is created later, and is never read again in this method.
			bool showReTab = GlobalOptionsWindow.ShowRETabAndMenu;

			AddCreationMenu();
			AddExportMenu();
			AddImportToCurrentMenu();
			// Scanned-mesh import sits directly on the main group, between the Import and Extract
			// submenus, rather than inside a submenu of its own.
			cmdGroup.AddCommandItem(
				CommandStrings.File_Lbl_ImportScannedMesh,
				"Import a scanned/reference mesh in either the .Obj or .Stl format",
				66, "ImportScannedMesh", "IsNotEditingMode");

			AddExtractReferenceMenu();

			cmdGroup.AddSpacer();

			// Undo and Redo use the four-argument overload, which gives no enable-method name, and
			// take their callback names from CommandLabels.
			cmdGroup.AddCommandItem(
				CommandStrings.UISubDMod_Lbl_Undo,
				CommandStrings.UISubDMod_Tip_Undo, 12, CommandLabels.Undo);

			cmdGroup.AddCommandItem(
				CommandStrings.UISubDMod_Lbl_Redo,
				CommandStrings.UISubDMod_Tip_Redo, 13, CommandLabels.Redo);

			cmdGroup.AddCommandItem(
				CommandStrings.UI_Constraints_Lbl_AutoUpdateAllConstraints,
				CommandStrings.UI_Constraints_Tip_AutoUpdateAllConstraints,
				146, "UpdateConstraints", "IsNotEditingModeAndHasActiveDoc");

			cmdGroup.AddSpacer();

			AddSelectionMenu();
			AddViewingMenu();
			// The shader group is kept so the tab loop can look up its Zebra, Curvature and
			// Distance command IDs by title.
			var shaderMenu = AddShaderDisplayMenu();

			cmdGroup.AddSpacer();

			// boxMenu and polyMenu are kept because the tab loop adds the button panels of the
			// main tab through them.
			var boxMenu = AddBoxModelingMenu();
			var polyMenu = AddPolyModelingMenu();
			AddConstraintMenu();

			// The retopo group is checked for null before the retopo tab is handled, so a null
			// result skips that tab for every document type.
			CommandGroup retopoMenu = AddRetopoMenu();
			AddSpecializedToolsMenu();
			AddAlignMenu();
			AddRefMeshGroup();

			cmdGroup.AddSpacer();

			cmdGroup.AddCommandItem(CommandStrings.UI_Lbl_License, CommandStrings.UI_Tip_License,
				-1, "License", "");

			cmdGroup.AddCommandItem(CommandStrings.UI_Lbl_Help, CommandStrings.UI_Tip_Help,
				edgeAttrFlyoutGroupID, "LaunchHelp", "");

			cmdGroup.AddCommandItem(CommandStrings.UI_Lbl_REHelp, CommandStrings.UI_Tip_Help,
				edgeAttrFlyoutGroupID, "LaunchREHelp", "");

			cmdGroup.AddSpacer();

			cmdGroup.AddCommandItem(CommandStrings.UI_Lbl_GlobalOptions, CommandStrings.UI_Tip_GlobalOptions,
				-1, "GlobalOptions", "");

			cmdGroup.AddCommandItem(CommandStrings.UI_Lbl_About, CommandStrings.UI_Tip_About,
				-1, "About", "");


			// Runs only after every submenu and main-group item has been added. The flyout groups
			// below are created after this activation.
			CmdGrpMgr.ActivateAllMenus();

			// Each flyout gets its ID field, an internal name, a title, a tooltip, and callback
			// and enable names as strings. Some also get 16 and 24 pixel bitmap resource names and
			// a final flag. Calling the named callback straight after creation fills the flyout
			// now, so its CmdID is ready for the tab buttons.
			var createSubDFlyout =
				CmdGrpMgr.CreateFlyoutGroup(
					createSubDFlyoutGroupID, "Create SubD Commands",
					CommandStrings.CreateSubDFlyoutText,
					CommandStrings.CreateSubDFlyoutToolTip,
					"CreateSubDFlyoutCallback", "CreateSubDFlyoutEnable",
					false);
			// Calls the same method named in the flyout's callback string.
			CreateSubDFlyoutCallback();

			var symmetryFlyout =
				CmdGrpMgr.CreateFlyoutGroup(
					symmetryFlyoutGroupID, "Mirror Commands",
					CommandStrings.UI_MirrorGroupTitle,
					CommandStrings.MirrorFlyoutTooltip,
					"SymmetryFlyoutCallback", "SymmetryFlyoutEnable",
					"SolidWorksImporter.Resources.SW_SymmetryFlyout_16.bmp",
					"SolidWorksImporter.Resources.SW_SymmetryFlyout_24.bmp",
					true);
			// Fills the mirror flyout before polyMenu places it by CmdID.
			SymmetryFlyoutCallback();

			var levelOfDetailFlyout =
				CmdGrpMgr.CreateFlyoutGroup(
					levelOfDetailFlyoutGroupID, "Level Of Detail Commands",
					CommandStrings.UI_LevelOfDetail_Title,
					CommandStrings.UI_LevelOfDetail_ToolTips,
					"CreateLevelOfDetailFlyoutCallback", "LevelOfDetailFlyoutEnable",
					true);
			CreateLevelOfDetailFlyoutCallback();

			var constraintFlyout =
				CmdGrpMgr.CreateFlyoutGroup(
					constraintFlyoutGroupID, "Constraint Commands",
					CommandStrings.UI_ConstraintGroup_Title,
					CommandStrings.UI_ConstraintGroup_ToolTip,
					"ConstraintFlyoutCallback", "ConstraintFlyoutEnable",
					true);
			ConstraintFlyoutCallback();

			var boundaryFlyout =
				CmdGrpMgr.CreateFlyoutGroup(
					boundaryFlyoutGroupID, "Boundary Commands",
					CommandStrings.UI_BoundaryGroupTitle,
					CommandStrings.UI_BoundaryGroupTitle,
					"BoundaryFlyoutCallback", "BoundaryFlyoutEnable",
					"SolidWorksImporter.Resources.SW_BoundaryFlyoutGroup_16.bmp",
					"SolidWorksImporter.Resources.SW_BoundaryFlyoutGroup_24.bmp",
					true);
			BoundaryFlyoutCallback();

			var advancedFlyout =
				CmdGrpMgr.CreateFlyoutGroup(
					advancedFlyoutGroupID, "Advanced Commands",
					CommandStrings.UI_AdvGrpFlyoutTitle,
					CommandStrings.UI_AdvGrpFlyoutTooltip,
					"CreateAdvancedFlyoutCallBack", "CreateAdvancedFlyoutEnable",
					false);
			// Fills the advanced flyout, which polyMenu places between the shader buttons and the
			// level-of-detail flyout.
			CreateAdvancedFlyoutCallBack();

			var interpolationFlyout =
				CmdGrpMgr.CreateFlyoutGroup(
					interpolationFlyoutGroupID, "Interpolative Mesh Commands",
					CommandStrings.UI_Interpolation_FlyoutGrp_Title,
					CommandStrings.UI_Interpolation_FlyoutGrp_Tips,
					"AddInterpolationFlyoutCallBack", "AddInterpolationFlyoutEnable",
					false);
			// The interpolation, normals and edit flyouts are used only on the retopo tab. They
			// are still created whether or not that tab is shown.
			AddInterpolationFlyoutCallback();

			var normalsFlyout =
				CmdGrpMgr.CreateFlyoutGroup(
					flipNormalsFlyoutGroupID, "Flip Mesh Normals Commands",
					CommandStrings.UI_Normals_FlyoutGrp_Title,
					CommandStrings.UI_Normals_FlyoutGrp_Tips,
					"AddNormalsFlyoutCallback", "AddNormalsFlyoutEnable",
					false);
			AddNormalsFlyoutCallback();

			var editFlyout =
				CmdGrpMgr.CreateFlyoutGroup(
					editMeshFlyoutGroupID, "Edit Mesh Commands",
					CommandStrings.UI_EditMesh_FlyoutGrp_Title,
					CommandStrings.UI_EditMesh_FlyoutGrp_Tips,
					"AddEditMeshFlyoutCallback", "AddEditMeshFlyoutEnable",
					false);
			AddEditMeshFlyoutCallback();

			// These are the document-type values passed to GetCommandTab and AddCommandTab. The
			// same tabs are built for each value, in this order.
			int[] size = new int[] { 2, 3, 1 };

			foreach (int i in size)
			{
				SolidWorks.Interop.sldworks.CommandTab menuTab =
					iCmdMgr.GetCommandTab(i, CommandStrings.UI_DropdownTitle);

				// With the non-short-circuit operators, & binds tighter than |, so this reads
				// (menuTab != null & GetDataResult == false) | IgnorePrev. Example: if the tab
				// exists, GetDataResult is true and IgnorePrev is false, the test is false, the
				// tab is kept and the building block below is skipped.
				if (menuTab != null & CmdGrpMgr.GetDataResult == false | CmdGrpMgr.IgnorePrev)
				{
					iCmdMgr.RemoveCommandTab(menuTab);
					menuTab = null;
				}

				// A tab gets buttons only when it has just been added. A kept tab keeps whatever
				// layout it already had.
				if (menuTab == null)
				{
					menuTab = iCmdMgr.AddCommandTab(i, CommandStrings.UI_DropdownTitle);

					// Each panel follows the same pattern: open it with AddButtonPanel, add
					// buttons, then call ActivateButtons. Flyout buttons join a text-display flag
					// and the ActionFlyout style with a bitwise OR, so the button opens its
					// flyout.
					boxMenu.AddButtonPanel(menuTab, swCommandTabButtonTextDisplay_e.swCommandTabButton_TextBelow);
					boxMenu.AddButton(createSubDFlyout.CmdID,
						(int)swCommandTabButtonTextDisplay_e.swCommandTabButton_TextBelow |
						(int)swCommandTabButtonFlyoutStyle_e.swCommandTabButton_ActionFlyout);
					boxMenu.ActivateButtons();

					boxMenu.AddButtonPanel(menuTab, swCommandTabButtonTextDisplay_e.swCommandTabButton_TextBelow);
					// Buttons given as label strings must match labels already added to the
					// box-modeling group.
					boxMenu.AddButton(CommandStrings.UISubDMod_Lbl_Extrude);
					boxMenu.AddButton(CommandStrings.UISubDMod_Lbl_InsertLoops);
					boxMenu.AddButton(CommandStrings.UISubDMod_Lbl_OffsetLoops);
					boxMenu.AddButton(CommandStrings.UISubDMod_Lbl_Bridge);
					boxMenu.AddButton(CommandStrings.UISubDMod_Lbl_Bend);
					boxMenu.AddButton(CommandStrings.UISubDMod_Lbl_HardEdge);
					boxMenu.AddButton(CommandStrings.UISubDMod_Lbl_SmoothEdge);
					boxMenu.AddButton(CommandStrings.UISubDMod_Lbl_SubDAll);
					boxMenu.ActivateButtons();
					boxMenu.AddSeparator(menuTab, 0);
					boxMenu.AddSeparator(menuTab, 4);

					// The second panel uses horizontal text, and its flyout buttons use the same
					// text mode in their OR-combined flags.
					polyMenu.AddButtonPanel(menuTab,
						swCommandTabButtonTextDisplay_e.swCommandTabButton_TextHorizontal);
					polyMenu.AddButton(CommandStrings.UISubDMod_Lbl_MergeVerts);
					polyMenu.AddButton(CommandStrings.UISubDMod_Lbl_Erase);
					polyMenu.AddButton(
						symmetryFlyout.CmdID,
						(int)swCommandTabButtonTextDisplay_e.swCommandTabButton_TextHorizontal |
						(int)swCommandTabButtonFlyoutStyle_e.swCommandTabButton_ActionFlyout);
					polyMenu.AddButton(CommandStrings.UIPolyMod_Lbl_InsertEdges);
					polyMenu.AddButton(CommandStrings.UIPolyMod_Lbl_Slice);
					polyMenu.AddButton(CommandStrings.UISubDMod_Lbl_Extend);
					polyMenu.AddButton(CommandStrings.UISubDMod_Lbl_FillFace);
					polyMenu.AddButton(CommandStrings.UISubDMod_Lbl_Delete);
					polyMenu.AddButton(CommandStrings.UISubDMod_Lbl_FaceGroupWithAngle);
					polyMenu.AddButton(
						boundaryFlyout.CmdID,
						(int)swCommandTabButtonTextDisplay_e.swCommandTabButton_TextHorizontal |
						(int)swCommandTabButtonFlyoutStyle_e.swCommandTabButton_ActionFlyout);
					// Shader buttons are added by the command ID looked up from their title in the
					// shader group, not by label.
					polyMenu.AddButton(shaderMenu.GetCommandID(CommandStrings.UIViewing_Title_Zebra));
					polyMenu.AddButton(shaderMenu.GetCommandID(CommandStrings.UIViewing_Title_Curvature));
					polyMenu.AddButton(
						advancedFlyout.CmdID,
						(int)swCommandTabButtonTextDisplay_e.swCommandTabButton_TextHorizontal |
						(int)swCommandTabButtonFlyoutStyle_e.swCommandTabButton_ActionFlyout);
					polyMenu.AddButton(
						levelOfDetailFlyout.CmdID,
						(int)swCommandTabButtonTextDisplay_e.swCommandTabButton_TextHorizontal |
						(int)swCommandTabButtonFlyoutStyle_e.swCommandTabButton_ActionFlyout);
					polyMenu.AddButton(
						constraintFlyout.CmdID,
						(int)swCommandTabButtonTextDisplay_e.swCommandTabButton_TextHorizontal |
						(int)swCommandTabButtonFlyoutStyle_e.swCommandTabButton_ActionFlyout);
					// Help is looked up by label in the main group, so it has to stay in that
					// group for this lookup to resolve.
					polyMenu.AddButton(cmdGroup.GetCommandID(CommandStrings.UI_Lbl_Help));
					polyMenu.ActivateButtons();
					polyMenu.AddSeparator(menuTab, 0);
				}

				if (retopoMenu != null)
				{
					// A tab under this fixed name is removed whenever it is found, before the tab
					// under the localized retopo title is looked up.
					string reName = "Power Surfacing Retopo";

					SolidWorks.Interop.sldworks.CommandTab menuTabRE =
						iCmdMgr.GetCommandTab(i, reName);

					if (menuTabRE != null)
					{
						iCmdMgr.RemoveCommandTab(menuTabRE);
					}

					// The variable is reset so the lookup below starts fresh.
					menuTabRE = null;

					menuTabRE =
						iCmdMgr.GetCommandTab(i, CommandStrings.UI_RetopoTitle);

					// Same grouping as the main tab test: (tab exists & GetDataResult false) |
					// IgnorePrev.
					if (menuTabRE != null & CmdGrpMgr.GetDataResult == false | CmdGrpMgr.IgnorePrev)
					{
						iCmdMgr.RemoveCommandTab(menuTabRE);
						menuTabRE = null;
					}

					if (menuTabRE == null)
					{
						// When the option is off, no retopo tab is added. A retopo tab kept by the
						// test above is not removed here, so it stays even with the option off.
						if (showReTab)
						{
							menuTabRE = iCmdMgr.AddCommandTab(i, CommandStrings.UI_RetopoTitle);

							// The first retopo panel holds reference-mesh creation and editing
							// commands, added by label from the retopo group.
							retopoMenu.AddButtonPanel(menuTabRE,
								swCommandTabButtonTextDisplay_e.swCommandTabButton_TextBelow);
							retopoMenu.AddButton(
								CommandStrings.UISubDMod_Lbl_NewPolyWithReference);
							retopoMenu.AddButton(CommandStrings.UISubDMod_Lbl_NewPolyFromReference);
							retopoMenu.AddButton(CommandStrings.UISubDMod_Lbl_EditReferenceMesh);
							retopoMenu.AddButton(
								CommandStrings.UISubDMod_Lbl_CreateBoundingBox);
							retopoMenu.AddButton(CommandStrings.UISubDMod_Lbl_DrawEdges);
							retopoMenu.AddButton(CommandStrings.UISubDMod_Lbl_FaceGrid);
							retopoMenu.AddButton(CommandStrings.UISubDMod_Lbl_WrapAround);
							retopoMenu.AddButton(CommandStrings.UISubDMod_Lbl_SubDQuadFill);
							retopoMenu.AddButton(CommandStrings.UISubDMod_Lbl_GlueEdgeList);
							retopoMenu.AddButton(
								CommandStrings.UISubDModeling_Lbl_SnapToRefGeo);
							retopoMenu.AddButton(CommandStrings.UISubDMod_Lbl_SubDSmooth);
							retopoMenu.ActivateButtons();

							// The second panel holds the reference-constraint commands and
							// AddToMesh.
							retopoMenu.AddButtonPanel(menuTabRE,
								swCommandTabButtonTextDisplay_e.swCommandTabButton_TextHorizontal);
							retopoMenu.AddButton(
								CommandStrings.UISubDMod_Lbl_AddReferenceConstraint);
							retopoMenu.AddButton(
								CommandStrings.UISubDMod_Lbl_RemoveReferenceConstraint);
							retopoMenu.AddButton(CommandStrings.UISubDMod_Lbl_AddToMesh);
							retopoMenu.ActivateButtons();

							retopoMenu.AddButtonPanel(menuTabRE,
								swCommandTabButtonTextDisplay_e.swCommandTabButton_TextHorizontal);
							// The Distance shader button comes from the shader group by title,
							// like the Zebra and Curvature buttons on the main tab.
							retopoMenu.AddButton(shaderMenu.GetCommandID(CommandStrings.UIViewing_Title_Distance));
							retopoMenu.AddButton(
								interpolationFlyout.CmdID,
								(int)swCommandTabButtonTextDisplay_e.swCommandTabButton_TextHorizontal |
								(int)swCommandTabButtonFlyoutStyle_e.swCommandTabButton_ActionFlyout);
							retopoMenu.AddButton(
								normalsFlyout.CmdID,
								(int)swCommandTabButtonTextDisplay_e.swCommandTabButton_TextHorizontal |
								(int)swCommandTabButtonFlyoutStyle_e.swCommandTabButton_ActionFlyout);
							retopoMenu.AddButton(
								editFlyout.CmdID,
								(int)swCommandTabButtonTextDisplay_e.swCommandTabButton_TextHorizontal |
								(int)swCommandTabButtonFlyoutStyle_e.swCommandTabButton_ActionFlyout);
							// The RE help item is looked up by label in the main group, where it
							// was added next to Help.
							retopoMenu.AddButton(cmdGroup.GetCommandID(CommandStrings.UI_Lbl_REHelp));

							retopoMenu.ActivateButtons();
						}
					}
				}
			}
		}

		/// <summary>
		/// The group path is the dropdown title, a backslash, then the group title; for example "A"
		/// and "B" give "A\B", which nests the submenu under the main dropdown. The five primitives
		/// need IsNotEditingMode. The sketch and surface items use IsNotEditingModeAndHasActiveDoc,
		/// so they also need an open document. FinalizeGroup(true) closes the group once all its
		/// items are added.
		/// </summary>
		private void AddCreationMenu()
		{
			CommandGroup cmdGroup = CmdGrpMgr.CreateCommandGroup(
				CommandStrings.UI_DropdownTitle + "\\" +
				CommandStrings.UI_CreationToolsGroupTitle, "Creation Tools");

			cmdGroup.AddCommandItem(CommandStrings.UIPrim_Lbl_CreateBox,
				CommandStrings.UIPrim_Tip_CreateBox,
				109, "CreateBoxPrimitive", "IsNotEditingMode");

			cmdGroup.AddCommandItem(CommandStrings.UIPrim_Lbl_CreateTorus,
				CommandStrings.UIPrim_Tip_CreateTorus,
				110, "CreateTorusPrimitive", "IsNotEditingMode");

			cmdGroup.AddCommandItem(CommandStrings.UIPrim_Lbl_CreateCylinder,
				CommandStrings.UIPrim_Tip_CreateCylinder,
				108, "CreateCylinderPrimitive", "IsNotEditingMode");

			cmdGroup.AddCommandItem(CommandStrings.UIPrim_Lbl_CreatePlanar,
				CommandStrings.UIPrim_Tip_CreatePlanar,
				106, "CreatePlanePrimitive", "IsNotEditingMode");

			cmdGroup.AddCommandItem(CommandStrings.UIPrim_Lbl_CreateCone,
				CommandStrings.UIPrim_Tip_CreateCone,
				107, "CreateConePrimitive", "IsNotEditingMode");

			cmdGroup.AddCommandItem(CommandStrings.UIPrim_Lbl_CreateFromSketch,
				CommandStrings.UIPrim_Tip_CreateFromSketch,
				111, "CreateFromSketch", "IsNotEditingModeAndHasActiveDoc");

			cmdGroup.AddCommandItem(CommandStrings.UIPrim_Lbl_CreateFromSurf,
				CommandStrings.UIPrim_Tip_CreateFromSurf,
				112, "CreateFromSurface", "IsNotEditingModeAndHasActiveDoc");

			cmdGroup.FinalizeGroup(true);
		}

		/// <summary>
		/// The first two items share the ExportMesh callback and differ only in its argument: true
		/// for the control-mesh item and false for the SubD-mesh item. All three items share one
		/// enable method.
		/// </summary>
		private void AddExportMenu()
		{
			CommandGroup cmdGroup = CmdGrpMgr.CreateCommandGroup(
				CommandStrings.UI_DropdownTitle + "\\" +
				CommandStrings.UI_SaveGroupTitle, "Save Commands");

			cmdGroup.AddCommandItem(CommandStrings.UI_Lbl_SaveCtrlMesh,
				CommandStrings.UI_Tip_SaveCtrlMesh,
				66, "ExportMesh(true)", "IsEditingModeAndSelectionModeAndNotCreating");

			cmdGroup.AddCommandItem(CommandStrings.UI_Lbl_SaveSubDMesh,
				CommandStrings.UI_Tip_SaveSubDMesh,
				67, "ExportMesh(false)", "IsEditingModeAndSelectionModeAndNotCreating");

			cmdGroup.AddCommandItem(CommandStrings.UI_Lbl_SaveScene,
				CommandStrings.UI_Tip_SaveScene,
				68, "ExportScene", "IsEditingModeAndSelectionModeAndNotCreating");

			cmdGroup.FinalizeGroup(true);
		}

		/// <summary>
		/// Both import items use the same enable method as the save items, so they are only
		/// available under the same editing and selection state.
		/// </summary>
		private void AddImportToCurrentMenu()
		{
			CommandGroup cmdGroup = CmdGrpMgr.CreateCommandGroup(
				CommandStrings.UI_DropdownTitle + "\\" +
				CommandStrings.File_Lbl_ImportToCurrent, "Import/Open Commands");

			cmdGroup.AddCommandItem(
				CommandStrings.UISubDMod_Lbl_ImportSubd,
				CommandStrings.UISubDMod_Tip_ImportSubd,
				67, "ImportSubDToCurrent", "IsEditingModeAndSelectionModeAndNotCreating");

			cmdGroup.AddCommandItem(
				CommandStrings.UISubDMod_Lbl_ImportRefMesh,
				CommandStrings.UISubDMod_Tip_ImportRefMesh,
				66, "ImportRefToCurrent", "IsEditingModeAndSelectionModeAndNotCreating");

			cmdGroup.FinalizeGroup(true);
		}

		/// <summary>
		/// The only item here uses its own enable method, EnableExtractReferenceMesh, instead of
		/// one of the shared mode checks.
		/// </summary>
		private void AddExtractReferenceMenu()
		{
			CommandGroup cmdGroup = CmdGrpMgr.CreateCommandGroup(
				CommandStrings.UI_DropdownTitle + "\\" +
				CommandStrings.UISubDMod_Lbl_CreateRefMesh,
				"Reference Mesh Commands");

			cmdGroup.AddCommandItem(
				CommandStrings.UISubDMod_Lbl_CreateRefMeshSelBody,
				CommandStrings.UISubDMod_Tip_CreateRefMeshSelBody,
				66, "ExtractReferenceMeshFromBody", "EnableExtractReferenceMesh");

			cmdGroup.FinalizeGroup(true);
		}

		/// <summary>
		/// The selection-mode items come first, then a spacer, then the items that act on the
		/// current selection. None of them gives an enable-method name, and all take their callback
		/// names from CommandLabels.
		/// </summary>
		private void AddSelectionMenu()
		{
			CommandGroup cmdGroup = CmdGrpMgr.CreateCommandGroup(
				CommandStrings.UI_DropdownTitle + "\\" +
				CommandStrings.UI_SelectionGroupTitle, "Selection");

			cmdGroup.AddCommandItem(CommandStrings.UISubDApp_Lbl_SelAny,
				CommandStrings.UISubDApp_Tip_SelAny, 9, CommandLabels.SelectAny);

			cmdGroup.AddCommandItem(CommandStrings.UISubDApp_Lbl_Verts,
				CommandStrings.UISubDApp_Tip_Verts, 3, CommandLabels.VertexSelection);

			cmdGroup.AddCommandItem(CommandStrings.UISubDApp_Lbl_Edges,
				CommandStrings.UISubDApp_Tip_Edges, 4, CommandLabels.EdgeSelection);

			cmdGroup.AddCommandItem(CommandStrings.UISubDApp_Lbl_Faces,
				CommandStrings.UISubDApp_Tip_Faces, 5, CommandLabels.FaceSelection);

			cmdGroup.AddCommandItem(CommandStrings.UISubDApp_Lbl_ELoop,
				CommandStrings.UISubDApp_Tip_ELoop, 6, CommandLabels.EdgeLoopSelection);

			cmdGroup.AddCommandItem(CommandStrings.UISubDApp_Lbl_ERing,
				CommandStrings.UISubDApp_Tip_ELoop, 7, CommandLabels.EdgeRingSelection);

			cmdGroup.AddCommandItem(CommandStrings.UISubDApp_Lbl_FRing,
				CommandStrings.UISubDApp_Tip_FRing, 8, CommandLabels.FaceRingSelection);

			cmdGroup.AddSpacer();

			cmdGroup.AddCommandItem(
				CommandStrings.UISubDApp_Lbl_SelAll,
				CommandStrings.UISubDApp_Tip_SelAll,
				boxCreateID, CommandLabels.SelectAll);

			cmdGroup.AddCommandItem(
				CommandStrings.UISubDApp_Lbl_InvertSel,
				CommandStrings.UISubDApp_Tip_InvertSel, 10, CommandLabels.InvertSelection);

			cmdGroup.AddCommandItem(
				CommandStrings.UISubDMod_Lbl_ExpandSelection,
				CommandStrings.UISubDMod_Tip_ExpandSelection, 80,
				CommandLabels.ExpandSelection);

			cmdGroup.AddCommandItem(
				CommandStrings.UISubDMod_Lbl_ContrastSelection,
				CommandStrings.UISubDMod_Tip_ShrinkSelection, 79,
				CommandLabels.ContrastSelection);

			cmdGroup.AddCommandItem(
				CommandStrings.UISubDApp_Lbl_BackFaceCullSel,
				CommandStrings.UISubDMod_Tip_BackCull, 130, CommandLabels.BackFaceCullSelection);

			cmdGroup.FinalizeGroup(true);
		}

		/// <summary>
		/// The three display modes come first, then a spacer, then Hide and Unhide. Like the
		/// selection items, they give no enable method and take their callback names from
		/// CommandLabels.
		/// </summary>
		private void AddViewingMenu()
		{
			CommandGroup cmdGroup = CmdGrpMgr.CreateCommandGroup(
				CommandStrings.UI_DropdownTitle + "\\" +
				CommandStrings.UI_ViewModeGroupTitle, 
				"View Modes");

			cmdGroup.AddCommandItem(CommandStrings.UISubDApp_Lbl_Control,
				CommandStrings.UISubDApp_Tip_Control,
				0, CommandLabels.DisplayControlMesh);

			cmdGroup.AddCommandItem(CommandStrings.UISubDApp_Lbl_SubD,
				CommandStrings.UISubDApp_Tip_SubD,
				1, CommandLabels.DisplaySubDMesh);

			cmdGroup.AddCommandItem(CommandStrings.UISubDApp_Lbl_SubDCage,
				CommandStrings.UISubDApp_Tip_SubDCage,
				2, CommandLabels.DisplaySubDCage);

			cmdGroup.AddSpacer();

			cmdGroup.AddCommandItem(CommandStrings.UISubDMod_Lbl_Hide,
				CommandStrings.UISubDMod_Tip_Hide,
				16, CommandLabels.Hide);

			cmdGroup.AddCommandItem(CommandStrings.UISubDMod_Lbl_UnHide,
				CommandStrings.UISubDMod_Tip_UnHide,
				18, CommandLabels.Unhide);

			cmdGroup.FinalizeGroup(true);
		}

		#endregion
	}
}
