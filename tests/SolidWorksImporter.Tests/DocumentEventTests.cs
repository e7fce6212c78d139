using System;
using System.IO;
using System.Linq;
using Host;
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using Xunit;

namespace SolidWorksImporter.Tests
{
    /// <summary>
    /// The jobs that run on the host's events, on a part holding a SubD: the SubD kept in the part's file,
    /// the documents tracked as they open, switch and close, the view's mouse and keys, the host's undo, and
    /// deleting a converted body's feature.
    /// </summary>
    public class DocumentEventTests : IDisposable
    {
        /// <summary>
        /// The edit pages stay open at the end of a test (their OK needs WPF), so the add-in's process-wide
        /// edit state is reset for the tests after: a new host process would start without it.
        /// </summary>
        public void Dispose()
        {
            SubdivisionEditor.IsInPreEditing = false;
            Global.OpenContext = null;
        }

        [Fact]
        public void SavingThePartWritesItsSubDAndOpeningTheFileInANewRunBringsItBack()
        {
            string path = Path.Combine(Path.GetTempPath(), "subd-" + Guid.NewGuid().ToString("N") + ".sldprt");
            try
            {
                int cageFaces;
                VPGASubDObject saved;
                using (HostSession first = new HostSession())
                {
                    first.Step("--new");
                    saved = MakeBoxSubD(first);
                    cageFaces = saved.SubDExec.ControlMesh.GetPolyFaces().Size;
                    first.Step("--save", path);
                }

                using (HostSession second = new HostSession())
                {
                    second.Step("--open", path);

                    PlatformContext loaded = second.Addin.ContextDocMgr.ActivePartContext.OpenContext;
                    Assert.Same(loaded, Global.OpenContext);
                    VPGASubDObject subd = Assert.IsType<VPGASubDObject>(Assert.Single(loaded.GraphicObjContainer.Children.Cast<object>()));
                    Assert.NotSame(saved, subd);
                    Assert.Equal(6, cageFaces);
                    Assert.Equal(cageFaces, subd.SubDExec.ControlMesh.GetPolyFaces().Size);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TwoPartsKeepTheirOwnSubDWhenTheUserSwitchesBetweenThemAndClosesOne()
        {
            using (HostSession session = new HostSession())
            {
                SwAddin addin = session.Addin;
                session.Step("--new");
                MakeBoxSubD(session);
                PlatformContext boxContext = Global.OpenContext;
                HostPartDocument part1 = session.App.ActiveDocument;
                session.Step("--new");
                HostPartDocument part2 = session.App.ActiveDocument;

                Assert.Equal(2, addin.OpenDocs.Count);
                Assert.Same(part2, addin.ContextDocMgr.ActivePartDoc);
                Assert.Null(Global.OpenContext);
                Assert.True(boxContext.IsPaused);

                session.Step("--activate", part1.Title);
                Assert.Same(part1, addin.ContextDocMgr.ActivePartDoc);
                Assert.Same(boxContext, Global.OpenContext);
                Assert.True(boxContext.IsEditingMode);

                session.Step("--close");
                Assert.Equal(new object[] { part2 }, addin.OpenDocs.Keys.Cast<object>());
                Assert.Same(part2, addin.ContextDocMgr.ActivePartDoc);
                Assert.Null(Global.OpenContext);
                Assert.DoesNotContain(boxContext, Global.OpenContextContainer.Children.Cast<object>());
            }
        }

        [Fact]
        public void AClickInTheViewReachesTheCurrentModeAndEscapeEndsTheRunningTool()
        {
            using (HostSession session = new HostSession())
            {
                session.Step("--new");
                VPGASubDObject subd = MakeBoxSubD(session);

                // In the selection mode, a click on the cage in the middle of the view selects a face of it; a
                // click on empty view clears the selection.
                session.Step("--click", "400,300");
                Assert.Equal(1, subd.SubDExec.CurrentSelection.GetSelectionCount());
                session.Step("--click", "1,1");
                Assert.Equal(0, subd.SubDExec.CurrentSelection.GetSelectionCount());

                // The keyboard hook ends the tool on Escape and keeps the key from the host; other keys pass.
                session.Step("ExecuteCommand(Bevel)");
                Assert.Equal(2, subd.CommandModeManager.CommandModeStack.Count);
                Assert.False(session.App.PressKey(System.Windows.Forms.Keys.Escape));
                Assert.Equal(1, subd.CommandModeManager.CommandModeStack.Count);
                Assert.True(session.App.PressKey(System.Windows.Forms.Keys.Q));
            }
        }

        [Fact]
        public void TheHostsUndoTakesBackTheLastSubDCommand()
        {
            using (HostSession session = new HostSession())
            {
                session.Step("--new");
                VPGASubDObject subd = MakeBoxSubD(session);
                session.Step("ExecuteCommand(HardEdge)");
                CommandStack stack = subd.AbsExecutive.CommandStack;
                Assert.Equal("HardEdge", stack.CurrentCommand.GetName());

                session.Step("--undo");

                Assert.Equal("HardEdge", stack.LastCommand.GetName());
                Assert.NotSame(stack.LastCommand, stack.CurrentCommand);
                // The add-in registers a new undo object, so the next host undo reaches it again.
                Assert.IsType<IwUndoAPIHandler>(session.App.ActiveDocument.ExtensionObject.UndoObject);
            }
        }

        [Fact]
        public void DeletingAConvertedBodysFeatureDropsItsSubDWhenTheUserAgrees()
        {
            using (HostSession session = new HostSession())
            {
                session.Step("--new");
                VPGASubDObject converted = MakeBoxSubD(session);
                // The edit page's OK ends in ConvertSubd (PMPHandler.OnClose itself needs WPF): the body joins the part.
                Assert.True(session.Addin.SubDEditor.ConvertSubd(converted, null));
                HostFeature feature = session.App.ActiveDocument.Features.Single(f => f.Body != null);
                VPGASubDObject edited = MakeBoxSubD(session);

                session.Step("--answer", "yes");
                session.Step("--delete", feature.Name);

                Assert.Contains(feature.Name, session.App.Messages.Single().Text);
                Assert.Equal(new object[] { edited }, Global.OpenContext.GraphicObjContainer.Children.Cast<object>());
            }
        }

        /// <summary>
        /// A box SubD in the active part, made as CreateBoxPrimitive does after its licence check (the rest of
        /// InitializePrimitive, then the creation page), and the page accepted: the SubD is being edited.
        /// </summary>
        private static VPGASubDObject MakeBoxSubD(HostSession session)
        {
            SwAddin addin = session.Addin;
            addin.AttachEventsToCurrentDocument(true, false, true);
            VPGASubDObject subd;
            SubDObjectToSW.LoadBlankSubDIntoSW(out subd, DisplayMode.FineMedium);
            EditSubdPMPage editPage = (EditSubdPMPage)Global.OpenContext.UserPage;
            editPage.SuppressShow = true;
            addin.SubDEditor.EnableEditing(true, subd, false, true, null, false);
            editPage.SuppressShow = false;
            addin.sketchPage = new SubdCreationPMPage();
            addin.sketchPage.UpdateUI(false, true, false);
            addin.sketchPage.SetCube(subd);
            session.Step("--ok");
            return subd;
        }
    }
}
