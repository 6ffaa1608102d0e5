/*
 * Checks that constructing a DMAPort is refused with the no-licence message and code, twice in a
 * row, so a second attempt fails the same way as the first.
 */
using torneTec.DMAPort;
using torneTec.DMAPort.Internal;
using Xunit;

public class DMAPortTests
{
    [Fact]
    public void OpeningIsRefusedWithoutALicenseEachTime()
    {
        for (int i = 0; i < 2; i++)
        {
            DMAPortException e = Assert.Throws<DMAPortException>(() => new DMAPort());
            Assert.Equal("No valid license found", e.Message);
            Assert.Equal((uint)DMAPortErrorCodes.NO_VALID_LICENSE, e.ErrorCode);
        }
    }
}
