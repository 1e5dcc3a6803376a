/*
 * Tests the system group of the client. It covers edition and machine-type words mapped to enums,
 * number and boolean replies, error replies, and the Ether1616 device list parsed from one packed
 * reply. Each test presets answers in Mpu.Server.State and checks the out values along with the
 * last command in Mpu.Sent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Xunit;

namespace CncSkinning.Tests
{
    public class SysTests
    {
        [Theory]
        [InlineData("SUCCESS_MILL_PRO", Skinning.Sys.UnlockVersions.PRO_MILL)]
        [InlineData("SUCCESS_MILL_ULTIMATE", Skinning.Sys.UnlockVersions.ULTIMATE_MILL)]
        [InlineData("SUCCESS_MILL", Skinning.Sys.UnlockVersions.FREE_MILL)]
        [InlineData("SUCCESS_LATHE_PRO", Skinning.Sys.UnlockVersions.PRO_LATHE)]
        [InlineData("SUCCESS_DRILL", Skinning.Sys.UnlockVersions.UNKNOWN)]
        public void UnlockVersion(string answer, Skinning.Sys.UnlockVersions expected)
        {
            // Edition words combine machine and tier. A bare MILL means the free mill, and a word
            // the client does not know still returns SUCCESS, with UNKNOWN as the value.
            Mpu.Server.State["SYS_GET_GetUnlockVersion"] = answer;

            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.system.GetUnlockVersion(out Skinning.Sys.UnlockVersions unlocks));
            Assert.Equal("SYS_GET_GetUnlockVersion_1", Mpu.Sent);
            Assert.Equal(expected, unlocks);
        }

        [Fact]
        public void SystemInformation()
        {
            // The identifier 123456789012 is beyond the range of int, so the out parameter is a
            // long.
            Mpu.Server.State["GSI_SystemGetSystemIdentifier"] = "SUCCESS_123456789012";
            Mpu.Server.State["SYS_GET_GetMachineType"] = "SUCCESS_HICKORY";
            Mpu.Server.State["SYS_GET_PLCEXP1616NumberofDevices"] = "SUCCESS_2";
            // The connection flag arrives as the word true rather than as a number.
            Mpu.Server.State["SYS_GET_IsENCEXP12Connected"] = "SUCCESS_true";

            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.system.GetSystemIdentifier(out long identifier));
            Assert.Equal(123456789012, identifier);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.system.GetMachineType(out Skinning.Sys.MachineTypes machine));
            Assert.Equal(Skinning.Sys.MachineTypes.HICKORY, machine);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.system.GetPLCEXP1616NumberofDevices(out int number_of_devices));
            Assert.Equal(2, number_of_devices);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.system.IsENCEXP12Connected(out bool connected));
            // Unlike the other system commands here, this one is sent without a trailing flag.
            Assert.Equal("SYS_GET_IsENCEXP12Connected", Mpu.Sent);
            Assert.True(connected);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.system.ExitSoftware());
            // Exiting uses its own EXT_ prefix rather than SYS_GET_.
            Assert.Equal("EXT_ExitSoftware_1", Mpu.Sent);
        }

        [Fact]
        public void DeviceErrorRepliesAreReturned()
        {
            Mpu.Server.State["SYS_GET_PLCEXP1616NumberofDevices"] = "ERROR_SEND_COMMAND";
            Mpu.Server.State["SYS_GET_IsENCEXP12Connected"] = "ERROR_SEND_COMMAND";

            Assert.Equal(Skinning.ReturnCode.ERROR_SEND_COMMAND, Mpu.Client.system.GetPLCEXP1616NumberofDevices(out int number_of_devices));
            // With an error reply, the count is left at 0 and the flag at false.
            Assert.Equal(0, number_of_devices);
            Assert.Equal(Skinning.ReturnCode.ERROR_SEND_COMMAND, Mpu.Client.system.IsENCEXP12Connected(out bool connected));
            Assert.False(connected);
        }

        [Fact]
        public void Ether1616DevicesWithAddressAndNumber()
        {
            // 16777343 is 127.0.0.1 and 33554559 is 127.0.0.2; a device without a number is left out
            Mpu.Server.State["SYS_GET_Ether1616DeviceInfo"] = "SUCCESS_16777343,1-33554559,2-50331775,x-";

            // Each entry is an address,number pair followed by a dash. IP shows the packed integer
            // address in dotted form.
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.system.GetEther1616DeviceInfo(out List<Skinning.Sys.Ether1616Device> devices));
            Assert.Equal("SYS_GET_Ether1616DeviceInfo_1", Mpu.Sent);
            Assert.Equal(new[] { "127.0.0.1 1", "127.0.0.2 2" }, devices.Select(device => device.IP + " " + device.DeviceNumber));
        }
    }
}
