using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.IO;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Linq;
using System.Net;

namespace CncSkinning
{
    /// <summary>
    /// Use the Skinning class to communcate directly with a running instance of the CNC12 MPU
    /// </summary>
    public class Skinning
    {
        //REGION: Members

        /// <summary>
        /// Access to axis state and setup information
        /// </summary>
        public Axis axis;

        /// <summary>
        /// Access to the Computer Screen Rotation
        /// </summary>
        public Csr csr;

        /// <summary>
        /// Access to the Digital Read Out
        /// </summary>
        public Dro dro;

        /// <summary>
        /// Access to job loading and execution
        /// </summary>
        public Job job;

        /// <summary>
        /// Access to machine parameters
        /// </summary>
        public Parameter parameter;

        /// <summary>
        /// Access to the PLC
        /// </summary>
        public Plc plc;

        /// <summary>
        /// Access to the screen viewports
        /// </summary>
        public Screen screen;

        /// <summary>
        /// Access to the MPU state fields
        /// </summary>
        public State state;

        /// <summary>
        /// Access to system information
        /// </summary>
        public Sys system;

        /// <summary>
        /// Access to the tool library
        /// </summary>
        public Tool tool;

        /// <summary>
        /// Access to the work coordinate systems
        /// </summary>
        public Wcs wcs;

        /// <summary>
        /// Access to the message window
        /// </summary>
        public MessageWindow message_window;

        /// <summary>
        /// Only the constructor sets this, and IsConstructed reads it.
        /// </summary>
        private bool m_constructed;
        /// <summary>
        /// While this is true, SendAndReceive sends the save flag as 0 unless a call passes its own
        /// flag.
        /// </summary>
        private bool m_burst;
        /// <summary>
        /// One pipe serves every subsystem. Text commands pass through m_reader and m_writer, while
        /// the PLC skinning packet is written to it directly.
        /// </summary>
        private NamedPipeClientStream m_system_pipe;
        private StreamReader m_reader;
        private StreamWriter m_writer;
        /// <summary>
        /// This mutex guards every exchange on the pipe, both text commands and the binary skinning
        /// packet.
        /// </summary>
        private Mutex m_mutex;

        //REGION: Useful public methods

        /// <summary>
        /// Initializes a new class object for the <c>Skinning</c> application with a default timeout of 1 second to wait for a connection
        /// </summary>
        /// <param name="timeout">Timeout in seconds to wait for connection to the CNC12 MPU</param>
        public Skinning(int timeout = 1) : this(false, timeout)
        {
            
        }

        /// <summary>
        /// Initializes a new class object for the <c>Skinning</c> application with a default timeout of 1 seconds and the useVcpPipe value set to false
        /// <para> PLEASE DO NOT USE THESE OTHER SKINNING PIPES UNLESS YOU KNOW WHAT YOU ARE DOING </para>
        /// </summary>
        public Skinning() : this(false, 1)
        {
        }

        /// <summary>
        /// Initializes a new class object for the <c>Skinning</c> application and connects to the first free pipe of the CNC12 MPU
        /// </summary>
        /// <param name="useVcpPipe">If true, the virtual control panel pipe is tried first</param>
        /// <param name="timeout">Timeout in seconds to wait for connection to the CNC12 MPU</param>
        public Skinning(bool useVcpPipe = false, int timeout = 1)
        {
            m_constructed = true;
            string[] pipe_names = new string[] { "CNC12_VIRTUAL_CONTROL_PANEL", "CNC12_SKINNING_1", "CNC12_SKINNING_2", "CNC12_SKINNING_3", "CNC12_SKINNING_4" };
            bool connected = false;
            // Index 0 is the virtual control panel pipe. Without useVcpPipe, the search starts at
            // the first numbered skinning pipe and moves on only when a connect attempt throws.
            int pipe_index = useVcpPipe ? 0 : 1;

            while (!connected && pipe_index < pipe_names.Length)
            {
                // A new client stream is created for every attempt, so a stream that failed to
                // connect is never reused for the next pipe name.
                m_system_pipe = new NamedPipeClientStream(pipe_names[pipe_index]);
                try
                {
                    // The one-second budget is divided among the five pipe names, so each attempt
                    // waits 1000 / 5 = 200 ms times timeout. With the default timeout, trying
                    // pipes 1 to 4 takes at most 800 ms; a timeout of 3 allows 600 ms per pipe.
                    int wait_time = 1000 / pipe_names.Length;
                    m_system_pipe.Connect(wait_time * timeout);
                    connected = true;
                }
                catch (Exception)
                {
                    // Any failed attempt clears m_constructed. It is set again only after a
                    // connection succeeds and all subsystem objects exist, so IsConstructed
                    // reports true only for a fully built client.
                    m_constructed = false;
                    connected = false;
                    pipe_index++;
                }
            }

            // On this early return the reader, writer, mutex and class-typed subsystem fields stay
            // null. The struct members csr, parameter and state hold default values whose parent
            // is null. Callers must check IsConstructed before using any member.
            if (!connected)
                return;

            // The reader and writer share the one pipe stream. Each text command is one line
            // written by m_writer and answered by one line read by m_reader.
            m_reader = new StreamReader(m_system_pipe);
            m_writer = new StreamWriter(m_system_pipe);
            // This unnamed mutex belongs to this client alone. It serializes the text exchanges
            // and the binary skinning packet when several threads share one Skinning object.
            m_mutex = new Mutex();

            // Each subsystem keeps a reference to this object and sends through its private pipe
            // methods. They are created only after the pipe, reader, writer and mutex exist.
            axis = new Axis(this);
            csr = new Csr(this);
            dro = new Dro(this);
            job = new Job(this);
            parameter = new Parameter(this);
            plc = new Plc(this);
            screen = new Screen(this);
            state = new State(this);
            system = new Sys(this);
            tool = new Tool(this);
            wcs = new Wcs(this);
            message_window = new MessageWindow(this);

            m_constructed = true;
            // Burst mode starts off, so by default every command sent through SendAndReceive
            // carries the save flag 1.
            m_burst = false;
        }

        /// <summary>
        /// Returns true if the creation of the Skinning class object was able to successfully create a connection with the CNC12 MPU
        /// </summary>
        /// <returns>True if the Skinning client was able to connect to a running instance of the CNC12 MPU</returns>
        public bool IsConstructed()
        {
            return this.m_constructed;
        }

        /// <summary>
        /// Burst mode is meant for testing, it will disable the saving of setups to the mpu.cfg file
        /// </summary>
        /// <returns>
        /// <c>true</c> if currently in burst mode.
        /// </returns>
        public bool BurstMode
        {
            get
            {
                return this.m_burst;
            }

            set
            {
                // Leaving burst mode asks the MPU to save once. The flag is forced to 1, so the
                // request goes out as STATE_SAVE_1 whatever m_burst holds at this moment.
                if ( value == false )
                {
                    const string command = "STATE_SAVE";
                    SendAndReceive(command, out string sav_response, true);
                }

                // The field changes after the save request, whether or not that request succeeded.
                // Entering burst mode sends nothing to the MPU.
                m_burst = value;
            }
        }

        /// <summary>
        /// Sends a command to the MPU with the save flag appended and reads the response line
        /// </summary>
        /// <param name="command">The command to send</param>
        /// <param name="response">The response line from the MPU, or <c>PIPEISBROKEN</c> if the pipe failed</param>
        /// <param name="save">Whether the MPU should save the setup; defaults to saving unless in burst mode</param>
        private void SendAndReceive(string command, out string response, bool? save = null)
        {
            // With no explicit flag, the save choice follows burst mode: the setup is saved
            // outside burst mode and not saved inside it.
            if (!save.HasValue)
                save = !m_burst;

            // Every command gets a trailing save flag. TOOL_GetToolNumber becomes
            // TOOL_GetToolNumber_1 outside burst mode and TOOL_GetToolNumber_0 inside it. Commands
            // that must go out unchanged use SendAndReceiveRaw instead.
            command = command + "_" + (save.Value ? "1" : "0");

            // The mutex is held across write, flush and read, so another thread's command cannot
            // slip between this command and its answer line.
            m_mutex.WaitOne();
            try
            {
                m_writer.WriteLine(command);
                // Flush pushes the line onto the pipe at once. Without it, the MPU could wait for
                // a command still held in the writer's buffer while ReadLine blocks here.
                m_writer.Flush();
                // ReadLine returns null when the stream has ended, and FromString maps that to
                // ERROR_UNKNOWN.
                response = m_reader.ReadLine();
            }
            catch (Exception)
            {
                // Any exception, including a broken or closed pipe, becomes this sentinel line,
                // which FromString maps to ERROR_PIPE_IS_BROKEN.
                response = "PIPEISBROKEN";
            }
            // The catch absorbs every exception, so this release is always reached and a failed
            // exchange never leaves the mutex held.
            m_mutex.ReleaseMutex();
        }

        /// <summary>
        /// Sends a command to the MPU as it is and reads the response line
        /// </summary>
        /// <param name="command">The command to send</param>
        /// <param name="response">The response line from the MPU, or <c>PIPEISBROKEN</c> if the pipe failed</param>
        private void SendAndReceiveRaw(string command, out string response)
        {
            // This is the same exchange as SendAndReceive, but with no save-flag suffix: the MPU
            // receives the command text exactly as the caller built it.
            m_mutex.WaitOne();
            try
            {
                m_writer.WriteLine(command);
                m_writer.Flush();
                response = m_reader.ReadLine();
            }
            catch (Exception)
            {
                response = "PIPEISBROKEN";
            }
            m_mutex.ReleaseMutex();
        }

        /// <summary>
        /// Axis namespace
        /// </summary>
        public enum Axes
        {
            /// <summary>
            /// Members are sent as their zero-based integer values, so AXIS_1 goes out as 0 in
            /// AXS_GET_0_ACCEL-TIME. Inserting or reordering members would change which axis every
            /// axis command addresses.
            /// </summary>
            AXIS_1,
            AXIS_2,
            AXIS_3,
            AXIS_4,
            AXIS_5,
            AXIS_6,
            AXIS_7,
            AXIS_8
        }

        /// <summary>
        /// These codes are only compared on this side and never sent. FromString maps a fixed set
        /// of exact MPU strings to them and treats anything else as SUCCESS or STATUS_UNKNOWN.
        /// </summary>
        public enum ReturnCode
        {
            ERROR_CLIENT_LOCKED,
            ERROR_INVALID_ARGUMENT,
            ERROR_INVALID_AXIS,
            ERROR_INVALID_PLC_BIT_NUMBER,
            ERROR_INVALID_PLC_BIT_TYPE,
            ERROR_INVALID_REQUEST,
            ERROR_INVALID_SKINNING_DATA_WORD_INDEX,
            ERROR_JOB_IN_PROGRESS,
            ERROR_PIPE_IS_BROKEN,
            ERROR_PLC_SEND_SKINNING_DATA,
            ERROR_SAVE_CONFIGURATION,
            ERROR_SEND_COMMAND,
            ERROR_SEND_PID_SETUPS,
            ERROR_SEND_SETUPS,
            ERROR_OUT_OF_RANGE,
            ERROR_CONVERSION,
            ERROR_UNKNOWN,
            ERROR_VALIDATION,
            STATUS_UNKNOWN,
            ERR_DEPRECATED,
            SUCCESS
        }

        /// <summary>
        /// PC to MPU system variable bits, by bit number
        /// </summary>
        public enum PcToMpuSysVarBit
        {
            /// <summary>
            /// The integer value of each member is sent as the bit number, so SV_PROGRAM_RUNNING is
            /// bit 0 and SV_JOB_IN_PROGRESS is bit 1. Member order must match the MPU's numbering.
            /// </summary>
            SV_PROGRAM_RUNNING,
            SV_JOB_IN_PROGRESS
        }

        /// <summary>
        /// MPU to PC system variable bits, by bit number
        /// </summary>
        public enum MpuToPcSysVarBit
        {
            /// <summary>
            /// As with the PC-to-MPU bits, the member's integer value is the bit number sent, so
            /// SV_SKINNING_EVENT_1 is bit 0.
            /// </summary>
            SV_SKINNING_EVENT_1,
            SV_SKINNING_EVENT_2
        }


        //REGION: Classes

        /// <summary>
        /// Namespace class for accessing Axis state and setup information.
        /// <para>Do not construct an object of this type; use the <c>axis</c> member of the <c>Skinning</c> class to access this object.</para>
        /// <para>Example - reading the axis 1 <c>Rate</c>:</para>
        /// <para><code> Skinning skinning = new Skinning();</code></para>
        /// <para><code> skinning.axis.GetRate(Skinning.Axes.AXIS_1, Skinning.Axis.Rate.MAX)</code></para>
        /// </summary>
        public class Axis
        {
            /// <summary>
            /// An enum value for specifying jog rates.
            /// </summary>
            public enum Rate
            {
                /// <summary>
                /// The maximum switched on speed of the machine.
                /// </summary>
                MAX,

                /// <summary>
                /// Low jog speeds.
                /// </summary>
                SLOW_JOG, // low jog speed

                /// <summary>
                /// High jog speed.
                /// </summary>
                FAST_JOG, // high jog speed

                /// <summary>
                /// High minus jog speed.
                /// </summary>
                FAST_JOG_MINUS, // high minus jog speed

                /// <summary>
                /// High plus jog speed.
                /// </summary>
                FAST_JOG_PLUS, // high plus jog speed

                /// <summary>
                /// High plus jog speed entering GCode probe cycle.
                /// </summary>
                FAST_JOG_PLUS_PROBE, // high plus jog speed entering GCode probe cycle

                /// <summary>
                /// High minus jog speed entering GCode probe cycle.
                /// </summary>
                FAST_JOG_MINUS_PROBE, // high minus jog speed entering GCode probe cycle

                /// <summary>
                /// Low jog speed entering Gcode probe cycle.
                /// </summary>
                SLOW_JOG_PROBE, // low jog speed entering GCode probe cycle

                /// <summary>
                /// Homing jog speed
                /// </summary>
                HOME_JOG // homing jog speed
            }

            /// <summary>
            /// This is used only to pick the P- or N- command prefix in the limit, home limit and
            /// travel limit calls; it is never sent as a number.
            /// </summary>
            public enum Direction
            {
                /// <summary>
                /// Direction relative to the operator's default forward toward the spindle.
                /// </summary>
                PLUS,

                /// <summary>
                /// Direction relative to the operator's default backward away from the spindle.
                /// </summary>
                MINUS
            }

            private Skinning m_parent;

            /// <summary>
            /// Constructor for the Axis object
            /// </summary>
            /// <param name="parent">The parent object of the skinning object</param>
            public Axis(Skinning parent)
            {
                this.m_parent = parent;
            }

            /// <summary>
            /// Get the axis dependent acceleration time constant value 
            /// </summary>
            /// <param name="axis">The axis to retrieve the acceleration time constant value from</param>
            /// <param name="accel_time">The returned acceleration time constant value in seconds</param>
            /// <returns>ReturnCode type</returns>
            /// <remarks> This value is normally in seconds time value </remarks>
            public ReturnCode GetAccelTime(in Axes axis, out double accel_time)
            {
                // This is the read pattern shared by the numeric axis getters. A failed exchange
                // gives -999.9 with the MPU's code. A value that does not parse also gives -999.9,
                // with ERROR_CONVERSION in place of SUCCESS.
                const string v_SKINNING_COMMAND = "AXS_GET_";
                const string S_ACCEL_TIME = "_ACCEL-TIME";
                // The axis enum is cast to its zero-based number, so AXIS_3 produces
                // AXS_GET_2_ACCEL-TIME, followed by the save flag.
                string command = v_SKINNING_COMMAND + (int)axis + S_ACCEL_TIME;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    accel_time = -999.9;
                else
                {
                    // InvariantCulture fixes the decimal point, so an answer of 0.25 parses the
                    // same on a machine set to a comma-decimal culture.
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out accel_time))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        accel_time = -999.9;
                    }
                }
                return rc;
            }

            /// <summary>
            /// Set the axis dependent acceleration time constant value
            /// </summary>
            /// <param name="axis"> The axis to set the acceleration time constant value to </param>
            /// <param name="time"> The acceleration time constant value to send to MPU. All values are restricted
            /// to >= 0.01 see <c> Skinning\HelpFiles\Axis\SetAccelTime.html </c></param>
            /// <returns>ReturnCode type for various function returns</returns>
            public ReturnCode SetAccelTime(Axes axis, double time)
            {
                const string v_SKINNING_COMMAND = "AXS_SET_";
                const string S_ACCEL_TIME = "_ACCEL-TIME_";
                // The double is appended in its default ToString form with no rounding, then the
                // save flag follows. AXIS_1 therefore becomes AXS_SET_0_ACCEL-TIME_<time>_1
                // outside burst mode.
                string command = v_SKINNING_COMMAND + (int)axis + S_ACCEL_TIME + time;
                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Get counts per unit value 
            /// </summary>
            /// <param name="axis">The axis to retrieve the value from</param>
            /// <param name="counts_per_unit">The returned counts per unit value</param>
            /// <returns>ReturnCode type</returns>
            /// <remarks> This value can be in inches, millimeters, minutes, or rev/min as determined by User
            /// Parameter items 1 and 2 in the CNC12 Mill software</remarks>
            public ReturnCode GetCountsPerUnit(Axes axis, out double counts_per_unit)
            {
                // No request is sent. The out value is positive infinity and the code is
                // ERR_DEPRECATED.
                counts_per_unit = Double.PositiveInfinity;
                return Skinning.ReturnCode.ERR_DEPRECATED;
            }

            /// <summary>
            /// Set the counts per unit value 
            /// </summary>
            /// <param name="axis"> The axis to set the counts per unit value to </param>
            /// <param name="value"> The counts per unit value to send to MPU. All values are restricted
            /// from -99999 to 99999 see <c> Skinning\HelpFiles\Axis\SetCountsPerUnit.html </c></param>
            /// <returns>ReturnCode type for various function returns</returns>
            public ReturnCode SetCountsPerUnit(Axes axis, double value)
            {
                // No request is sent and the value argument is not used; the result is always
                // ERR_DEPRECATED.
                return Skinning.ReturnCode.ERR_DEPRECATED;
            }

            /// <summary>
            /// Get the axis depended deadstart velocity value 
            /// </summary>
            /// <param name="axis">The axis to retrieve the velocity constant value from</param>
            /// <param name="deadstart_velocity">The condition to clear deadstart for the axis</param>
            /// <returns>ReturnCode type</returns>
            /// <remarks> This value can be in inches, millimeters, minutes, or rev/min as determined by User
            /// Parameter items 1 and 2 in the CNC12 Mill software </remarks>
            public ReturnCode GetDeadstartVelocity(Axes axis, out double deadstart_velocity)
            {
                const string v_SKINNING_COMMAND = "AXS_GET_";
                const string S_DEADSTART = "_DEADSTART";
                string command = v_SKINNING_COMMAND + (int)axis + S_DEADSTART;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    deadstart_velocity = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out deadstart_velocity))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        deadstart_velocity = -999.9;
                    }
                }
                return rc;
            }

            /// <summary>
            /// Set the axis dependent deadstart velocity value
            /// </summary>
            /// <param name="axis"> The axis to set the velocity value to </param>
            /// <param name="velocity"> The velocity value to send to MPU. All values are restricted
            /// from >= 0.01 see <c> Skinning\HelpFiles\Axis\SetDeadstartVelocity.html </c></param>
            /// <returns>ReturnCode type for various function returns</returns>
            /// <remarks> This value can be in inches, millimeters, minutes, or rev/min as determined by User
            /// Parameter items 1 and 2 in the CNC12 Mill software </remarks>
            public ReturnCode SetDeadstartVelocity(Axes axis, double velocity)
            {
                const string v_SKINNING_COMMAND = "AXS_SET_";
                const string S_DEADSTART = "_DEADSTART_";
                string command = v_SKINNING_COMMAND + (int)axis + S_DEADSTART + velocity;
                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Get the axis dependent delta V maximum value 
            /// </summary>
            /// <param name="axis">The axis to retrieve the velocity constant value from</param>
            /// <param name="delta_v_max">The ramping range for delta velocity constant value</param>
            /// <returns>ReturnCode type</returns>
            /// <remarks> This value can be in inches, millimeters, minutes, or rev/min as determined by User
            /// Parameter items 1 and 2 in the CNC12 Mill software </remarks>
            public ReturnCode GetDeltaVMax(Axes axis, out double delta_v_max)
            {

                const string v_SKINNING_COMMAND = "AXS_GET_";
                const string S_DELTA = "_DELTA-VMAX";
                string command = v_SKINNING_COMMAND + (int)axis + S_DELTA;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    delta_v_max = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out delta_v_max))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        delta_v_max = -999.9;
                    }
                }
                return rc;
            }

            /// <summary>
            /// Set the axis dependent ramping/delta V value, the range for delta velocity
            /// </summary>
            /// <param name="axis"> The axis to set the value to </param>
            /// <param name="delta_v_max"> The delta V value to send to MPU. All values are restricted
            /// from 0.01 to its respective axis's maximum range (positive value only) 
            /// see <c> Skinning\HelpFiles\Axis\SetDeltaVMax.html </c></param>
            /// <returns>ReturnCode type for various function returns</returns>
            /// <remarks> This value can be in inches, millimeters, minutes, or rev/min as determined by User
            /// Parameter items 1 and 2 in the CNC12 Mill software </remarks>
            public ReturnCode SetDeltaVMax(Axes axis, double delta_v_max)
            {
                const string v_SKINNING_COMMAND = "AXS_SET_";
                const string S_DELTA = "_DELTA-VMAX_";
                string command = v_SKINNING_COMMAND + (int)axis + S_DELTA + delta_v_max;
                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Get the axis dependent velocity constant value depending on the rate type
            /// </summary>
            /// <param name="axis">The axis to retrieve the velocity constant value from</param>
            /// <param name="jog_rate"> The rate type member to retrieve the value</param>
            /// <param name="rate">The velocity value</param>
            /// <returns>ReturnCode type</returns>
            /// <remarks> This value can be in inches, millimeters, minutes, or rev/min as determined by User
            /// Parameter items 1 and 2 in the CNC12 Mill software </remarks>
            public ReturnCode GetRate(Axes axis, Axis.Rate jog_rate, out double rate)
            {
                const string v_SKINNING_COMMAND = "AXS_GET_";
                string command;

                // Each rate type maps to a fixed command suffix. Only an integer cast to Rate
                // outside the declared members reaches the default branch, which returns
                // ERROR_UNKNOWN without sending anything.
                switch (jog_rate)
                {
                    case Axis.Rate.MAX:
                        command = v_SKINNING_COMMAND + (int)axis + "_MAX-RATE";
                        break;
                    case Axis.Rate.SLOW_JOG:
                        command = v_SKINNING_COMMAND + (int)axis + "_SLOW-JOG-RATE";
                        break;
                    case Axis.Rate.FAST_JOG:
                        command = v_SKINNING_COMMAND + (int)axis + "_FAST-JOG-RATE";
                        break;
                    case Axis.Rate.FAST_JOG_MINUS:
                        command = v_SKINNING_COMMAND + (int)axis + "_N-FAST-JOG";
                        break;
                    case Axis.Rate.FAST_JOG_PLUS:
                        command = v_SKINNING_COMMAND + (int)axis + "_P-FAST-JOG";
                        break;
                    case Axis.Rate.FAST_JOG_PLUS_PROBE:
                        command = v_SKINNING_COMMAND + (int)axis + "_P-FAST-JOG-PROBE";
                        break;
                    case Axis.Rate.FAST_JOG_MINUS_PROBE:
                        command = v_SKINNING_COMMAND + (int)axis + "_N-FAST-JOG-PROBE";
                        break;
                    case Axis.Rate.SLOW_JOG_PROBE:
                        command = v_SKINNING_COMMAND + (int)axis + "_SLOW-JOG-PROBE";
                        break;
                    case Axis.Rate.HOME_JOG:
                        command = v_SKINNING_COMMAND + (int)axis + "_HOME-JOG";
                        break;
                    default:
                        // On that path the out value is the same -999.9 used when the exchange
                        // fails.
                        rate = -999.9;
                        return ReturnCode.ERROR_UNKNOWN;
                }

                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    rate = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out rate))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        rate = -999.9;
                    }
                }
                return rc;
            }

            /// <summary>
            /// Get the axis dependent axis label letter.
            /// </summary>
            /// <param name="axis"> Axis number to get the axis label letter</param>
            /// <param name="label">The axis label letter</param>
            /// <returns>Return code value</returns>
            public ReturnCode GetLabel(Axes axis, out char label)
            {
                const string v_SKINNING_COMMAND = "AXS_GET_";
                const string S_LABEL = "_LABEL";
                string command = v_SKINNING_COMMAND + (int)axis + S_LABEL;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                // On success Convert.ToChar needs a value of exactly one character. An empty or
                // longer value throws rather than returning a code, and a failed request gives
                // '?'.
                if (rc != ReturnCode.SUCCESS)
                    label = '?';
                else
                    label = Convert.ToChar(value);
                return rc;
            }

            /// <summary>
            /// Gets the lash compensation value for an axis.
            /// </summary>
            /// <param name="axis">The axis number to get the <c>lash_comp</c> value from</param>
            /// <param name="lash_comp">The lash compensation value in counts</param>
            /// <returns></returns>
            public ReturnCode GetLashComp(Axes axis, out double lash_comp)
            {
                const string v_SKINNING_COMMAND = "AXS_GET_";
                const string S_LASH_COMPENSATION = "_LASH-COMP";
                string command = v_SKINNING_COMMAND + (int)axis + S_LASH_COMPENSATION;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    lash_comp = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out lash_comp))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        lash_comp = -999.9;
                    }
                }

                return rc;
            }

            /// <summary>
            /// Gets the screw pitch value for an axis, in inches for English mode or millimeters if in metric mode
            /// </summary>
            /// <param name="axis">The axis number to get the screw pitch from</param>
            /// <param name="screw_pitch">The screw pitch value for the given axis</param>
            /// <returns></returns>
            public ReturnCode GetScrewPitch(Axes axis, out double screw_pitch)
            {
                const string v_SKINNING_COMMAND = "AXS_GET_";
                const string S_SCREW_PITCH = "_SCREW-PITCH";
                string command = v_SKINNING_COMMAND + (int)axis + S_SCREW_PITCH;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    screw_pitch = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out screw_pitch))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        screw_pitch = -999.9;
                    }
                }
                return rc;
            }

            /// <summary>
            /// Set the axis dependent axis label letter
            /// </summary>
            /// <param name="axis"> The axis number of the axis label letter to set</param>
            /// <param name="label"> Axis label letter to set</param>
            /// <returns></returns>
            public ReturnCode SetLabel(Axes axis, char label)
            {
                const string v_SKINNING_COMMAND = "AXS_SET_";
                const string S_LABEL = "_LABEL_";
                // The label is sent upper-cased, so 'x' and 'X' both set axis label X.
                string command = v_SKINNING_COMMAND + (int)axis + S_LABEL + (char.ToUpper(label));
                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Set the axis depended lash compensation value
            /// </summary>
            /// <param name="axis"> The axis number of the lash compensation value to set</param>
            /// <param name="value">Lash value to set in counts</param>
            /// <returns></returns>
            public ReturnCode SetLashComp(Axes axis, double value)
            {
                const string v_SKINNING_COMMAND = "AXS_SET_";
                const string S_LASH_COMPENSATION = "_LASH-COMP_";
                string command = v_SKINNING_COMMAND + (int)axis + S_LASH_COMPENSATION + value;
                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Set the vale of an axis's velocity rate for a given rate type
            /// </summary>
            /// <param name="axis">The axis to set the jog velocity on</param>
            /// <param name="rate_type"> The rate type enumerator to set <c> Skinning\HelpFiles\Axis\Rate.html </c></param>
            /// <param name="rate">The rate value. This value can be in inches, millimeters, minutes, or rev/min as determined by User Parameter 
            /// items 1 and 2 in the CNC12 Mill software</param>
            /// <returns>ReturnCode type for various function returns</returns>
            public ReturnCode SetRate(Axes axis, Axis.Rate rate_type, double rate)
            {
                const string v_SKINNING_COMMAND = "AXS_SET_";
                string command;

                switch (rate_type)
                {
                    case Axis.Rate.MAX:
                        // Rates are formatted with F4, unlike the other axis setters, so 12.345678
                        // is sent rounded to four decimals as 12.3457.
                        command = v_SKINNING_COMMAND + (int)axis + "_MAX-RATE_" + rate.ToString("F4");
                        break;
                    case Axis.Rate.SLOW_JOG:
                        command = v_SKINNING_COMMAND + (int)axis + "_SLOW-JOG-RATE_" + rate.ToString("F4");
                        break;
                    case Axis.Rate.FAST_JOG:
                        command = v_SKINNING_COMMAND + (int)axis + "_FAST-JOG-RATE_" + rate.ToString("F4");
                        break;
                    case Axis.Rate.FAST_JOG_MINUS:
                        // These cases append the separator as its own string. The result has the
                        // same shape as the cases above, for example AXS_SET_0_N-FAST-JOG_50.0000
                        // before the save flag.
                        command = v_SKINNING_COMMAND + (int)axis + "_N-FAST-JOG" + "_" + rate.ToString("F4");
                        break;
                    case Axis.Rate.FAST_JOG_PLUS:
                        command = v_SKINNING_COMMAND + (int)axis + "_P-FAST-JOG" + "_" + rate.ToString("F4");
                        break;
                    case Axis.Rate.FAST_JOG_PLUS_PROBE:
                        command = v_SKINNING_COMMAND + (int)axis + "_P-FAST-JOG-PROBE" + "_" + rate.ToString("F4");
                        break;
                    case Axis.Rate.FAST_JOG_MINUS_PROBE:
                        command = v_SKINNING_COMMAND + (int)axis + "_N-FAST-JOG-PROBE" + "_" + rate.ToString("F4");
                        break;
                    case Axis.Rate.SLOW_JOG_PROBE:
                        command = v_SKINNING_COMMAND + (int)axis + "_SLOW-JOG-PROBE" + "_" + rate.ToString("F4");
                        break;
                    case Axis.Rate.HOME_JOG:
                        command = v_SKINNING_COMMAND + (int)axis + "_HOME-JOG" + "_" + rate.ToString("F4");
                        break;
                    default:
                        return ReturnCode.ERROR_UNKNOWN;
                }

                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Set the axis dependent screw pitch value
            /// </summary>
            /// <param name="axis">The axis number to set the screw pitch value for</param>
            /// <param name="value">The screw pitch value to set</param>
            /// <returns></returns>
            public ReturnCode SetScrewPitch(Axes axis, double value)
            {
                const string v_SKINNING_COMMAND = "AXS_SET_";
                const string S_SCREW_PITCH = "_SCREW-PITCH_";
                string command = v_SKINNING_COMMAND + (int)axis + S_SCREW_PITCH + value;
                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Gets an axis's plus limit
            /// </summary>
            /// <param name="axis">The axis number on which to retrieve the limit</param>
            /// <param name="direction">An enum value specifying plus or minus limit</param>
            /// <param name="axis_limit">The limit in inches or millimeters</param>
            /// <returns></returns>
            public ReturnCode GetLimit(Axes axis, Axis.Direction direction, out double axis_limit)
            {
                const string v_SKINNING_COMMAND = "AXS_GET_";

                string command;

                switch (direction)
                {
                    case Axis.Direction.PLUS:
                        command = v_SKINNING_COMMAND + (int)axis + "_P-LIMIT-SWITCH";
                        break;
                    case Axis.Direction.MINUS:
                        command = v_SKINNING_COMMAND + (int)axis + "_N-LIMIT-SWITCH";
                        break;
                    default:
                        // The limit getters use -999 as their failure value for both an undeclared
                        // direction and a failed exchange.
                        axis_limit = -999;
                        return ReturnCode.ERROR_UNKNOWN;
                }

                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    axis_limit = -999;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out axis_limit))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        axis_limit = -999;
                    }
                }
                return rc;
            }

            /// <summary>
            /// Set an axis's plus or minus limit
            /// </summary>
            /// <param name="axis">The axis number to set the limit on</param>
            /// <param name="direction"> Plus or minus direction to set</param>
            /// <param name="value">The limit to set, positive or negative</param>
            /// <returns></returns>
            public ReturnCode SetLimit(Axes axis, Axis.Direction direction, double value)
            {
                const string v_SKINNING_COMMAND = "AXS_SET_";

                string command;

                switch (direction)
                {
                    case Axis.Direction.PLUS:
                        // The limit is appended in default double formatting, so AXIS_2's plus
                        // limit goes out as AXS_SET_1_P-LIMIT-SWITCH_<value> before the save flag.
                        command = v_SKINNING_COMMAND + (int)axis + "_P-LIMIT-SWITCH_" + value;
                        break;
                    case Axis.Direction.MINUS:
                        command = v_SKINNING_COMMAND + (int)axis + "_N-LIMIT-SWITCH_" + value;
                        break;
                    default:
                        return ReturnCode.ERROR_UNKNOWN;
                }

                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Gets an axis's plus or minus home limit
            /// </summary>
            /// <param name="axis">The axis number from which to retrieve the limit</param>
            /// <param name="direction">The direction to use</param>
            /// <param name="home_limit"> The home limit</param>
            /// <returns></returns>
            public ReturnCode GetHomeLimit(Axes axis, Axis.Direction direction, out double home_limit)
            {
                const string v_SKINNING_COMMAND = "AXS_GET_";

                string command;

                switch (direction)
                {
                    case Axis.Direction.PLUS:
                        command = v_SKINNING_COMMAND + (int)axis + "_P-HOME-LIM";
                        break;
                    case Axis.Direction.MINUS:
                        command = v_SKINNING_COMMAND + (int)axis + "_N-HOME-LIM";
                        break;
                    default:
                        // An undeclared direction gives -999.99 here, while a failed exchange or
                        // parse below gives -999.9.
                        home_limit = -999.99;
                        return ReturnCode.ERROR_UNKNOWN;
                }

                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    home_limit = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out home_limit))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        home_limit = -999.9;
                    }
                }
                return rc;
            }

            /// <summary>
            /// Sets an axis's plus or minus home limit
            /// </summary>
            /// <param name="axis">The axis number on which to set the limit</param>
            /// <param name="direction"> The direction to set the limit</param>
            /// <param name="value">The axis's home limit</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks>All values are retained &amp; updated by the MPU</remarks>
            /// <remarks> All values restricted from MIN to MAX string numeric values</remarks>
            public ReturnCode SetHomeLimit(Axes axis, Axis.Direction direction, double value)
            {
                const string v_SKINNING_COMMAND = "AXS_SET_";

                string command;

                switch (direction)
                {
                    case Axis.Direction.PLUS:
                        command = v_SKINNING_COMMAND + (int)axis + "_P-HOME-LIM_" + value;
                        break;
                    case Axis.Direction.MINUS:

                        command = v_SKINNING_COMMAND + (int)axis + "_N-HOME-LIM_" + value;
                        break;
                    default:
                        return ReturnCode.ERROR_UNKNOWN;
                }

                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Whether an axis has been reversed
            /// </summary>
            /// <param name="axis">The axis number on which to get the axis reversal</param>
            /// <param name="is_axis_reversed">The reversal state</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetAxisReversal(Axes axis, out bool is_axis_reversed)
            {
                const string v_SKINNING_COMMAND = "AXS_GET_";
                const string S_REVERSAL = "_REVERSAL";
                string command = v_SKINNING_COMMAND + (int)axis + S_REVERSAL;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                is_axis_reversed = rc == ReturnCode.SUCCESS && Convert.ToDouble(value) == 1;
                return rc;
            }

            /// <summary>
            /// Sets whether an axis should be reversed
            /// </summary>
            /// <param name="axis">The axis number on which to set the axis reversal</param>
            /// <param name="is_axis_reversed">The axis reversed state</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks>All values are retained &amp; updated by the MPU</remarks>
            /// <remarks> All values restricted from MIN to MAX numeric values</remarks>
            public ReturnCode SetAxisReversal(Axes axis, bool is_axis_reversed)
            {
                // Booleans are sent as 1 or 0, matching how GetAxisReversal reads them back.
                string value = (is_axis_reversed ? "1" : "0");

                const string v_SKINNING_COMMAND = "AXS_SET_";
                const string S_REVERSAL = "_REVERSAL_";
                string command = v_SKINNING_COMMAND + (int)axis + S_REVERSAL + value;
                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Gets an axis's Counts per Turn value which determines how many counts equal a revolution of the motor
            /// </summary>
            /// <param name="axis">The axis number from which to retrieve the counts per turn</param>
            /// <param name="counts_per_turn">The axis's number of counts per motor revolution</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetCountsPerTurn(Axes axis, out double counts_per_turn)
            {
                const string v_SKINNING_COMMAND = "AXS_GET_";
                const string S_CPT = "_CPT";
                string command = v_SKINNING_COMMAND + (int)axis + S_CPT;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    counts_per_turn = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out counts_per_turn))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        counts_per_turn = -999.9;
                    }
                }
                return rc;
            }

            /// <summary>
            /// Sets an axis's Counts per Turn value which determines how many counts equal a revolution of the motor
            /// </summary>
            /// <param name="axis">The axis number from which to set the counts per turn</param>
            /// <param name="value">The axis's number of counts per motor revolution</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks>All values are retained &amp; updated by the MPU</remarks>
            /// <remarks> All values restricted from MIN to MAX numeric values</remarks>
            public ReturnCode SetCountsPerTurn(Axes axis, double value)
            {
                const string v_SKINNING_COMMAND = "AXS_SET_";
                const string S_CPT = "_CPT_";
                string command = v_SKINNING_COMMAND + (int)axis + S_CPT + value;
                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Gets an axis's plus or minus travel limit
            /// </summary>
            /// <param name="axis">The axis number from which to retrieve the limit</param>
            /// <param name="direction">Plus or minus</param>
            /// <param name="travel_limit">The travel limit in MPU internal units</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetTravelLimit(Axes axis, Axis.Direction direction, out double travel_limit)
            {
                const string v_SKINNING_COMMAND = "AXS_GET_";

                string command;

                // Travel limit commands use the P- or N- TRAVEL-LIMITS suffix. The value is in MPU
                // internal units, not inches or millimeters.
                switch (direction)
                {
                    case Axis.Direction.PLUS:
                        command = v_SKINNING_COMMAND + (int)axis + "_P-TRAVEL-LIMITS";
                        break;
                    case Axis.Direction.MINUS:
                        command = v_SKINNING_COMMAND + (int)axis + "_N-TRAVEL-LIMITS";
                        break;
                    default:
                        travel_limit = -999.99;
                        return ReturnCode.ERROR_UNKNOWN;
                }

                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    travel_limit = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out travel_limit))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        travel_limit = -999.9;
                    }
                }
                return rc;
            }

            /// <summary>
            /// Sets an axis's plus or minus travel limit
            /// </summary>
            /// <param name="axis">The axis number on which to set the limit</param>
            /// <param name="direction">Plus or minus axis-based direction</param>
            /// <param name="value">The travel limit in MPU internal units</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks>All values are retained &amp; updated by the MPU</remarks>
            /// <remarks> All values restricted from MIN to MAX numeric values</remarks>
            public ReturnCode SetTravelLimit(Axes axis, Axis.Direction direction, double value)
            {
                const string v_SKINNING_COMMAND = "AXS_SET_";

                string command;

                switch (direction)
                {
                    case Axis.Direction.PLUS:
                        command = v_SKINNING_COMMAND + (int)axis + "_P-TRAVEL-LIMITS_" + value;
                        break;
                    case Axis.Direction.MINUS:
                        command = v_SKINNING_COMMAND + (int)axis + "_N-TRAVEL-LIMITS_" + value;
                        break;
                    default:
                        return ReturnCode.ERROR_UNKNOWN;
                }

                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Gets which encoder, if any, is enabled for an axis
            /// </summary>
            /// <param name="axis">The axis number on which to get the scales input</param>
            /// <param name="encoder_number">The encoder number</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks>
            /// <para>0  -  Axis 1</para>
            /// <para>1  -  Axis 2</para>
            /// <para>2  -  Axis 3</para>
            /// <para>3  -  Axis 4</para>
            /// <para>4  -  Axis 5</para>
            /// <para>5  -  Axis 6</para>
            /// <para>6  -  Axis 7</para>
            /// <para>7  -  Axis 8</para>
            /// <para>100  -  Aux 1</para>
            /// <para>101  -  Aux 2</para>
            /// <para>102  -  Aux 3</para>
            /// <para>103  -  Aux 4</para>
            /// <para>104  -  Aux 5</para>
            /// <para>105  -  Aux 6</para>
            /// <para>106  -  Aux 7</para>
            /// <para>107  -  Aux 8</para>
            /// </remarks>
            public ReturnCode GetScalesInput(Axes axis, out int encoder_number)
            {
                const string v_SKINNING_COMMAND = "AXS_GET_";
                const string S_SCALE_INPUT = "_SCALE-INPUT";
                // A failed request gives encoder number -1, which is not one of the codes in the
                // table above.
                string command = v_SKINNING_COMMAND + (int)axis + S_SCALE_INPUT;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    encoder_number = -1;
                else
                {
                    // Convert.ToInt32 throws on an answer that is not an integer, so a malformed
                    // value raises an exception here instead of returning a code.
                    encoder_number = Convert.ToInt32(value);
                }
                return rc;
            }

            /// <summary>
            /// Sets which encoder, if any, should be enabled for an axis
            /// </summary>
            /// <param name="axis">The axis number on which to set the scales input</param>
            /// <param name="value">The encoder number</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks>All values are retained &amp; updated by the MPU</remarks>
            public ReturnCode SetScalesInput(Axes axis, int value)
            {
                const string v_SKINNING_COMMAND = "AXS_SET_";
                const string S_SCALE_INPUT = "_SCALE-INPUT_";
                string command = v_SKINNING_COMMAND + (int)axis + S_SCALE_INPUT + value;
                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Gets whether the encoder on an axis is enabled
            /// </summary>
            /// <param name="axis">The axis number on which to get the encoder setting</param>
            /// <param name="enabled">The encoder enable setting</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetScalesEnable(Axes axis, out bool enabled)
            {
                const string v_SKINNING_COMMAND = "AXS_GET_";
                const string S_SCALE_ENABLE = "_SCALE-ENABLE";
                string command = v_SKINNING_COMMAND + (int)axis + S_SCALE_ENABLE;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    enabled = false;
                else
                {
                    // Any nonzero integer counts as enabled, and 0 counts as disabled.
                    enabled = Convert.ToBoolean(Convert.ToInt32(value));
                }

                return rc;
            }

            /// <summary>
            /// Sets whether the encoder on an axis should be enabled
            /// </summary>
            /// <param name="axis">The axis number on which to set the encoder setting</param>
            /// <param name="enabled">The encoder enable setting</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode SetScalesEnable(Axes axis, bool enabled)
            {
                const string v_SKINNING_COMMAND = "AXS_SET_";
                const string S_SCALE_ENABLE = "_SCALE-ENABLE_";
                // Convert.ToInt32(bool) sends 1 for true and 0 for false, matching how
                // GetScalesEnable reads the value.
                string command = v_SKINNING_COMMAND + (int)axis + S_SCALE_ENABLE + Convert.ToInt32(enabled);
                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Gets an axis's number of counts when entering a Gcode probe cycle
            /// </summary>
            /// <param name="axis">The axis number on which to get the value</param>
            /// <param name="scaling_counts">The axis's scaling counts in MPU internal units</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetScalesCounts(Axes axis, out double scaling_counts)
            {
                const string v_SKINNING_COMMAND = "AXS_GET_";
                const string S_SCALE_COUNTS = "_SCALE-COUNTS";
                string command = v_SKINNING_COMMAND + (int)axis + S_SCALE_COUNTS;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                // The scale getters use -1 as their failure value, while the other axis getters
                // use -999.9.
                if (rc != ReturnCode.SUCCESS)
                    scaling_counts = -1;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out scaling_counts))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        scaling_counts = -1;
                    }
                }

                return rc;
            }

            /// <summary>
            /// Sets an axis's number of counts when entering a Gcode probe cycle
            /// </summary>
            /// <param name="axis">The axis number on which to set the value</param>
            /// <param name="value">The axis's scaling counts in MPU internal units</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode SetScalesCounts(Axes axis, double value)
            {
                const string v_SKINNING_COMMAND = "AXS_SET_";
                const string S_SCALE_COUNTS = "_SCALE-COUNTS_";
                string command = v_SKINNING_COMMAND + (int)axis + S_SCALE_COUNTS + value;
                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Gets an axis's velocity when entering a Gcode probe cycle
            /// </summary>
            /// <param name="axis">The axis number on which to retrieve the value</param>
            /// <param name="scaling_velocity">The axis's scaling velocity in MPU internal units</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetScalesVelocity(Axes axis, out double scaling_velocity)
            {
                const string v_SKINNING_COMMAND = "AXS_GET_";
                const string S_SCALE_VELOCITY = "_SCALE-VELOCITY";
                string command = v_SKINNING_COMMAND + (int)axis + S_SCALE_VELOCITY;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    scaling_velocity = -1;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out scaling_velocity))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        scaling_velocity = -1;
                    }
                }
                return rc;
            }

            /// <summary>
            /// Sets an axis's velocity when entering a Gcode probe cycle
            /// </summary>
            /// <param name="axis">The axis number on which to set the value</param>
            /// <param name="value">The axis's scaling velocity in MPU internal units</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode SetScalesVelocity(Axes axis, double value)
            {
                const string v_SKINNING_COMMAND = "AXS_SET_";
                const string S_SCALE_VELOCITY = "_SCALE-VELOCITY_";
                string command = v_SKINNING_COMMAND + (int)axis + S_SCALE_VELOCITY + value;
                m_parent.SendAndReceive(command, out String response);
                return FromString(response);
            }

            /// <summary>
            /// Gets an axis's deadband when entering a Gcode probe cycle
            /// </summary>
            /// <param name="axis">The axis number on which to retrieve the value</param>
            /// <param name="scaling_deadband">The axis's scaling deadband in MPU internal units</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetScalesDeadband(Axes axis, out int scaling_deadband)
            {
                const string v_SKINNING_COMMAND = "AXS_GET_";
                const string S_SCALE_DEADBAND = "_SCALE-DEADBAND";
                string command = v_SKINNING_COMMAND + (int)axis + S_SCALE_DEADBAND;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    scaling_deadband = -1;
                else
                {
                    scaling_deadband = Convert.ToInt32(value);
                }
                return rc;
            }

            /// <summary>
            /// Sets an axis's deadband when entering a Gcode probe cycle
            /// </summary>
            /// <param name="axis">The axis number on which to set the value</param>
            /// <param name="value">The axis's scaling deadband in MPU internal units</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode SetScalesDeadband(Axes axis, int value)
            {
                const string v_SKINNING_COMMAND = "AXS_SET_";
                const string S_SCALE_DEADBAND = "_SCALE-DEADBAND_";
                string command = v_SKINNING_COMMAND + (int)axis + S_SCALE_DEADBAND + value;
                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }
        }

        /// <summary>
        /// Namespace class to access the MPU's state and setup information for the Message Window
        /// <para> Do not construct an object of this type; use the <c>message_window</c> member of the <c>Skinning</c> class to access this object.</para>
        /// </summary>
        public class MessageWindow
        {
            private Skinning m_parent;

            /// <summary>
            /// Class constructor for the Message Window object
            /// </summary>
            /// <param name="parent"> The parent object of the MessageWindow object </param>
            public MessageWindow(Skinning parent)
            {
                this.m_parent = parent;
            }

            /// <summary>
            /// Retrieve a list of the messages associated with a user-programmable message box.
            /// </summary>
            /// <param name="messages"> Array of messages of the Message Window </param>
            /// <returns> Return code value </returns>
            public ReturnCode GetMessages(out string[] messages)
            {
                const string v_SKINNING_COMMAND = "MSGW_GetMessages";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    messages = new string[] { };
                else
                {
                    // The whole response, not just the parsed value, is split on backticks. The
                    // first piece, before any backtick, is dropped, so SUCCESS`Ready`Homed yields
                    // { Ready, Homed }. A message that contains a backtick comes back as two
                    // entries.
                    messages = response.Split('`').Skip(1).ToArray();
                }
                return rc;
            }

            /// <summary>
            /// Add a message to a user programable message box.
            /// </summary>
            /// <param name="message">
            /// This is the string of text that is displayed in the user-programmable message box.
            /// The message length must be between 1 and 64 characters.
            /// Enter the message as a single parameter, surround with quotes for multiple adjacent words.
            /// Leading and trailing spaces are removed and not considered part of the message string.</param>
            /// <param name="backgroundColor">This parameter represents the background color. <c>Example: </c>
            /// <c>Green background with dark blue color on letters (default is Black) </c>
            /// <c>SVP_AddMessage Green = 32768 DkBlue = 8388608 Upcoming bit interrupt. </c>
            /// <c>AddMessage 32768 8388608 Upcoming bit interrupt.</c></param>
            /// <param name="textColor"> This parameter represents the Text color. </param>
            /// <returns> Return code value </returns>
            public ReturnCode AddMessage(string message, int backgroundColor = 8388608 /*DkBlue*/, int textColor = 65535 /*Yellow*/)
            {
                const string v_SKINNING_COMMAND = "MSGW_AddMessage";
                // Fields are separated by single spaces and the message goes last, so the message
                // may itself contain spaces. AddMessage("Tool low") builds MSGW_AddMessage 8388608
                // 65535 Tool low before the save flag.
                string command = v_SKINNING_COMMAND + " " + backgroundColor + " " + textColor + " " + message;

                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }
        }

        /// <summary>
        /// Namespace class to access the MPU's state and setup information for the Screen devices.
        /// <para> Do not construct an object of this type; use the <c>screen</c> member of the <c>Skinning</c> class
        /// to access this object.</para>
        /// </summary>
        public class Screen
        {
            /// <summary>
            /// Enum class for the display types
            /// </summary>
            public enum Viewport
            {
                VIEWPORT_ACTIVE_G_CODES,
                VIEWPORT_DRO,
                VIEWPORT_FKEY,
                VIEWPORT_MESSAGE
            }

            private Skinning m_parent;

            /// <summary>
            /// Class constructor for the Screen object, requires a Skinning object parent to run
            /// </summary>
            /// <param name="parent">The parent object of the class</param>
            public Screen(Skinning parent)
            {
                m_parent = parent;
            }

            /// <summary>
            /// Access the viewport dimensions of a given viewport.
            /// </summary>
            /// <param name="viewport"> Where the viewport , see <see cref="Viewport"/></param>
            /// <param name="width"> Width of the viewport in pixels</param>
            /// <param name="height"> Height of the viewport in pixels</param>
            /// <returns></returns>
            public ReturnCode GetViewportInfo(Viewport viewport, out int width, out int height)
            {
                const string v_SKINNING_COMMAND = "SVP_ScreenGetViewportInfo_";
                string command = v_SKINNING_COMMAND + ViewportString(viewport);
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response);
                if (rc != ReturnCode.SUCCESS)
                {
                    width = 0;
                    height = 0;
                }
                else
                {
                    // Splitting into at most two pieces drops the leading status field and keeps
                    // the rest intact. The remainder must hold width and height separated by '_',
                    // so SUCCESS_640_480 gives 640 and 480.
                    response = response.Split(new char[] { '_' }, 2)[1];
                    // Convert.ToInt16 limits each dimension to -32768..32767. A larger number
                    // throws OverflowException, and non-numeric text throws FormatException.
                    width = Convert.ToInt16(response.Split('_')[0]);
                    height = Convert.ToInt16(response.Split('_')[1]);
                }
                return rc;
            }

            private string ViewportString(Viewport viewport)
            {
                switch (viewport)
                {
                    case Viewport.VIEWPORT_ACTIVE_G_CODES:
                        return "ACTIVEGCODES";
                    case Viewport.VIEWPORT_DRO:
                        return "DRO";
                    case Viewport.VIEWPORT_MESSAGE:
                        return "MESSAGE";
                    case Viewport.VIEWPORT_FKEY:
                        return "FKEY";
                }

                // This is reached only for undeclared enum values, and the MPU then receives
                // UNKNOWN as the viewport name.
                return "UNKNOWN";
            }

        }

        /// <summary>
        /// Namespace class to access system setup information for the <see cref="Skinning"/> mpu
        /// </summary>
        public class Sys
        {
            /// <summary>
            /// Unlock Versions
            /// </summary>
            public enum UnlockVersions
            {
                UNKNOWN,
                FREE_MILL,
                PRO_MILL,
                ULTIMATE_MILL,
                FREE_LATHE,
                PRO_LATHE,
                ULTIMATE_LATHE,
                FREE_ROUTER,
                PRO_ROUTER,
                ULTIMATE_ROUTER,
                FREE_PLASMA,
                PRO_PLASMA,
                ULTIMATE_PLASMA
            }

            /// <summary>
            /// Machine types
            /// </summary>
            public enum MachineTypes
            {
                ACORN,
                ACORNSIX,
                HICKORY,
                OAK,
                ALLINONEDC,
                EMULATOR,
                UNKNOWN
            }

            /// <summary>
            /// Lists from GetEther1616DeviceInfo contain only entries whose address and number both
            /// parsed, so IP and DeviceNumber are always set there.
            /// </summary>
            public struct Ether1616Device
            {
                public IPAddress IP { get; set; }

                public int? DeviceNumber { get; set; }
            }

            private Skinning m_parent;

            public Sys(Skinning parent)
            {
                m_parent = parent;
            }

            /// <summary>
            /// Returns the enum value of what version of the unlocks are on the system.
            /// </summary>
            /// <param name="unlocks">The unlocks found on the MPU, <see cref="UnlockVersions"/></param>
            /// <returns>ReturnCode type for various function returns</returns>
            public ReturnCode GetUnlockVersion(out UnlockVersions unlocks)
            {
                const string v_SKINNING_COMMAND = "SYS_GET_GetUnlockVersion";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                // The value is only the second underscore field, for example MILL from
                // SUCCESS_MILL_PRO. The tier comes from the third field through
                // ParseUnlockVersion. A failed request leaves the value empty, so it ends in
                // UNKNOWN while rc carries the failure.
                if (value == "PLASMA")
                {
                    int version = ParseUnlockVersion(response);
                    switch (version)
                    {
                        case 1:
                            unlocks = UnlockVersions.PRO_PLASMA;
                            break;

                        case 2:
                            unlocks = UnlockVersions.ULTIMATE_PLASMA;
                            break;

                        default:
                            unlocks = UnlockVersions.FREE_PLASMA;
                            break;
                    }
                }
                else if (value == "MILL")
                {
                    int version = ParseUnlockVersion(response);
                    switch (version)
                    {
                        case 1:
                            unlocks = UnlockVersions.PRO_MILL;
                            break;

                        case 2:
                            unlocks = UnlockVersions.ULTIMATE_MILL;
                            break;

                        default:
                            unlocks = UnlockVersions.FREE_MILL;
                            break;
                    }
                }
                else if (value == "ROUTER")
                {
                    int version = ParseUnlockVersion(response);
                    switch (version)
                    {
                        case 1:
                            unlocks = UnlockVersions.PRO_ROUTER;
                            break;

                        case 2:
                            unlocks = UnlockVersions.ULTIMATE_ROUTER;
                            break;

                        default:
                            unlocks = UnlockVersions.FREE_ROUTER;
                            break;
                    }
                }
                else if (value == "LATHE")
                {
                    int version = ParseUnlockVersion(response);
                    switch (version)
                    {
                        case 1:
                            unlocks = UnlockVersions.PRO_LATHE;
                            break;

                        case 2:
                            unlocks = UnlockVersions.ULTIMATE_LATHE;
                            break;

                        default:
                            unlocks = UnlockVersions.FREE_LATHE;
                            break;
                    }
                }
                else
                    unlocks = UnlockVersions.UNKNOWN;

                return rc;
            }

            /// <summary>
            /// This reads the third underscore field of the raw response. PRO gives 1 and ULTIMATE
            /// gives 2. Anything else, including a missing field, gives 0, which the caller maps to
            /// the free tier.
            /// </summary>
            private int ParseUnlockVersion(string response)
            {
                var parse = response.Split('_');
                string version = "";
                if (parse.Length > 2)
                    version = parse[2];

                if (version == "PRO")
                    return 1;
                else if (version == "ULTIMATE")
                    return 2;
                else
                    return 0;

            }

            /// <summary>
            /// Returns an integer which is unique to the machine and is generated during software installation
            /// </summary>
            /// <param name="identifier">The system identifier</param>
            /// <returns>ReturnCode type for various function returns</returns>
            public ReturnCode GetSystemIdentifier(out long identifier)
            {
                const string v_SKINNING_COMMAND = "GSI_SystemGetSystemIdentifier";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    identifier = 0;
                    return rc;
                }
                // Convert.ToInt64 throws on non-numeric text, and the identifier must fit a signed
                // 64-bit integer.
                identifier = Convert.ToInt64(value);

                return rc;
            }

            /// <summary>
            /// Returns the enum value of what machine type the MPU is operating on
            /// </summary>
            /// <param name="machine">The machine type <see cref="MachineTypes"/></param>
            /// <returns>ReturnCode type for various function returns</returns>
            public ReturnCode GetMachineType(out MachineTypes machine)
            {
                const string v_SKINNING_COMMAND = "SYS_GET_GetMachineType";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                // The MPU reports the emulator as DEMO. Any unlisted or empty value, including the
                // empty one from a failed request, gives UNKNOWN while rc still carries the real
                // code.
                if (value == "ACORN")
                    machine = MachineTypes.ACORN;
                else if (value == "ACORNSIX")
                    machine = MachineTypes.ACORNSIX;
                else if (value == "HICKORY")
                    machine = MachineTypes.HICKORY;
                else if (value == "OAK")
                    machine = MachineTypes.OAK;
                else if (value == "ALLINONEDC")
                    machine = MachineTypes.ALLINONEDC;
                else if (value == "DEMO")
                    machine = MachineTypes.EMULATOR;
                else
                    machine = MachineTypes.UNKNOWN;

                return rc;
            }

            /// <summary>
            /// A command to exit software, will prompt a save occurs before software will terminate.
            /// </summary>
            /// <returns>ReturnCode type for various function returns</returns>
            public ReturnCode ExitSoftware()
            {
                const string v_SKINNING_COMMAND = "EXT_ExitSoftware";
                // Only the code is returned; any value in the answer is discarded.
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                return FromString(response, out string value);
            }

            /// <summary>
            /// Returns the number of ENC-EXP16/16 devices currently connected to the MPU
            /// </summary>
            /// <param name="number_of_devices">The number of ENC-EXP16/16 devices. If none were found, this value is 0</param>
            /// <returns>ReturnCode type for various function returns</returns>
            public ReturnCode GetPLCEXP1616NumberofDevices(out int number_of_devices)
            {
                const string v_SKINNING_COMMAND = "SYS_GET_PLCEXP1616NumberofDevices";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                // A response can contain SUCCESS and still mention FAILED. Both that case and a
                // failed exchange report zero devices.
                if (rc != ReturnCode.SUCCESS || response.Contains("FAILED"))
                {
                    number_of_devices = 0;
                    return rc;
                }

                number_of_devices = Convert.ToInt32(value);
                return rc;
            }

            /// <summary>
            /// Returns a list of ENC-EXP-16/16 devices as well as their PLC device numbers.
            /// </summary>
            /// <param name="devices">The devices list, see <see cref="Ether1616Device"/> </param>
            /// <returns>ReturnCode type for various function returns</returns>
            public ReturnCode GetEther1616DeviceInfo(out List<Ether1616Device> devices)
            {
                const string v_SKINNING_COMMAND = "SYS_GET_Ether1616DeviceInfo";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                // Only the second underscore field is parsed, so the device list itself must not
                // contain '_'. A failed request passes an empty string and yields an empty list,
                // with rc carrying the failure.
                devices = GetEth1616DevicesFromString(value);
                return rc;
            }

            /// <summary>
            /// Gets whether an ENC-EXP12 device is connected to the MPU
            /// </summary>
            /// <param name="encexp12Connected">True if an ENC-EXP12 device is connected</param>
            /// <returns>ReturnCode type for various function returns</returns>
            public ReturnCode IsENCEXP12Connected(out bool encexp12Connected)
            {
                const string v_SKINNING_COMMAND = "SYS_GET_IsENCEXP12Connected";

                // This command is sent raw, without the save-flag suffix.
                m_parent.SendAndReceiveRaw(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                // Convert.ToBoolean accepts only true or false text, in any case, and throws on
                // anything else such as 1. The && skips the conversion when the request failed.
                encexp12Connected = rc == ReturnCode.SUCCESS && Convert.ToBoolean(value);

                return rc;
            }

            private List<Ether1616Device> GetEth1616DevicesFromString(string value)
            {
                // Devices are separated by '-', and each one holds an address and a device number
                // separated by ','. Empty pieces, such as the one after a trailing '-', are
                // skipped.
                string[] parse_values = value.Split(new char[] { '-' });
                var list = new List<Ether1616Device>();
                foreach (var dev_st in parse_values)
                {
                    if (dev_st == string.Empty)
                        continue;

                    var device_info = dev_st.Split(new char[] { ',' });
                    // Entries with fewer than two fields, or whose address or number fails to
                    // parse, are dropped without changing the return code.
                    if (device_info.Length > 1)
                    {
                        IPAddress ip = ParseEther1616DeviceAddress(device_info[0]);
                        int? number = ParseEther1616DeviceNumber(device_info[1]);
                        if (ip != null && number != null)
                            list.Add(new Ether1616Device { IP = ip, DeviceNumber = number });

                    }
                }
                return list;
            }

            private IPAddress ParseEther1616DeviceAddress(string value)
            {
                if(Int64.TryParse(value, out long address))
                {
                    // IPAddress(long) takes the low byte as the first octet, so 16777343
                    // (0x0100007F) becomes 127.0.0.1. The value must lie in 0..4294967295, or the
                    // constructor throws.
                    return new IPAddress(address);
                }
                return null;
            }

            private int? ParseEther1616DeviceNumber(string value)
            {
                if (Int32.TryParse(value, out int number))
                    return number;
                else
                    return null;
            }
        }

        /// <summary>
        /// Namespace class for accessing the Computer Screen Rotaion (CSR) state and setup information.
        /// <para> Do not construct an object of this type; use the <c>csr</c> member of the <c>Skinning</c> class to access this object.</para>
        /// Example - reading the CSR <c>angle</c>:
        /// <code>
        /// Skinning skinning = new Skinning();
        /// skinning.csr.GetAngle()
        /// </code>
        /// </summary>
        public struct Csr
        {
            /// <summary>
            /// Csr is a struct, so copies share the same parent reference and therefore the same
            /// pipe and mutex.
            /// </summary>
            private Skinning m_parent;

            /// <summary>
            /// Constructor for the Csr object
            /// </summary>
            /// <param name="parent"> Parent object to the Csr object</param>
            public Csr(Skinning parent)
            {
                m_parent = parent;
            }

            /// <summary>
            /// Gets the current Computer Screen Rotation (CSR) angle on WCS #1
            /// </summary>
            /// <param name="angle">The current CSR angle</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetAngle(out double angle)
            {
                // This overload always asks for WCS number 0 and takes no WCS from the caller.
                const string v_SKINNING_COMMAND = "CSR_GetAngle_0";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    angle = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out angle))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        angle = -999.9;
                    }
                }

                return rc;
            }

            /// <summary>
            /// Gets the current Computer Screen Rotation (CSR) angle on a WCS
            /// </summary>
            /// <param name="wcs">WCS number</param>
            /// <param name="csr_angle">The current CSR angle on that WCS </param>
            /// <returns>ReturnCode enum </returns>
            public ReturnCode GetAngle(int wcs, out double csr_angle)
            {
                const string v_SKINNING_COMMAND = "CSR_GetAngle_";
                string command = v_SKINNING_COMMAND + wcs;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    csr_angle = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out csr_angle))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        csr_angle = -999.9;
                    }
                }

                return rc;
            }

            /// <summary>
            /// Sets the current Computer Screen Rotation (CSR) angle on WCS #1
            /// </summary>
            /// <param name="angle">The new CSR angle value to set</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode SetAngle(double angle)
            {
                const string v_SKINNING_COMMAND = "CSR_SetAngle_";
                // Only the angle is sent, with no WCS field, rounded to four decimals. 30.123456
                // goes out as CSR_SetAngle_30.1235 before the save flag.
                m_parent.SendAndReceive(v_SKINNING_COMMAND + angle.ToString("F4"), out string response);
                return FromString(response);
            }

            /// <summary>
            /// Sets the current Computer Screen Rotation (CSR) angle on a WCS
            /// </summary>
            /// <param name="wcs">The desired WCS on which to set the new CSR angle value</param>
            /// <param name="angle">The new CSR angle value to set</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode SetAngle(int wcs, double angle)
            {
                const string v_SKINNING_COMMAND = "CSR_SetAngle_";
                // The WCS number comes before the angle, so SetAngle(2, 45) sends
                // CSR_SetAngle_2_45.0000 before the save flag.
                string command = v_SKINNING_COMMAND + wcs + "_" + angle.ToString("F4");
                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Disables Computer Screen Rotation
            /// </summary>
            /// <returns>ReturnCode type for various function returns</returns>
            public ReturnCode DisableCSR()
            {
                const string v_SKINNING_COMMAND = "CSR_DisableCSR";
                // Disabling and re-enabling CSR are sent raw, without the save-flag suffix.
                m_parent.SendAndReceiveRaw(v_SKINNING_COMMAND, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Reenables Computer Screen Rotation
            /// </summary>
            /// <returns>ReturnCode type for various function returns</returns>
            public ReturnCode ReenableCSR()
            {
                const string v_SKINNING_COMMAND = "CSR_ReenableCSR";
                m_parent.SendAndReceiveRaw(v_SKINNING_COMMAND, out string response);
                return FromString(response);
            }
        }

        /// <summary>
        /// Namespace class for accessing Digital Read Out (DRO) state information.
        /// <para> Do not construct an object of this type; use the <c>dro</c> member of the <c>Skinning</c> class to access this object.</para>
        /// <para>Example - Reading the <c>DT</c> from the local coordinate system: </para>
        /// <para> <code>Skinning skinning = new Skinning();</code></para>
        /// <para><code>skinning.dro.GetDro(Skinning.Dro.DroCoordinates.DRO_LOCAL); </code></para>
        /// </summary>
        public class Dro
        {
            /// <summary>
            /// An enum of codes for coordinate systems
            /// </summary>
            public enum DroCoordinates
            {
                /// <summary>
                /// The coordinate system showing the position relative to the current Work Coordinate Systems (WCS).
                /// </summary>
                DRO_LOCAL,

                /// <summary>
                /// The coordinate system showing the postion relative to the machine origin.
                /// </summary>
                DRO_MACHINE,

                /// <summary>
                /// The coordinate system showing the distance remaining on the active block of code being executed.
                /// </summary>
                DRO_DISTANCE_TO_GO
            }

            private Skinning m_parent;

            /// <summary>
            /// Constructor for the DRO object
            /// </summary>
            /// <param name="parent"> The parent object of the DRO object.</param>
            public Dro(Skinning parent)
            {
                m_parent = parent;
            }

            /// <summary>
            /// Gets the DRO display.
            /// </summary>
            /// <param name="dro_coordinates">The coordinate system to retrieve. <see cref="DroCoordinates"/> </param>
            /// <param name="dro_strings">An array of strings holding the DRO display</param>
            /// <returns></returns>
            public ReturnCode GetDro(DroCoordinates dro_coordinates, out Tuple<string, string, string>[] dro_strings)
            {
                const string v_SKINNING_COMMAND = "DRO_";
                string command;

                switch (dro_coordinates)
                {
                    case DroCoordinates.DRO_LOCAL:
                        command = v_SKINNING_COMMAND + "Local";
                        break;
                    case DroCoordinates.DRO_MACHINE:
                        command = v_SKINNING_COMMAND + "Machine";
                        break;
                    case DroCoordinates.DRO_DISTANCE_TO_GO:
                        command = v_SKINNING_COMMAND + "DistanceToGo";
                        break;
                    default:
                        // For an undeclared enum value nothing is sent and the array is empty.
                        dro_strings = new Tuple<string, string, string>[] { };
                        return ReturnCode.ERROR_UNKNOWN;
                }

                m_parent.SendAndReceive(command, out String response);
                var rc = FromString(response);
                if (rc != ReturnCode.SUCCESS)
                {
                    dro_strings = new List<Tuple<string, string, string>> { }.ToArray();
                    return rc;
                }

                // After the leading status field, the response is read as repeating groups of
                // three fields. SUCCESS_a_b_c_d_e_f gives (a, b, c) and (d, e, f).
                var split_strings = response.Split('_');

                // Indexes 2, 5, 8 and so on are the middle field of each group. When that field
                // contains D, its last character is replaced by a degree sign, so 90.000D is shown
                // as 90.000°. The last character is removed whatever it is, so the D is expected
                // at the end.
                for (int j = 2; j <= split_strings.Count() - 2; j += 3)
                {
                    if (split_strings[j].Contains('D'))
                    {
                        split_strings[j] = split_strings[j].Remove(split_strings[j].Length - 1, 1) + "°";
                    }
                }

                List<Tuple<string, string, string>> elements = new List<Tuple<string, string, string>>();
                // Groups start at index 1 and step by three. A trailing empty piece, as left by a
                // final '_', is not taken as a group.
                for (int j = 1; j < split_strings.Count() - 1; j += 3)
                {
                    elements.Add(new Tuple<string, string, string>(split_strings[j], split_strings[j + 1], split_strings[j + 2]));
                }
                dro_strings = elements.ToArray();

                return rc;
            }

            /// <summary>
            /// Sets the DRO coordinate system to the given coordinate system
            /// </summary>
            /// <param name="dro_coordinates"> The coordinate system to transfer the DRO to. </param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode SetDroCoordinates(DroCoordinates dro_coordinates)
            {
                const string v_SKINNING_COMMAND = "DRO_SetCoordinates_";
                string coordinates;

                switch (dro_coordinates)
                {
                    case DroCoordinates.DRO_LOCAL:
                        coordinates = "LOCAL";
                        break;
                    case DroCoordinates.DRO_MACHINE:
                        coordinates = "MACHINE";
                        break;
                    case DroCoordinates.DRO_DISTANCE_TO_GO:
                        coordinates = "DTG";
                        break;
                    default:
                        // An undeclared enum value sends UNKNOWN as the coordinate name and leaves
                        // the answer to the MPU.
                        coordinates = "UNKNOWN";
                        break;
                }

                m_parent.SendAndReceive(v_SKINNING_COMMAND + coordinates, out string response);

                return FromString(response);
            }
        }

        /// <summary>
        /// Namespace class to setup a job in special job file and send the job paths to the MPU.
        /// <para> Do not construct an object of this type; use the <c>job</c> member of the <c>Skinning</c> class to access this object.</para>
        /// Example - Executing a command:
        /// <code>
        /// skinning.job.RunCommand("G0 X0 Y0"); 
        /// </code>
        /// </summary>
        public class Job
        {
            /// <summary>
            /// An enum of directions for Probing Boss
            /// </summary>
            public enum ProbeBossOrientation
            {
                /// <summary>
                /// Points the probe tip up towards the Y axis
                /// </summary>
                X_PLUS,

                /// <summary>
                /// Points the probe tip down towards the negative Y axis
                /// </summary>
                Y_PLUS,

                /// <summary>
                /// Points the probe tip towards the positive X axis
                /// </summary>
                X_MINUS, 

                /// <summary>
                /// Points the probe tip towards the negative X axis
                /// </summary>
                Y_MINUS
            }

            /// <summary>
            /// Lines added by the Add, Probe and Set methods collect here. Nothing in this class
            /// removes them, so every RunNow writes every line added since the Job was created.
            /// </summary>
            private List<string> m_lines;

            private Skinning m_parent;

            /// <summary>
            /// New or Load sets this path. RunNow writes to it, so one of them must be called
            /// first, or File.CreateText receives null and throws.
            /// </summary>
            private string m_path;

            /// <summary>
            /// Constructor for the Job object
            /// </summary>
            /// <param name="parent"> Parent object of the Skinning object </param>
            public Job(Skinning parent)
            {
                this.m_parent = parent;
                this.m_lines = new List<string>();
            }

            /// <summary>
            /// Add an Arc G-Code to job file
            /// </summary>
            /// <param name="final_point"> Final endpoint positions </param>
            /// <param name="radius">The radius of the arc</param>
            /// <param name="feedrate">The feedrate of the machine</param>
            /// <param name="direction">Arc direction</param>
            /// <param name="plane"> Arc plane </param>
            /// <param name="positioning_mode"> Positioning mode</param>
            internal void AddArc(Tuple<char, double>[] final_point, double radius, double feedrate = 3.0,
                CncSkinning.Skinning.State.CircularInterpolationDirection direction = CncSkinning.Skinning.State.CircularInterpolationDirection.COUNTERCLOCKWISE,
                CncSkinning.Skinning.State.CircularInterpolationPlane plane = CncSkinning.Skinning.State.CircularInterpolationPlane.XY,
                CncSkinning.Skinning.State.PositioningMode positioning_mode = CncSkinning.Skinning.State.PositioningMode.ABSOLUTE)
            {
                StringBuilder command_string = new StringBuilder();

                if (direction == CncSkinning.Skinning.State.CircularInterpolationDirection.COUNTERCLOCKWISE)
                    command_string.Append("G03 ");
                else
                    command_string.Append("G02 ");

                // The feedrate is written with two decimals, so 3 becomes F3.00.
                command_string.Append("F" + (feedrate).ToString("F2") + " ");

                // An undeclared plane adds no G17, G18 or G19 word, and an UNKNOWN positioning
                // mode below adds no G90 or G91.
                switch (plane)
                {
                    case CncSkinning.Skinning.State.CircularInterpolationPlane.XY:
                        command_string.Append("G17 ");
                        break;
                    case CncSkinning.Skinning.State.CircularInterpolationPlane.ZX:
                        command_string.Append("G18 ");
                        break;
                    case CncSkinning.Skinning.State.CircularInterpolationPlane.YZ:
                        command_string.Append("G19 ");
                        break;
                }

                switch (positioning_mode)
                {
                    case CncSkinning.Skinning.State.PositioningMode.ABSOLUTE:
                        command_string.Append("G90 ");
                        break;
                    case CncSkinning.Skinning.State.PositioningMode.INCREMENTAL:
                        command_string.Append("G91 ");
                        break;
                }

                // Axis words use default double formatting with no rounding. With the defaults, X
                // 1.5, Y 2 and radius 0.5 give G03 F3.00 G17 G90 X1.5 Y2 R0.50.
                for (int i = 0; i < final_point.Count(); i++)
                {
                    command_string.Append(final_point[i].Item1.ToString() + final_point[i].Item2.ToString() + " ");
                }

                command_string.Append("R" + (radius).ToString("F2"));

                this.m_lines.Add(command_string.ToString());

            }

            /// <summary>
            /// <para> Add an Arc G-Code to job file </para>
            /// <remarks>For G-Code plane selection the default selection is XY</remarks>
            /// </summary>
            /// <param name="final_point"> Final endpoint position </param>
            /// <param name="I"> Offset to center point in X</param>
            /// <param name="J"> Offset to center point in Y</param>
            /// <param name="K"> Offset to center point in Z</param>
            /// <param name="feedrate"> The feedrate of the machine</param>
            /// <param name="direction">Arc direction</param>
            /// <param name="plane"> Arc plane </param>
            /// <param name="positioning_mode"> Positioning mode</param>
            internal void AddArc(Tuple<char, double>[] final_point, double I, double J, double K, double feedrate = 3.0,
                CncSkinning.Skinning.State.CircularInterpolationDirection direction = CncSkinning.Skinning.State.CircularInterpolationDirection.COUNTERCLOCKWISE,
                CncSkinning.Skinning.State.CircularInterpolationPlane plane = CncSkinning.Skinning.State.CircularInterpolationPlane.XY,
                CncSkinning.Skinning.State.PositioningMode positioning_mode = CncSkinning.Skinning.State.PositioningMode.ABSOLUTE)
            {
                StringBuilder command_string = new StringBuilder();

                if (direction == CncSkinning.Skinning.State.CircularInterpolationDirection.COUNTERCLOCKWISE)
                    command_string.Append("G03 ");
                else
                    command_string.Append("G02 ");

                command_string.Append("F" + (feedrate).ToString("F2") + " ");

                switch (plane)
                {
                    case CncSkinning.Skinning.State.CircularInterpolationPlane.XY:
                        command_string.Append("G17 ");
                        break;
                    case CncSkinning.Skinning.State.CircularInterpolationPlane.ZX:
                        command_string.Append("G18 ");
                        break;
                    case CncSkinning.Skinning.State.CircularInterpolationPlane.YZ:
                        command_string.Append("G19 ");
                        break;
                }

                switch (positioning_mode)
                {
                    case CncSkinning.Skinning.State.PositioningMode.ABSOLUTE:
                        command_string.Append("G90 ");
                        break;
                    case CncSkinning.Skinning.State.PositioningMode.INCREMENTAL:
                        command_string.Append("G91 ");
                        break;
                }

                for (int i = 0; i < final_point.Count(); i++)
                {
                    command_string.Append(final_point[i].Item1.ToString() + final_point[i].Item2.ToString() + " ");
                }

                // All three center offsets are always written with two decimals, including offsets
                // for axes outside the chosen plane.
                command_string.Append("I" + (I).ToString("F2") + " ");
                command_string.Append("J" + (J).ToString("F2") + " ");
                command_string.Append("K" + (K).ToString("F2") + " ");

                this.m_lines.Add(command_string.ToString());
            }

            /// <summary>
            /// Adds a linear G-Code cut to the job file
            /// </summary>
            /// <param name="end_pos">Final endpoint positions</param>
            /// <param name="feedrate">The feedrate of the machine</param>
            /// <param name="positioning_mode"> <c>Absolute</c> or <c>Incremental</c> positioning mode</param>
            internal void AddLinear(Tuple<char, double>[] end_pos,
            double feedrate = 3.0,
            CncSkinning.Skinning.State.PositioningMode positioning_mode = CncSkinning.Skinning.State.PositioningMode.ABSOLUTE)
            {
                StringBuilder command_string = new StringBuilder();
                switch (positioning_mode)
                {
                    case CncSkinning.Skinning.State.PositioningMode.ABSOLUTE:
                        command_string.Append("G90 ");
                        break;
                    case CncSkinning.Skinning.State.PositioningMode.INCREMENTAL:
                        command_string.Append("G91 ");
                        break;
                }
                // Linear moves write the feedrate with one decimal and positions with four. Feed 3
                // and X 1 give G90 G1 F3.0 X1.0000 with a trailing space.
                command_string.Append("G1 F");
                command_string.Append(feedrate.ToString("F1") + " ");
                for (int i = 0; i < end_pos.Count(); i++)
                {
                    command_string.Append(end_pos[i].Item1.ToString() + end_pos[i].Item2.ToString("F4") + " ");
                }

                this.m_lines.Add(command_string.ToString());
            }

            /// <summary>
            /// Adds a rapid GCode cut to the job file
            /// </summary>
            /// <param name="end_pos">Final endpoint positions</param>
            /// <param name="positioning_mode"> <c>Absolute</c> or <c>Incremental</c> positioning mode</param>
            internal void AddRapid(Tuple<char, double>[] end_pos,
            CncSkinning.Skinning.State.PositioningMode positioning_mode = CncSkinning.Skinning.State.PositioningMode.ABSOLUTE)
            {
                StringBuilder command_string = new StringBuilder();
                switch (positioning_mode)
                {
                    case CncSkinning.Skinning.State.PositioningMode.ABSOLUTE:
                        command_string.Append("G90 ");
                        break;
                    case CncSkinning.Skinning.State.PositioningMode.INCREMENTAL:
                        command_string.Append("G91 ");
                        break;
                }
                // Rapid moves carry no feedrate, and positions use default formatting, so X 1
                // gives G90 G0 X1.
                command_string.Append("G0 ");
                for (int i = 0; i < end_pos.Count(); i++)
                {
                    command_string.Append(end_pos[i].Item1.ToString() + end_pos[i].Item2.ToString() + " ");
                }
                m_lines.Add(command_string.ToString());

            }

            /// <summary>
            /// Loads, writes, saves a Gcode program
            /// </summary>
            /// <param name="path"> The absolute directory of the job file to be loaded in the CNC12 MPU.</param>
            /// <param name="cnc12_working_directory"> Working Directory of the instance of CNC12 MPU</param>
            /// <returns></returns>
            public ReturnCode Load(string path, string cnc12_working_directory)
            {
                try
                {
                    // SetCurrentDirectory changes the directory for the whole process, not just
                    // this object. The relative loadjob.txt written by LoadJob lands in this
                    // directory, so the directory has to be set first.
                    System.IO.Directory.SetCurrentDirectory(cnc12_working_directory);
                }
                catch (System.Exception)
                {
                    // Any failure to change directory, such as a missing folder, returns
                    // ERROR_INVALID_ARGUMENT and nothing is written.
                    return ReturnCode.ERROR_INVALID_ARGUMENT;
                }

                m_path = path;
                // The job is handed over by writing its path into loadjob.txt. SUCCESS here means
                // only that the file was written; no pipe command is sent.
                LoadJob(path);

                return ReturnCode.SUCCESS;
            }

            /// <summary>
            /// Creates a new special job file with job path as argument
            /// </summary>
            /// <param name="path"> Path of special job file<see cref="Load"/></param>
            internal void New(string path)
            {
                // This only records the path. No file is created until RunNow writes the collected
                // lines.
                m_path = path;
            }

            /// <summary>
            /// Adds the gcode command to execute the probe bore plugin.
            /// </summary>
            internal void ProbeBore()
            {
                // Both probe helpers call the same probe_cycles_select.cnc program. The value they
                // assign to #34570 differs: 0 here and 1 in ProbeBoss.
                m_lines.Add("#34570 = 0");
                m_lines.Add("G65 \"/cncm/system/probe_cycles_select.cnc\"");
            }

            /// <summary>
            /// Adds the gcode command to execute the probe a boss plugin.
            /// </summary>
            /// <param name="orientation">The way to orient the boards</param>
            /// <param name="distance">The distance</param>
            /// <param name="clearance">The clearance distance</param>
            internal void ProbeBoss(ProbeBossOrientation orientation, double distance, double clearance)
            {
                m_lines.Add("#30000 = 1");
                m_lines.Add("#34570 = 1");
                // The orientation is written as its position in ProbeBossOrientation: X_PLUS 0,
                // Y_PLUS 1, X_MINUS 2, Y_MINUS 3. An undeclared value writes no #34571 line.
                switch (orientation)
                {
                    case ProbeBossOrientation.X_PLUS:
                        m_lines.Add("#34571 = 0");
                        break;
                    case ProbeBossOrientation.Y_PLUS:
                        m_lines.Add("#34571 = 1");
                        break;
                    case ProbeBossOrientation.X_MINUS:
                        m_lines.Add("#34571 = 2");
                        break;
                    case ProbeBossOrientation.Y_MINUS:
                        m_lines.Add("#34571 = 3");
                        break;
                }
                // Distance and clearance are written with four decimals, so 0.5 becomes 0.5000.
                m_lines.Add("#34572 = " + distance.ToString("F4"));
                m_lines.Add("#34573 = " + clearance.ToString("F4"));
                m_lines.Add("G65 \"/cncm/system/probe_cycles_select.cnc\"");
            }

            /// <summary>
            /// Loads and runs single line of Gcode in the CNC12 MPU 
            /// </summary>
            /// <param name="command">Gcode string</param>
            /// <param name="cnc12_working_directory">Working directory path of the CNC12 MPU software</param>
            /// <param name="require_cycle_start"> A boolean of whether to run it or not, if true, the Gcode is run</param>
            /// <returns></returns>
            public ReturnCode RunCommand(string command, string cnc12_working_directory, bool require_cycle_start = true)
            {
                try
                {
                    System.IO.Directory.SetCurrentDirectory(cnc12_working_directory);
                }
                catch (System.Exception)
                {
                    return ReturnCode.ERROR_INVALID_ARGUMENT;
                }

                // The lock file is looked up relative to the working directory set above. While it
                // exists, no command file is written.
                if (System.IO.File.Exists(@".\clientlocked.txt"))
                {
                    return ReturnCode.ERROR_CLIENT_LOCKED;
                }

                if (require_cycle_start)
                {
                    // File.CreateText overwrites any existing file, so each call replaces the
                    // previous single-line command.
                    StreamWriter sw = System.IO.File.CreateText(@".\run_command.txt");
                    sw.WriteLine(command);
                    sw.Close();
                    // With require_cycle_start, the command file is also queued through
                    // loadjob.txt. Otherwise only loadcommand.txt is written and nothing is queued
                    // here.
                    LoadJob(@".\run_command.txt");
                }
                else
                {
                    StreamWriter sw = System.IO.File.CreateText(@".\loadcommand.txt");
                    sw.WriteLine(command);
                    sw.Close();
                }

                return ReturnCode.SUCCESS;
            }

            /// <summary>
            /// Stream write the job path commands to job file and run it
            /// <para> Will ask to run off unsaved commands</para>
            /// </summary>
            /// <param name="cnc12_working_directory">Working directory path of the CNC12 MPU software</param>
            /// <returns> <see cref="ReturnCode"/></returns>
            internal ReturnCode RunNow(string cnc12_working_directory)
            {
                try
                {
                    System.IO.Directory.SetCurrentDirectory(cnc12_working_directory);
                }
                catch (System.Exception)
                {
                    return ReturnCode.ERROR_INVALID_ARGUMENT;
                }

                // A relative m_path is resolved against the working directory set just above, and
                // any existing file at that path is overwritten.
                System.IO.StreamWriter sw = System.IO.File.CreateText(m_path);
                for (int i = 0; i < m_lines.Count(); i++)
                {
                    sw.WriteLine(m_lines[i]);
                }

                sw.Close();

                LoadJob(m_path);

                return ReturnCode.SUCCESS;
            }

            /// <summary>
            /// Cancels execution of the job
            /// </summary>
            /// <returns> <see cref="ReturnCode"/></returns>
            public ReturnCode CancelExecution()
            {
                const string v_SKINNING_COMMAND = "JOB_CancelExecution";

                // Job control and job queries go out raw, without the save-flag suffix.
                m_parent.SendAndReceiveRaw(v_SKINNING_COMMAND, out string response);

                return FromString(response, out string value);
            }

            /// <summary>
            /// Continues the execution of the job is it was interrupted by a test cycle
            /// </summary>
            /// <returns> <see cref="ReturnCode"/></returns>
            public ReturnCode ContinueExecution()
            {
                const string v_SKINNING_COMMAND = "JOB_ContinueExecution";

                m_parent.SendAndReceiveRaw(v_SKINNING_COMMAND, out string response);

                return FromString(response, out string value);
            }

            /// <summary>
            /// Gets the repeat state of the job
            /// </summary>
            /// <param name="repeat_state">A boolean of the repeat state</param>
            /// <returns> <see cref="ReturnCode"/></returns>
            public ReturnCode GetJobRepeatState(out bool repeat_state)
            {
                const string v_SKINNING_COMMAND = "JOB_GetJobRepeatState";

                m_parent.SendAndReceiveRaw(v_SKINNING_COMMAND, out string response);

                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    repeat_state = false;
                    return rc;
                }

                // Only the exact lower-case text true counts; True or 1 reads as false.
                if (value.Equals("true"))
                    repeat_state = true;
                else
                    repeat_state = false;

                return rc;
            }

            /// <summary>
            /// Sets the repeat state of the job
            /// </summary>
            /// <param name="state">The new state of the job as either <c>true</c> or<c>false</c></param>
            /// <returns> <see cref="ReturnCode"/></returns>
            public ReturnCode SetJobRepeatState(bool state)
            {
                const string v_SKINNING_COMMAND = "JOB_SetJobRepeatState_";

                string command = v_SKINNING_COMMAND;

                // The state is sent as lower-case text, for example JOB_SetJobRepeatState_true,
                // the same spelling GetJobRepeatState compares against.
                if (state)
                    command += "true";
                else
                    command += "false";

                m_parent.SendAndReceiveRaw(command, out string response);

                return FromString(response);
            }

            /// <summary>
            /// Gets the part count
            /// </summary>
            /// <param name="part_count"> Current part count of the job</param>
            /// <returns></returns>
            public ReturnCode GetPartCount(out int part_count)
            {
                const string v_SKINNING_COMMAND = "JOB_GetPartCount";

                m_parent.SendAndReceiveRaw(v_SKINNING_COMMAND, out string response);

                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    part_count = -1;
                    return rc;
                }

                // Convert.ToInt32 throws if the answer is not a whole number.
                part_count = Convert.ToInt32(value);

                return rc;
            }

            /// <summary>
            /// Gets the part number of the job
            /// </summary>
            /// <param name="part_number"> Current loaded part number</param>
            /// <returns></returns>
            public ReturnCode GetPartNumber(out int part_number)
            {
                const string v_SKINNING_COMMAND = "JOB_GetPartNumber";
                m_parent.SendAndReceiveRaw(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    part_number = -1;
                    return rc;
                }

                part_number = Convert.ToInt32(value);

                return rc;
            }

            /// <summary>
            /// Adds the current move mode to execute for loaded job 
            /// </summary>
            /// <param name="move_mode"> Enumerator of type <c>MoveMode</c> which call set the move mode</param>
            internal void SetMoveMode(Skinning.State.MoveMode move_mode)
            {
                // UNKNOWN or an undeclared value adds no line. These are written as two-digit G00
                // to G03, each on its own line.
                switch (move_mode)
                {
                    case Skinning.State.MoveMode.RAPID:
                        m_lines.Add("G00");
                        break;
                    case Skinning.State.MoveMode.LINEAR:
                        m_lines.Add("G01");
                        break;
                    case Skinning.State.MoveMode.CW_ARC:
                        m_lines.Add("G02");
                        break;
                    case Skinning.State.MoveMode.CCW_ARC:
                        m_lines.Add("G03");
                        break;
                }
            }

            /// <summary>
            /// Sets the mode of moving on a certain axis
            /// </summary>
            /// <param name="positioning_mode"> Enumerator to set the postioning mode</param>
            internal void SetPositioningMode(Skinning.State.PositioningMode positioning_mode)
            {
                // G90 or G91 is written on its own line, applying to the lines that follow it in
                // the job file. UNKNOWN adds nothing.
                switch (positioning_mode)
                {
                    case Skinning.State.PositioningMode.ABSOLUTE:
                        m_lines.Add("G90");
                        break;
                    case Skinning.State.PositioningMode.INCREMENTAL:
                        m_lines.Add("G91");
                        break;
                }
            }

            private void LoadJob(string path)
            {
                // The relative path resolves against the process's current directory, which Load,
                // RunCommand and RunNow set just before calling this. The file holds only the job
                // path and is overwritten on every call.
                System.IO.StreamWriter sw = new System.IO.StreamWriter(".\\loadjob.txt");
                sw.WriteLine(path);
                sw.Close();
            }

            /// <summary>
            /// Gets a user volatile variable
            /// </summary>
            /// <param name="variable_number">The variable to get. Please see <c> HelpFiles/UserSystemVariable.html </c> 
            /// for the valid range.</param>
            /// <param name="value">The value found at the variable</param>
            /// <returns></returns>
            public ReturnCode GetUserVolatileSystemVariable(int variable_number, out float value)
            {
                // No request is sent. The value is -1 and the code is ERR_DEPRECATED.
                value = -1;
                return ReturnCode.ERR_DEPRECATED;
            }

            /// <summary>
            /// Gets a user nonvolatile variable
            /// </summary>
            /// <param name="variable_number">The variable to get. Please see <c> HelpFiles/UserSystemVariable.html </c> 
            /// for the valid range.</param>
            /// <param name="value">The value found at the variable</param>
            /// <returns></returns>
            public ReturnCode GetUserSystemVariable(int variable_number, out double value)
            {
                const string v_SKINNING_COMMAND = "JOB_GetUserSysVar_";

                string command = v_SKINNING_COMMAND + variable_number;

                // Only 100 to 159 or 29000 to 31999 are accepted, checked before anything is sent.
                // 160 returns ERROR_OUT_OF_RANGE, while 29500 is sent as JOB_GetUserSysVar_29500.
                if (variable_number < 100 || variable_number > 159)
                    if (variable_number < 29000 || variable_number > 31999)
                    {
                        value = -1;
                        return ReturnCode.ERROR_OUT_OF_RANGE;
                    }

                m_parent.SendAndReceiveRaw(command, out string response);

                var rc = FromString(response, out string result);
                if (rc != ReturnCode.SUCCESS)
                {
                    value = -1;
                    return rc;
                }
                value = Convert.ToDouble(result);

                return rc;
            }

            /// <summary>
            /// Gets a user string variable
            /// </summary>
            /// <param name="variable_number">The variable to get. Please see <c> HelpFiles/UserSystemVariable.html </c> 
            /// for the valid range.</param>
            /// <param name="value">The value found at the variable</param>
            /// <returns></returns>
            public ReturnCode GetUserStringSystemVariable(int variable_number, out string value)
            {
                const string v_SKINNING_COMMAND = "JOB_GetUserStrSysVar_";

                string command = v_SKINNING_COMMAND + variable_number;

                // String variables are accepted only in 300 to 399. Others return
                // ERROR_OUT_OF_RANGE with a null value and nothing sent.
                if (variable_number < 300 || variable_number > 399)
                {
                    value = null;
                    return ReturnCode.ERROR_OUT_OF_RANGE;
                }

                m_parent.SendAndReceiveRaw(command, out string response);

                var rc = FromString(response, out value);
                if (rc != ReturnCode.SUCCESS)
                {
                    value = null;
                    return rc;
                }

                // FromString keeps only the second field, so the value is rebuilt from every field
                // after the status to keep underscores. SUCCESS_a_b gives a_b.
                value = string.Join("_", response.Split('_').Skip(1));
                return rc;
            }
        }

        /// <summary>
        /// Namespace class for accessing PLC state and setup data.
        /// <para> Do not construct an object of this type; use the <c>plc</c> member of the <c>Skinning</c> class to access this object.</para>
        /// Example - reading the state of an input bit:
        /// <code> 
        /// Skinning skinning = new Skinning(); 
        /// skinning.plc.GetInputState(input_bit);
        /// </code>
        /// </summary>
        public class Plc
        {
            /// <summary>
            /// The type of a PLC bit
            /// </summary>
            public enum BitType
            {
                Input,
                Output,
                Memory
            }

            /// <summary>
            /// The position in this enum is the type code GetPlcData sends: W 0, DW 1, FW 2, DFW 3.
            /// </summary>
            private enum DataType
            {
                W,
                DW,
                FW,
                DFW
            }

            /// <summary>
            /// SetInputForceState casts this to int, so NotForced 0, ForcedOn 1 and ForcedOff 2 are
            /// the values on the wire. Member order must not change.
            /// </summary>
            public enum ForceState
            {
                NotForced,
                ForcedOn,
                ForcedOff
            }

            public enum IOState
            {
                IO_LOGICAL_0,
                IO_LOGICAL_1,
                IO_INDEX_OUT_OF_RANGE,
                IO_STATE_UNKNOWN
            }

            /// <summary>
            /// SetInputIversionState casts this to int, so NotIverted sends 0 and Inverted sends 1.
            /// </summary>
            public enum InversionState
            {
                NotIverted,
                Inverted
            }

            /// <summary>
            /// This public class is for your reference, for some reason you need to keep track of 
            /// what you're changing in the PLC
            /// </summary>
            public class IOMBit
            {
                /// <summary>
                /// The caller fills in type and number. The watch list methods send those two
                /// fields and write state back in list order.
                /// </summary>
                public BitType type;
                public int number;
                public IOState state;
                public object vcpButton;
            }

            private class MpuSkinningDataPacket
            {
                /// <summary>
                /// The skinning data words
                /// </summary>
                public Int32[] W;

                /// <summary>
                /// The skinning data float words
                /// </summary>
                public Single[] FW;

                /// <summary>
                /// THe skinning data double float words
                /// </summary>
                public Double[] DFW;
                /// <summary>
                /// Boolean if the data has changed
                /// </summary>
                public Boolean dataChanged;

                /// <summary>
                /// Constructor for the MpuSkinningDataPacket object
                /// </summary>
                public MpuSkinningDataPacket()
                {
                    // These array sizes fix the packet layout. Twelve 4-byte words, eleven 4-byte
                    // float words and eleven 8-byte double float words give 48 + 44 + 88 = 180
                    // payload bytes. Changing a length shifts every later field and overruns the
                    // 190-byte packet.
                    W = new Int32[12];
                    FW = new Single[11];
                    DFW = new Double[11];
                    // This flag starts true, so the first Set call after construction sends a full
                    // packet even when sendImmediately is false.
                    dataChanged = true;
                }
            }

            private Skinning m_parent;
            /// <summary>
            /// These fields are static, so every Plc in the process shares them. Constructing
            /// another Skinning, even for a different pipe, replaces the cached words and the
            /// packet for all existing clients.
            /// </summary>
            private static MpuSkinningDataPacket skinningData;
            private static byte[] skinningPacket;

            /// <summary>
            /// A List of IOM bits, this is useful if you reset a loaded job and the plc bits need to be reset as well.
            /// </summary>
            List<IOMBit> watchBits = new List<IOMBit>();

            /// <summary>
            /// Constructor for the PLC object
            /// </summary>
            /// <param name="parent">The parent of the PLC object, which is the Skinning objec</param>
            public Plc(Skinning parent)
            {
                this.m_parent = parent;
                skinningData = new MpuSkinningDataPacket();
                // The packet is 190 bytes: 8 fixed header bytes, 180 payload bytes at indexes 8 to
                // 187, and 2 fixed trailer bytes at 188 and 189. Only the payload changes between
                // sends.
                skinningPacket = new byte[190];
                // The header and trailer bytes are set once here and must match what the MPU
                // expects. SendSkinningData writes only indexes 8 to 187, so these bytes are never
                // overwritten.
                skinningPacket[0] = 80;
                skinningPacket[1] = 108;
                skinningPacket[2] = 99;
                skinningPacket[3] = 49;
                skinningPacket[4] = 165;
                skinningPacket[5] = 85;
                skinningPacket[6] = 85;
                skinningPacket[7] = 33;
                skinningPacket[188] = 85;
                skinningPacket[189] = 85;
            }

            /// <summary>
            /// Gets a list of IOM bits from the PLC, reference bitList for state.
            /// </summary>
            /// <param name="bitList">A reference to a list of Input and Output bits. This is what is returned</param>
            /// <returns><c>true</c> cast for success</returns>
            public bool GetWatchList(ref List<IOMBit> bitList)
            {
                //There is no bits to get!
                if (bitList.Count == 0)
                    return false;

                // This is sent raw. The answer is expected to hold one character per watched bit,
                // in the order set by SetWatchList.
                m_parent.SendAndReceiveRaw("PLC_GetWatchList", out string response);

                // A null answer means the stream ended, and the states are left untouched.
                if (response == null)
                    return false;

                //Verify response was correct
                if (response.Length == bitList.Count)
                {
                    //Set the states correctly for the respective bits
                    int i = 0;
                    // This runs only when the answer has exactly one character per list entry. A
                    // different length leaves the states as they were.
                    foreach (IOMBit bit in bitList)
                    {
                        // '0' reads as logical 0. Any other character, not only '1', reads as
                        // logical 1.
                        bit.state = response[i] == '0' ? IOState.IO_LOGICAL_0 : IOState.IO_LOGICAL_1;
                        i++;
                    }
                }

                // This returns true whenever an answer arrived, whether or not its length matched
                // and the states were updated.
                return true;
            }

            /// <summary>
            /// Sets which Input/Output/Memory bits should be watched by the plugin. The headers for each command were removed, and the user
            /// should use logic to ensure their data is lined up correctly
            /// <para> Example command list: </para>
            /// <para>
            /// <code>
            /// PLC_SetWatchList_I1_O1_M1 //returns SUCCESS_[Some number of bits where the length'I1_O1_M1'.length()]
            /// PLC_SetWatchList_ //returns ERROR_INVALID_ARGUMENT
            /// PLC_SetWatchList_I1_O1_M2000 //returns ERROR_INVALID_PLC_BIT_NUMBER
            /// </code>
            /// </para>
            /// </summary>
            /// <param name="bitList">List of Input/Output/Memory bits parsed from the returned <see cref="Plc.GetWatchList(ref List{IOMBit})"/></param>
            public bool SetWatchList(ref List<IOMBit> bitList)
            {
                // An empty list sends nothing, because PLC_SetWatchList_ with no entries has no
                // bits to name.
                if (bitList.Count == 0)
                    return false;

                StringBuilder sb = new StringBuilder();
                sb.Append("PLC_SetWatchList_");

                foreach (IOMBit bit in bitList)
                {
                    // This adds the '_' separator between entries. The prefix already ends in '_',
                    // so the first entry follows it directly. Input 1 and output 5 give
                    // PLC_SetWatchList_I1_O5.
                    if (sb[sb.Length - 1] != '_')
                        sb.Append('_');

                    switch (bit.type)
                    {
                        case BitType.Input:
                            sb.Append('I');
                            break;
                        case BitType.Memory:
                            sb.Append('M');
                            break;
                        case BitType.Output:
                            sb.Append('O');
                            break;
                    }

                    // The bit number is sent as given, with no shift to zero-based.
                    sb.Append(bit.number);
                }

                // This is sent raw. The MPU answers with one state character per entry, in list
                // order.
                m_parent.SendAndReceiveRaw(sb.ToString(), out string response);

                // A length mismatch returns false here and leaves the states untouched, unlike
                // GetWatchList, which still returns true.
                if (response != null && response.Length == bitList.Count)
                {
                    //Set the states correctly for the respective bits
                    int i = 0;
                    foreach (IOMBit bit in bitList)
                    {
                        bit.state = response[i] == '0' ? IOState.IO_LOGICAL_0 : IOState.IO_LOGICAL_1;
                        i++;
                    }
                    return true;
                }

                return false;
            }

            /// <summary>
            /// This is shared by the input, output and memory readers. It accepts bit numbers 0 to
            /// 1312, with memory bits only up to 1024. The number is sent without shifting, unlike
            /// the force and inversion setters.
            /// </summary>
            private ReturnCode GetIoState(int bitNumber, BitType bitType, out IOState io_state)
            {
                if (bitNumber < 0 || bitNumber > 1312)
                {
                    io_state = IOState.IO_INDEX_OUT_OF_RANGE;
                    return ReturnCode.ERROR_INVALID_PLC_BIT_NUMBER;
                }

                if (bitType == BitType.Memory && bitNumber > 1024)
                {
                    io_state = IOState.IO_INDEX_OUT_OF_RANGE;
                    return ReturnCode.ERROR_INVALID_PLC_BIT_NUMBER;
                }

                // The bit type goes last as a code: input 0, output 1, memory 2. GetOutputState(5)
                // builds PLC_GetIoState_5_1 before the save flag.
                string command = "PLC_GetIoState_" + bitNumber + "_";
                switch (bitType)
                {
                    case BitType.Input:
                        command += "0";
                        break;
                    case BitType.Output:
                        command += "1";
                        break;
                    case BitType.Memory:
                        command += "2";
                        break;
                }

                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                // A failed request leaves the value empty, so the chain below also ends in
                // IO_STATE_UNKNOWN.
                if (rc != ReturnCode.SUCCESS)
                    io_state = IOState.IO_STATE_UNKNOWN;

                if (value == "SET")
                {
                    io_state = IOState.IO_LOGICAL_1;
                }
                else if (value == "RESET")
                {
                    io_state = IOState.IO_LOGICAL_0;
                }
                else
                    io_state = IOState.IO_STATE_UNKNOWN;

                return rc;
            }

            /// <summary>
            /// Sets the force state of an output or memory bit.
            /// </summary>
            /// <param name="ioBit">The specific bit to set the force state on</param>
            /// <param name="bitType"> The type of bit: <b>Output</b> or <b>Memory</b> bit to set the state for <see cref="BitType"/></param>
            /// <param name="state"> The force state, see <see cref="ForceState"/> </param>
            /// <returns><c>ReturnCode type</c> for various function returns</returns>
            public ReturnCode SetIoForceState(int ioBit, BitType bitType, ForceState state)
            {
                // Inputs are rejected here; forcing an input goes through SetInputForceState
                // instead.
                if (bitType != BitType.Output && bitType != BitType.Memory)
                {
                    return ReturnCode.ERROR_INVALID_PLC_BIT_TYPE;
                }

                if (ioBit < 1 || ioBit > 80)
                {
                    return ReturnCode.ERROR_INVALID_PLC_BIT_NUMBER;
                }

                // Callers count bits from 1 and the MPU counts from 0. Output 5 ForcedOn goes out
                // as PLC_SetIoForceState_4_1_1 before the save flag.
                ioBit--;
                string command = "PLC_SetIoForceState_" + ioBit;
                switch (bitType)
                {
                    case BitType.Output:
                        command += "_1_";
                        break;
                    case BitType.Memory:
                        command += "_2_";
                        break;
                }

                switch (state)
                {
                    case ForceState.NotForced:
                        command += "0";
                        break;
                    case ForceState.ForcedOn:
                        command += "1";
                        break;
                    case ForceState.ForcedOff:
                        command += "2";
                        break;
                }

                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// This is shared by the input force and inversion setters. It accepts bits 1 to 80,
            /// shifts them to zero-based and sends the state as a number, so input 3 inverted
            /// becomes PLC_SetInputInversionState_2_1.
            /// </summary>
            private ReturnCode SetInputOrForceState(int inputBit, int state, bool isForce)
            {
                if (inputBit < 1 || inputBit > 80)
                {
                    return ReturnCode.ERROR_INVALID_PLC_BIT_NUMBER;
                }

                inputBit--;

                string command = isForce ? "PLC_SetInputForceState_" : "PLC_SetInputInversionState_";

                command = command + inputBit + "_" + state;

                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Sends the skinning data words, float words and double float words as one binary packet over the
            /// Skinning system pipe to the PLC skinning data.
            /// </summary>
            /// <returns>true if the MPU answered with SUCCESS</returns>
            private bool SendSkinningData()
            {
                // The pending flag is cleared before the packet goes out. Any value stored after
                // this point is marked pending again and is carried by the next packet.
                skinningData.dataChanged = false;

                // The payload starts after the 8 header bytes. Words fill 8 to 55, float words
                // fill 56 to 99, and double float words fill 100 to 187, in index order within
                // each group.
                int index = 8;

                for (int i = 0; i < skinningData.W.Length; i++)
                {
                    // BitConverter lays the bytes out in host byte order, which is little-endian
                    // on x86 and x64 Windows. The MPU therefore receives each value low byte
                    // first.
                    byte[] b = BitConverter.GetBytes(skinningData.W[i]);
                    for (int j = 0; j < b.Length; j++)
                    {
                        skinningPacket[index++] = b[j];
                    }
                }

                for (int i = 0; i < skinningData.FW.Length; i++)
                {
                    byte[] b = BitConverter.GetBytes(skinningData.FW[i]);
                    for (int j = 0; j < b.Length; j++)
                    {
                        skinningPacket[index++] = b[j];
                    }
                }

                for (int i = 0; i < skinningData.DFW.Length; i++)
                {
                    byte[] b = BitConverter.GetBytes(skinningData.DFW[i]);
                    for (int j = 0; j < b.Length; j++)
                    {
                        skinningPacket[index++] = b[j];
                    }
                }

                //Grab the mutex
                m_parent.m_mutex.WaitOne();

                string response;
                try
                {
                    // The binary packet is written straight to the pipe instead of through
                    // m_writer. SendAndReceive and SendAndReceiveRaw flush m_writer after every
                    // command, so no text is left queued ahead of the packet.
                    m_parent.m_system_pipe.Write(skinningPacket, 0, skinningPacket.Length);

                    // A fresh reader takes the one-line answer to the packet. Only the exact text
                    // SUCCESS counts as success; SUCCESS with anything after it returns false.
                    response = new StreamReader(m_parent.m_system_pipe).ReadLine();
                }
                catch (Exception)
                {
                    response = "PIPEISBROKEN";
                }

                //Release the mutex so other collaborators can use also
                m_parent.m_mutex.ReleaseMutex();

                //Verify the response was positive
                if (response == "SUCCESS")
                    return true;
                else
                    return false;
            }

            /// <summary>
            /// Sets the skinning data. 
            /// </summary>
            /// <remarks>
            /// NOTE: Sending the data this way is very slow, this function sends the data AND a return signal everytime this is called,
            /// if you are sending a lot of data at the same time (> 100 packets at once), it is suggested you send the <c>final</c>
            /// packet with a call to this function, and the rest without, by setting the <paramref name="sendImmediately"/> bit to false.
            /// </remarks>
            /// <returns>true if the data was valid</returns>
            /// <param name="index">Word index to send, 1 - indexed. The MPU indexs it 0-indexed</param>
            /// <param name="value">The word value to send to that index</param>
            /// <param name="sendImmediately">If the data should be sent immediately, this sends a packet for every one of them so YOU need to make sure to send all the data at once</param>
            public ReturnCode SetSkinningDataWord(int index, Int32 value, Boolean sendImmediately = true)
            {
                // Word indexes are 1-based, 1 to 12, and are shifted to 0-based below. The value
                // is stored in the local copy before any send, so GetSkinningDataWord sees it even
                // when no packet went out.
                if (index < 1 || index > skinningData.W.Length)
                {
                    return ReturnCode.ERROR_INVALID_SKINNING_DATA_WORD_INDEX;
                }

                // This is computed before the new value is stored. A send happens when
                // sendImmediately is set or when an earlier change is still unsent. Two calls with
                // sendImmediately false that both change values send on the second call, and that
                // packet carries both changes.
                Boolean sendSkinning = sendImmediately || skinningData.dataChanged;

                //Shift to zero-index from 1-index.
                index--;

                // Storing the value it already holds does not mark the packet as pending, so the
                // call sends nothing unless sendImmediately is set or an earlier change is
                // waiting.
                if (skinningData.W[index] != value)
                {
                    skinningData.W[index] = value;
                    skinningData.dataChanged = true;
                }

                if (sendSkinning)
                {
                    if (!SendSkinningData())
                    {
                        return ReturnCode.ERROR_PLC_SEND_SKINNING_DATA;
                    }

                    return ReturnCode.SUCCESS;
                }

                return ReturnCode.SUCCESS;
            }

            /// <summary>
            /// Gets a skinning data word
            /// </summary>
            /// <param name="index">The index to read the skinningDataWord from</param>
            /// <param name="skinning_data_word">The skinning data word</param>
            /// <returns><see cref="ReturnCode"/></returns>
            public ReturnCode GetSkinningDataWord(int index, out Int32 skinning_data_word)
            {
                // This reads the copy held by this process, not the MPU, and so returns whatever
                // was last set here, whether or not it was sent.
                if (index < 1 || index > skinningData.W.Length)
                {
                    skinning_data_word = 0;
                    return ReturnCode.ERROR_INVALID_SKINNING_DATA_WORD_INDEX;
                }

                index--;

                skinning_data_word = skinningData.W[index];
                return ReturnCode.SUCCESS;


            }

            /// <summary>
            /// Sets a float word
            /// </summary>
            /// <param name="index">The skinning data float word index, 1-indexed; The MPU indexs it 0-indexed</param>
            /// <param name="value">The skinning data word value</param>
            /// <param name="sendImmediately">If the data should be sent immediately, this sends a packet for every one of them so YOU need to make sure to send all the data at once</param>
            public ReturnCode SetSkinningDataFloatWord(int index, Single value, Boolean sendImmediately = true)
            {
                // Float word indexes are 1 to 11, matching the FW array length.
                if (index < 1 || index > skinningData.FW.Length)
                {
                    return ReturnCode.ERROR_INVALID_SKINNING_DATA_WORD_INDEX;
                }

                Boolean sendSkinning = sendImmediately || skinningData.dataChanged;

                //Shift to zero-index from 1-index.
                index--;

                // The comparison is exact. NaN never equals itself, so storing NaN marks the
                // packet pending on every call.
                if (skinningData.FW[index] != value)
                {
                    skinningData.FW[index] = value;
                    skinningData.dataChanged = true;
                }

                if (sendSkinning)
                {
                    if (!SendSkinningData())
                    {
                        return ReturnCode.ERROR_PLC_SEND_SKINNING_DATA;
                    }

                    return ReturnCode.SUCCESS;
                }

                return ReturnCode.SUCCESS;
            }

            /// <summary>
            /// Gets a skinning data float word
            /// </summary>
            /// <param name="index">The index to read the skinningDataFloatWord from</param>
            /// <param name="float_word">The skinning data float word</param>
            /// <returns><see cref="ReturnCode"/></returns>
            public ReturnCode GetSkinningDataFloatWord(int index, out Single float_word)
            {
                if (index < 1 || index > skinningData.FW.Length)
                {
                    // NaN marks an out-of-range index here. The integer word getter uses 0
                    // instead, because Int32 has no NaN.
                    float_word = Single.NaN;
                    return ReturnCode.ERROR_INVALID_SKINNING_DATA_WORD_INDEX;
                }

                index--;

                float_word = skinningData.FW[index];
                return ReturnCode.SUCCESS;
            }

            /// <summary>
            /// Sets a double float word index
            /// </summary>
            /// <param name="index">The skinning data double float word index, 1-indexed; The MPU indexs it 0-indexed</param>
            /// <param name="value">The skinning data word value</param>
            /// <param name="sendImmediately">If the data should be sent immediately, this sends a packet for every one of them so YOU need to make sure to send all the data at once</param>
            public ReturnCode SetSkinningDataDoubleFloatWord(int index, Double value, Boolean sendImmediately = true)
            {
                // Double float word indexes are 1 to 11, matching the DFW array length.
                if (index < 1 || index > skinningData.DFW.Length)
                {
                    return ReturnCode.ERROR_INVALID_SKINNING_DATA_WORD_INDEX;
                }

                Boolean sendSkinning = sendImmediately || skinningData.dataChanged;

                //Shift to zero-index from 1-index.
                index--;

                if (skinningData.DFW[index] != value)
                {
                    skinningData.DFW[index] = value;
                    skinningData.dataChanged = true;
                }

                if (sendSkinning)
                {
                    if (!SendSkinningData())
                    {
                        return ReturnCode.ERROR_PLC_SEND_SKINNING_DATA;
                    }

                    return ReturnCode.SUCCESS;
                }

                return ReturnCode.SUCCESS;
            }

            /// <summary>
            /// Gets a skinning data double float word
            /// </summary>
            /// <param name="index">The index to read the skinningDataFloatWord from</param>
            /// <param name="word">The skinning data float word</param>
            /// <returns><see cref="ReturnCode"/></returns>
            public ReturnCode GetSkinningDataDoubleFloatWord(int index, out Double word)
            {
                if (index < 1 || index > skinningData.DFW.Length)
                {
                    word = Double.NaN;
                    return ReturnCode.ERROR_INVALID_SKINNING_DATA_WORD_INDEX;
                }

                index--;
                word = skinningData.DFW[index];
                return ReturnCode.SUCCESS;
            }

            /// <summary>
            /// Sets the iversion state of an input.
            /// <para> Setting iversion state of an input to inverted would cause the bit to be set opposite
            /// from what the device sends to the MPU at the designated bit address.</para>
            /// </summary>
            /// <param name="inputBit">The specific bit to set the inversion state on</param>
            /// <param name="state"> Can be one of the two see <see cref="InversionState"/></param>
            /// <returns><c>ReturnCode type</c> for various function returns</returns>
            public ReturnCode SetInputIversionState(int inputBit, InversionState state)
            {
                return SetInputOrForceState(inputBit, (int)state, false);
            }

            /// <summary>
            /// Sets the force state of an input bit.
            /// </summary>
            /// <param name="inputBit">The specific bit to set the force state on</param>
            /// <param name="state"> The force state, see <see cref="ForceState"/> </param>
            /// <returns><c>ReturnCode type</c> for various function returns</returns>
            public ReturnCode SetInputForceState(int inputBit, ForceState state)
            {
                return SetInputOrForceState(inputBit, (int)state, true);
            }

            /// <summary>
            /// Gets the state of the bit at the given bit number
            /// </summary>
            /// <param name="bitNumber">The bit number to get the data at, <c>Bit Range = [1-80]*</c></param>
            /// <param name="input_state">The state of the associated bit</param>
            /// <returns><c>ReturnCode type value</c> for various function returns</returns>
            public ReturnCode GetInputState(int bitNumber, out IOState input_state)
            {
                return GetIoState(bitNumber, BitType.Input, out input_state);
            }

            /// <summary>
            /// Gets the state of the bit at the given bit number
            /// </summary>
            /// <param name="bitNumber">The bit number to get the data at. <c> Bit Range = [1-80]* </c></param>
            /// <param name="io_state">The state of the associated bit</param>
            /// <returns><c>ReturnCode type value</c> for various function returns</returns>
            public ReturnCode GetOutputState(int bitNumber, out IOState io_state)
            {
                return GetIoState(bitNumber, BitType.Output, out io_state);
            }

            /// <summary>
            /// Gets the state of the bit at the given bit number
            /// </summary>
            /// <param name="bitNumber">The bit number to get the data at. <c> Bit Range = [1-80]* </c></param>
            /// <param name="io_state">The state of the associated bit</param>
            /// <returns><c>ReturnCode type value</c> for various function returns</returns>
            /// <remarks>
            /// <para>
            /// Bit Range = |[1-1024] For Memory |[1-64] For Inputs|[1-80] For Inputs| [1-1024] For Outputs|[1-80] For Outputs|
            /// </para>
            /// </remarks>
            public ReturnCode GetMemoryState(int bitNumber, out IOState io_state)
            {
                return GetIoState(bitNumber, BitType.Memory, out io_state);
            }

            /// <summary>
            /// Gets the state of the memory bit at the given bit number
            /// </summary>
            /// <param name="bitNumber">The bit number to get the data at. <c> Bit Range = [1-1024] </c></param>
            /// <returns>logical 1 if set logical 0 if reset</returns>
            /// <remarks>
            /// <para>
            /// Bit Range = |[1-1024] For Memory |
            /// </para>
            /// </remarks>
            public bool GetMemoryState(int bitNumber)
            {
                // Any failure or unknown state reads as false, which looks the same as a reset
                // bit.
                var rc = GetMemoryState(bitNumber, out IOState state);
                return rc == ReturnCode.SUCCESS && state == IOState.IO_LOGICAL_1;
            }

            /// <summary>
            /// Gets the state of the input bit at the given bit number
            /// </summary>
            /// <remarks>
            /// <para>
            /// Bit Range = |[1-64] For Input|
            /// </para>
            /// </remarks>
            /// <param name="bitNumber">The bit number to get the data at. <c> Bit Range = [1-64] </c></param>
            /// <returns>logical 1 if set logical 0 if reset</returns>
            public bool GetInputState(int bitNumber)
            {
                var rc = GetInputState(bitNumber, out IOState state);
                return rc == ReturnCode.SUCCESS && state == IOState.IO_LOGICAL_1;
            }

            /// <summary>
            /// Gets the state of the output bit at the given bit number
            /// </summary>
            /// <remarks>
            /// <para>
            /// Bit Range = |[1-64] For Inputs|[1-80] For Outputs|
            /// </para>
            /// </remarks>
            /// <param name="bitNumber">The bit number to get the data at. <c> Bit Range = [1-80] </c></param>
            /// <returns>logical 1 if set logical 0 if reset</returns>
            public bool GetOutputState(int bitNumber)
            {
                // This calls GetIoState directly, so it gives the same result as
                // GetOutputState(int, out).
                var rc = GetIoState(bitNumber, BitType.Output, out IOState state);

                return rc == ReturnCode.SUCCESS && state == IOState.IO_LOGICAL_1;
            }

            /// <summary>
            /// The index is passed through unchanged. The public getters subtract 1 first, so word
            /// 1 is requested as PLC_GetData_0_0 before the save flag.
            /// </summary>
            private string GetPlcData(DataType type, int index)
            {
                String command = "PLC_GetData_";

                switch (type)
                {
                    case DataType.W:
                        command += "0_";
                        break;
                    case DataType.DW:
                        command += "1_";
                        break;
                    case DataType.FW:
                        command += "2_";
                        break;
                    case DataType.DFW:
                        command += "3_";
                        break;
                }

                command += index.ToString();
                m_parent.SendAndReceive(command, out string result);
                return result;
            }

            /// <summary>
            /// Gets a word value
            /// </summary>
            /// <param name="index"> The word index to return the data from </param>
            /// <param name="value"> An Int32 of the 32-bit word or it will be 0 if an error occurs</param>
            /// <returns></returns>
            public ReturnCode GetWordValue(int index, out Int32 value)
            {
                // The value is set before the range check, so every return path leaves it defined:
                // 0 for words and double words, NaN for float words.
                value = 0;
                // Word indexes 1 to 88 are accepted. The getters below accept double words 1 to
                // 22, float words 1 to 44 and double float words 1 to 22.
                if (index < 1 || index > 88)
                {
                    return ReturnCode.ERROR_OUT_OF_RANGE;
                }

                string response = GetPlcData(DataType.W, index - 1);
                var rc = FromString(response);

                if (rc == ReturnCode.SUCCESS)
                {
                    // Substring(8) skips the eight characters of SUCCESS_, so the answer must
                    // start with exactly that text. Int32.Parse throws on anything other than an
                    // integer after it.
                    value = Int32.Parse(response.Substring(8));
                }

                return rc;
            }

            /// <summary>
            /// Gets a double word value
            /// </summary>
            /// <param name="index"> The double word index to return the data from </param>
            /// <param name="value"> An Int64 of the 64-bit double word or 0 if failed </param>
            /// <returns></returns>
            public ReturnCode GetDoubleWordValue(int index, out Int64 value)
            {
                value = 0;
                if (index < 1 || index > 22)
                {
                    return ReturnCode.ERROR_OUT_OF_RANGE;
                }

                string response = GetPlcData(DataType.DW, index - 1);
                var rc = FromString(response);

                if (rc == ReturnCode.SUCCESS)
                {
                    value = Int64.Parse(response.Substring(8));
                }

                return rc;
            }

            /// <summary>
            /// Gets a float word value
            /// </summary>
            /// <param name="index"> The float index to return the data from </param>
            /// <param name="value"> A float found at the 32-bit float word or is NaN if failed</param>
            /// <returns></returns>
            public ReturnCode GetFloatWordValue(int index, out Single value)
            {
                value = Single.NaN;
                if (index < 1 || index > 44)
                {
                    return ReturnCode.ERROR_OUT_OF_RANGE;
                }

                string response = GetPlcData(DataType.FW, index - 1);
                var rc = FromString(response);

                if (rc == ReturnCode.SUCCESS)
                {
                    value = Single.Parse(response.Substring(8));
                }

                return rc;
            }

            /// <summary>
            /// Gets a double float word value
            /// </summary>
            /// <param name="index"> The double float word value to return the data from </param>
            /// <param name="value"> A double found at the 64-bit float word, or it is NaN if failed</param>
            /// <returns></returns>
            public ReturnCode GetDoubleFloatWordValue(int index, out Double value)
            {
                value = Double.NaN;
                if (index < 1 || index > 22)
                {
                    return ReturnCode.ERROR_OUT_OF_RANGE;
                }

                string response = GetPlcData(DataType.DFW, index - 1);
                var rc = FromString(response);

                if (rc == ReturnCode.SUCCESS)
                {
                    value = Double.Parse(response.Substring(8));
                }

                return rc;
            }


            /// <summary>
            /// Sets an event state
            /// </summary>
            /// <param name="eventNumber">The event to set</param>
            /// <param name="state">The event state: 0 is false, 1 is true</param>
            /// <returns></returns>
            public ReturnCode SetSkinEventState(int eventNumber, int state)
            {
                const string v_SKINNING_COMMAND = "PLC_SetSkinEventState_";
                // The event number and state are sent as given, with no range check or index
                // shift.
                string command = v_SKINNING_COMMAND + eventNumber + "_" + state;
                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Gets a PC system variable bit's state
            /// </summary>
            /// <param name="bit">The PC system bit to inspect, see <see cref="PcToMpuSysVarBit"/></param>
            /// <param name="state">The <see cref="IOState"/> to return</param>
            /// <returns></returns>
            public ReturnCode GetPcSystemVariableBit(PcToMpuSysVarBit bit, out Plc.IOState state)
            {
                state = Plc.IOState.IO_STATE_UNKNOWN;
                string command = "PLC_GetPcSystemVariableBit_";
                // The enum's integer value is the bit number: SV_PROGRAM_RUNNING is 0 and
                // SV_JOB_IN_PROGRESS is 1.
                int bitNumber = (int)bit;
                command += bitNumber;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response);
                if (rc == ReturnCode.SUCCESS)
                {
                    // Only 1 reads as logical 1. Any other integer reads as 0, and non-numeric
                    // text throws.
                    state = int.Parse(response.Substring(8)) == 1 ? IOState.IO_LOGICAL_1 : IOState.IO_LOGICAL_0;
                }

                return rc;
            }

            /// <summary>
            /// Gets a PLC system variable bit's state
            /// <para> You can also view the current states for SkinningEvents by looking at <c>Advanced diagnostics</c> in 
            /// a running instance of the CNC12 MPU and then checking the status for the SkinningEvent.</para>
            /// </summary>
            /// <param name="bit">The PLC system bit to inspect, see <see cref="MpuToPcSysVarBit"/></param>
            /// <param name="state">The <see cref="IOState"/> to return</param>
            /// <returns><see cref="ReturnCode"/></returns>
            public ReturnCode GetPlcSystemVariableBit(MpuToPcSysVarBit bit, out Plc.IOState state)
            {
                state = Plc.IOState.IO_STATE_UNKNOWN;
                string command = "PLC_GetPlcSystemVariableBit_";
                int bitNumber = (int)bit;
                command += bitNumber;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response);
                if (rc == ReturnCode.SUCCESS)
                {
                    state = int.Parse(response.Substring(8)) == 1 ? IOState.IO_LOGICAL_1 : IOState.IO_LOGICAL_0;
                }

                return rc;

            }

            /// <summary>
            /// Gets the state of an event
            /// </summary>
            /// <param name="skin_event">The event number to retrieve on</param>
            /// <param name="state">The event state: 0 is false, 1 is true</param>
            /// <returns></returns>
            public ReturnCode GetSkinEventState(int skin_event, out int state)
            {
                // The state stays 3 when the MPU does not answer with success.
                state = 3;
                string command = "PLC_GetSkinEventState_";
                command += skin_event;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response);
                if (rc == ReturnCode.SUCCESS)
                {
                    state = Convert.ToInt32(response.Substring(8));
                }
                return rc;
            }

            /// <summary>
            /// Get the current LED states for the virtual control pane
            /// </summary>
            /// <returns> An unsigned 64-bit integer containing which LEDs are on/off <see cref="VcpLeds"/>
            /// 0 if unable to parse the result return value from the function call, otherwise the unsigned 64-bit value which represents
            /// which LEDs are on, according to the enum seen at <see cref="VcpLeds"/></returns>
            public ulong GetVcpLedStates()
            {
                // The save flag is forced off, so the command is always PLC_GetVcpLedStates_0
                // regardless of burst mode.
                m_parent.SendAndReceive("PLC_GetVcpLedStates", out string response, false);
                // The whole answer must be a bare unsigned number. Any other text, including an
                // error string, gives 0, the same as all LEDs off.
                if (UInt64.TryParse(response, out ulong result))
                {
                    return result;
                }

                return 0;
            }
        }

        /// <summary>
        /// Namespace class for accessing configurable machine parameters.
        /// <para> Do not construct an object of this type; use the <c>parameter</c> member of the <c>Skinning</c> class to access this object.</para>
        /// Example - reading the <c>screen color</c> Parameter:
        /// <code>
        /// Skinning skinning = new Skinning();
        /// skinning.parameter.GetMachineParameterValue(8);
        /// </code>
        /// </summary>
        public struct Parameter
        {
            /// <summary>
            /// Parameter is a struct, so copies share the same parent and pipe.
            /// </summary>
            private Skinning m_parent;

            /// <summary>
            /// Parameter object constructor
            /// </summary>
            /// <param name="parent"> Parent to the parameter object</param>
            public Parameter(Skinning parent)
            {
                m_parent = parent;
            }

            /// <summary>
            /// Gets the value of desired CNC12 MPU Parameter
            /// </summary>
            /// <param name="parameter_num"> Parameter Number as found in <c> Image\Mpu\Help\Parameters.html </c> in software installation</param>
            /// <param name="parameter_value"> The parameter value retrieved from the CNC12 MPU</param>
            /// <returns>ReturnCode type for various function returns</returns>
            /// <remarks> All values are retained &amp; updated by the MPU </remarks>
            public ReturnCode GetMachineParameterValue(int parameter_num, out double parameter_value)
            {
                string command = "STATE_GetMachineParameterValue_" + parameter_num;
                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    parameter_value = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out parameter_value))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        parameter_value = -999.9;
                    }
                }
                return rc;
            }


            /// <summary>
            /// Sets a machine parameter value
            /// </summary>
            /// <param name="parameter_num">The parameter index to set</param>
            /// <param name="value">The value to send to that parameter index</param>
            /// <returns></returns>
            public ReturnCode SetMachineParameter(int parameter_num, double value)
            {
                const string v_SKINNING_COMMAND = "PRMS_ParameterSet_";
                // The value is rounded to four decimals, so parameter 8 set to 1.5 goes out as
                // PRMS_ParameterSet_8_1.5000 before the save flag.
                string command = v_SKINNING_COMMAND + parameter_num + "_" + value.ToString("F4");
                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }
        }

        /// <summary>
        /// Namespace class for accessing the state fields of the CNC12 MPU.
        /// <para> Do not construct an object of this type; use the <c>state</c> member of the <c>Skinning</c> class to access this object.</para>
        /// Example - reading the machine's Home At Power Up setting:
        /// <code>
        /// Skinning skinning = new Skinning(); 
        /// skinning.state.GetMachineHomeAtPowerUp(out Skinning.State.HomingType homing_type);
        /// </code>
        /// </summary>
        public struct State
        {
            /// <summary>
            /// An enum value of the circular interpolation direction for G02/G03 GCode commands
            /// </summary>
            public enum CircularInterpolationDirection
            {
                /// <summary>
                /// Circular interpolation direction is clockwise.
                /// </summary>
                CLOCKWISE, // G02 Code

                /// <summary>
                /// Circular interpolation direction is counterclockwise.
                /// </summary>
                COUNTERCLOCKWISE // G03 Code
            }

            /// <summary>
            /// An enum value of the circular interpolation plane for G02/G03 GCode commands
            /// </summary>
            public enum CircularInterpolationPlane
            {
                /// <summary>
                /// Circular interpolation will be performed in the XY plane (default).
                /// </summary>
                XY, // G17 Code

                /// <summary>
                /// Circular interpolation will be performed in the ZX plane.
                /// </summary>
                ZX, // G18 Code

                /// <summary>
                /// Circular interpolation will be performed in the YZ plane.
                /// </summary>
                YZ // G19 Code
            }

            /// <summary>
            /// An enum type to hold the feed hold state of the CNC12 MPU
            /// </summary>
            public enum FeedHoldState
            {
                /// <summary>
                /// Feed hold is on, the machine will pause the loaded job.
                /// </summary>
                FEED_HOLD_ON,

                /// <summary>
                /// Feed hold is off, the machine will not pause the loaded job.
                /// </summary>
                FEED_HOLD_OFF,

                /// <summary>
                /// Unable to determine the feed hold state of the machine.
                /// </summary>
                UNKNOWN
            }

            /// <summary>
            /// An enum value of theCNC12 MPU's homing type
            /// </summary>
            public enum HomingType
            {
                /// <summary>
                /// The Homing mode is set to Jog.
                /// </summary>
                JOG,

                /// <summary>
                /// The Homing mode is set to Home Sensors.
                /// </summary>
                HOMESWITCH,

                /// <summary>
                /// The Homing mode is set to Reference Marks and Home Sensors.
                /// </summary>
                REFMARKHS,

                /// <summary>
                /// Unable to determine the homing type.
                /// </summary>
                UNKNOWN
            }

            /// <summary>
            /// An enum type to hold the MDI state of the CNC12 MPU
            /// </summary>
            public enum MdiState
            {
                /// <summary>
                /// In MDI, the machine is currently executing MDI.
                /// </summary>
                IN_MDI,

                /// <summary>
                /// Not in MDI, the machine is not executing MDI.
                /// </summary>
                NOT_IN_MDI,

                /// <summary>
                /// Unable to figure out what the MDI state is.
                /// </summary>
                UNKNOWN
            }

            /// <summary>
            /// An enum value of the CNC12 MPU's current move mode
            /// </summary>
            public enum MoveMode
            {
                /// <summary>
                /// Rapid mode.
                /// </summary>
                RAPID, // G00

                /// <summary>
                /// Linear mode.
                /// </summary>
                LINEAR, // G01

                /// <summary>
                /// Clockwise arc mode.
                /// </summary>
                CW_ARC, // G02

                /// <summary>
                /// Counter-Clockwise Arc mode.
                /// </summary>
                CCW_ARC, // G03

                /// <summary>
                /// Move mode could not be determined.
                /// </summary>
                UNKNOWN
            }

            /// <summary>
            /// An enum value of the CNC12 MPU's current positioning mode
            /// </summary>
            public enum PositioningMode
            {
                /// <summary>
                /// Absolute mode, meaning movement will be relative to the position origin.
                /// </summary>
                ABSOLUTE, // G90

                /// <summary>
                /// Incremental mode, meaning movement will be relative to the current position.
                /// </summary>
                INCREMENTAL, // G91

                /// <summary>
                /// Positioning mode could not be determined.
                /// </summary>
                UNKNOWN
            }

            /// <summary>
            /// An enum value of the CNC12 MPU's current units of measure
            /// </summary>
            public enum UnitsOfMeasure
            {
                /// <summary>
                /// Inch Units (English)
                /// </summary>
                INCH_UNITS,

                /// <summary>
                /// Metric Units (Metric)
                /// </summary>
                METRIC_UNITS,

                /// <summary>
                /// Could not determine what the units were
                /// </summary>
                UNKNOWN
            }

            /// <summary>
            /// Enum values for Max speed and min speed
            /// </summary>
            public enum Value
            {
                MAX,
                MIN
            }

            /// <summary>
            /// State is a struct, so copies share the same parent and pipe.
            /// </summary>
            private Skinning m_parent;

            /// <summary>
            /// Constructor for the State object
            /// </summary>
            /// <param name="parent">Parent to the state object</param>
            public State(Skinning parent)
            {
                m_parent = parent;
            }

            /// <summary>
            /// Gets the screen size of the display
            /// </summary>
            /// <param name="width"> Desktop Screen width</param>
            /// <param name="height"> Desktop Screen height</param>
            /// <returns> <see cref="ReturnCode"/></returns>
            public ReturnCode GetScreenSize(out int width, out int height)
            {
                const string v_SKINNING_COMMAND = "STATE_GetScreenSize";
                // This fallback size is kept when the request fails or the answer does not split
                // into exactly three fields.
                width = 1024;
                height = 768;

                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                ReturnCode rc = FromString(response);

                if (rc == ReturnCode.SUCCESS)
                {
                    string[] response_pieces = response.Split('_');

                    // The answer is expected as SUCCESS_<width>_<height>. A different field count
                    // keeps 1024 x 768 while rc stays SUCCESS.
                    if (response_pieces.Length == 3)
                    {
                        width = Convert.ToInt32(response_pieces[1]);
                        height = Convert.ToInt32(response_pieces[2]);
                    }
                }

                return rc;
            }

            /// <summary>
            /// Gets the monitor size of the display
            /// </summary>
            /// <param name="width"> Display Monitor width</param>
            /// <param name="height"> Display Monitor height</param>
            /// <returns> <see cref="ReturnCode"/></returns>
            public ReturnCode GetMonitorSize(out int width, out int height)
            {
                const string v_SKINNING_COMMAND = "STATE_GetMonitorSize";
                width = 1024;
                height = 768;

                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                ReturnCode rc = FromString(response);

                if (rc == ReturnCode.SUCCESS)
                {
                    string[] response_pieces = response.Split('_');
                    // Same layout and fallback as GetScreenSize: exactly three fields, or the 1024
                    // x 768 defaults stay.
                    if (response_pieces.Length == 3)
                    {
                        width = Convert.ToInt32(response_pieces[1]);
                        height = Convert.ToInt32(response_pieces[2]);
                    }
                }

                return rc;
            }

            /// <summary>
            /// Gets the screen position of the display
            /// </summary>
            /// <param name="x">Pixels the window is moved horizontally</param>
            /// <param name="y">Pixels the window is moved vertically</param>
            /// <returns> <see cref="ReturnCode"/></returns>
            public ReturnCode GetScreenPosition(out int x, out int y)
            {
                const string v_SKINNING_COMMAND = "STATE_GetScreenPosition";
                x = 0;
                y = 0;

                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                ReturnCode rc = FromString(response);

                if (rc == ReturnCode.SUCCESS)
                {
                    string[] response_pieces = response.Split('_');
                    // Same three-field layout. With any other count, the position stays 0, 0 while
                    // rc stays SUCCESS.
                    if (response_pieces.Length == 3)
                    {
                        x = Convert.ToInt32(response_pieces[1]);
                        y = Convert.ToInt32(response_pieces[2]);
                    }
                }

                return rc;
            }

            /// <summary>
            /// Get the current acorn board version
            /// </summary>
            /// <param name="revision"> The revision number the returned return code was successful returning acorn board revision</param>
            /// <returns> ReturnCode value</returns>
            public ReturnCode GetAcornBoardRevision(out int revision)
            {
                revision = 0;
                const string v_SKINNING_COMMAND = "STATE_GetAcornBoardRevision";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                ReturnCode rc = FromString(response);

                if (rc == ReturnCode.SUCCESS)
                {
                    string[] split_strings = response.Split('_');

                    //Got the revision, return that
                    if (split_strings.Length == 2)
                    {
                        try
                        {
                            // Only an answer with exactly two fields sets the revision, and a
                            // non-numeric one falls back to 0 through the catch.
                            revision = Convert.ToInt32(split_strings[1]);
                        }
                        catch
                        {
                            revision = 0;
                        }
                    }
                }

                return rc;
            }

            /// <summary>
            /// Gets the current CNC12 Mpu Job name
            /// </summary>
            /// <param name="job_name">The loaded job's name</param>
            /// <returns>ReturnCode value of the function called</returns>
            public ReturnCode GetFullPathJobNameCurrent(out string job_name)
            {
                const string v_SKINNING_COMMAND = "STATE_GetFullPathJobNameCurrent";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                ReturnCode rc = FromString(response);

                //Failed, return with empty
                if (rc != ReturnCode.SUCCESS)
                {
                    job_name = "";
                }
                else
                {
                    // Splitting into at most two pieces drops only the status field, so
                    // underscores inside the path survive.
                    response = response.Split(new[] { '_' }, 2)[1]; //[1] last element would remove MPU - returned string constant

                    job_name = response;
                }

                return rc;
            }

            /// <summary>
            /// Gets the specific line number information of the current executing command in MPU's <c>m_input</c>
            /// <para> Subject to MPU change by manufacture.</para>
            /// <para> Double check bounds for line number return information value 
            /// that is returned at each indexed seek between '_' character.</para>
            /// </summary>
            /// <remarks>Get line number is counted relative to the loaded job in MPU m_input input buffer.
            /// User does not need to open any jobs to see &amp; use this as the Mpu remains in 
            /// cycle start state in passive mode</remarks>
            /// <param name="line_number">line_number is a lvalue ref of a 32-bit<c>int</c> value return</param>
            /// <param name="program_number">program_number is a lvalue ref of a 32-bit<c>int</c> value return</param>
            /// <param name="stack_level">stack_level is a lvalue ref of a 32-bit<c>int</c> value return</param>
            /// <returns>ReturnCode value of the function called</returns>
            public ReturnCode GetCurrentLineInfo(out int line_number, out int program_number, out int stack_level)
            {
                const string v_SKINNING_COMMAND = "STATE_GetCurrentLineInfo";
                line_number = 0;
                program_number = 0;
                stack_level = 0;
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                ReturnCode rc = FromString(response);

                if (rc == ReturnCode.SUCCESS)
                {
                    // At most four pieces: status, line number, program number and stack level.
                    // Any later underscores stay in the last piece, so stack_level must be the
                    // final field.
                    string[] split_strings = response.Split(new char[] { '_' }, 4);

                    // All three outputs are reset together on a format error, so a partly parsed
                    // answer is never returned.
                    try
                    {
                        line_number = Int32.Parse(split_strings[1]);
                        program_number = Int32.Parse(split_strings[2]);
                        stack_level = Int32.Parse(split_strings[3]);
                    }
                    catch (System.FormatException)
                    {
                        line_number = 0;
                        program_number = 0;
                        stack_level = 0;
                    }
                }

                return rc;
            }

            /// <summary>
            /// Gets a list of the active G codes
            /// </summary>
            /// <param name="active_g_codes">An array of strings holding all the active G codes in the CNC12 MPU software</param>
            /// <returns></returns>
            public ReturnCode GetActiveGCodes(out String[] active_g_codes)
            {
                const string v_SKINNING_COMMAND = "STATE_GetActiveGCodes";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                ReturnCode rc = FromString(response);

                //Failed, return with empty
                if (rc != ReturnCode.SUCCESS)
                {
                    active_g_codes = new String[] { };
                }
                else
                {
                    // The status field is dropped and the rest is split on every '_', one G code
                    // per piece.
                    response = response.Split(new[] { '_' }, 2)[1]; //Element one- removing the return text 'SUCCESS'
                    active_g_codes = response.Split(new[] { '_' });
                }

                return rc;
            }

            /// <summary>
            /// Gets the feed hold state of the MPU software
            /// </summary>
            /// <param name="feed_hold_state"> An enum corresponding to the feed hold state of the CNC12 MPU software</param>
            /// <returns></returns>
            public ReturnCode GetFeedHoldState(out FeedHoldState feed_hold_state)
            {
                const string v_SKINNING_COMMAND = "STATE_GetFeedHoldState";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);

                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    feed_hold_state = FeedHoldState.UNKNOWN;
                    return rc;
                }

                if (value == "FeedHoldOn")
                    feed_hold_state = FeedHoldState.FEED_HOLD_ON;
                else if (value == "FeedHoldOff")
                    feed_hold_state = FeedHoldState.FEED_HOLD_OFF;
                else
                    feed_hold_state = FeedHoldState.UNKNOWN;

                return rc;
            }

            /// <summary>
            /// Gets a list of the G-Codes executed while in block delete
            /// </summary>
            /// <param name="g_code_display">An array of strings holding the g-code display values</param> 
            /// <returns></returns>
            public ReturnCode GetGCodeDisplay(out String[] g_code_display)
            {
                const string v_SKINNING_COMMAND = "STATE_GetGCodeDisplay";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                ReturnCode rc = FromString(response);

                //Failed, return with empty
                if (rc != ReturnCode.SUCCESS)
                {
                    g_code_display = new String[] { };
                }
                else
                {
                    // A success answer without any '_' leaves the two-piece split with no second
                    // element. The catch then returns an empty array with rc still SUCCESS.
                    try
                    {
                        response = response.Split(new[] { '_' }, 2)[1]; //Element one- removing the return text 'SUCCESS'
                        g_code_display = response.Split(new[] { '_' });
                    }
                    catch (Exception)
                    {
                        g_code_display = new String[] { };
                        return rc;
                    }
                }

                return rc;
            }

            /// <summary>
            /// Gets the current CNC12 Mpu Job name
            /// </summary>
            /// <param name="job_name">The loaded job's name</param>
            /// <returns>ReturnCode value of the function called</returns>
            public ReturnCode GetJobNameCurrent(out string job_name)
            {
                const string v_SKINNING_COMMAND = "STATE_GetJobNameCurrent";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                ReturnCode rc = FromString(response);

                //Failed, return with empty
                if (rc != ReturnCode.SUCCESS)
                {
                    job_name = "";
                }
                else
                {
                    // As in the full-path variant, only the status field is dropped, so
                    // underscores in the name survive.
                    response = response.Split(new[] { '_' }, 2)[1]; //[1] last element would remove MPU - returned string constant

                    job_name = response;
                }

                return rc;
            }

            /// <summary>
            /// Checks if the CNC12 MPU software is currently running a job
            /// </summary>
            /// <returns><c> True=1 if a job is running</c> or <c>False=0 When machine is idle: No job running</c></returns>
            internal bool CheckIfJobIsRunning()
            {
                // RunCommand with require_cycle_start false writes loadcommand.txt into the
                // working directory. When that directory is C:\cncm, the pending file makes this
                // return true without asking the MPU.
                if (System.IO.File.Exists("C:\\cncm\\loadcommand.txt"))
                    return true;

                const string v_SKINNING_COMMAND = "STATE_CheckIfJobIsRunning";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                FromString(response, out string value);

                // Any nonzero integer counts as running.
                return System.Convert.ToBoolean(Convert.ToInt32(value));
            }


            /// <summary>
            /// Get stack at zero line info
            /// </summary>
            /// <param name="line_number">line number queried</param>
            /// <param name="program_number">Pre-selected program number queried</param>
            /// <returns><see cref="ReturnCode"/></returns>
            public ReturnCode GetCurrentStackLevelZeroLineInfo(out int line_number, out int program_number)
            {
                const string v_SKINNING_COMMAND = "STATE_GetCurrentStackLevelZeroLineInfo";

                line_number = 0;
                program_number = 0;

                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                ReturnCode rc = FromString(response);

                if (rc == ReturnCode.SUCCESS)
                {
                    // Only the first two fields after the status are read, and a third piece, if
                    // any, is ignored.
                    string[] split_strings = response.Split(new char[] { '_' }, 4);

                    try
                    {
                        line_number = Int32.Parse(split_strings[1]);
                        program_number = Int32.Parse(split_strings[2]);
                    }
                    catch (System.FormatException)
                    {
                        line_number = 0;
                        program_number = 0;

                    }
                }

                return rc;
            }
            /// <summary>
            /// Gets the MDI state of the machine
            /// </summary>
            /// <param name="mdi_state"> The Mdistate of the CNC12 MPU, see <see cref="MdiState"/></param>
            /// <returns></returns>
            public ReturnCode GetMdiState(out MdiState mdi_state)
            {
                const string v_SKINNING_COMMAND = "STATE_GetMdiState";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);

                if (rc != ReturnCode.SUCCESS)
                {
                    mdi_state = MdiState.UNKNOWN;
                    return rc;
                }

                // Matching is exact and case-sensitive: only InMdi and NotInMdi are recognized.
                if (value == "InMdi")
                    mdi_state = MdiState.IN_MDI;
                else if (value == "NotInMdi")
                    mdi_state = MdiState.NOT_IN_MDI;
                else
                    mdi_state = MdiState.UNKNOWN;

                return rc;
            }

            /// <summary>
            /// Gets the <paramref name="move_mode"/> of the machine
            /// </summary>
            /// <param name="move_mode">The move mode, see <see cref="MoveMode"/> of the CNC12 MPU</param>
            /// <returns></returns>
            public ReturnCode GetMoveMode(out MoveMode move_mode)
            {
                const string v_SKINNING_COMMAND = "STATE_GetMoveMode";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    move_mode = MoveMode.UNKNOWN;
                    return rc;
                }

                // Answers must match exactly, case included. CW and CCW map to the arc modes, and
                // anything else gives UNKNOWN with rc still SUCCESS.
                if (value == "RAPID")
                {
                    move_mode = MoveMode.RAPID;
                    return rc;
                }

                if (value == "LINEAR")
                {
                    move_mode = MoveMode.LINEAR;
                    return rc;
                }

                if (value == "CW")
                {
                    move_mode = MoveMode.CW_ARC;
                    return rc;
                }

                if (value == "CCW")
                {
                    move_mode = MoveMode.CCW_ARC;
                    return rc;
                }

                move_mode = MoveMode.UNKNOWN;

                return rc;
            }

            /// <summary>
            /// Gets the <paramref name="positioning_mode"/> of the CNC12 Mpu
            /// </summary>
            /// <param name="positioning_mode"> The positioning mode <see cref="PositioningMode"/> of the CNC12 MPU</param>
            /// <returns></returns>
            public ReturnCode GetPositioningMode(out PositioningMode positioning_mode)
            {
                const string v_SKINNING_COMMAND = "STATE_GetPositioningMode";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    positioning_mode = PositioningMode.UNKNOWN;
                    return rc;
                }

                // Only ABSOLUTE and INCREMENTAL are recognized, and any other success answer gives
                // UNKNOWN.
                if (value == "ABSOLUTE")
                {
                    positioning_mode = PositioningMode.ABSOLUTE;
                    return rc;
                }

                if (value == "INCREMENTAL")
                {
                    positioning_mode = PositioningMode.INCREMENTAL;
                    return rc;
                }

                positioning_mode = PositioningMode.UNKNOWN;

                return rc;
            }

            /// <summary>
            /// Gets the CNC12 MPU default units of measure mode
            /// </summary>
            /// <param name="units"> The units of measure mode of the Cnc12 MPU (English, metric, or unknown) </param>
            /// <returns></returns>
            public ReturnCode GetUnitsOfMeasureDefault(out UnitsOfMeasure units)
            {
                const string v_SKINNING_COMMAND = "STATE_GetUnitsOfMeasureDefault";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                // There is no return-code check here. A failed request leaves the value empty and
                // so gives UNKNOWN, while rc carries the failure.
                if (value == "INCH")
                {
                    units = UnitsOfMeasure.INCH_UNITS;
                    return rc;
                }

                if (value == "METRIC")
                {
                    units = UnitsOfMeasure.METRIC_UNITS;
                    return rc;
                }

                units = UnitsOfMeasure.UNKNOWN;

                return rc;
            }

            private ReturnCode SetDefaultUnits(UnitsOfMeasure unitsOfMeasure)
            {
                string command;

                // Anything other than INCH_UNITS selects metric. Only SetImperialUnits and
                // SetMetricUnits call this.
                if (unitsOfMeasure == UnitsOfMeasure.INCH_UNITS)
                    command = "STATE_SetImperialUnits";
                else
                    command = "STATE_SetMetricUnits";

                m_parent.SendAndReceive(command, out string response);

                return FromString(response);
            }

            private ReturnCode SetDroUnits(UnitsOfMeasure unitsOfMeasure)
            {
                string command;

                // The same rule applies to the DRO units: anything other than INCH_UNITS selects
                // metric.
                if (unitsOfMeasure == UnitsOfMeasure.INCH_UNITS)
                    command = "STATE_SetDroImperialUnits";
                else
                    command = "STATE_SetDroMetricUnits";

                m_parent.SendAndReceive(command, out string response);

                return FromString(response);
            }

            /// <summary>
            /// Sets the unit of measure type to imperial
            /// </summary>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode SetImperialUnits()
            {
                return SetDefaultUnits(UnitsOfMeasure.INCH_UNITS);
            }

            /// <summary>
            /// Sets the active unit of measure type to metric
            /// </summary>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode SetMetricUnits()
            {
                return SetDefaultUnits(UnitsOfMeasure.METRIC_UNITS);
            }

            /// <summary>
            /// Sets the DRO unit of measure type to imperial
            /// </summary>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode SetDroImperialUnits()
            {
                return SetDroUnits(UnitsOfMeasure.INCH_UNITS);
            }

            /// <summary>
            /// Sets the DRO unit of measure type to metric
            /// </summary>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode SetDroMetricUnits()
            {
                return SetDroUnits(UnitsOfMeasure.METRIC_UNITS);
            }

            /// <summary>
            /// Gets the units of measure shown on the DRO
            /// </summary>
            /// <param name="units"> The units of measure of the DRO (English, metric, or unknown) </param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetUnitsOfMeasureDro(out UnitsOfMeasure units)
            {
                const string v_SKINNING_COMMAND = "STATE_GetUnitsOfMeasureDro";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);

                if (rc != ReturnCode.SUCCESS)
                {
                    units = UnitsOfMeasure.UNKNOWN;
                    return rc;
                }

                // Matching is exact, so only INCH and METRIC are recognized.
                if (value == "INCH")
                {
                    units = UnitsOfMeasure.INCH_UNITS;
                    return rc;
                }

                if (value == "METRIC")
                {
                    units = UnitsOfMeasure.METRIC_UNITS;
                    return rc;
                }

                units = UnitsOfMeasure.UNKNOWN;

                return rc;
            }

            /// <summary>
            /// Gets the operating <paramref name="feedrate"/> of the CNC12 MPU
            /// </summary>
            /// <param name="feedrate"> The currently set feedrate of the CNC12 Mpu</param>
            /// <returns></returns>
            public ReturnCode GetFeedrate(out double feedrate)
            {
                const string v_SKINNING_COMMAND = "STATE_GetFeedrate";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    feedrate = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out feedrate))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        feedrate = -999.9;
                    }
                }

                return rc;
            }

            /// <summary>
            /// Gets the <paramref name="spindle_speed"/> RPM.
            /// </summary>
            /// <param name="spindle_speed">The Mpu`s current spindle speed in rev/min</param>
            /// <returns></returns>
            public ReturnCode GetSpindleSpeed(out double spindle_speed)
            {
                const string v_SKINNING_COMMAND = "STATE_GetSpindleSpeed";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    spindle_speed = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out spindle_speed))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        spindle_speed = -999.9;
                    }
                }

                return rc;
            }

            /// <summary>
            /// Gets the current machine position relative to the machine origin
            /// </summary>
            /// <param name="machine_pos">An array containing the current machine positions of doubles</param>
            /// <returns></returns>
            public ReturnCode GetCurrentMachinePosition(out double[] machine_pos)
            {
                const string v_SKINNING_COMMAND = "STATE_GetCurrentMachinePosition";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                ReturnCode rc = FromString(response);

                //Failed, return with empty
                if (rc != ReturnCode.SUCCESS)
                {
                    machine_pos = new double[] { };
                }
                else
                {
                    // This takes the text after the last '_' and splits it on single spaces, so
                    // SUCCESS_1.5 -2 0 gives { 1.5, -2, 0 }. With no '_', LastIndexOf returns -1
                    // and the whole answer is used.
                    response = response.Substring((response.LastIndexOf('_')) + 1);

                    string[] array_of_strings = response.Split(new[] { ' ' });

                    machine_pos = new double[array_of_strings.Count()];
                    for (int i = 0; i < machine_pos.Count(); i++)
                    {
                        machine_pos[i] = Convert.ToDouble(array_of_strings[i]);
                    }
                }

                return rc;
            }

            /// <summary>
            /// Gets the current feedrate override of the machine- retrieving the hardware rapid and feedrate overide
            /// These are physical hardware/plugin overides
            /// </summary>
            /// <param name="feedrate_override">The feedrate override from the hardware in %</param>
            /// <returns></returns>
            public ReturnCode GetFeedrateOverride(out int feedrate_override)
            {
                const string v_SKINNING_COMMAND = "STATE_GetFeedrateOverride";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    feedrate_override = -999;
                    return rc;
                }

                // Convert.ToInt32 throws on a fractional value such as 99.5, so the override must
                // come back as a whole number.
                feedrate_override = Convert.ToInt32(value);

                return rc;
            }

            /// <summary>
            /// Gets the current local position relative to the WCS unit.
            /// </summary>
            /// <param name="local_pos"> The current position relative to the WCS currently in use in an array fashion</param>
            /// <returns></returns>
            public ReturnCode GetCurrentLocalPosition(out double[] local_pos)
            {
                const string v_SKINNING_COMMAND = "STATE_GetCurrentLocalPosition";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                ReturnCode rc = FromString(response);

                //Failed, return with empty
                if (rc != ReturnCode.SUCCESS)
                {
                    local_pos = new double[] { };
                }
                else
                {
                    // The parsing is the same as for the machine position: values follow the last
                    // '_' and are separated by single spaces.
                    response = response.Substring((response.LastIndexOf('_')) + 1);

                    string[] array_of_strings = response.Split(new[] { ' ' });

                    local_pos = new double[array_of_strings.Count()];
                    for (int i = 0; i < local_pos.Count(); i++)
                    {
                        local_pos[i] = Convert.ToDouble(array_of_strings[i]);
                    }
                }

                return rc;
            }

            /// <summary>
            /// Get the minimum or maximum spindle speed capable of actuating in the high range on the PWM axis when the spindle is in high range mode; the range should not
            /// embody the lowest range speed that would otherwise be performed in low spindle range on PWM. On analog systems the default value should be 3000
            /// </summary>
            /// <param name="max_or_min">High range spindle speed maximum value; <value>max</value> or high range spindle speed minimum value; <value>min</value></param>
            /// <param name="high_range_spindle_speed">The spindle speed rev/min -- radians/sec.</param>
            /// <returns><see cref="ReturnCode"/></returns>
            public ReturnCode GetHighRangeSpindleSpeed(Value max_or_min, out double high_range_spindle_speed)
            {
                const string v_SKINNING_COMMAND = "STATE_GetHighRangeSpindleSpeed";
                const string v_SKINNING_COMMAND_MAX = "Max";
                const string v_SKINNING_COMMAND_MIN = "Min";

                string command;

                // Max or Min is appended with no separator, giving
                // STATE_GetHighRangeSpindleSpeedMax before the save flag.
                switch (max_or_min)
                {
                    case Value.MAX:
                        command = v_SKINNING_COMMAND + v_SKINNING_COMMAND_MAX;
                        break;
                    case Value.MIN:
                        command = v_SKINNING_COMMAND + v_SKINNING_COMMAND_MIN;
                        break;
                    default:
                        high_range_spindle_speed = -999.99;
                        return ReturnCode.ERROR_UNKNOWN;
                }

                m_parent.SendAndReceive(command, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    high_range_spindle_speed = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out high_range_spindle_speed))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        high_range_spindle_speed = -999.9;
                    }
                }
                return rc;
            }

            /// <summary>
            /// Sets the minimum or maximum spindle speed capable of actuating in the high range on the PWM axis when the spindle is in high range mode; the range should not
            /// embody the lowest range speed that would otherwise be performed in low spindle range on PWM. On analog systems the default value should be 3000
            /// </summary>
            /// <param name="max_or_min">High range spindle speed maximum value; <value>max</value> or high range spindle speed minimum value; <value>min</value></param>
            /// <param name="value">Value to set the high range spindle speed in rev/min -- radians/sec. Restricted by MPU to only using one decimal value</param>
            /// <returns></returns>
            public ReturnCode SetHighRangeSpindleSpeed(Value max_or_min, double value)
            {
                const string v_SKINNING_COMMAND = "STATE_SetHighRangeSpindleSpeed";
                const string v_SKINNING_COMMAND_MAX = "Max_";
                const string v_SKINNING_COMMAND_MIN = "Min_";

                string command;

                switch (max_or_min)
                {
                    case Value.MAX:
                        // Here a separator follows, so the command is
                        // STATE_SetHighRangeSpindleSpeedMax_3000, then the save flag.
                        command = v_SKINNING_COMMAND + v_SKINNING_COMMAND_MAX + value;
                        break;
                    case Value.MIN:
                        command = v_SKINNING_COMMAND + v_SKINNING_COMMAND_MIN + value;
                        break;
                    default:
                        return ReturnCode.ERROR_UNKNOWN;
                }

                m_parent.SendAndReceive(command, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Gets the home at power up -- the homing type to be set via plugin
            /// </summary>
            /// <param name="homing_type">The homing type</param>
            /// <returns></returns>
            public ReturnCode GetMachineHomeAtPowerUp(out HomingType homing_type)
            {
                const string v_SKINNING_COMMAND = "STATE_GetMachineHomeAtPowerUp";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    homing_type = HomingType.UNKNOWN;

                // A failed request leaves the value empty, which reaches the default branch. The
                // caller then sees ERROR_UNKNOWN instead of the original failure code.
                switch (value)
                {
                    case "0":
                        homing_type = HomingType.JOG;
                        break;
                    case "1":
                        homing_type = HomingType.HOMESWITCH;
                        break;
                    case "2":
                        homing_type = HomingType.REFMARKHS;
                        break;
                    default:
                        homing_type = HomingType.UNKNOWN;
                        return ReturnCode.ERROR_UNKNOWN;
                }

                return rc;
            }

            /// <summary>
            /// Gets the state of the jog plugin
            /// </summary>
            /// <param name="jog_state">A boolean of whether the state is true if active, false if not</param>
            /// <returns></returns>
            public ReturnCode GetJogState(out bool jog_state)
            {
                const string v_SKINNING_COMMAND = "STATE_GetJogState";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);

                if (rc != ReturnCode.SUCCESS)
                {
                    jog_state = false;
                    return rc;
                }

                // Only the exact lower-case true counts as active.
                if (value == "true")
                    jog_state = true;
                else
                    jog_state = false;

                return rc;
            }

            /// <summary>
            /// Sets the type of homing during machine power up in the plugin.
            /// </summary>
            /// <param name="homing_type">The homing type</param>
            /// <returns></returns>
            public ReturnCode SetMachineHomeAtPowerUp(HomingType homing_type)
            {
                string command;

                // Each homing type has its own command with no argument. UNKNOWN returns
                // ERROR_UNKNOWN without sending anything.
                switch (homing_type)
                {
                    case HomingType.HOMESWITCH:
                        command = "STATE_SetHomingTypeHomeSwitch";
                        break;
                    case HomingType.JOG:
                        command = "STATE_SetHomingTypeJog";
                        break;
                    case HomingType.REFMARKHS:
                        command = "STATE_SetHomingTypeRefMarkHS";
                        break;
                    default:
                        return ReturnCode.ERROR_UNKNOWN;
                }

                m_parent.SendAndReceive(command, out string response);

                return FromString(response);
            }

            /// <summary>
            /// Set position coordinates for plasma pierce
            /// </summary>
            /// <param name="interrupt_x"> Interrupt point to set in x</param>
            /// <param name="interrupt_y"> Interrupt point to set in y</param>
            /// <returns><see cref="ReturnCode"/></returns> 
            public ReturnCode SetPlasmaInterruptPoint(double interrupt_x, double interrupt_y)
            {
                const string v_SKINNING_COMMAND = "STATE_SetPlasmaInterruptPoint_";
                // X and Y use default double formatting, joined by '_', with no rounding.
                string command = v_SKINNING_COMMAND + interrupt_x + "_" + interrupt_y;

                m_parent.SendAndReceive(command, out String response);
                return FromString(response);
            }

            /// <summary>
            /// Gets the current status of whether the PC OS is currently powering off
            /// </summary>
            /// <param name="isPCPoweringOff">A boolean to reveal whether the PC is powering off</param>
            /// <returns></returns>
            public ReturnCode IsPCPoweringOff(out bool isPCPoweringOff)
            {
                const string v_SKINNING_COMMAND = "STATE_IsPCPoweringOff";

                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);

                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    isPCPoweringOff = false;
                    return rc;
                }

                // Only the exact lower-case true means powering off.
                if (value == "true")
                {
                    isPCPoweringOff = true;
                    return rc;
                }
                else
                {
                    isPCPoweringOff = false;
                    return rc;
                }
            }

            /// <summary>
            /// Gets the boolean state of the IsApiRestricted. Requires
            /// restart/new Skinning object to re-check and clear state.
            /// </summary>
            /// <param name="apiRestricted"> A boolean to reveal whether the API is restricted</param>
            /// <returns></returns>
            public ReturnCode IsAPIRestricted(out bool apiRestricted)
            {
                const string v_SKINNING_COMMAND = "STATE_IsAPIRestricted";

                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);

                ReturnCode rc = FromString(response, out string result);
                if (rc != ReturnCode.SUCCESS)
                {
                    // A failed or unanswered query reports the API as restricted.
                    apiRestricted = true;
                    return rc;
                }

                // Any nonzero integer means restricted, and non-numeric text throws.
                apiRestricted = Convert.ToBoolean(Convert.ToInt32(result));

                return rc;
            }
        }

        /// <summary>
        /// Namespace class for accessing tool descriptions, height offsets and diameter offsets. 
        /// <para> Do not construct an object of this type; use the <c>tool</c> member of the <c>Skinning</c> class to access this object.</para>
        /// Example - reading the tool h number:
        /// <code>
        /// Skinning skinning = new Skinning();
        /// skinning.tool.GetToolHNumber(out h_number);
        /// </code>
        /// </summary>
        public class Tool
        {
            /// <summary>
            /// An enum type for the current tool coolant state.
            /// </summary>
            public enum Coolant
            {
                /// <summary>
                /// Tool coolant is OFF.
                /// </summary>
                OFF,

                /// <summary>
                /// Tool coolant is set to MIST mode.
                /// </summary>
                MIST,

                /// <summary>
                /// Tool coolant is set to FLOOD mode.
                /// </summary>
                FLOOD,

                /// <summary>
                /// Tool coolant could not be determined.
                /// </summary>
                UNKNOWN
            }

            /// <summary>
            /// A structure containing tool info.
            /// <para> Holds all the tool information in one object for easy access</para>
            /// </summary>
            public struct Info
            {
                /// <summary>
                /// GetToolLibrary fills every field. Both GetToolInfo overloads leave number at its
                /// default of 0.
                /// </summary>
                public int number;
                public int bin;
                public int h_number;
                public double height_offset;
                public int d_number;
                public double diameter_offset;
                public Coolant coolant;
                public SpindleDirection spindle_direction;
                public int spindle_speed;
                public string description;
            }

            /// <summary>
            /// An enum value for the current tool spindle direction.
            /// </summary>
            public enum SpindleDirection
            {
                /// <summary>
                /// Spindle is off.
                /// </summary>
                OFF,

                /// <summary>
                /// Spindle is CW.
                /// </summary>
                CW,

                /// <summary>
                /// Spindle is CCW.
                /// </summary>
                CCW,

                /// <summary>
                /// Spindle could not be determined on or off.
                /// </summary>
                UNKNOWN
            }

            /// <summary>
            /// An enum type for Tool Wear adjustment type where X is height and Z is diameter offsets 
            /// </summary>
            public enum ToolWearAdjustmentType
            {
                /// <summary>
                /// Wear adjustment applies to current height in X
                /// </summary>
                TOOL_WEAR_ADJUSTMENT_X,

                /// <summary>
                /// Wear adjustment applies to current diameter offset in Z
                /// </summary>
                TOOL_WEAR_ADJUSTMENT_Z
            }

            private Skinning m_parent;

            /// <summary>
            /// Constructor for the Tool object.
            /// </summary>
            /// <param name="parent"> The parent object of the Tool object</param>
            public Tool(Skinning parent)
            {
                m_parent = parent;
            }

            /// <summary>
            /// Gets the current tool number
            /// </summary>
            /// <param name="tool_number">The tool number currently in use</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetToolNumber(out int tool_number)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetToolNumber";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    tool_number = -999;
                    return rc;
                }

                tool_number = Convert.ToInt32(value);

                return rc;
            }

            /// <summary>
            /// Gets the current tool height offset number
            /// </summary>
            /// <param name="height_offset_number">The current height offset number in use, based on the current tool's setup</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetCurrentHeightOffsetNumber(out int height_offset_number)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetCurrentHeightOffsetNumber";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    height_offset_number = -999;
                    return rc;
                }

                height_offset_number = Convert.ToInt32(value);

                return rc;
            }

            /// <summary>
            /// Gets a Tool.Info structure containing most information about the current tool in use
            /// </summary>
            /// <returns>A Tool.Info structure associated with the current tool in use</returns>
            public Info GetToolInfo()
            {
                // Return codes are not checked here. Each field holds its getter's failure value
                // when that request fails, for example -999 or UNKNOWN.
                Info info = new Info();
                GetToolBin(out info.bin);
                GetToolHNumber(out info.h_number);
                GetHeightOffsetAmount(out info.height_offset);
                GetToolDNumber(out info.d_number);
                GetDiameterOffsetAmount(out info.diameter_offset);
                GetCoolant(out info.coolant);
                GetToolSpindleDirection(out info.spindle_direction);
                GetToolSpindleSpeed(out info.spindle_speed);
                GetToolDescription(out info.description);
                return info;
            }

            /// <summary>
            /// Gets a Tool.Info structure containing most information associated with a tool
            /// </summary>
            /// <param name="t"> The tool number to get the information of.</param>
            /// <returns>A Tool.Info structure associated with the given tool</returns>
            public Info GetToolInfo(int t)
            {
                Info info = new Info();
                GetToolBin(t, out info.bin);
                GetToolHNumber(t, out info.h_number);
                // The height offset is looked up by the tool's H number, not by t, so the H number
                // must be read first. The same order holds for the D number before the diameter
                // offset.
                GetHeightOffsetAmount(info.h_number, out info.height_offset);
                GetToolDNumber(t, out info.d_number);
                GetDiameterOffsetAmount(info.d_number, out info.diameter_offset);
                GetCoolant(t, out info.coolant);
                GetToolSpindleDirection(t, out info.spindle_direction);
                GetToolSpindleSpeed(t, out info.spindle_speed);
                GetToolDescription(t, out info.description);
                return info;
            }

            /// <summary>
            /// Gets the entire tool library information about all the tools in the MPU
            /// </summary>
            /// <param name="ToolLibrary"> The list of Tool.Info structures which contain all the information about the loaded tools</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetToolLibrary(out List<Info> ToolLibrary)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetToolLibrary";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response);
                Info tinfo = new Info();
                List<Info> retVal = new List<Info>();
                if (rc != ReturnCode.SUCCESS)
                {
                    ToolLibrary = retVal;
                    return rc;
                }
                // This removes the eight characters of SUCCESS_, so the answer must begin with
                // exactly that text.
                response = response.Remove(0, 8);

                // The verbatim string splits on the three characters backslash, a, colon, not on a
                // control character. The piece before the first separator is dropped below.
                List<string> tools = response.Split(new string[] { @"\a:" }, StringSplitOptions.None).ToList();
                if (tools.Count == 0)
                {
                    ToolLibrary = retVal;
                    return ReturnCode.ERROR_UNKNOWN;
                }
                tools.RemoveAt(0);
                for (int i = 0; i < tools.Count; i++)
                {
                    // At most ten fields are split off, so underscores inside the description, the
                    // last field, are kept.
                    List<string> data = tools[i].Split(new[] { '_' }, 10).ToList();
                    tinfo.number = Convert.ToInt32(data[0]);
                    tinfo.bin = Convert.ToInt32(data[1]);
                    tinfo.h_number = Convert.ToInt32(data[2]);
                    tinfo.height_offset = Convert.ToDouble(data[3]);
                    tinfo.d_number = Convert.ToInt32(data[4]);
                    tinfo.diameter_offset = Convert.ToDouble(data[5]);

                    // Coolant and spindle direction arrive here as numeric codes, unlike the text
                    // answers of GetCoolant and GetToolSpindleDirection. Any code not listed gives
                    // UNKNOWN.
                    if (Convert.ToInt32(data[6]) == 7)
                    {
                        tinfo.coolant = Tool.Coolant.MIST;
                    }
                    else if (Convert.ToInt32(data[6]) == 8)
                    {
                        tinfo.coolant = Tool.Coolant.FLOOD;
                    }
                    else if (Convert.ToInt32(data[6]) == 9)
                    {
                        tinfo.coolant = Tool.Coolant.OFF;
                    }
                    else
                    {
                        tinfo.coolant = Tool.Coolant.UNKNOWN;
                    }

                    if (Convert.ToInt32(data[7]) == 3)
                    {
                        tinfo.spindle_direction = SpindleDirection.CW;
                    }
                    else if (Convert.ToInt32(data[7]) == 4)
                    {
                        tinfo.spindle_direction = SpindleDirection.CCW;
                    }
                    else if (Convert.ToInt32(data[7]) == 5)
                    {
                        tinfo.spindle_direction = SpindleDirection.OFF;
                    }
                    else
                    {
                        tinfo.spindle_direction = SpindleDirection.UNKNOWN;
                    }

                    tinfo.spindle_speed = Convert.ToInt32(data[8]);
                    tinfo.description = data[9];
                    // Info is a struct, so Add stores a copy. Reusing tinfo for the next tool does
                    // not change entries already in the list.
                    retVal.Add(tinfo);
                }
                ToolLibrary = retVal;
                return rc;
            }

            /// <summary>
            /// Gets the current tool description in the Setup menu for the currently selected tool
            /// </summary>
            /// <param name="description">The tool description associated with the currently loaded tool</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetToolDescription(out string description)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetToolDescription";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    description = "";
                    return rc;
                }

                // The description is rebuilt from all fields after the status, so underscores
                // survive: SUCCESS_6mm_end_mill gives 6mm_end_mill.
                description = string.Join("_", response.Split('_').Skip(1));

                return rc;
            }

            /// <summary>
            /// Gets the setup menu's description of a tool in the tool bin based on a tool number
            /// </summary>
            /// <param name="i">The tool number to look up in the tool bin (range [1-99]) </param>
            /// <param name="description">The description associated with the specified tool number</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetToolDescription(int i, out string description)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetToolDescription_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + i, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    description = "";
                    return rc;
                }

                description = string.Join("_", response.Split('_').Skip(1));

                return rc;
            }

            /// <summary>
            /// Gets the current tool's height offset amount
            /// </summary>
            /// <param name="height_offset_amount">The height offset amount for the current tool</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetHeightOffsetAmount(out double height_offset_amount)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetHeightOffsetAmount";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    height_offset_amount = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out height_offset_amount))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        height_offset_amount = -999.9;
                    }
                }

                return rc;
            }

            /// <summary>
            /// Gets the height offset amount for a given height number
            /// </summary>
            /// <param name="H">The H# to look up</param>
            /// <param name="height_offset_amount">The height offset amount in MPU internal units</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetHeightOffsetAmount(int H, out double height_offset_amount)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetHeightOffsetAmount_";
                // The H number is appended directly, so H 3 gives TOOL_GetHeightOffsetAmount_3,
                // then the save flag. The overload without an argument asks for the current tool.
                m_parent.SendAndReceive(v_SKINNING_COMMAND + H, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    height_offset_amount = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out height_offset_amount))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        height_offset_amount = -999.9;
                    }
                }

                return rc;
            }

            /// <summary>
            /// Gets the current tool's diameter offset amount
            /// </summary>
            /// <param name="diameter_offset_amount">The diameter offset amount for the current tool</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetDiameterOffsetAmount(out double diameter_offset_amount)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetDiameterOffsetAmount";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    diameter_offset_amount = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out diameter_offset_amount))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        diameter_offset_amount = -999.9;
                    }
                }
                return rc;
            }

            /// <summary>
            /// Gets the diameter offset amount for a given diameter number
            /// </summary>
            /// <param name="D">The D# to look up</param>
            /// <param name="diameter_offset_amount">The diameter offset amount in MPU internal units</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetDiameterOffsetAmount(int D, out double diameter_offset_amount)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetDiameterOffsetAmount_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + D, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    diameter_offset_amount = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out diameter_offset_amount))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        diameter_offset_amount = -999.9;
                    }
                }
                return rc;
            }

            /// <summary>
            /// Gets the currently loaded tool's spindle speed value
            /// </summary>
            /// <param name="tool_spindle_speed">The currently loaded tool's spindle speed value from setup menu</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetToolSpindleSpeed(out int tool_spindle_speed)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetSpindleSpeed";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    tool_spindle_speed = -999;
                    return rc;
                }

                tool_spindle_speed = Convert.ToInt32(value);

                return rc;
            }

            /// <summary>
            /// Gets the spindle speed needed to spin up for the specified tool from the internal tool library of the MPU
            /// </summary>
            /// <param name="T">The tool number (1-99) </param>
            /// <param name="tool_spindle_speed">The spindle speed for the specified tool</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetToolSpindleSpeed(int T, out int tool_spindle_speed)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetSpindleSpeed_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    tool_spindle_speed = -999;
                    return rc;
                }

                tool_spindle_speed = Convert.ToInt32(value);

                return rc;
            }

            /// <summary>
            ///  Gets the coolant setting associated with the current loaded tool
            /// </summary>
            /// <param name="coolant">The coolant type</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetCoolant(out Coolant coolant)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetCoolant";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    coolant = Coolant.UNKNOWN;
                    return rc;
                }

                // Matching is exact, and any other text gives UNKNOWN with rc still SUCCESS.
                if (value == "OFF")
                {
                    coolant = Coolant.OFF;
                    return rc;
                }

                if (value == "MIST")
                {
                    coolant = Coolant.MIST;
                    return rc;
                }

                if (value == "FLOOD")
                {
                    coolant = Coolant.FLOOD;
                    return rc;
                }

                coolant = Coolant.UNKNOWN;
                return rc;
            }

            /// <summary>
            /// Gets the coolant setting associated with a tool from the internal tool library of the MPU
            /// </summary>
            /// <param name="T">The tool number for which to retrieve the information</param>
            /// <param name="coolant">The coolant setting </param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetCoolant(int T, out Coolant coolant)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetCoolant_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    coolant = Coolant.UNKNOWN;
                    return rc;
                }

                if (value == "OFF")
                {
                    coolant = Coolant.OFF;
                    return rc;
                }

                if (value == "MIST")
                {
                    coolant = Coolant.MIST;
                    return rc;
                }

                if (value == "FLOOD")
                {
                    coolant = Coolant.FLOOD;
                    return rc;
                }

                coolant = Coolant.UNKNOWN;

                return rc;
            }

            /// <summary>
            /// Gets the spindle direction associated with the current tool
            /// </summary>
            /// <param name="spindle_direction">The spindle direction for the current tool</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetToolSpindleDirection(out SpindleDirection spindle_direction)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetSpindleDirection";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);

                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    spindle_direction = SpindleDirection.UNKNOWN;
                    return rc;
                }

                if (value == "OFF")
                {
                    spindle_direction = SpindleDirection.OFF;
                    return rc;
                }

                if (value == "CW")
                {
                    spindle_direction = SpindleDirection.CW;
                    return rc;
                }

                if (value == "CCW")
                {
                    spindle_direction = SpindleDirection.CCW;
                    return rc;
                }

                spindle_direction = SpindleDirection.UNKNOWN;

                return rc;
            }

            /// <summary>
            /// Gets the spindle direction associated with the given tool from the internal tool library of the MPU
            /// </summary>
            /// <param name="T">The tool number for which to retrieve the spindle direction</param>
            /// <param name="spindle_direction">The spindle direction</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetToolSpindleDirection(int T, out SpindleDirection spindle_direction)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetSpindleDirection_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    spindle_direction = SpindleDirection.UNKNOWN;
                    return rc;
                }

                if (value == "OFF")
                {
                    spindle_direction = SpindleDirection.OFF;
                    return rc;
                }

                if (value == "CW")
                {
                    spindle_direction = SpindleDirection.CW;
                    return rc;
                }

                if (value == "CCW")
                {
                    spindle_direction = SpindleDirection.CCW;
                    return rc;
                }

                spindle_direction = SpindleDirection.UNKNOWN;

                return rc;
            }

            /// <summary>
            /// Gets the tool bin location associated with the currently loaded tool from the internal tool library of the MPU
            /// </summary>
            /// <param name="bin">The bin location number for the currently loaded tool</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetToolBin(out int bin)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetToolBin";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    bin = -999;
                    return rc;
                }

                bin = Convert.ToInt32(value);

                return rc;
            }

            /// <summary>
            /// Gets the tool bin location for the specified tool from the internal tool library of the MPU
            /// </summary>
            /// <param name="T">The tool number (1-99)</param>
            /// <param name="bin">The tool bin location</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetToolBin(int T, out int bin)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetToolBin_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    bin = -999;
                    return rc;
                }

                bin = Convert.ToInt32(value);

                return rc;
            }

            /// <summary>
            /// Adds tool to tool library
            /// </summary>
            /// <param name="T"> Tool number to add </param>
            /// <param name="Tinfo"> The tool information info object with <c>struct Info</c></param>
            /// <returns></returns>
            public ReturnCode SetToolInfo(int T, Tool.Info Tinfo)
            {
                // Fields are written one request at a time in this order, and the method stops at
                // the first failure. Fields written before it stay changed on the MPU. T selects
                // the tool, and Tinfo.number is not used.
                var rc = SetBinNumber(T, Tinfo.bin);
                if (rc != ReturnCode.SUCCESS)
                {
                    return rc;
                }

                rc = SetCoolant(T, Tinfo.coolant);
                if (rc != ReturnCode.SUCCESS)
                {
                    return rc;
                }

                rc = SetToolDiameterOffsetAmout(T, Tinfo.diameter_offset);
                if (rc != ReturnCode.SUCCESS)
                {
                    return rc;
                }

                rc = SetToolHeightOffsetAmout(T, Tinfo.height_offset);
                if (rc != ReturnCode.SUCCESS)
                {
                    return rc;
                }

                rc = SetToolHNumber(T, Tinfo.h_number);
                if (rc != ReturnCode.SUCCESS)
                {
                    return rc;
                }

                rc = SetToolDNumber(T, Tinfo.d_number);
                if (rc != ReturnCode.SUCCESS)
                {
                    return rc;
                }

                rc = SetSpindleDirection(T, Tinfo.spindle_direction);
                if (rc != ReturnCode.SUCCESS)
                {
                    return rc;
                }

                rc = SetSpindleSpeed(T, Tinfo.spindle_speed);
                if (rc != ReturnCode.SUCCESS)
                {
                    return rc;
                }

                rc = SetToolDescription(T, Tinfo.description);
                if (rc != ReturnCode.SUCCESS)
                {
                    return rc;
                }

                return ReturnCode.SUCCESS;
            }

            /// <summary>
            /// Sets the bin position for a tool in the internal tool library of the MPU
            /// </summary>
            /// <param name="T">The tool number to change</param>
            /// <param name="value">value</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks> All values restricted from MIN to MAX string numeric values</remarks>
            public ReturnCode SetBinNumber(int T, int value)
            {
                const string v_SKINNING_COMMAND = "TOOL_SetBinNumber_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T + "_" + value, out string response);
                return FromString(response);
            }

            /// <summary>
            ///  Sets the coolant setting in the internal tool library of the MPU
            /// </summary>
            /// <param name="T">The tool to change</param>
            /// <param name="type">The type of coolant to set</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks> All values restricted from MIN to MAX string numeric values</remarks>
            public ReturnCode SetCoolant(int T, Coolant type)
            {
                const string v_SKINNING_COMMAND = "TOOL_SetCoolant_";
                // The enum member name is sent as text, for example TOOL_SetCoolant_3_MIST.
                // Renaming a Coolant member changes the command.
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T + "_" + type.ToString(), out string response);
                return FromString(response);
            }

            /// <summary>
            /// Sets a tool height offset amount in the internal tool library of the MPU
            /// </summary>
            /// <param name="T">The tool to change</param>
            /// <param name="value">The new offset</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks> All values restricted from MIN to MAX string numeric values</remarks>
            public ReturnCode SetToolHeightOffsetAmout(int T, double value)
            {
                const string v_SKINNING_COMMAND = "TOOL_SetToolHeightOffsetAmount_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T + "_" + value, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Sets a tool diameter offset amount for a tool in the internal tool library of the MPU
            /// </summary>
            /// <param name="T">The tool to change</param>
            /// <param name="value">The new offset</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks> All values restricted from MIN to MAX string numeric values</remarks>
            public ReturnCode SetToolDiameterOffsetAmout(int T, double value)
            {
                const string v_SKINNING_COMMAND = "TOOL_SetToolDiameterOffsetAmount_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T + "_" + value, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Sets the tool spindle direction for a tool in the internal tool library of the MPU
            /// </summary>
            /// <param name="T">The tool to change</param>
            /// <param name="dir">The spindle direction associated with the tool</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks> All values restricted from MIN to MAX string numeric values</remarks>
            public ReturnCode SetSpindleDirection(int T, SpindleDirection dir)
            {
                const string v_SKINNING_COMMAND = "TOOL_SetSpindleDirection_";
                // The member name is sent, for example CW, so renaming a SpindleDirection member
                // changes the command.
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T + "_" + dir.ToString(), out string response);
                return FromString(response);
            }

            /// <summary>
            /// Sets the spindle speed (in rev/min) - restricted to integer values in MPU Setup tool info/parameters
            /// </summary>
            /// <param name="T">The tool to change</param>
            /// <param name="speed">The tool spindle speed </param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks> All values restricted from MIN to MAX string numeric values</remarks>
            public ReturnCode SetSpindleSpeed(int T, long speed)
            {
                const string v_SKINNING_COMMAND = "TOOL_SetSpindleSpeed_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T + "_" + speed, out string response);
                return FromString(response);
            }

            /// <summary>
            ///  Sets a tool description for a tool in the Tool Wheel of the internal tool library of the MPU
            /// </summary>
            /// <param name="T">The tool number</param>
            /// <param name="description">The tool description</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks>All values restricted from MIN to MAX string numeric values</remarks>
            public ReturnCode SetToolDescription(int T, string description)
            {
                const string v_SKINNING_COMMAND = "TOOL_SetToolDescription_";
                // The description is appended as is. It is the last field, so underscores in it go
                // along unchanged.
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T + "_" + description, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Sets a tool D number for a tool in the internal tool library of the MPU
            /// </summary>
            /// <param name="T">The tool number </param>
            /// <param name="dia">The tool D number</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks> All values restricted from MIN to MAX string numeric values</remarks>
            public ReturnCode SetToolDNumber(int T, int dia)
            {
                const string v_SKINNING_COMMAND = "TOOL_SetToolDNumber_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T + "_" + dia, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Sets a tool H number for a tool in the internal tool library of the MPU
            /// </summary>
            /// <param name="T">The tool number</param>
            /// <param name="height">The tool H number</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks> All values restricted from MIN to MAX string numeric values</remarks>
            public ReturnCode SetToolHNumber(int T, int height)
            {
                const string v_SKINNING_COMMAND = "TOOL_SetToolHNumber_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T + "_" + height, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Gets the current tool's height value
            /// </summary>
            /// <param name="h_number">The tool's height value in the tool library of the MPU</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks> All values are retained &amp; updated by the MPU software </remarks>
            public ReturnCode GetToolHNumber(out int h_number)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetToolHNumber";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    h_number = 999;
                    return rc;
                }

                h_number = Convert.ToInt32(value);

                return rc;
            }

            /// <summary>
            /// Gets the height value of the selected tool in the tool library of the MPU
            /// </summary>
            /// <param name="T">The tool number</param>
            /// <param name="h_number">The tool's height value</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks> All values are retained &amp; updated by the MPU software </remarks>
            public ReturnCode GetToolHNumber(int T, out int h_number)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetToolHNumber_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    h_number = -999;
                    return rc;
                }

                h_number = Convert.ToInt32(value);

                return rc;
            }

            /// <summary>
            /// Gets the diameter value of the current tool in the tool library of the MPU
            /// </summary>
            /// <param name="d_number">The tool's diameter value</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks> All values are retained &amp; updated by the MPU software </remarks>
            public ReturnCode GetToolDNumber(out int d_number)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetToolDNumber";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    d_number = -999;
                    return rc;
                }

                d_number = Convert.ToInt32(value);

                return rc;
            }

            /// <summary>
            /// Gets the diameter value of the selected tool in the tool library of the MPU
            /// </summary>
            /// <param name="T">The tool number</param>
            /// <param name="d_number">The tool's diameter number</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetToolDNumber(int T, out int d_number)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetToolDNumber_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                {
                    d_number = -999;
                    return rc;
                }

                d_number = Convert.ToInt32(value);

                return rc;
            }
            /// <summary>
            /// Sets the wear adjustment amount for the current tool height or diameter offset
            /// </summary>
            /// <param name="T">The tool number</param>
            /// <param name="type">The wear adjustment type <see cref="ToolWearAdjustmentType"/></param>
            /// <param name="value">The value to adust the height or diameter offset amount for tool</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks> All values restricted from MIN to MAX string numeric values</remarks>
            public ReturnCode SetWearAdjustment(int T, ToolWearAdjustmentType type, double value)
            {
                const string v_SKINNING_COMMAND = "TOOL_SetWearAdjustment_";
                // TOOL_WEAR_ADJUSTMENT_X sends X, and any other value sends Z. The amount is
                // rounded to four decimals, so 0.00125 goes out as 0.0013.
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T + "_" +
                    ((type == ToolWearAdjustmentType.TOOL_WEAR_ADJUSTMENT_X) ? "X" : "Z")
                    + "_" + value.ToString("F4"), out string response);
                return FromString(response);
            }

            /// <summary>
            /// Gets the tool wear value for the corresponding tool stored in the internal tool library of the MPU
            /// </summary>
            /// <param name="T">The tool to change</param>
            /// <param name="type">The wear adjustment type <see cref="ToolWearAdjustmentType"/></param>
            /// <param name="value">The current tool's height or diameter offset amount corresponding
            /// to the given tool/wear adjustment axis</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetWearAdjustment(int T, ToolWearAdjustmentType type, out double value)
            {
                const string v_SKINNING_COMMAND = "TOOL_GetWearAdjustment_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + T + "_" +
                    ((type == ToolWearAdjustmentType.TOOL_WEAR_ADJUSTMENT_X) ? "X" : "Z"), out string response);
                var rc = FromString(response, out string result);
                if (rc != ReturnCode.SUCCESS)
                    value = -999.9;
                else
                {
                    if (!double.TryParse(result, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        value = -999.9;
                    }
                }
                return rc;
            }
        }

        /// <summary>
        /// Namespace class for accessing work coordinate systems (WCS).
        /// <para> Do not construct an object of this type; use the <c>wcs</c> member of the <c>Skinning</c> class to access this object.</para>
        /// Example - getting the active WCS:
        /// <code>
        /// Skinning skinning = new Skinning();
        /// skinning.wcs.GetActiveWcs(out Skinning.Wcs.WCS wcs_number);
        /// </code>
        /// </summary>
        public class Wcs
        {
            /// <summary>
            /// An enum value for the WCS on the machine.
            /// </summary>
            public enum WCS
            {
                /// <summary>
                /// Member position is the zero-based WCS, so WCS_1 is 0. GetActiveWcs relies on
                /// this order.
                /// </summary>
                WCS_1,
                WCS_2,
                WCS_3,
                WCS_4,
                WCS_5,
                WCS_6,
                WCS_7,
                WCS_8,
                WCS_9,
                WCS_10,
                WCS_11,
                WCS_12,
                WCS_13,
                WCS_14,
                WCS_15,
                WCS_16,
                WCS_17,
                WCS_18,
                WCS_UNKNOWN
            }

            private Skinning m_parent;

            /// <summary>
            /// Constructor for the WCS object
            /// </summary>
            /// <param name="parent">The parent object</param>
            public Wcs(Skinning parent)
            {
                m_parent = parent;
            }

            /// <summary>
            /// Gets the active WCS
            /// </summary>
            /// <param name="wcs_number">The active WCS number</param>
            /// <returns></returns>
            public ReturnCode GetActiveWcs(out WCS wcs_number)
            {
                const string v_SKINNING_COMMAND = "WCS_WcsGetActive";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                var rc = FromString(response, out string value);

                if (rc != ReturnCode.SUCCESS)
                {
                    wcs_number = WCS.WCS_UNKNOWN;
                    return rc;
                }

                // Convert.ToInt16 throws on non-numeric text.
                int wcs = Convert.ToInt16(value);
                // The MPU counts from 1, so an answer of 1 gives WCS_1. The cast is not
                // range-checked, and a number outside 1 to 18 gives a value with no member name.
                wcs_number = (WCS)(wcs - 1);
                return rc;
            }

            /// <summary>
            /// Gets the origin of the component concerning the machine axis on a WCS
            /// </summary>
            /// <param name="axis">The axis number</param>
            /// <param name="origin">The axis value of the origin</param>
            /// <returns></returns>
            public ReturnCode GetWorkpieceOrigin(int axis, out double origin)
            {
                const string v_SKINNING_COMMAND = "WCS_WcsGetOrigin_";
                // This overload sends only the axis number, while the two-argument overload puts
                // the WCS first.
                m_parent.SendAndReceive(v_SKINNING_COMMAND + axis, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    origin = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out origin))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        origin = -999.9;
                    }
                }

                return rc;
            }

            /// <summary>
            /// Gets the origin of the component concerning the machine axis on a WCS
            /// </summary>
            /// <param name="wcs">The working coordinate system number (0=current)</param>
            /// <param name="axis">The axis number</param>
            /// <param name="origin">The axis value of the origin</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetWorkpieceOrigin(int wcs, int axis, out double origin)
            {
                const string v_SKINNING_COMMAND = "WCS_WcsGetOrigin_";
                // The WCS comes first, then the axis, so wcs 0 and axis 2 give
                // WCS_WcsGetOrigin_0_2 before the save flag.
                m_parent.SendAndReceive(v_SKINNING_COMMAND + wcs + "_" + axis, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    origin = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out origin))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        origin = -999.9;
                    }
                }

                return rc;
            }

            /// <summary>
            /// Gets the reference on an axis
            /// </summary>
            /// <param name="ret">The reference number</param>
            /// <param name="axis">The axis number</param>
            /// <param name="reference">The axis value of the reference</param>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode GetWorkpieceReference(int ret, int axis, out double reference)
            {
                const string v_SKINNING_COMMAND = "WCS_WcsGetReference_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + ret + "_" + axis, out string response);
                var rc = FromString(response, out string value);
                if (rc != ReturnCode.SUCCESS)
                    reference = -999.9;
                else
                {
                    if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out reference))
                    {
                        rc = ReturnCode.ERROR_CONVERSION;
                        reference = -999.9;
                    }
                }

                return rc;
            }

            /// <summary>
            /// Make the next WCS active
            /// </summary>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode SelectNextWcs()
            {
                const string v_SKINNING_COMMAND = "WCS_WcsSelectNext";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Make the previous WCS active
            /// </summary>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode SelectPrevWcs()
            {
                const string v_SKINNING_COMMAND = "WCS_WcsSelectPrev";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Sets the workpiece origin based on the current location
            /// </summary>
            /// <returns>ReturnCode enum</returns>
            public ReturnCode SetWorkpieceOrigin()
            {
                const string v_SKINNING_COMMAND = "WCS_WcsSetOrigin";
                m_parent.SendAndReceive(v_SKINNING_COMMAND, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Sets the reference base on an axis
            /// </summary>
            /// <param name="ret"> The desired WCS to set the reference base</param>
            /// <param name="axis">The axis value</param>
            /// <param name="point">The reference point</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks>All values restricted from 0 to 7 value</remarks>
            public ReturnCode SetWorkpieceReference(int ret, int axis, double point)
            {
                const string v_SKINNING_COMMAND = "WCS_WcsSetReference_";
                // The point uses default double formatting, without rounding.
                m_parent.SendAndReceive(v_SKINNING_COMMAND + ret + "_" + axis + "_" + point, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Sets the workpiece origin on an axis based on the current location
            /// </summary>
            /// <param name="axis">The axis value to set on origin</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks>All values restricted from 0 to 7 value</remarks>
            public ReturnCode SetWorkpieceOrigin(int axis)
            {
                const string v_SKINNING_COMMAND = "WCS_WcsSetOrigin_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + axis, out string response);
                return FromString(response);
            }

            /// <summary>
            /// Sets the workpiece origin on an axis based on the current location
            /// </summary>
            /// <param name="wcs">The desired WCS to set the workpiece axis origin</param>
            /// <param name="axis">The axis value to set on origin</param>
            /// <returns>ReturnCode enum</returns>
            /// <remarks>All values restricted from 0 to 7 value</remarks>
            public ReturnCode SetWorkpieceOrigin(int wcs, int axis)
            {
                const string v_SKINNING_COMMAND = "WCS_WcsSetOrigin_";
                m_parent.SendAndReceive(v_SKINNING_COMMAND + wcs + "_" + axis, out string response);
                return FromString(response);
            }

        }

        #region RETURN CODE FUNCTIONS

        /// <summary>
        /// Return Type handler for returning parsed state codes from the MPU <see cref="ReturnCode"/>
        /// </summary>
        /// <param name="response"> The response given back from the MPU -- Parsed Enum</param>
        /// <returns><see cref="ReturnCode"/></returns>
        private static ReturnCode FromString(string response)
        {
            // A null line means the reader reached the end of the stream. The exact error texts
            // are matched before the SUCCESS test, so a line that equals a listed error is never
            // read as success.
            if (response == null)
                return ReturnCode.ERROR_UNKNOWN;
            if (response == "PIPEISBROKEN")
                return ReturnCode.ERROR_PIPE_IS_BROKEN;
            if (response == "ERROR_INVALID_ARGUMENT")
                return ReturnCode.ERROR_INVALID_ARGUMENT;
            if (response == "ERROR_INVALID_AXIS")
                return ReturnCode.ERROR_INVALID_AXIS;
            if (response == "ERROR_JOB_IN_PROGRESS")
                return ReturnCode.ERROR_JOB_IN_PROGRESS;
            if (response == "ERROR_SEND_COMMAND")
                return ReturnCode.ERROR_SEND_COMMAND;
            if (response == "ERROR_SEND_PID_SETUPS")
                return ReturnCode.ERROR_SEND_PID_SETUPS;
            if (response == "ERROR_SEND_SETUPS")
                return ReturnCode.ERROR_SEND_SETUPS;
            if (response == "ERROR_OUT_OF_RANGE")
                return ReturnCode.ERROR_OUT_OF_RANGE;
            if (response == "ERROR_VALIDATION")
                return ReturnCode.ERROR_VALIDATION;
            if (response == "ERROR_INVALID_REQUEST")
                return ReturnCode.ERROR_INVALID_REQUEST;

            // Success is a substring match anywhere in the line, so SUCCESS_12 passes, and so does
            // any other text that contains SUCCESS. MPU error strings not listed above give
            // STATUS_UNKNOWN.
            if (response.IndexOf("SUCCESS") != -1)
                return ReturnCode.SUCCESS;

            return ReturnCode.STATUS_UNKNOWN;
        }

        /// <summary>
        /// Return Type handler for returning strings from the MPU <see cref="ReturnCode"/>
        /// </summary>
        /// <param name="response"> The response to convert. This will be the return value of all MPU functions <see cref="string"/></param>
        /// <param name="value"> If any value was received from the MPU (if success)</param>
        /// <returns> The return code from the MPU function <see cref="ReturnCode"/> </returns>
        private static ReturnCode FromString(string response, out string value)
        {
            // The value starts empty, so every failure path hands the caller an empty string,
            // never null. Getters that compare the value against fixed words therefore fall
            // through to their UNKNOWN results.
            value = "";

            if (response == null)
                return ReturnCode.ERROR_UNKNOWN;
            if (response == "PIPEISBROKEN")
                return ReturnCode.ERROR_PIPE_IS_BROKEN;
            if (response == "ERROR_INVALID_ARGUMENT")
                return ReturnCode.ERROR_INVALID_ARGUMENT;
            if (response == "ERROR_INVALID_AXIS")
                return ReturnCode.ERROR_INVALID_AXIS;
            if (response == "ERROR_JOB_IN_PROGRESS")
                return ReturnCode.ERROR_JOB_IN_PROGRESS;
            if (response == "ERROR_SEND_COMMAND")
                return ReturnCode.ERROR_SEND_COMMAND;
            if (response == "ERROR_SEND_PID_SETUPS")
                return ReturnCode.ERROR_SEND_PID_SETUPS;
            if (response == "ERROR_SEND_SETUPS")
                return ReturnCode.ERROR_SEND_SETUPS;
            if (response == "ERROR_OUT_OF_RANGE")
                return ReturnCode.ERROR_OUT_OF_RANGE;
            if (response == "ERROR_INVALID_REQUEST")
                return ReturnCode.ERROR_INVALID_REQUEST;
            if (response == "ERROR_VALIDATION")
                return ReturnCode.ERROR_VALIDATION;

            if (response.IndexOf("SUCCESS") != -1)
            {
                // Only the second underscore field is returned: SUCCESS_12.5 gives 12.5, but
                // SUCCESS_a_b gives only a. Callers that need text containing '_' split the raw
                // response themselves. A bare SUCCESS leaves the value empty.
                string[] result = response.Split('_');
                if (result.Length > 1)
                    value = result[1];

                return ReturnCode.SUCCESS;
            }

            return ReturnCode.STATUS_UNKNOWN;
        }

        #endregion
    }

}
