/*
 * Checks that a machine parameter set through the library reads back by its parameter number.
 */
using Xunit;

namespace CncSkinning.Tests
{
    public class ParameterTests
    {
        [Fact]
        public void SetAndReadAParameter()
        {
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.parameter.SetMachineParameter(178, 1.5));
            // The server maps PRMS_ParameterGet to STATE_GetMachineParameterValue and stores
            // STATE_GetMachineParameterValue_178 as SUCCESS_1.5000.
            Assert.Equal("PRMS_ParameterSet_178_1.5000_1", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.parameter.GetMachineParameterValue(178, out double value));
            Assert.Equal("STATE_GetMachineParameterValue_178_1", Mpu.Sent);
            Assert.Equal(1.5, value);
        }
    }
}
