using Xunit;

namespace SolidWorksImporter.Tests
{
    public class BuildTests
    {
        [Fact]
        public void AddinAssemblyLoads()
        {
            Assert.Equal("SolidWorksImporter", typeof(WinHooks.POINT).Assembly.GetName().Name);
        }
    }
}
