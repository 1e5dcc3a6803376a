/*
 * Tests the tool group of the client. It covers single queries, writing a whole Tool.Info as a
 * series of per-field commands, reading a tool back field by field, parsing the packed tool
 * library reply, and wear adjustments. The test server stores values that are set, so a get after
 * a set returns them without a preset answer.
 */
using System.Collections.Generic;
using Xunit;

namespace CncSkinning.Tests
{
    public class ToolTests
    {
        /// <summary>
        /// Gives short access to the shared client's tool group.
        /// </summary>
        private static Skinning.Tool Tool
        {
            get { return Mpu.Client.tool; }
        }

        [Fact]
        public void CurrentToolAndHeightOffsetNumber()
        {
            // The current tool 3 and its height offset number 13 come from two separate commands.
            Mpu.Server.State["TOOL_GetToolNumber"] = "SUCCESS_3";
            Mpu.Server.State["TOOL_GetCurrentHeightOffsetNumber"] = "SUCCESS_13";

            Assert.Equal(Skinning.ReturnCode.SUCCESS, Tool.GetToolNumber(out int tool_number));
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Tool.GetCurrentHeightOffsetNumber(out int height_offset_number));
            Assert.Equal("TOOL_GetCurrentHeightOffsetNumber_1", Mpu.Sent);
            Assert.Equal((3, 13), (tool_number, height_offset_number));
        }

        [Fact]
        public void SetToolInfoAndReadItBack()
        {
            // number is left unset here, because the tool number is passed to SetToolInfo on its
            // own.
            Skinning.Tool.Info info = new Skinning.Tool.Info
            {
                bin = 2,
                h_number = 4,
                height_offset = -1.25,
                d_number = 4,
                diameter_offset = 0.25,
                coolant = Skinning.Tool.Coolant.FLOOD,
                spindle_direction = Skinning.Tool.SpindleDirection.CCW,
                spindle_speed = 1200,
                description = "6mm end mill"
            };

            // SetToolInfo writes nine commands for tool 4, one per field, in a fixed order with
            // bin first and description last. The description goes out with its spaces kept.
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Tool.SetToolInfo(4, info));
            // Received is locked while its last nine entries are taken, so the Count used for
            // GetRange and the range itself come from one view of the list.
            lock (Mpu.Server.Received)
                Assert.Equal(new[]
                {
                    "TOOL_SetBinNumber_4_2_1", "TOOL_SetCoolant_4_FLOOD_1", "TOOL_SetToolDiameterOffsetAmount_4_0.25_1",
                    "TOOL_SetToolHeightOffsetAmount_4_-1.25_1", "TOOL_SetToolHNumber_4_4_1", "TOOL_SetToolDNumber_4_4_1",
                    "TOOL_SetSpindleDirection_4_CCW_1", "TOOL_SetSpindleSpeed_4_1200_1", "TOOL_SetToolDescription_4_6mm end mill_1"
                }, Mpu.Server.Received.GetRange(Mpu.Server.Received.Count - 9, 9));

            // Reading tool 4 back rebuilds an equal Info from the stored values, and the
            // description query is the last one sent.
            Assert.Equal(info, Tool.GetToolInfo(4));
            Assert.Equal("TOOL_GetToolDescription_4_1", Mpu.Sent);
        }

        [Fact]
        public void CurrentToolInfo()
        {
            // Without a tool number, the getters query the current tool, and each field is
            // answered by its own key.
            Mpu.Server.State["TOOL_GetToolBin"] = "SUCCESS_1";
            Mpu.Server.State["TOOL_GetToolHNumber"] = "SUCCESS_1";
            Mpu.Server.State["TOOL_GetHeightOffsetAmount"] = "SUCCESS_2.5";
            Mpu.Server.State["TOOL_GetToolDNumber"] = "SUCCESS_1";
            Mpu.Server.State["TOOL_GetDiameterOffsetAmount"] = "SUCCESS_0.125";
            Mpu.Server.State["TOOL_GetCoolant"] = "SUCCESS_MIST";
            Mpu.Server.State["TOOL_GetSpindleDirection"] = "SUCCESS_CW";
            Mpu.Server.State["TOOL_GetSpindleSpeed"] = "SUCCESS_9000";
            Mpu.Server.State["TOOL_GetToolDescription"] = "SUCCESS_drill";

            Skinning.Tool.Info info = Tool.GetToolInfo();
            Assert.Equal("TOOL_GetToolDescription_1", Mpu.Sent);
            Assert.Equal((1, 1, 2.5, 1, 0.125), (info.bin, info.h_number, info.height_offset, info.d_number, info.diameter_offset));
            Assert.Equal((Skinning.Tool.Coolant.MIST, Skinning.Tool.SpindleDirection.CW, 9000, "drill"), (info.coolant, info.spindle_direction, info.spindle_speed, info.description));
        }

        [Fact]
        public void ToolLibraryListing()
        {
            // In this verbatim string, each entry starts with the literal characters \a: and is
            // followed by fields joined by underscores. The fields are number, bin, H number,
            // height offset, D number, diameter offset, coolant code, spindle direction code,
            // spindle speed and description, and the description may contain spaces.
            Mpu.Server.State["TOOL_GetToolLibrary"] = @"SUCCESS_\a:1_1_1_0.5_1_0.25_8_3_1200_6mm end mill\a:2_2_2_1.5_2_0.5_9_5_0_drill";

            Assert.Equal(Skinning.ReturnCode.SUCCESS, Tool.GetToolLibrary(out List<Skinning.Tool.Info> tool_library));
            Assert.Equal("TOOL_GetToolLibrary_1", Mpu.Sent);
            Assert.Equal(2, tool_library.Count);
            // In the first entry, coolant code 8 reads as FLOOD and direction code 3 reads as CW.
            Assert.Equal(new Skinning.Tool.Info
            {
                number = 1, bin = 1, h_number = 1, height_offset = 0.5, d_number = 1, diameter_offset = 0.25,
                coolant = Skinning.Tool.Coolant.FLOOD, spindle_direction = Skinning.Tool.SpindleDirection.CW, spindle_speed = 1200, description = "6mm end mill"
            }, tool_library[0]);
            // In the second entry, coolant code 9 and direction code 5 both read as OFF.
            Assert.Equal((2, Skinning.Tool.Coolant.OFF, Skinning.Tool.SpindleDirection.OFF, "drill"), (tool_library[1].number, tool_library[1].coolant, tool_library[1].spindle_direction, tool_library[1].description));
        }

        [Fact]
        public void WearAdjustment()
        {
            // The wear amount is written with four decimals, so -0.01 becomes -0.0100, unlike
            // other doubles such as 0.25. The adjustment type is sent as just Z.
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Tool.SetWearAdjustment(4, Skinning.Tool.ToolWearAdjustmentType.TOOL_WEAR_ADJUSTMENT_Z, -0.01));
            Assert.Equal("TOOL_SetWearAdjustment_4_Z_-0.0100_1", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Tool.GetWearAdjustment(4, Skinning.Tool.ToolWearAdjustmentType.TOOL_WEAR_ADJUSTMENT_Z, out double value));
            Assert.Equal("TOOL_GetWearAdjustment_4_Z_1", Mpu.Sent);
            Assert.Equal(-0.01, value);
        }
    }
}
