/*
 * Registers the add-in's modeling commands as command groups, each placed under one shared
 * dropdown title by joining path segments with a backslash. Each Add method creates a group
 * through CmdGrpMgr and appends items in display order. Each item gets a localized label, a
 * localized tooltip, an integer and one or two command strings. The method then finalizes the
 * group with true, and all but AddRefMeshGroup return it. The box-modeling method also nests
 * mirror and level-of-detail sub groups under its own path. Here Strings is the alias for
 * TeltaZo.SubdivisionLibrary.Resources.Strings, so every Strings.CommandStrings key resolves
 * there.
 */
using TeltaZo.Power.Platform.Resources.Strings;
using SolidWorks.Interop.swpublished;
using Strings = TeltaZo.SubdivisionLibrary.Resources.Strings;

namespace SolidWorksImporter
{
	public partial class SwAddin : ISwAddin
	{
		/// <summary>
		/// Unlike the single-label items elsewhere, each shader item passes two strings built
		/// around its CommandLabels value. For example, if CommandLabels.ShaderDisplayZebra held
		/// the text Z, the strings would be ExecuteShader(Z) and EnableShader(Z).
		/// </summary>
		private CommandGroup AddShaderDisplayMenu()
		{
			// The verbatim @"\" is one backslash, so a dropdown title T and group title G give the
			// path T\G. The second argument is a fixed English literal, while the path parts come
			// from Strings.
			var cgShaderDisplay = CmdGrpMgr.CreateCommandGroup( Strings.CommandStrings.UI_DropdownTitle + @"\" + Strings.CommandStrings.UI_ShaderDisplayGroupTitle, @"Shader Displays" );

			// The three shader items differ only in label, tooltip, integer and CommandLabels
			// value. A new shader entry must splice its label into both the Execute and Enable
			// strings so the pair stays matched.
			cgShaderDisplay.AddCommandItem( Strings.CommandStrings.UIViewing_Title_Zebra,
				Strings.CommandStrings.UIViewing_Zebra, 143,
				@"ExecuteShader(" + CommandLabels.ShaderDisplayZebra + @")",
				@"EnableShader(" + CommandLabels.ShaderDisplayZebra + @")" );
			cgShaderDisplay.AddCommandItem( Strings.CommandStrings.UIViewing_Title_Curvature,
				Strings.CommandStrings.UIViewing_CurvatureAnalysis, 137,
				@"ExecuteShader(" + CommandLabels.ShaderDisplayCurvature + @")",
				@"EnableShader(" + CommandLabels.ShaderDisplayCurvature + @")" );
			cgShaderDisplay.AddCommandItem( Strings.CommandStrings.UIViewing_Title_Distance,
				Strings.CommandStrings.UIViewing_Distance, 142,
				@"ExecuteShader(" + CommandLabels.ShaderDisplayDistance + @")",
				@"EnableShader(" + CommandLabels.ShaderDisplayDistance + @")" );

			// Finalization comes only after every item is added; no shown method adds items to a
			// group after finalizing it.
			cgShaderDisplay.FinalizeGroup( true );

			return cgShaderDisplay;
		}

		/// <summary>
		/// Builds the constraints group from twelve items, each passing a single CommandLabels
		/// value rather than the paired Execute/Enable strings used for shaders.
		/// </summary>
		private CommandGroup AddConstraintMenu()
		{
			var cgConstraints = CmdGrpMgr.CreateCommandGroup( Strings.CommandStrings.UI_DropdownTitle + @"\" + Strings.CommandStrings.UI_Constraints_GroupTitle, @"Constraints" );

			cgConstraints.AddCommandItem( Strings.CommandStrings.UI_Constraints_Lbl_ImportReference,
				Strings.CommandStrings.UI_Constraints_Tip_ImportReference, 145,
				CommandLabels.AddSurfaceConstraint );
			cgConstraints.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_ConstrainToFace,
				Strings.CommandStrings.UISubDMod_Tip_ConstrainToFace, 150,
				CommandLabels.ConstrainToFace );
			cgConstraints.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_ConstrainToEdge,
				Strings.CommandStrings.UISubDMod_Tip_ConstrainToEdge, 149,
				CommandLabels.ConstrainToEdge );
			cgConstraints.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_ConstrainToVertex,
				Strings.CommandStrings.UISubDMod_Tip_ConstrainToVertex, 148,
				CommandLabels.ConstrainToVertex );
			// This reuses the RemoveReferenceConstraint label and tip that the retopo group also
			// uses. Here they are bound to CommandLabels.RemoveBrepConstraints, while in the
			// retopo group they are bound to CommandLabels.RemoveReferenceConstraint.
			cgConstraints.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_RemoveReferenceConstraint,
				Strings.CommandStrings.UISubDMod_Tip_RemoveReferenceConstraint, 151,
				CommandLabels.RemoveBrepConstraints );
			cgConstraints.AddCommandItem( Strings.CommandStrings.UI_Constraints_Lbl_UpdateConstraint,
				Strings.CommandStrings.UI_Constraints_Tip_UpdateConstraint, 146,
				CommandLabels.UpdateSurfaceConstraint );
			cgConstraints.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_RetainRatio,
				Strings.CommandStrings.UISubDMod_Tip_RetainRatio, 157,
				CommandLabels.RetainRatio );
			cgConstraints.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_RetainOffset,
				Strings.CommandStrings.UISubDMod_Tip_RetainOffset, 158,
				CommandLabels.RetainOffset );
			cgConstraints.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_SpacialConstraint,
				Strings.CommandStrings.UISubDMod_Tip_SpacialConstraint, 159,
				CommandLabels.SpacialConstraint );
			cgConstraints.AddCommandItem( Strings.CommandStrings.UI_Constraints_Lbl_ClearBrepConstraints,
				Strings.CommandStrings.UI_Constraints_Tip_ClearBrepConstraints, 147,
				CommandLabels.ClearBrepConstraintData );
			cgConstraints.AddCommandItem( Strings.CommandStrings.UI_Constraints_Lbl_ToggleVisibility,
				Strings.CommandStrings.UI_Constraints_Tip_ToggleVisibility, 141,
				CommandLabels.ToggleBrepConstraintVisibility );
			// The integer 52 also appears on the HardEdge item in the box-modeling group.
			cgConstraints.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_OverrideTangency,
				Strings.CommandStrings.UISubDMod_Tip_OverrideTangency, 52,
				CommandLabels.OverrideTangency );

			cgConstraints.FinalizeGroup( true );

			return cgConstraints;
		}

		/// <summary>
		/// Builds the box-modeling group: eight direct items split by a spacer, then two nested sub
		/// groups. It returns only the parent group.
		/// </summary>
		private CommandGroup AddBoxModelingMenu()
		{
			var cgBoxModeling = CmdGrpMgr.CreateCommandGroup( Strings.CommandStrings.UI_DropdownTitle + @"\" + Strings.CommandStrings.UI_BoxModelGroupTitle, @"Box Modeling" );

			cgBoxModeling.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_Extrude,
				Strings.CommandStrings.UISubDMod_Tip_Extrude, 25,
				CommandLabels.Extrude );
			cgBoxModeling.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_InsertLoops,
				Strings.CommandStrings.UISubDMod_Tip_InsertLoops, 30,
				CommandLabels.InsertLoops );
			// The offset-loops label and tooltip are bound to CommandLabels.Bevel, so renaming
			// either side changes only that side.
			cgBoxModeling.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_OffsetLoops,
				Strings.CommandStrings.UISubDMod_Tip_OffsetLoops, 27,
				CommandLabels.Bevel );
			cgBoxModeling.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_Bridge,
				Strings.CommandStrings.UISubDMod_Tip_Bridge, 44,
				CommandLabels.Bridge );

			// The spacer separates the first four items (extrude, insert loops, offset loops,
			// bridge) from the following four.
			cgBoxModeling.AddSpacer();

			cgBoxModeling.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_Bend,
				Strings.CommandStrings.UISubDMod_Tip_Bend, 22,
				CommandLabels.Bend );
			cgBoxModeling.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_HardEdge,
				Strings.CommandStrings.UISubDMod_Tip_HardEdge, 52,
				CommandLabels.HardEdge );
			cgBoxModeling.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_SmoothEdge,
				Strings.CommandStrings.UISubDMod_Tip_SmoothEdge, 51,
				CommandLabels.SmoothEdge );
			cgBoxModeling.AddCommandItem(Strings.CommandStrings.UISubDMod_Lbl_SubDAll,
				Strings.CommandStrings.UISubDMod_Tip_SubDAll, 40,
				CommandLabels.SubDAll);

			// Sub-group mirror

			var cgBoxModelingMirror =
				CmdGrpMgr.CreateSubCommandGroup(
					Strings.CommandStrings.UI_DropdownTitle + @"\" + Strings.CommandStrings.UI_BoxModelGroupTitle + @"\" + Strings.CommandStrings.UI_MirrorGroupTitle,
					@"Mirror", @"SolidWorksImporter.Resources.SW_SymmetryFlyout_16.bmp", @"SolidWorksImporter.Resources.SW_SymmetryFlyout_24.bmp" );

			// The mirror sub group's path is the parent path plus UI_MirrorGroupTitle. Its
			// creation call also passes embedded resource names for bitmaps ending in _16.bmp and
			// _24.bmp. Its integers run 1, 2, 3, 0, 4, so they do not follow the item order;
			// AddToMirror, listed fourth, carries 0.
			cgBoxModelingMirror.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_Mirror,
				Strings.CommandStrings.UISubDMod_Tip_Mirror, 1,
				CommandLabels.Mirror );
			cgBoxModelingMirror.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_MirrorToggle,
				Strings.CommandStrings.UISubDMod_Tip_MirrorToggle, 2,
				CommandLabels.ToggleMirror );
			cgBoxModelingMirror.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_MirrorUnify,
				Strings.CommandStrings.UISubDMod_Tip_MirrorUnify, 3,
				CommandLabels.UnifyMirror );
			cgBoxModelingMirror.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_MirrorAddTo,
				Strings.CommandStrings.UISubDMod_Tip_MirrorAddTo, 0,
				CommandLabels.AddToMirror );
			cgBoxModelingMirror.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_MirrorRemove,
				Strings.CommandStrings.UISubDMod_Tip_MirrorRemove, 4,
				CommandLabels.RemoveMirror );

			// Sub-group level of detail

			var cgBoxModelingLod = CmdGrpMgr.CreateSubCommandGroup(
				Strings.CommandStrings.UI_DropdownTitle + @"\" + Strings.CommandStrings.UI_BoxModelGroupTitle + @"\Level of detail",
				"Level of detail" );

			// The level-of-detail path ends in the literal segment Level of detail, which is not
			// taken from Strings as the mirror title is. Its items carry 153 to 156, then 162,
			// 161, 163 and 152.
			cgBoxModelingLod.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailOne,
				Strings.CommandStrings.UISubDMod_Tip_LevelOfDetailOne, 153,
				CommandLabels.LevelOfDetailOne );
			cgBoxModelingLod.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailTwo,
				Strings.CommandStrings.UISubDMod_Tip_LevelOfDetailTwo, 154,
				CommandLabels.LevelOfDetailTwo );
			cgBoxModelingLod.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailThree,
				Strings.CommandStrings.UISubDMod_Tip_LevelOfDetailThree, 155,
				CommandLabels.LevelOfDetailThree );
			cgBoxModelingLod.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailFour,
				Strings.CommandStrings.UISubDMod_Tip_LevelOfDetailFour, 156,
				CommandLabels.LevelOfDetailFour );
			cgBoxModelingLod.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailClearCurrentLevel,
				Strings.CommandStrings.UISubDMod_Tip_LevelOfDetailClearCurrentLevel, 162,
				CommandLabels.LevelOfDetailClearCurrentLevel );
			cgBoxModelingLod.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailRemoveAll,
				Strings.CommandStrings.UISubDMod_Tip_LevelOfDetailRemoveAll, 161,
				CommandLabels.LevelOfDetailRemoveAll );
			cgBoxModelingLod.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailRemoveSelected,
				Strings.CommandStrings.UISubDMod_Tip_LevelOfDetailRemoveSelected, 163,
				CommandLabels.LevelOfDetailRemoveFromSelected );
			cgBoxModelingLod.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_LevelOfDetailOff,
				Strings.CommandStrings.UISubDMod_Tip_LevelOfDetailOff, 152,
				CommandLabels.LevelOfDetailOff );

			// Sub groups are finalized innermost-listed first, level of detail then mirror, and
			// the parent last. Any new sub group should likewise be finalized before
			// cgBoxModeling.
			cgBoxModelingLod.FinalizeGroup( true );

			// Finish mirror group
			cgBoxModelingMirror.FinalizeGroup( true );

			// The parent is finalized only after both sub groups, which were created under its
			// path.
			cgBoxModeling.FinalizeGroup( true );

			return cgBoxModeling;
		}

		/// <summary>
		/// Builds the poly-modeling group from nine single-label items. Their resource keys mix the
		/// UISubDMod and UIPolyMod prefixes.
		/// </summary>
		private CommandGroup AddPolyModelingMenu()
		{
			var cgPolyModeling = CmdGrpMgr.CreateCommandGroup( Strings.CommandStrings.UI_DropdownTitle + @"\" + Strings.CommandStrings.UI_PolyModelGroupTitle, @"Poly Modeling" );

			cgPolyModeling.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_MergeVerts,
				Strings.CommandStrings.UISubDMod_Tip_MergeVerts, 34,
				CommandLabels.MergeVertices );
			cgPolyModeling.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_Erase,
				Strings.CommandStrings.UISubDMod_Tip_Erase, 15,
				CommandLabels.Erase );
			cgPolyModeling.AddCommandItem( Strings.CommandStrings.UIPolyMod_Lbl_InsertEdges,
				Strings.CommandStrings.UIPolyMod_Tip_InsertEdges, 33,
				CommandLabels.InsertEdges );
			// The slice label and tip are bound to CommandLabels.QuickSlice.
			cgPolyModeling.AddCommandItem( Strings.CommandStrings.UIPolyMod_Lbl_Slice,
				Strings.CommandStrings.UIPolyMod_Tip_Slice, 32,
				CommandLabels.QuickSlice );
			cgPolyModeling.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_Extend,
				Strings.CommandStrings.UISubDMod_Tip_Extend, 28,
				CommandLabels.Extend );
			cgPolyModeling.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_FillFace,
				Strings.CommandStrings.UISubDMod_Tip_FillFace, 45,
				CommandLabels.FillFace );
			// The integer 14 is shared with the delete-reference-mesh item in the retopo group.
			cgPolyModeling.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_Delete,
				Strings.CommandStrings.UISubDMod_Tip_Delete, 14,
				CommandLabels.Delete );
			cgPolyModeling.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_FaceGroupWithAngle,
				Strings.CommandStrings.UISubDMod_Tip_FaceGroupWithAngle, 129,
				CommandLabels.FaceGroupWithAngle );
			cgPolyModeling.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_UnSew,
				Strings.CommandStrings.UISubDMod_Tip_UnSew, 43,
				CommandLabels.Unsew );

			cgPolyModeling.FinalizeGroup( true );

			return cgPolyModeling;
		}

		/// <summary>
		/// The retopo group mixes three item forms. Most items go through AddCommandItemRetopo with
		/// a CommandLabels value. Two go through AddCommandItem with literal method-name strings.
		/// Two use ExecuteInterpolation/EnableInterpolation pairs built around a CommandLabels
		/// value.
		/// </summary>
		private CommandGroup AddRetopoMenu()
		{
			var cgRetopo = CmdGrpMgr.CreateCommandGroup( Strings.CommandStrings.UI_DropdownTitle + @"\" + Strings.CommandStrings.UI_RetopoGroupTitle, @"Retopologize Tools" );

			// Most retopo items go through AddCommandItemRetopo instead of AddCommandItem, with
			// the same label, tooltip, integer and command-label arguments.
			cgRetopo.AddCommandItemRetopo( Strings.CommandStrings.UISubDMod_Lbl_NewPolyWithReference,
				Strings.CommandStrings.UISubDMod_Tip_NewPolyWithReference, 127,
				CommandLabels.NewPolyWithReference );
			cgRetopo.AddCommandItemRetopo(Strings.CommandStrings.UISubDMod_Lbl_NewPolyFromReference,
				Strings.CommandStrings.UISubDMod_Tip_NewPolyFromReference, 128,
				CommandLabels.NewPolyFromReference);

			// This item and the clear-reference-mesh item share the second string
			// IsEditingModeAndHasReferenceMesh. They are the only shown items passing plain method
			// names with no parenthesized label.
			cgRetopo.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_EditReferenceMesh,
				Strings.CommandStrings.UISubDMod_Tip_EditReferenceMesh, 168,
				@"EditReferenceMesh", @"IsEditingModeAndHasReferenceMesh" );

			cgRetopo.AddCommandItemRetopo( Strings.CommandStrings.UISubDMod_Lbl_CreateBoundingBox,
				Strings.CommandStrings.UISubDMod_Tip_CreateBoundingBox, 132,
				CommandLabels.CreateBoundingBox );
			// The tooltip here comes from PMP_DrawEdgesInstrText rather than a UISubDMod_Tip key.
			cgRetopo.AddCommandItemRetopo( Strings.CommandStrings.UISubDMod_Lbl_DrawEdges,
				Strings.CommandStrings.PMP_DrawEdgesInstrText, 118,
				CommandLabels.DrawEdges );
			cgRetopo.AddCommandItemRetopo( Strings.CommandStrings.UISubDMod_Lbl_FaceGrid,
				Strings.CommandStrings.UISubDMod_Tip_FaceGrid, 120,
				CommandLabels.FaceGrid );
			// The wrap-around label is paired with the AutoFillGrid tooltip key.
			cgRetopo.AddCommandItemRetopo( Strings.CommandStrings.UISubDMod_Lbl_WrapAround,
				Strings.CommandStrings.UISubDMod_Tip_AutoFillGrid, 121,
				CommandLabels.WrapAround );
			cgRetopo.AddCommandItemRetopo( Strings.CommandStrings.UISubDMod_Lbl_SubDQuadFill,
				Strings.CommandStrings.UISubDMod_Tip_SubDQuadFill, 122,
				CommandLabels.SubDQuadFill );
			cgRetopo.AddCommandItemRetopo( Strings.CommandStrings.UISubDMod_Lbl_GlueEdgeList,
				Strings.CommandStrings.UISubDMod_Tip_GlueEdgeGroups, 123,
				CommandLabels.GlueEdgeGroups );
			// The label key uses the UISubDModeling prefix, while its tooltip uses UISubDMod.
			cgRetopo.AddCommandItemRetopo( Strings.CommandStrings.UISubDModeling_Lbl_SnapToRefGeo,
				Strings.CommandStrings.UISubDMod_Tip_SnapVertsToRefGeo, 135,
				CommandLabels.SnapToReferenceGeometry );
			cgRetopo.AddCommandItemRetopo( Strings.CommandStrings.UISubDMod_Lbl_SubDSmooth,
				Strings.CommandStrings.UISubDMod_Tip_SubDSmooth, 47,
				CommandLabels.SubDSmooth );
			cgRetopo.AddCommandItemRetopo( Strings.CommandStrings.UISubDMod_Lbl_AddReferenceConstraint,
				Strings.CommandStrings.UISubDMod_Tip_AddReferenceConstraint, 124,
				CommandLabels.AddReferenceConstraint );
			cgRetopo.AddCommandItemRetopo( Strings.CommandStrings.UISubDMod_Lbl_RemoveReferenceConstraint,
				Strings.CommandStrings.UISubDMod_Tip_RemoveReferenceConstraint, 125,
				CommandLabels.RemoveReferenceConstraint );
			// The tooltip key is spelled UISubdMod_Tip_AddToMesh, with a lowercase d, and must be
			// referenced exactly so.
			cgRetopo.AddCommandItemRetopo( Strings.CommandStrings.UISubDMod_Lbl_AddToMesh,
				Strings.CommandStrings.UISubdMod_Tip_AddToMesh, 136,
				CommandLabels.AddToMesh );
			// Uses AddCommandItem with literal strings, like the edit-reference-mesh item, and
			// reuses integer 14 from the poly Delete item.
			cgRetopo.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_DeleteRefMesh,
				Strings.CommandStrings.UISubDMod_Tip_DeleteRefMesh, 14,
				@"ClearReferenceMesh", @"IsEditingModeAndHasReferenceMesh" );
			// Both interpolation-style items go through the same
			// ExecuteInterpolation/EnableInterpolation names, so they differ only by the
			// CommandLabels value spliced into the parentheses.
			cgRetopo.AddCommandItem( Strings.CommandStrings.UISubDApp_Lbl_AddInterpolationMesh,
				Strings.CommandStrings.UISubDApp_Tip_AddInterpolationMesh, 138,
				@"ExecuteInterpolation(" + CommandLabels.AddInterpolation + @")",
				@"EnableInterpolation(" + CommandLabels.AddInterpolation + @")" );
			// CommandLabels.BrepTweakRemoveAll takes the same interpolation form as
			// AddInterpolation, not the single-label form.
			cgRetopo.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_BrepTweakRemoveAll,
				Strings.CommandStrings.UISubDMod_Tip_BrepTweakRemoveAll, 164,
				@"ExecuteInterpolation(" + CommandLabels.BrepTweakRemoveAll + @")",
				@"EnableInterpolation(" + CommandLabels.BrepTweakRemoveAll + @")" );

			cgRetopo.FinalizeGroup( true );

			return cgRetopo;
		}

		/// <summary>
		/// Unlike the other methods this returns void, so a caller has no handle to the
		/// reference-mesh group after it is created and finalized.
		/// </summary>
		private void AddRefMeshGroup()
		{
			var cgRefMesh = CmdGrpMgr.CreateCommandGroup( Strings.CommandStrings.UI_DropdownTitle + @"\" + Strings.CommandStrings.UI_RefMeshToolsGroupTitle, @"Reference Mesh Tools" );

			cgRefMesh.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_FlipRefMeshNormals,
				Strings.CommandStrings.UISubDMod_Tip_FlipRefMeshNormals, 82,
				CommandLabels.FlipMeshNormals );
			// Both flip items use integer 82 and the same FlipRefMeshNormals tooltip key. Only
			// their labels and CommandLabels values (FlipMeshNormals versus
			// FlipSelectedMeshNormals) differ.
			cgRefMesh.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_FlipSelRefMeshNormals,
				Strings.CommandStrings.UISubDMod_Tip_FlipRefMeshNormals, 82,
				CommandLabels.FlipSelectedMeshNormals);
			// The two plane items bind CommandLabels.OrientToPlane and
			// CommandLabels.CenterSelectionOnPlane, with integers 171 and 172.
			cgRefMesh.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_OrientToPlane,
				Strings.CommandStrings.UISubDMod_Tip_OrientToPlane, 171,
				CommandLabels.OrientToPlane );
			cgRefMesh.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_CenterSelection,
				Strings.CommandStrings.UISubDMod_Tip_CenterSelection, 172,
				CommandLabels.CenterSelectionOnPlane );
			cgRefMesh.AddCommandItem( Strings.CommandStrings.UISubDMod_Lbl_SnapGeomToPlane,
				Strings.CommandStrings.UISubDMod_Tip_SnapGeomToPlane, 77,
				CommandLabels.SnapMeshGeomToPlane );

			// The group is finalized once its five items are added; nothing is returned.
			cgRefMesh.FinalizeGroup( true );
		}
	}
}
