/*
 * Checks the Axis calls against the in-process MPU server: the command text each setter and getter
 * sends, that a value written by a setter comes back through the matching getter, and that an
 * error reply reaches the caller.
 */
using Xunit;

namespace CncSkinning.Tests
{
    public class AxisTests
    {
        [Fact]
        public void SetAndGetAccelTime()
        {
            Skinning.Axis axis = Mpu.Client.axis;

            Assert.Equal(Skinning.ReturnCode.SUCCESS, axis.SetAccelTime(Skinning.Axes.AXIS_2, 0.25));
            // The server drops the trailing _1, turns SET into GET and drops the value, so it
            // stores AXS_GET_1_ACCEL-TIME as SUCCESS_0.25. AXIS_2 is sent as axis 1.
            Assert.Equal("AXS_SET_1_ACCEL-TIME_0.25_1", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, axis.GetAccelTime(Skinning.Axes.AXIS_2, out double accel_time));
            Assert.Equal("AXS_GET_1_ACCEL-TIME_1", Mpu.Sent);
            Assert.Equal(0.25, accel_time);
        }

        [Fact]
        public void SetAndGetJogRate()
        {
            Skinning.Axis axis = Mpu.Client.axis;

            axis.SetRate(Skinning.Axes.AXIS_3, Skinning.Axis.Rate.FAST_JOG_PLUS_PROBE, 40);
            Assert.Equal("AXS_SET_2_P-FAST-JOG-PROBE_40.0000_1", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, axis.GetRate(Skinning.Axes.AXIS_3, Skinning.Axis.Rate.FAST_JOG_PLUS_PROBE, out double rate));
            Assert.Equal("AXS_GET_2_P-FAST-JOG-PROBE_1", Mpu.Sent);
            Assert.Equal(40, rate);
        }

        [Fact]
        public void AxisReversalErrorReplyIsReturned()
        {
            // AXIS_5 is sent as 4. The seeded error reply must come back as the return code, with
            // the out value left false.
            Mpu.Server.State["AXS_GET_4_REVERSAL"] = "ERROR_INVALID_AXIS";

            Assert.Equal(Skinning.ReturnCode.ERROR_INVALID_AXIS, Mpu.Client.axis.GetAxisReversal(Skinning.Axes.AXIS_5, out bool is_axis_reversed));
            Assert.False(is_axis_reversed);
        }
    }
}
