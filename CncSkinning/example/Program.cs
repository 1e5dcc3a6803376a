using System;
using CncSkinning;

namespace CncSkinning.Example
{
    /// <summary>
    /// CncSkinning's example: connects to the CNC12 MPU, prints the machine type, the current tool and the local DRO,
    /// then adds its first argument, if given, to the message window and prints the messages
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            Skinning skinning = new Skinning();
            // When no pipe answered, every subsystem member such as system and tool is left unset,
            // so the program has to stop here before touching any of them.
            if (!skinning.IsConstructed())
            {
                Console.Error.WriteLine("No CNC12 MPU answered on its skinning pipes.");
                return 1;
            }

            // Return codes are ignored here. On failure the out values keep the library's
            // fallbacks, such as UNKNOWN, -999 or an empty description.
            skinning.system.GetMachineType(out Skinning.Sys.MachineTypes machine);
            Console.WriteLine("Machine type: " + machine);

            skinning.tool.GetToolNumber(out int tool_number);
            skinning.tool.GetToolDescription(out string description);
            Console.WriteLine("Tool: " + tool_number + " " + description);

            skinning.dro.GetDro(Skinning.Dro.DroCoordinates.DRO_LOCAL, out Tuple<string, string, string>[] dro_strings);
            foreach (Tuple<string, string, string> axis in dro_strings)
                Console.WriteLine("DRO: " + axis.Item1 + " " + axis.Item2 + " " + axis.Item3);

            if (args.Length > 0)
                skinning.message_window.AddMessage(args[0]);
            skinning.message_window.GetMessages(out string[] messages);
            foreach (string message in messages)
                Console.WriteLine("Message: " + message);

            return 0;
        }
    }
}
