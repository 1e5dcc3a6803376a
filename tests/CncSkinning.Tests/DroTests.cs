/*
 * Checks how GetDro turns a seeded machine DRO reply into axis, value and unit triples, and the
 * command that selects distance-to-go coordinates.
 */
using System;
using Xunit;

namespace CncSkinning.Tests
{
    public class DroTests
    {
        [Fact]
        public void GetDroShowsRotaryDegrees()
        {
            Mpu.Server.State["DRO_Machine"] = "SUCCESS_X_1.2500_in_A_90.0000D_deg";

            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.dro.GetDro(Skinning.Dro.DroCoordinates.DRO_MACHINE, out Tuple<string, string, string>[] dro_strings));
            Assert.Equal("DRO_Machine_1", Mpu.Sent);
            // Each triple is letter, value and unit. A value's trailing D comes back as a degree
            // sign.
            Assert.Equal(new[] { Tuple.Create("X", "1.2500", "in"), Tuple.Create("A", "90.0000°", "deg") }, dro_strings);
        }

        [Fact]
        public void SetDroCoordinates()
        {
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Mpu.Client.dro.SetDroCoordinates(Skinning.Dro.DroCoordinates.DRO_DISTANCE_TO_GO));
            // DRO_DISTANCE_TO_GO is sent as DTG.
            Assert.Equal("DRO_SetCoordinates_DTG_1", Mpu.Sent);
        }
    }
}
