/*
 * Checks that an angle set on a work coordinate system reads back, and the command that DisableCSR
 * sends.
 */
using Xunit;

namespace CncSkinning.Tests
{
    public class CsrTests
    {
        [Fact]
        public void SetAndGetAngleOnAWcs()
        {
            Skinning.Csr csr = Mpu.Client.csr;

            Assert.Equal(Skinning.ReturnCode.SUCCESS, csr.SetAngle(3, 12.5));
            // The server stores this as CSR_GetAngle_3 = SUCCESS_12.5000, with the angle written
            // to four decimals.
            Assert.Equal("CSR_SetAngle_3_12.5000_1", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, csr.GetAngle(3, out double angle));
            Assert.Equal("CSR_GetAngle_3_1", Mpu.Sent);
            Assert.Equal(12.5, angle);

            Assert.Equal(Skinning.ReturnCode.SUCCESS, csr.DisableCSR());
            Assert.Equal("CSR_DisableCSR", Mpu.Sent);
        }
    }
}
