/*
 * Checks that a viewport query sends the DRO viewport command with the trailing flag 1, and splits
 * the canned reply SUCCESS_640_480 into width 640 and height 480.
 */
using Xunit;

namespace CncSkinning.Tests
{
    public class ScreenTests
    {
        [Fact]
        public void ViewportSize()
        {
            Mpu.Server.State["SVP_ScreenGetViewportInfo_DRO"] = "SUCCESS_640_480";

            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.screen.GetViewportInfo(Skinning.Screen.Viewport.VIEWPORT_DRO, out int width, out int height));
            Assert.Equal("SVP_ScreenGetViewportInfo_DRO_1", Mpu.Sent);
            Assert.Equal((640, 480), (width, height));
        }
    }
}
