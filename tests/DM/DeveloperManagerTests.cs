using DM;
using Xunit;

namespace Cubic.Tests.DM
{
    public class DeveloperManagerTests
    {
        [Fact]
        public void RefusesAnUnsignedAssembly()
        {
            // The test assembly carries no RWDeveloperIDAttribute, strong name or licence.
            Assert.Throws<DeveloperException>(() =>
                DeveloperManager.AccessValidation(typeof(DeveloperManagerTests).Assembly, DeveloperLevel.PublicUser));
        }
    }
}
