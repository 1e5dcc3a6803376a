/*
 * Covers the state group of the client through the shared Mpu.Client.state. Each test presets
 * replies, calls getters and setters, and checks both the parsed out values and the last command
 * in Mpu.Sent. Replies are split into numbers, strings and arrays, and reply words are mapped to
 * enum members. Setters that have no preset answer still return SUCCESS, and a later get returns
 * the value the set stored on the server.
 */
using Xunit;

namespace CncSkinning.Tests
{
    public class StateTests
    {
        /// <summary>
        /// Gives short access to the shared client's state group, so every test here goes through
        /// the same instance.
        /// </summary>
        private static Skinning.State State
        {
            get { return Mpu.Client.state; }
        }

        [Fact]
        public void ScreenAndJob()
        {
            Mpu.Server.State["STATE_GetScreenSize"] = "SUCCESS_1920_1080";
            // The path itself contains an underscore (part_1), so only the SUCCESS_ prefix is cut
            // off, not every underscore.
            Mpu.Server.State["STATE_GetFullPathJobNameCurrent"] = @"SUCCESS_C:\cncm\ncfiles\part_1.nc";
            // Three numbers are joined by underscores and read in order as line number 12, program
            // number 3 and stack level 1.
            Mpu.Server.State["STATE_GetCurrentLineInfo"] = "SUCCESS_12_3_1";

            Assert.Equal(Skinning.ReturnCode.SUCCESS, State.GetScreenSize(out int width, out int height));
            Assert.Equal("STATE_GetScreenSize_1", Mpu.Sent);
            Assert.Equal((1920, 1080), (width, height));
            Assert.Equal(Skinning.ReturnCode.SUCCESS, State.GetFullPathJobNameCurrent(out string job_name));
            Assert.Equal(@"C:\cncm\ncfiles\part_1.nc", job_name);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, State.GetCurrentLineInfo(out int line_number, out int program_number, out int stack_level));
            Assert.Equal((12, 3, 1), (line_number, program_number, stack_level));
        }

        [Fact]
        public void ModesAndUnits()
        {
            // Reply words differ from the enum names: FeedHoldOn becomes FEED_HOLD_ON, CCW becomes
            // CCW_ARC and METRIC becomes METRIC_UNITS.
            Mpu.Server.State["STATE_GetFeedHoldState"] = "SUCCESS_FeedHoldOn";
            Mpu.Server.State["STATE_GetMoveMode"] = "SUCCESS_CCW";
            Mpu.Server.State["STATE_GetUnitsOfMeasureDro"] = "SUCCESS_METRIC";

            Assert.Equal(Skinning.ReturnCode.SUCCESS, State.GetFeedHoldState(out Skinning.State.FeedHoldState feed_hold_state));
            Assert.Equal(Skinning.State.FeedHoldState.FEED_HOLD_ON, feed_hold_state);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, State.GetMoveMode(out Skinning.State.MoveMode move_mode));
            Assert.Equal(Skinning.State.MoveMode.CCW_ARC, move_mode);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, State.GetUnitsOfMeasureDro(out Skinning.State.UnitsOfMeasure units));
            Assert.Equal("STATE_GetUnitsOfMeasureDro_1", Mpu.Sent);
            Assert.Equal(Skinning.State.UnitsOfMeasure.METRIC_UNITS, units);

            Assert.Equal(Skinning.ReturnCode.SUCCESS, State.SetMetricUnits());
            Assert.Equal("STATE_SetMetricUnits_1", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, State.SetDroImperialUnits());
            Assert.Equal("STATE_SetDroImperialUnits_1", Mpu.Sent);
        }

        [Fact]
        public void SpindleSpeedRange()
        {
            // Value.MAX selects the Max variant of the command name, and the speed 6000 goes
            // between that name and the flag.
            Assert.Equal(Skinning.ReturnCode.SUCCESS, State.SetHighRangeSpindleSpeed(Skinning.State.Value.MAX, 6000));
            Assert.Equal("STATE_SetHighRangeSpindleSpeedMax_6000_1", Mpu.Sent);
            // No reply was preset, so the 6000 read back is the value the preceding set stored on
            // the server.
            Assert.Equal(Skinning.ReturnCode.SUCCESS, State.GetHighRangeSpindleSpeed(Skinning.State.Value.MAX, out double speed));
            Assert.Equal("STATE_GetHighRangeSpindleSpeedMax_1", Mpu.Sent);
            Assert.Equal(6000, speed);
        }

        [Fact]
        public void ActiveGCodesAndPositions()
        {
            // Active G codes are separated by underscores, while machine positions are separated
            // by spaces. Each is parsed into its own array: three strings and three doubles.
            Mpu.Server.State["STATE_GetActiveGCodes"] = "SUCCESS_G0_G17_G90";
            Mpu.Server.State["STATE_GetCurrentMachinePosition"] = "SUCCESS_1.5 -2.25 0";

            Assert.Equal(Skinning.ReturnCode.SUCCESS, State.GetActiveGCodes(out string[] active_g_codes));
            Assert.Equal(new[] { "G0", "G17", "G90" }, active_g_codes);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, State.GetCurrentMachinePosition(out double[] machine_pos));
            Assert.Equal("STATE_GetCurrentMachinePosition_1", Mpu.Sent);
            Assert.Equal(new[] { 1.5, -2.25, 0 }, machine_pos);
        }

        [Fact]
        public void HomingJogAndRestrictions()
        {
            // The homing type comes back as a number, and 2 maps to REFMARKHS.
            Mpu.Server.State["STATE_GetMachineHomeAtPowerUp"] = "SUCCESS_2";
            Mpu.Server.State["STATE_IsAPIRestricted"] = "SUCCESS_0";

            Assert.Equal(Skinning.ReturnCode.SUCCESS, State.GetMachineHomeAtPowerUp(out Skinning.State.HomingType homing_type));
            Assert.Equal(Skinning.State.HomingType.REFMARKHS, homing_type);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, State.SetMachineHomeAtPowerUp(Skinning.State.HomingType.JOG));
            // Setting JOG puts the type into the command name as SetHomingTypeJog rather than
            // passing it as an argument.
            Assert.Equal("STATE_SetHomingTypeJog_1", Mpu.Sent);
            // The reply 0 reads as false for the restriction flag.
            Assert.Equal(Skinning.ReturnCode.SUCCESS, State.IsAPIRestricted(out bool api_restricted));
            Assert.False(api_restricted);
            // Doubles are written in short form as 1.5 and -2, and the minus sign stays inside the
            // underscore-separated command.
            Assert.Equal(Skinning.ReturnCode.SUCCESS, State.SetPlasmaInterruptPoint(1.5, -2));
            Assert.Equal("STATE_SetPlasmaInterruptPoint_1.5_-2_1", Mpu.Sent);
        }
    }
}
