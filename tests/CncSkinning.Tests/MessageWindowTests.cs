/*
 * Checks the command AddMessage sends and that GetMessages returns the added message.
 */
using System.Linq;
using Xunit;

namespace CncSkinning.Tests
{
    public class MessageWindowTests
    {
        [Fact]
        public void AddAndReadMessages()
        {
            Skinning.MessageWindow message_window = Mpu.Client.message_window;

            Assert.Equal(Skinning.ReturnCode.SUCCESS, message_window.AddMessage("Probe ready", 32768));
            Assert.Equal("MSGW_AddMessage 32768 65535 Probe ready_1", Mpu.Sent);
            Assert.Equal(Skinning.ReturnCode.SUCCESS, message_window.GetMessages(out string[] messages));
            Assert.Equal("MSGW_GetMessages_1", Mpu.Sent);
            // The server keeps messages from every test in the run, so only the last one is
            // checked.
            Assert.Equal("Probe ready", messages.Last());
        }
    }
}
