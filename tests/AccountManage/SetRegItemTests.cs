/*
 * Checks that a registration item copies the fields of the registration it selects and that the
 * default choice is the main registration.
 */
using Cubic.AccountManage;
using Xunit;

namespace Cubic.Tests.AccountManage
{
    public class SetRegItemTests
    {
        [Fact]
        public void SelectingARegistrationCopiesItsFields()
        {
            var reg = new SetRegItem("A1", "CNY", '1', "T", 7);
            reg.SetRegInfo('1', "R1", "main", true);
            reg.SetRegInfo('1', "R2", "second", false);

            reg.SetDefaultSelectedItem();
            Assert.Equal("R1", reg.RegID);
            Assert.True(reg.IsMainReg);

            reg.SetSelectedItem('1', "R2");
            Assert.Equal("second", reg.RegName);
            Assert.False(reg.IsMainReg);

            // Exchange '2' has no registration "R1", so the test expects the earlier choice R2 to
            // stay.
            reg.SetSelectedItem('2', "R1");
            Assert.Equal("R2", reg.RegID);
        }
    }
}
