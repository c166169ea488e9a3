/*
 * Exposes the protected converter, result viewer, distributor, intermediate results and file
 * selector of one shared DbcImportPlugin to the tests through static helpers. Import writes DBC
 * text to a temp file and passes its path to the converter, and the entries that this call adds to
 * MessageForwarder.Log become Messages. ShowResults answers the modal mapping dialog with a
 * WinForms timer. Parallel test runs are turned off because every test uses Instance and the same
 * static log.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.Communication;
using torneTec.SystemDesk.Plugins.ImportExport.BusImExportHelper;
using torneTec.SystemDesk.Plugins.ImportExport.DbcImport;
using torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Internal;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DbcImport.Tests
{
    /// <summary>
    /// The one plug-in of the test run (the parser's events are static), opened up to its converter, viewer and distributor.
    /// </summary>
    internal sealed class TestPlugin : DbcImportPlugin
    {
        /// <summary>
        /// An empty VERSION string followed by the two nodes Engine and Dash that the test frames
        /// send and receive.
        /// </summary>
        internal const string Nodes = "VERSION \"\"\nBU_: Engine Dash\n";

        internal static readonly TestPlugin Instance = new TestPlugin();

        /// <summary>
        /// Gets the messages submitted during the last import.
        /// </summary>
        internal static List<RawMessage> Messages { get; private set; }

        internal static DbcIntermediateResults Results
        {
            get { return Instance.intermediateResults; }
        }

        internal static string FileFilter
        {
            get { return Instance.importFileSelector.Filter; }
        }

        internal static DbcIntermediateResults Import(string dbc, string fileName = "Net")
        {
            // The file name becomes the cluster name, and each call overwrites any earlier file
            // with that name.
            var path = Path.Combine(Path.GetTempPath(), fileName + ".dbc");
            File.WriteAllText(path, dbc);
            return ImportFiles(path);
        }

        internal static DbcIntermediateResults ImportFiles(params string[] files)
        {
            // Only entries added after this count are kept; if the log holds 7 entries and the
            // import adds 2, Messages gets entries 8 and 9.
            var first = MessageForwarder.Log.Count;
            // A failed import yields null, and the cast passes that null on.
            var results = (DbcIntermediateResults)Instance.converter.Import(files);
            Messages = MessageForwarder.Log.Skip(first).ToList();
            return results;
        }

        /// <summary>
        /// Shows the results and answers the mapping dialog with OK or Cancel.
        /// </summary>
        internal static bool ShowResults(bool accept)
        {
            // The viewer blocks until its dialog closes, so the timer is started before the call
            // and ticks inside the dialog's message loop every 50 ms.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var dialog = Application.OpenForms.OfType<BusImportMappingForm>().FirstOrDefault();
                if (dialog != null)
                {
                    // Stopping before the click means the dialog is answered once only.
                    timer.Stop();
                    (accept ? dialog.AcceptButton : dialog.CancelButton).PerformClick();
                }
            };
            timer.Start();
            // The timer is disposed after the viewer returns, also when no dialog ever opened.
            using (timer)
            {
                return Instance.resultViewer.ShowResults(Instance.intermediateResults);
            }
        }

        internal static bool Distribute()
        {
            return Instance.distributor.Distribute();
        }

        internal static CommunicationFolderValue Folder(DbcIntermediateResults results, string name)
        {
            // Single throws unless the results hold exactly one top-level communication folder and
            // one subfolder with this name.
            return results.RootSystem.NetworkCommunication.ContainingFolders.Single().ContainingFolders.Single(folder => folder.Name == name);
        }

        internal static SignalIPduValue IPdu(DbcIntermediateResults results, string name)
        {
            return Folder(results, "SignalIPdus").SignalIPdus.Single(iPdu => iPdu.Name == name);
        }

        internal static ISignalToIPduMappingValue Mapping(SignalIPduValue iPdu, string name)
        {
            return iPdu.SignalToPduMappings.Single(mapping => mapping.Name == name);
        }
    }
}
