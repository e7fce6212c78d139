using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Host;
using TeltaZo.Platform;
using Xunit;

namespace SolidWorksImporter.Tests
{
    /// <summary>
    /// The edit session on a SubD box: the edit page, the modelling commands and their enable states, the shader
    /// analysis, the reference mesh, the floating windows, the command-stack player, accept (conversion to a CAD
    /// body), cancel (roll back) and the constraint update. The licence stand-in refuses, so each edit starts as
    /// the box command does after its licence check, and the creation page's OK opens the edit page. The items
    /// of the RE edition (distance shading, interpolation, reference mesh) are greyed under the refused licence:
    /// their tries start at the add-in's methods.
    /// </summary>
    public class EditSessionTests
    {
        [Fact]
        public void EditingOpensTheEditPageWithItsPanelsAndAttachesTheViewHandlers()
        {
            HostSession session = new HostSession();
            try
            {
                VPGASubDObject box = EditNewBox(session);

                Assert.True(Global.OpenContext.IsEditingMode);
                Assert.Same(box, Global.GetEditObject());
                HostPropertyManagerPage page = session.App.OpenPage;
                Assert.Equal("PMP_EditPowerBody", page.Title);
                Assert.True(page.IsShown);

                // The page hosts its WinForms panels by window handle.
                EditSubdPMPage editPage = (EditSubdPMPage)Global.OpenContext.UserPage;
                long[] hosted = page.Groups.SelectMany(g => g.Controls).Select(c => c.WindowHandle).ToArray();
                Assert.Contains(editPage.selGroup.Handle.ToInt64(), hosted);
                Assert.Contains(editPage.viewing.Handle.ToInt64(), hosted);
                Assert.Contains(editPage.retopo.Handle.ToInt64(), hosted);
                Assert.Contains(editPage.conversionOptions.Handle.ToInt64(), hosted);

                // The view's mouse goes to the add-in, the host's undo to the SubD's undo.
                HostPartDocument part = session.Runner.Documents.Single();
                Assert.True(part.View.Mouse.HandlerCount > 0);
                Assert.NotNull(part.ExtensionObject.UndoObject);
            }
            finally
            {
                End(session);
            }
        }

        [Fact]
        public void ExecuteCommandRunsTheLabelThroughTheFrameworkAndRedrawsAndThePageFollowsTheTool()
        {
            HostSession session = new HostSession();
            try
            {
                VPGASubDObject box = EditNewBox(session);
                HostModelView view = session.Runner.Documents.Single().View;
                int redraws = view.RedrawCount;

                session.Step("ExecuteCommand(Bevel)");

                Assert.IsType<TeltaZo.SubdivisionLibrary.FaceBevelCmd>(box.AbsExecutive.CommandStack.Commands.Last());
                Assert.True(view.RedrawCount > redraws);
                UIBevelGroup panel = ((EditSubdPMPage)Global.OpenContext.UserPage).bevelGroup;
                Assert.NotNull(panel);
                Assert.True(panel.Visible);

                // The level of detail tool shows its message; Escape in the view ends it and the selection is back.
                session.Step("ExecuteCommand(LevelOfDetailTwo)");
                Assert.Equal("Level Of Detail 2", session.App.OpenPage.Title);
                Assert.StartsWith("Edit Current level of detail", session.App.OpenPage.Message);
                Assert.False(session.App.PressKey(Keys.Escape));
                Assert.Equal("PMP_EditPowerBody", session.App.OpenPage.Title);
                Assert.Equal("PMP_SelectMsgCaption", session.App.OpenPage.MessageCaption);
            }
            finally
            {
                End(session);
            }
        }

        [Fact]
        public void EnableFunctionAnswersFromTheCommandDictionaryAndTheEditState()
        {
            HostSession session = new HostSession();
            try
            {
                session.Step("--new");
                Assert.Equal(0, session.Runner.InvokeCallback("EnableFunction(SelectAll)"));

                EditNewBox(session);
                Assert.Equal(1, session.Runner.InvokeCallback("EnableFunction(SelectAll)"));
                Assert.Equal(1, session.Runner.InvokeCallback("EnableFunction(DrawEdges)"));

                // The framework can run it, but it is not a key of the dictionary.
                Assert.True(TeltaZo.SubdivisionLibrary.GlobalFramework.UICallback.CanExecuteUICommand("NormalSnap"));
                Assert.Equal(0, session.Runner.InvokeCallback("EnableFunction(NormalSnap)"));

                // A retopo command needs the RE edition, which the refused licence does not give.
                Assert.Equal(0, session.Runner.InvokeCallback("EnableFunctionRetopo(DrawEdges)"));
            }
            finally
            {
                End(session);
            }
        }

        [Fact]
        public void ShadersSetTheDisplayAndOpenTheirAnalysisWindow()
        {
            HostSession session = new HostSession();
            try
            {
                VPGASubDObject box = EditNewBox(session);
                SubdivisionEditor editor = session.Addin.SubDEditor;

                session.Step("ExecuteShader(ShaderDisplayCurvature)");
                Assert.Equal(ShaderDisplayStyle.Curvature, box.ShaderDisplayStyle);
                Assert.True(editor.CurvatureAnalysisGroup.Visible);

                session.Addin.ExecuteShader("ShaderDisplayDistance");
                Assert.Equal(ShaderDisplayStyle.DistanceBetweenMeshes, box.ShaderDisplayStyle);
                Assert.True(editor.DistanceAnalysisGroup.Visible);
                Assert.False(editor.CurvatureAnalysisGroup.Visible);

                // The same shader again switches back to the default one.
                session.Addin.ExecuteShader("ShaderDisplayDistance");
                Assert.Equal(ShaderDisplayStyle.Default, box.ShaderDisplayStyle);
                Assert.False(editor.DistanceAnalysisGroup.Visible);
            }
            finally
            {
                End(session);
            }
        }

        [Fact]
        public void InterpolationIsAddedToAndRemovedFromTheSubDWithAReferenceMeshAndShowsAHiddenSubD()
        {
            HostSession session = new HostSession();
            try
            {
                VPGASubDObject box = EditNewBox(session);
                AddReferenceMesh(box);
                box.DisplayMode = DisplayMode.Invisible;

                session.Addin.ExecuteInterpolation("AddInterpolation");
                Assert.Equal("AddInterpolation", box.AbsExecutive.CommandStack.Commands.Last().GetName());
                Assert.Equal(DisplayMode.V9SubD, box.DisplayMode);

                session.Addin.ExecuteInterpolation("BrepTweakRemoveAll");
                Assert.Equal("BrepTweakRemoveAll", box.AbsExecutive.CommandStack.Commands.Last().GetName());
            }
            finally
            {
                End(session);
            }
        }

        [Fact]
        public void EditReferenceMeshMakesTheMeshTheEditObjectOfTheReferencePage()
        {
            HostSession session = new HostSession();
            try
            {
                VPGASubDObject box = EditNewBox(session);
                VPGAMeshObject mesh = AddReferenceMesh(box);

                session.Addin.EditReferenceMesh();

                Assert.Same(mesh, Global.GetEditObject());
                Assert.NotNull(Global.GetSelectionCmdMode());
                Assert.Equal("Edit Reference Mesh", session.App.OpenPage.Title);
                Assert.NotNull(((EditSubdPMPage)Global.OpenContext.UserPage).refMeshSelGroup);

                // A tool run on the mesh is taken back by the page's cancel (PMPHandler.OnClose stops at WPF, so
                // from the CancelCommand it calls), which keeps the page open.
                session.Step("ExecuteCommand(Bevel)");
                Assert.True(mesh.AbsExecutive.CommandStack.CanUndo);
                Assert.True((bool)typeof(PMPHandler).GetMethod("CancelCommand", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(UserPMPage.handler, null));
                Assert.False(mesh.AbsExecutive.CommandStack.CanUndo);
            }
            finally
            {
                End(session);
            }
        }

        [Fact]
        public void ClearReferenceMeshDetachesTheMeshFromTheSubD()
        {
            HostSession session = new HostSession();
            try
            {
                VPGASubDObject box = EditNewBox(session);
                AddReferenceMesh(box);

                session.Addin.ClearReferenceMesh();

                Assert.Null(box.ReferenceGeometry);
                Assert.False(box.SubDExec.IsConstrainedToReferenceGeometry);
                Assert.Equal("RemoveAllReferenceConstraint", box.AbsExecutive.CommandStack.Commands.Last().GetName());
                Assert.Same(box, Global.GetEditObject());
            }
            finally
            {
                End(session);
            }
        }

        [Fact]
        public void FlyoutButtonOpensItsFloatingWindowAndASecondClickHidesIt()
        {
            HostSession session = new HostSession();
            try
            {
                EditNewBox(session);

                session.Step("SoftSelBoxClicked");
                FloatingWindow window = Application.OpenForms.OfType<SelectionOptionsWindow>().Single(f => f.Visible);
                Assert.True(window.IsShown);

                session.Step("SoftSelBoxClicked");
                Assert.False(window.Visible);

                // The section window opens on the sections the mode holds: only the X axis stays on.
                VPGASubObjectSelectionCmdMode mode = Global.GetSelectionCmdMode();
                mode.ShowSections = true;
                mode.SectionXAxis = true;
                mode.SectionZAxis = false;
                session.Step("SectionClicked");
                UISectionGroup sections = Application.OpenForms.OfType<UISectionGroup>().Single(f => f.Visible);
                Assert.True(((CheckBox)sections.Controls.Find("xCheck", true).Single()).Checked);
                Assert.False(((CheckBox)sections.Controls.Find("zCheck", true).Single()).Checked);
                Assert.False(mode.SectionZAxis);
            }
            finally
            {
                End(session);
            }
        }

        [Fact]
        public void CommandStackPlayerListsTheCommandsRunSoFarAndThoseRunWhileItIsOpen()
        {
            HostSession session = new HostSession();
            try
            {
                EditNewBox(session);
                session.Step("ExecuteCommand(SelectAll)");
                session.Step("ExecuteCommand(Bevel)");
                // The player is greyed while a tool runs: Escape ends the bevel tool.
                session.Step("--key", "Escape");

                session.Step("CommandStackPlayer");

                ScriptPlayer player = session.Addin.SubDEditor.CommandStackPlayer;
                Assert.True(player.Visible);
                ListBox commands = (ListBox)player.Controls.Find("cmdList", true).Single();
                Assert.Equal(new[] { "Initial State", "1)  CreateBoxCmd", "2)  SelectAll", "3)  FaceBevelCmd" }, commands.Items.Cast<object>().Select(i => i.ToString()));

                // A command run while the player is open joins its list.
                session.Step("ExecuteCommand(SelectAll)");
                Assert.Equal("4)  SelectAll", commands.Items.Cast<object>().Last().ToString());
            }
            finally
            {
                End(session);
            }
        }

        [Fact]
        public void ConvertingTheSubDGivesTheHostABodyWithAFacePerCageFace()
        {
            HostSession session = new HostSession();
            try
            {
                VPGASubDObject box = EditNewBox(session);
                int cageFaces = box.SubDExec.ControlMesh.GetPolyFaces().Size;

                // The page's OK (PMPHandler.OnClose) reaches WPF's MessageBox types, which do not load under Mono:
                // the accept begins at its ConvertCommand, which converts each edited SubD; then DisableEditing builds
                // every floating window and stops at the WPF images of the selection-set window.
                FileNotFoundException stop = Assert.Throws<FileNotFoundException>(() => session.Addin.SubDEditor.ConvertCommand(null));
                Assert.Contains("UISelectionSetManager.InitBitmapHandler", stop.StackTrace);

                HostPartDocument part = session.Runner.Documents.Single();
                HostBody body = part.Bodies().Single();
                Assert.Equal(cageFaces, body.Faces.Count);
                Assert.Equal(part.PersistId(body), box.PIDs[0]);
            }
            finally
            {
                End(session);
            }
        }

        [Fact]
        public void CancelRollsTheEditedSubDBackToItsSavedState()
        {
            HostSession session = new HostSession();
            try
            {
                VPGASubDObject box = EditNewBox(session);
                Assert.True(session.Addin.SubDEditor.ConvertSubd(box, null));
                // The converted box is edited again: its state is saved as the edit starts.
                session.Addin.SubDEditor.EnableEditing(true, box, true, true, null, false);
                int cageFaces = box.SubDExec.ControlMesh.GetPolyFaces().Size;
                session.Step("ExecuteCommand(Undo)");
                Assert.Equal(0, box.SubDExec.ControlMesh.GetPolyFaces().Size);

                // The page's cancel (PMPHandler.OnClose) reaches WPF's MessageBox and DisableEditing the WPF images
                // of the selection-set window: the cancel begins at the roll back its Yes branch runs.
                session.Addin.ContextDocMgr.ActivePartContext.RollbackEditObjectToPreviousState(true);

                VPGASubDObject restored = Global.OpenContext.GraphicObjContainer.Children.Cast<VPGASubDObject>().Single();
                Assert.NotSame(box, restored);
                Assert.Equal(box.UniqueId, restored.UniqueId);
                Assert.Equal(cageFaces, restored.SubDExec.ControlMesh.GetPolyFaces().Size);
                Assert.Null(Global.GetEditObject());
            }
            finally
            {
                End(session);
            }
        }

        [Fact]
        public void UpdateConstraintsStepsEditTheBodysSubDUpdateItAndConvertItIntoTheSameFeature()
        {
            HostSession session = new HostSession();
            try
            {
                VPGASubDObject box = EditNewBox(session);
                Assert.True(session.Addin.SubDEditor.ConvertSubd(box, null));
                HostPartDocument part = session.Runner.Documents.Single();
                HostFeature feature = part.Bodies().Single().Feature;

                // UpdateConstraints' checks refuse (scan licence, then EnableEditing's licence check); its loop
                // body for the converted body's feature (a BaseBody), from EnableEditing without the check:
                Assert.Equal(SubdivisionEditor.EnableEditingResult.Success,
                    session.Addin.SubDEditor.EnableEditing(false, null, true, true, feature, false, true));
                Assert.Same(box, Global.GetEditObject());
                session.Addin.ExecuteCommand("UpdateSurfaceConstraint");
                Assert.Equal("UpdateSurfaceConstraint", box.AbsExecutive.CommandStack.Commands.Last().GetName());
                Assert.True(session.Addin.SubDEditor.ConvertSubd(box, null));

                Assert.Same(feature, part.Bodies().Single().Feature);
            }
            finally
            {
                End(session);
            }
        }

        /// <summary>
        /// A new part and a box being edited: what CreateBoxPrimitive does after its licence check (a blank SubD
        /// edited without the page, the creation page with the box panel), then the creation page's OK.
        /// </summary>
        private static VPGASubDObject EditNewBox(HostSession session)
        {
            if (session.App.ActiveDocument == null)
            {
                session.Step("--new");
            }

            VPGASubDObject subd;
            SubDObjectToSW.LoadBlankSubDIntoSW(out subd, DisplayMode.FineMedium);
            EditSubdPMPage page = (EditSubdPMPage)Global.OpenContext.UserPage;
            page.SuppressShow = true;
            session.Addin.SubDEditor.EnableEditing(true, subd, false, true, null, false);
            page.SuppressShow = false;
            session.Addin.sketchPage = new SubdCreationPMPage();
            session.Addin.sketchPage.UpdateUI(false, true, false);
            session.Addin.sketchPage.SetCube(subd);
            session.Step("--ok");
            return subd;
        }

        /// <summary>
        /// A one-quad OBJ read as the reference mesh of the edited SubD (the reference import after its licence
        /// check), with the import dialog's OK.
        /// </summary>
        private static VPGAMeshObject AddReferenceMesh(VPGASubDObject subd)
        {
            string file = Path.Combine(Path.GetTempPath(), "EditSessionTests-" + Guid.NewGuid().ToString("N") + ".obj");
            File.WriteAllText(file, "v 0 0 0\nv 0.01 0 0\nv 0.01 0.01 0\nv 0 0.01 0\nf 1 2 3 4\n");
            try
            {
                HostSession.WhenShown<UIImportOptions>(f => ((Button)f.Controls.Find("okButton", true).Single()).PerformClick());
                Assert.True(SubDObjectToSW.LoadObjIntoSWAsReference(file, true, false));
            }
            finally
            {
                File.Delete(file);
            }

            return Assert.IsType<VPGAMeshObject>(subd.ReferenceGeometry);
        }

        /// <summary>
        /// Ends the run: the floating windows are closed (the stack player's view mode blocks the view's input until
        /// its window goes), the add-in disconnected. The edit page's close, which would end the edit, reaches WPF;
        /// DisableEditing stops at WPF before it lifts the view block the stack player it builds has set.
        /// </summary>
        private static void End(HostSession session)
        {
            foreach (FloatingWindow window in Application.OpenForms.OfType<FloatingWindow>().ToList())
            {
                window.Close();
                window.Dispose();
            }

            session.Dispose();
            Global.OpenContext = null;
            SubdivisionEditor.IsInPreEditing = false;
            DocViewHandler.BlockCommandUpdates = false;
        }
    }
}
