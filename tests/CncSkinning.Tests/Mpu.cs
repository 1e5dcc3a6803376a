using Cnc12Mpu;
using Xunit;

// One pipe name for the whole run, and Job changes the process's current directory
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CncSkinning.Tests
{
    /// <summary>
    /// The stand-in MPU of the whole test run, served in-process on the real pipe name, and a client connected to it
    /// </summary>
    public static class Mpu
    {
        /// <summary>
        /// Static fields start in textual order, so the pipe is served before the client below is
        /// made.
        /// </summary>
        public static readonly MpuServer Server = Start();

        public static readonly Skinning Client = new Skinning();

        /// <summary>
        /// The last text command that the stand-in received, as received
        /// </summary>
        public static string Sent
        {
            // Throws if nothing has been received yet, because the index is then -1.
            get { lock (Server.Received) return Server.Received[Server.Received.Count - 1]; }
        }

        /// <summary>
        /// How many text commands the stand-in has received
        /// </summary>
        public static int Count
        {
            get { lock (Server.Received) return Server.Received.Count; }
        }

        private static MpuServer Start()
        {
            MpuServer server = new MpuServer();
            server.Start();
            return server;
        }
    }
}
