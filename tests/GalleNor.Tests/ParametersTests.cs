/*
 * The switch matches regardless of case, but only as a whole argument with its slash; the bare
 * name does not count.
 */
using Xunit;

namespace GalleNor.Tests {
    public class ParametersTests {
        [Fact]
        public void OnlyTheSwitchStartsTheInvoice() {
            Assert.True(new Parameters(new[] { "/startalvavexinvoice" }).StartAlvavexInvoice);
            Assert.False(new Parameters(new string[0]).StartAlvavexInvoice);
            Assert.False(new Parameters(new[] { "/Other", "StartAlvavexInvoice" }).StartAlvavexInvoice);
        }
    }
}
