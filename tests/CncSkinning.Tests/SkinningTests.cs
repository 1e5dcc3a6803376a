/*
 * Runs the Skinning client against the test server. Each test presets answers in Mpu.Server.State
 * under a command key, makes the client call and reads the last written command from Mpu.Sent. The
 * tests cover connecting, how BurstMode changes the trailing flag, how reply words become
 * ReturnCode values, and what a failed or unreadable get leaves in its out value.
 */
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

        [Fact]
        public void BurstModeClearsTheSaveFlagAndSavesOnLeaving()
        {
            // BurstMode is switched on a fresh instance, not on the shared Mpu.Client used by the
            // other tests.
            Skinning skinning = new Skinning();
            skinning.BurstMode = true;
            // While BurstMode is on, the trailing flag drops from 1 to 0, so the command goes out
            // as WCS_WcsSelectNext_0.
            skinning.wcs.SelectNextWcs();
            Assert.Equal("WCS_WcsSelectNext_0", Mpu.Sent);

            // Turning BurstMode off sends one STATE_SAVE_1 by itself, and later commands carry the
            // flag 1 again.
            skinning.BurstMode = false;
            Assert.Equal("STATE_SAVE_1", Mpu.Sent);
            skinning.wcs.SelectNextWcs();
            Assert.Equal("WCS_WcsSelectNext_1", Mpu.Sent);
        }

        [Theory]
        [InlineData("ERROR_INVALID_ARGUMENT", Skinning.ReturnCode.ERROR_INVALID_ARGUMENT)]
        [InlineData("ERROR_INVALID_AXIS", Skinning.ReturnCode.ERROR_INVALID_AXIS)]
        [InlineData("ERROR_INVALID_REQUEST", Skinning.ReturnCode.ERROR_INVALID_REQUEST)]
        [InlineData("ERROR_JOB_IN_PROGRESS", Skinning.ReturnCode.ERROR_JOB_IN_PROGRESS)]
        [InlineData("ERROR_SEND_COMMAND", Skinning.ReturnCode.ERROR_SEND_COMMAND)]
        [InlineData("ERROR_SEND_PID_SETUPS", Skinning.ReturnCode.ERROR_SEND_PID_SETUPS)]
        [InlineData("ERROR_SEND_SETUPS", Skinning.ReturnCode.ERROR_SEND_SETUPS)]
        [InlineData("ERROR_OUT_OF_RANGE", Skinning.ReturnCode.ERROR_OUT_OF_RANGE)]
        [InlineData("ERROR_VALIDATION", Skinning.ReturnCode.ERROR_VALIDATION)]
        [InlineData("NONSENSE", Skinning.ReturnCode.STATUS_UNKNOWN)]
        public void ErrorWordsMapToTheirReturnCode(string answer, Skinning.ReturnCode expected)
        {
            // The get key and the set key, which carries the value 5, both answer with the same
            // word. AXIS_8 appears as 7 in the key, one below the number in the enum name.
            Mpu.Server.State["AXS_GET_7_CPT"] = answer;
            Mpu.Server.State["AXS_SET_7_CPT_5"] = answer;

            Assert.Equal(expected, Mpu.Client.axis.GetCountsPerTurn(Skinning.Axes.AXIS_8, out double counts_per_turn));
            // For each of these replies, including the unknown word, the out value is -999.9
            // rather than zero.
            Assert.Equal(-999.9, counts_per_turn);
            Assert.Equal(expected, Mpu.Client.axis.SetCountsPerTurn(Skinning.Axes.AXIS_8, 5));
        }

        [Fact]
        public void NonNumericValueIsAConversionError()
        {
            // The reply starts with SUCCESS, but many cannot be read as a number, so the call
            // reports ERROR_CONVERSION. AXIS_7 appears as 6 in the key.
            Mpu.Server.State["AXS_GET_6_CPT"] = "SUCCESS_many";

            Assert.Equal(Skinning.ReturnCode.ERROR_CONVERSION, Mpu.Client.axis.GetCountsPerTurn(Skinning.Axes.AXIS_7, out double counts_per_turn));
            Assert.Equal(-999.9, counts_per_turn);
        }
    }
}
