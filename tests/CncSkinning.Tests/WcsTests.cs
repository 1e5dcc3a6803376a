/*
 * Tests the work coordinate system group. It reads the active WCS as a number mapped to an enum,
 * steps to the previous WCS, and sets and reads a workpiece reference and origin.
 */
using Xunit;

namespace CncSkinning.Tests
{
    public class WcsTests
    {
        [Fact]
        public void ActiveWcsAndSelection()
        {
            Mpu.Server.State["WCS_WcsGetActive"] = "SUCCESS_2";

            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.wcs.GetActiveWcs(out Skinning.Wcs.WCS wcs));
            Assert.Equal("WCS_WcsGetActive_1", Mpu.Sent);
            Assert.Equal(Skinning.Wcs.WCS.WCS_2, wcs);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.wcs.SelectPrevWcs());
            Assert.Equal("WCS_WcsSelectPrev_1", Mpu.Sent);
        }

        [Fact]
        public void SetAndGetOriginAndReference()
        {
            Skinning.Wcs wcs = Mpu.Client.wcs;

            // The two integers and the value follow the command name in call order. The later get
            // reads back the stored 2.5 without a preset answer.
            Assert.Equal(Skinning.ReturnCode.SUCCESS, wcs.SetWorkpieceReference(1, 0, 2.5));
            Assert.Equal("WCS_WcsSetReference_1_0_2.5_1", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, wcs.GetWorkpieceReference(1, 0, out double reference));
            Assert.Equal("WCS_WcsGetReference_1_0_1", Mpu.Sent);
            Assert.Equal(2.5, reference);

            // The origin answer is keyed with both integer arguments but no trailing flag.
            // SetWorkpieceOrigin takes no value and sends only the two integers.
            Mpu.Server.State["WCS_WcsGetOrigin_2_1"] = "SUCCESS_-3.75";
            Assert.Equal(Skinning.ReturnCode.SUCCESS, wcs.GetWorkpieceOrigin(2, 1, out double origin));
            Assert.Equal(-3.75, origin);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, wcs.SetWorkpieceOrigin(2, 1));
            Assert.Equal("WCS_WcsSetOrigin_2_1_1", Mpu.Sent);
        }
    }
}
