// Stand-in for the SystemDesk host program: loads the DBC import plug-in and runs it on a target system.
using System;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.MessageHelper;
using torneTec.SystemDesk.Entities.Systems;
using torneTec.SystemDesk.Plugins.ImportExport.DbcImport;

namespace torneTec.SystemDesk.Host
{
    /// <summary>
    /// Creates the plug-in, sets a new system as its import target and imports the DBC file named on the command line
    /// (the file dialog where none is named).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var plugin = new DbcImportPlugin();
            var target = new SystemValue("System", null);
            plugin.ImportTarget = target;
            Console.WriteLine(plugin.Name + ": " + plugin.Caption);

            if (!plugin.CanImport(target, null))
            {
                Console.WriteLine("The DBC import is not available: it needs the bus import licence.");
                return 1;
            }

            SubmittedMessageAdapter messages;
            var imported = args.Length > 0 ? plugin.DoImportNonInteractive(args[0], out messages) : plugin.DoImport(null, out messages);
            foreach (var message in messages.Messages)
            {
                Console.WriteLine(message.Severity + ": " + MessageForwarder.GetMessageText(message));
            }
            foreach (var cluster in target.HardwareTopology.Clusters)
            {
                Console.WriteLine("Cluster " + cluster.Name);
            }
            foreach (var ecu in target.HardwareTopology.EcuInstances)
            {
                Console.WriteLine("ECU " + ecu.Name);
            }
            foreach (var folder in target.NetworkCommunication.ContainingFolders)
            {
                Console.WriteLine("Communication folder " + folder.Name);
            }
            return imported ? 0 : 2;
        }
    }
}
