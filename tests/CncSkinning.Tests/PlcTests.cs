/*
 * Checks how the Plc calls encode bit numbers, bit types, force and inversion states, word indexes
 * and system variable bits in their commands. It also checks which arguments are refused before
 * anything is sent, where skinning data lands in the 190-byte packet, and how watch-list replies
 * fill in bit states. Replies are either seeded into Mpu.Server.State, which lasts for the whole
 * run, or stored by an earlier setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace CncSkinning.Tests
{
    public class PlcTests
    {
        private static Skinning.Plc Plc
        {
            get { return Mpu.Client.plc; }
        }

        /// <summary>
        /// The server adds packets from its own thread, so the list is read under its lock.
        /// </summary>
        private static byte[] LastPacket()
        {
            lock (Mpu.Server.Packets)
                return Mpu.Server.Packets.Last();
        }

        [Fact]
        public void InputOutputAndMemoryStates()
        {
            Mpu.Server.State["PLC_GetIoState_5_0"] = "SUCCESS_SET";
            Mpu.Server.State["PLC_GetIoState_6_1"] = "SUCCESS_RESET";
            Mpu.Server.State["PLC_GetIoState_7_2"] = "SUCCESS_SET";

            // The input bit number is sent unchanged, followed by type 0. The output and memory
            // tests below use types 1 and 2. A SUCCESS_SET reply means logical 1, and
            // SUCCESS_RESET reads as false.
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.GetInputState(5, out Skinning.Plc.IOState input_state));
            Assert.Equal("PLC_GetIoState_5_0_1", Mpu.Sent);
            Assert.Equal(Skinning.Plc.IOState.IO_LOGICAL_1, input_state);
            Assert.False(Plc.GetOutputState(6));
            Assert.Equal("PLC_GetIoState_6_1_1", Mpu.Sent);
            Assert.True(Plc.GetMemoryState(7));
            Assert.Equal("PLC_GetIoState_7_2_1", Mpu.Sent);
        }

        [Fact]
        public void ForceAndInversionStates()
        {
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.SetIoForceState(3, Skinning.Plc.BitType.Memory, Skinning.Plc.ForceState.ForcedOff));
            // Unlike the state getters, the force and inversion setters send the bit number less
            // one. Here memory bit 3 goes out as 2, followed by type 2 and ForcedOff as 2.
            // ForcedOn is sent as 1, and input 80 goes out as 79.
            Assert.Equal("PLC_SetIoForceState_2_2_2_1", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.SetInputForceState(4, Skinning.Plc.ForceState.ForcedOn));
            Assert.Equal("PLC_SetInputForceState_3_1_1", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.SetInputForceState(4, Skinning.Plc.ForceState.ForcedOff));
            Assert.Equal("PLC_SetInputForceState_3_2_1", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.SetInputIversionState(80, Skinning.Plc.InversionState.Inverted));
            Assert.Equal("PLC_SetInputInversionState_79_1_1", Mpu.Sent);
        }

        /// <summary>
        /// Bit numbers 0 and 81 are refused, and SetIoForceState refuses an input bit even with a
        /// valid number. An unchanged Count proves that no command was sent.
        /// </summary>
        [Theory]
        [InlineData(0, Skinning.Plc.BitType.Output, Skinning.ReturnCode.ERROR_INVALID_PLC_BIT_NUMBER)]
        [InlineData(81, Skinning.Plc.BitType.Memory, Skinning.ReturnCode.ERROR_INVALID_PLC_BIT_NUMBER)]
        [InlineData(1, Skinning.Plc.BitType.Input, Skinning.ReturnCode.ERROR_INVALID_PLC_BIT_TYPE)]
        public void SetIoForceStateChecksTheBitAndSendsNothing(int bit, Skinning.Plc.BitType bit_type, Skinning.ReturnCode expected)
        {
            int count = Mpu.Count;

            Assert.Equal(expected, Plc.SetIoForceState(bit, bit_type, Skinning.Plc.ForceState.ForcedOn));
            Assert.Equal(count, Mpu.Count);
        }

        [Fact]
        public void SkinningDataReachesItsPlaceInThePacket()
        {
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.SetSkinningDataWord(2, 1234));
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.SetSkinningDataFloatWord(3, 1.5f));
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.SetSkinningDataDoubleFloatWord(11, -2.25));

            // The last packet, sent by the double-word setter, still carries the word and float
            // set before it.
            byte[] packet = LastPacket();
            // The packet is an 8-byte header, then 12 four-byte words at bytes 8 to 55, 11 floats
            // at 56 to 99 and 11 doubles at 100 to 187, then two trailing bytes at 188 and 189.
            Assert.Equal(new byte[] { 80, 108, 99, 49, 165, 85, 85, 33 }, packet.Take(8));
            // Index 2 lands at 8 + 4 × (2 − 1) = 12, float index 3 at 56 + 4 × 2 = 64, and double
            // index 11 at 100 + 8 × 10 = 180.
            Assert.Equal(1234, BitConverter.ToInt32(packet, 8 + 4));
            Assert.Equal(1.5f, BitConverter.ToSingle(packet, 56 + 8));
            Assert.Equal(-2.25, BitConverter.ToDouble(packet, 100 + 80));
            Assert.Equal(new byte[] { 85, 85 }, packet.Skip(188));

            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.GetSkinningDataWord(2, out int word));
            Assert.Equal(1234, word);
        }

        /// <summary>
        /// Indexes start at 1: 0 is below every range, 13 is one past the 12 words, and 12 is one
        /// past the 11 floats and doubles. Only the packet count is compared.
        /// </summary>
        [Theory]
        [InlineData(0, 0)]
        [InlineData(13, 12)]
        public void SkinningDataWordIndexIsCheckedAndNothingSent(int index, int float_index)
        {
            int packets;
            lock (Mpu.Server.Packets)
                packets = Mpu.Server.Packets.Count;

            Assert.Equal(Skinning.ReturnCode.ERROR_INVALID_SKINNING_DATA_WORD_INDEX, Plc.SetSkinningDataWord(index, 1));
            Assert.Equal(Skinning.ReturnCode.ERROR_INVALID_SKINNING_DATA_WORD_INDEX, Plc.SetSkinningDataFloatWord(float_index, 1));
            Assert.Equal(Skinning.ReturnCode.ERROR_INVALID_SKINNING_DATA_WORD_INDEX, Plc.SetSkinningDataDoubleFloatWord(float_index, 1));
            Assert.Equal(Skinning.ReturnCode.ERROR_INVALID_SKINNING_DATA_WORD_INDEX, Plc.GetSkinningDataWord(index, out int _));
            lock (Mpu.Server.Packets)
                Assert.Equal(packets, Mpu.Server.Packets.Count);
        }

        [Fact]
        public void PlcWords()
        {
            Mpu.Server.State["PLC_GetData_0_87"] = "SUCCESS_-42";
            Mpu.Server.State["PLC_GetData_1_0"] = "SUCCESS_5000000000";
            Mpu.Server.State["PLC_GetData_2_43"] = "SUCCESS_0.5";
            Mpu.Server.State["PLC_GetData_3_21"] = "SUCCESS_-1.25";

            // Word 88 goes out as type 0, index 87. Double words, floats and double floats use
            // types 1, 2 and 3, each with its number less one. 5000000000 does not fit an int, so
            // the double word comes back as a long.
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.GetWordValue(88, out int w));
            Assert.Equal("PLC_GetData_0_87_1", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.GetDoubleWordValue(1, out long dw));
            Assert.Equal("PLC_GetData_1_0_1", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.GetFloatWordValue(44, out float fw));
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.GetDoubleFloatWordValue(22, out double dfw));
            Assert.Equal("PLC_GetData_3_21_1", Mpu.Sent);
            Assert.Equal((-42, 5000000000L, 0.5f, -1.25), (w, dw, fw, dfw));
        }

        [Fact]
        public void PlcWordRangesAreCheckedAndNothingSent()
        {
            // The highest accepted numbers are 88, 22, 44 and 22, as read in PlcWords. Both 0 and
            // one past each limit are refused without sending a command.
            int count = Mpu.Count;

            Assert.Equal(Skinning.ReturnCode.ERROR_OUT_OF_RANGE, Plc.GetWordValue(0, out int _));
            Assert.Equal(Skinning.ReturnCode.ERROR_OUT_OF_RANGE, Plc.GetWordValue(89, out int _));
            Assert.Equal(Skinning.ReturnCode.ERROR_OUT_OF_RANGE, Plc.GetDoubleWordValue(0, out long _));
            Assert.Equal(Skinning.ReturnCode.ERROR_OUT_OF_RANGE, Plc.GetDoubleWordValue(23, out long _));
            Assert.Equal(Skinning.ReturnCode.ERROR_OUT_OF_RANGE, Plc.GetFloatWordValue(0, out float _));
            Assert.Equal(Skinning.ReturnCode.ERROR_OUT_OF_RANGE, Plc.GetFloatWordValue(45, out float _));
            Assert.Equal(Skinning.ReturnCode.ERROR_OUT_OF_RANGE, Plc.GetDoubleFloatWordValue(0, out double _));
            Assert.Equal(Skinning.ReturnCode.ERROR_OUT_OF_RANGE, Plc.GetDoubleFloatWordValue(23, out double _));
            Assert.Equal(count, Mpu.Count);
        }

        [Fact]
        public void SystemVariableBits()
        {
            Mpu.Server.State["PLC_GetPcSystemVariableBit_1"] = "SUCCESS_1";
            Mpu.Server.State["PLC_GetPlcSystemVariableBit_0"] = "SUCCESS_0";

            // SV_JOB_IN_PROGRESS is sent as 1 and SV_SKINNING_EVENT_1 as 0. A SUCCESS_1 reply
            // reads as logical 1.
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.GetPcSystemVariableBit(Skinning.PcToMpuSysVarBit.SV_JOB_IN_PROGRESS, out Skinning.Plc.IOState pc_state));
            Assert.Equal("PLC_GetPcSystemVariableBit_1_1", Mpu.Sent);
            Assert.Equal(Skinning.Plc.IOState.IO_LOGICAL_1, pc_state);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.GetPlcSystemVariableBit(Skinning.MpuToPcSysVarBit.SV_SKINNING_EVENT_1, out Skinning.Plc.IOState plc_state));
            Assert.Equal("PLC_GetPlcSystemVariableBit_0_1", Mpu.Sent);
            Assert.Equal(Skinning.Plc.IOState.IO_LOGICAL_0, plc_state);
        }

        [Fact]
        public void SkinEventStates()
        {
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.SetSkinEventState(4, 1));
            // The server stores PLC_GetSkinEventState_4 as SUCCESS_1. The getter's command also
            // ends in _1, which the server strips before the lookup.
            Assert.Equal("PLC_SetSkinEventState_4_1_1", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, Plc.GetSkinEventState(4, out int state));
            Assert.Equal("PLC_GetSkinEventState_4_1", Mpu.Sent);
            Assert.Equal(1, state);
        }

        [Fact]
        public void WatchListStates()
        {
            // Only output 12 is seeded as set. Input 12 and memory 3 have no entry, so the server
            // answers 0 for them.
            Mpu.Server.State["PLC_GetIoState_12_1"] = "SUCCESS_SET";
            List<Skinning.Plc.IOMBit> bits = new List<Skinning.Plc.IOMBit>
            {
                new Skinning.Plc.IOMBit { type = Skinning.Plc.BitType.Input, number = 12 },
                new Skinning.Plc.IOMBit { type = Skinning.Plc.BitType.Output, number = 12 },
                new Skinning.Plc.IOMBit { type = Skinning.Plc.BitType.Memory, number = 3 }
            };

            Assert.True(Plc.SetWatchList(ref bits));
            // Each bit is sent as its type letter plus its number, joined by underscores, with no
            // save flag. The server answers one character per bit in list order, here 010.
            Assert.Equal("PLC_SetWatchList_I12_O12_M3", Mpu.Sent);
            Assert.Equal(new[] { Skinning.Plc.IOState.IO_LOGICAL_0, Skinning.Plc.IOState.IO_LOGICAL_1, Skinning.Plc.IOState.IO_LOGICAL_0 }, bits.Select(bit => bit.state));

            Mpu.Server.State["PLC_GetIoState_12_1"] = "SUCCESS_RESET";
            Mpu.Server.State["PLC_GetIoState_3_2"] = "SUCCESS_SET";
            // After reseeding, the reply becomes 001, and GetWatchList rewrites each state in the
            // list passed by ref.
            Assert.True(Plc.GetWatchList(ref bits));
            Assert.Equal("PLC_GetWatchList", Mpu.Sent);
            Assert.Equal(new[] { Skinning.Plc.IOState.IO_LOGICAL_0, Skinning.Plc.IOState.IO_LOGICAL_0, Skinning.Plc.IOState.IO_LOGICAL_1 }, bits.Select(bit => bit.state));
        }

        [Fact]
        public void VcpLedStates()
        {
            // This reply is seeded without a SUCCESS_ prefix. The server strips the command's
            // trailing _0 and returns the bare number, which comes back as a ulong.
            Mpu.Server.State["PLC_GetVcpLedStates"] = "5";

            Assert.Equal(5UL, Plc.GetVcpLedStates());
            Assert.Equal("PLC_GetVcpLedStates_0", Mpu.Sent);
        }
    }
}
