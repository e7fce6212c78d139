/*
 * Tests the add-in's connect and disconnect through a HostSession, which registers everything on
 * construction and removes it on Dispose. The first test counts what connect adds (commands,
 * command groups, four file-open items) and checks that disposing clears them with no failure. The
 * second asks the enable callbacks for 0 or 1 in three states: no document, a new part with no
 * edit, and an edit running on a blank SubD.
 */
using System.Linq;
using Xunit;

namespace SolidWorksImporter.Tests
{
    public class AddinLifecycleTests
    {
        [Fact]
        public void ConnectRegistersMenusAndFileTypesAndDisconnectRemovesThem()
        {
            HostSession session = new HostSession();
            // Registration is looked up by the callback text as the runner keeps it: the method
            // name with its argument.
            Assert.True(session.Runner.IsRegistered("ExecuteCommand(Undo)"));
            Assert.True(session.Runner.IsRegistered("ExportMesh(true)"));
            Assert.Contains(session.Runner.CommandGroups, g => g.Items.Count > 0);
            Assert.Equal(4, session.App.FileOpenItems.Count);

            session.Dispose();

            // The runner's output is the failure message, so a failed disconnect shows what the
            // session printed.
            Assert.False(session.Runner.Failed, session.Output.ToString());
            Assert.Empty(session.Runner.CommandGroups);
            Assert.Empty(session.App.FileOpenItems);
        }

        [Fact]
        public void EnableCallbacksAnswerForAPartWithAndWithoutAnEditRunning()
        {
            HostSession session = new HostSession();
            try
            {
                // With no document open, the callback that needs an active document answers 0.
                Assert.Equal(0, session.Runner.InvokeCallback("IsNotEditingModeAndHasActiveDoc"));

                session.Step("--new");
                // Export is greyed with nothing being edited: the host does not run it.
                session.Step("ExportMesh(true)");
                // 1 means enabled and 0 greyed: a part with no edit enables the non-editing
                // commands and disables the editing ones.
                Assert.Equal(1, session.Runner.InvokeCallback("IsNotEditingMode"));
                Assert.Equal(1, session.Runner.InvokeCallback("IsNotEditingModeAndHasActiveDoc"));
                Assert.Equal(0, session.Runner.InvokeCallback("IsEditingModeAndNotCreating"));
                Assert.Equal(0, session.Runner.InvokeCallback("IsEditingModeAndSelectionModeAndNotCreating"));

                // An edit running on a blank SubD, as the primitive commands start one after their licence check.
                TeltaZo.Platform.VPGASubDObject subd;
                SubDObjectToSW.LoadBlankSubDIntoSW(out subd, TeltaZo.Platform.DisplayMode.Coarse);
                // Starting the edit on the blank SubD flips every answer checked below.
                session.Addin.SubDEditor.EnableEditing(true, subd, false, true, null, false);

                Assert.Equal(0, session.Runner.InvokeCallback("IsNotEditingMode"));
                Assert.Equal(0, session.Runner.InvokeCallback("IsNotEditingModeAndHasActiveDoc"));
                Assert.Equal(1, session.Runner.InvokeCallback("IsEditingModeAndNotCreating"));
                Assert.Equal(1, session.Runner.InvokeCallback("IsEditingModeAndSelectionModeAndNotCreating"));
            }
            finally
            {
                session.Dispose();
                // The open context set by the edit is process-wide, so clearing it keeps later
                // tests from starting inside this edit.
                TeltaZo.Platform.Global.OpenContext = null;
            }
        }
    }
}
