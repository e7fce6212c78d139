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
            Assert.True(session.Runner.IsRegistered("ExecuteCommand(Undo)"));
            Assert.True(session.Runner.IsRegistered("ExportMesh(true)"));
            Assert.Contains(session.Runner.CommandGroups, g => g.Items.Count > 0);
            Assert.Equal(4, session.App.FileOpenItems.Count);

            session.Dispose();

            Assert.False(session.Runner.Failed, session.Output.ToString());
            Assert.Empty(session.Runner.CommandGroups);
            Assert.Empty(session.App.FileOpenItems);
        }
    }
}
