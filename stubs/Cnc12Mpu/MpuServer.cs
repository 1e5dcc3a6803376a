// A stand-in for the CNC12 MPU, the controller process of a CNC machine: not the real controller.
// It serves the CNC12_SKINNING_1 named pipe so that CncSkinning's own code can run: it answers from
// a table of answers, keeps what the library sets and logs every command it receives.
// Start: dotnet run --project stubs/Cnc12Mpu -- [STATE_FILE]

using System.Collections.Concurrent;
using System.IO.Pipes;
using System.Text;
using System.Text.RegularExpressions;

namespace Cnc12Mpu
{
    /// <summary>
    /// The stand-in MPU's pipe server, one server instance for each client
    /// </summary>
    public class MpuServer
    {
        /// <summary>
        /// The pipe that <c>new Skinning()</c> tries first
        /// </summary>
        public const string PipeName = "CNC12_SKINNING_1";

        private static readonly byte[] m_packet_header = { 80, 108, 99, 49, 165, 85, 85, 33 };
        private const int PACKET_LENGTH = 190;

        // The setters whose getter has another name than the setter's own
        private static readonly Dictionary<string, string> m_getter_names = new Dictionary<string, string>
        {
            { "PRMS_ParameterGet", "STATE_GetMachineParameterValue" },
            { "TOOL_GetBinNumber", "TOOL_GetToolBin" },
            { "TOOL_GetToolHeightOffsetAmount", "TOOL_GetHeightOffsetAmount" },
            { "TOOL_GetToolDiameterOffsetAmount", "TOOL_GetDiameterOffsetAmount" }
        };

        private readonly List<string> m_messages = new List<string>();
        private string m_watch_list = "";

        /// <summary>
        /// The table of answers: command, without its save flag, to the line answered
        /// </summary>
        public ConcurrentDictionary<string, string> State { get; } = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// The text commands received, as received; lock it to read it
        /// </summary>
        public List<string> Received { get; } = new List<string>();

        /// <summary>
        /// The PLC skinning data packets received, all 190 bytes of each; lock it to read it
        /// </summary>
        public List<byte[]> Packets { get; } = new List<byte[]>();

        public static void Main(string[] args)
        {
            MpuServer server = new MpuServer();
            if (args.Length > 0)
                server.Load(args[0]);
            server.Start();
            Console.Error.WriteLine("CNC12 MPU stand-in serving pipe " + PipeName + " (Ctrl+C ends it)");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Reads a state file: one COMMAND=RESPONSE a line; blank lines and lines starting with # are skipped
        /// </summary>
        public void Load(string state_file)
        {
            foreach (string line in File.ReadAllLines(state_file))
            {
                int split = line.IndexOf('=');
                if (line.StartsWith("#") || split < 0)
                    continue;
                State[line.Substring(0, split)] = line.Substring(split + 1);
            }
        }

        /// <summary>
        /// Opens the pipe and serves its clients on a background thread until the process ends
        /// </summary>
        public void Start()
        {
            NamedPipeServerStream first = NewInstance();
            new Thread(() => Serve(first)) { IsBackground = true }.Start();
        }

        private static NamedPipeServerStream NewInstance()
        {
            return new NamedPipeServerStream(PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
        }

        private void Serve(NamedPipeServerStream pipe)
        {
            while (true)
            {
                pipe.WaitForConnection();
                NamedPipeServerStream client = pipe;
                new Thread(() => Talk(client)) { IsBackground = true }.Start();
                pipe = NewInstance();
            }
        }

        private void Talk(Stream pipe)
        {
            List<byte> request = new List<byte>();
            try
            {
                int b;
                while ((b = pipe.ReadByte()) >= 0)
                {
                    if (b == '\n')
                    {
                        Reply(pipe, Answer(Encoding.UTF8.GetString(request.ToArray()).TrimEnd('\r')));
                        request.Clear();
                        continue;
                    }

                    request.Add((byte)b);
                    if (request.Count == m_packet_header.Length && request.SequenceEqual(m_packet_header))
                    {
                        byte[] packet = new byte[PACKET_LENGTH];
                        m_packet_header.CopyTo(packet, 0);
                        pipe.ReadExactly(packet, m_packet_header.Length, PACKET_LENGTH - m_packet_header.Length);
                        Reply(pipe, Answer(packet));
                        request.Clear();
                    }
                }
            }
            catch (IOException)
            {
                // The client has gone
            }
            pipe.Dispose();
        }

        private static void Reply(Stream pipe, string answer)
        {
            byte[] line = Encoding.UTF8.GetBytes(answer + "\n");
            pipe.Write(line, 0, line.Length);
            pipe.Flush();
        }

        /// <summary>
        /// Answers one text command, as CNC12 would for the commands in the table, and plainly for the rest
        /// </summary>
        private string Answer(string received)
        {
            Console.WriteLine(received);
            lock (Received)
                Received.Add(received);

            string command = received.EndsWith("_0") || received.EndsWith("_1") ? received.Substring(0, received.Length - 2) : received;
            if (State.TryGetValue(command, out string answer))
                return answer;

            lock (m_messages)
            {
                if (command.StartsWith("PLC_SetWatchList_"))
                {
                    m_watch_list = command.Substring("PLC_SetWatchList_".Length);
                    return WatchListStates();
                }
                if (command == "PLC_GetWatchList")
                    return WatchListStates();
                if (command.StartsWith("MSGW_AddMessage "))
                {
                    string[] words = command.Split(' ', 4);
                    m_messages.Add(words.Length > 3 ? words[3] : "");
                    return "SUCCESS";
                }
                if (command == "MSGW_GetMessages")
                    return "SUCCESS" + string.Concat(m_messages.Select(message => "`" + message));
            }

            string[] fields = command.Split('_');
            string verb = fields.Length > 1 ? fields[1] : "";
            if ((verb.Contains("Set") || verb.Contains("SET")) && fields.Length > 2)
            {
                string getter = fields[0] + "_" + verb.Replace("Set", "Get").Replace("SET", "GET");
                getter = m_getter_names.GetValueOrDefault(getter, getter);
                string key = string.Join("_", fields.Skip(2).SkipLast(1).Prepend(getter));
                State[key] = "SUCCESS_" + fields[fields.Length - 1];
                return "SUCCESS";
            }

            return verb.Contains("Get") || verb.Contains("GET") ? "ERROR_INVALID_REQUEST" : "SUCCESS";
        }

        // One character a watched bit: 1 where the table holds PLC_GetIoState_<n>_<type> = SUCCESS_SET
        private string WatchListStates()
        {
            StringBuilder states = new StringBuilder();
            foreach (Match bit in Regex.Matches(m_watch_list, "([IOM])([0-9]+)"))
            {
                string type = "IOM".IndexOf(bit.Groups[1].Value).ToString();
                State.TryGetValue("PLC_GetIoState_" + bit.Groups[2].Value + "_" + type, out string state);
                states.Append(state == "SUCCESS_SET" ? '1' : '0');
            }
            return states.ToString();
        }

        /// <summary>
        /// Answers the PLC skinning data packet: 12 W, 11 FW and 11 DFW from offset 8
        /// </summary>
        private string Answer(byte[] packet)
        {
            lock (Packets)
                Packets.Add(packet);

            int[] w = Enumerable.Range(0, 12).Select(i => BitConverter.ToInt32(packet, 8 + 4 * i)).ToArray();
            float[] fw = Enumerable.Range(0, 11).Select(i => BitConverter.ToSingle(packet, 56 + 4 * i)).ToArray();
            double[] dfw = Enumerable.Range(0, 11).Select(i => BitConverter.ToDouble(packet, 100 + 8 * i)).ToArray();
            Console.WriteLine("PLC skinning data: W " + string.Join(" ", w) + " | FW " + string.Join(" ", fw) + " | DFW " + string.Join(" ", dfw));
            return "SUCCESS";
        }
    }
}
