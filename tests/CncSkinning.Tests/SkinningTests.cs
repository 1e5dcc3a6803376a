using Xunit;

namespace CncSkinning.Tests
{
    public class SkinningTests
    {
        [Fact]
        public void Connect()
        {
            Mpu.Server.State["TOOL_GetToolNumber"] = "SUCCESS_7";
            Skinning skinning = new Skinning(true, 1);

            Assert.True(skinning.IsConstructed());
            Assert.Equal(Skinning.ReturnCode.SUCCESS, skinning.tool.GetToolNumber(out int tool_number));
            Assert.Equal("TOOL_GetToolNumber_1", Mpu.Sent);
            Assert.Equal(7, tool_number);
        }
    }
}
