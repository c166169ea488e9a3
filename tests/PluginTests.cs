/*
 * These xUnit tests drive the DBC import plug-in through the static helpers of TestPlugin. Each
 * test writes DBC text to a temp file, imports it, then checks the intermediate results and the
 * messages logged during that import. The tests cover the plug-in's name and argument checks,
 * statement-level and file-level faults, the mapping dialog of the result viewer, and the
 * distributor filling a target system. Every test shares the single Instance, its ImportTarget and
 * its intermediate results, so tests that depend on a target set it themselves.
 */
using System;
using System.IO;
using System.Linq;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.MessageHelper;
using torneTec.SystemDesk.Entities.Projects;
using torneTec.SystemDesk.Entities.Systems;
using torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages;
using Xunit;
using static DbcImport.Tests.TestPlugin;

namespace DbcImport.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// One frame A with id 100 and 8 bytes, sent by Engine, carrying an 8-bit signal S from bit
        /// 0 that Dash receives; both nodes are declared in Nodes.
        /// </summary>
        private const string Message = "BO_ 100 A: 8 Engine\n SG_ S : 0|8@1+ (1,0) [0|0] \"\" Dash\n";

        [Fact]
        public void PluginPresentsItselfAndRefusesWithoutLicence()
        {
            var plugin = Instance;
            Assert.Equal("DBC Import", plugin.Name);
            Assert.Equal("DBC File...", plugin.Caption);
            Assert.Equal("DBC files (*.dbc)|*.dbc", FileFilter);

            // CanImport throws only for a null first argument; with a null second argument it
            // refuses both a folder and a system value.
            Assert.Throws<ArgumentNullException>(() => plugin.CanImport(null, null));
            Assert.False(plugin.CanImport(new Folder(), null));
            Assert.False(plugin.CanImport(new SystemValue("Target", null), null));

            SubmittedMessageAdapter messages;
            plugin.ImportTarget = new Folder();
            // A Folder target is rejected, and even a SystemValue target still gives
            // ArgumentException for a null path and for non-interactive import.
            Assert.Throws<ArgumentException>(() => plugin.DoImportNonInteractive("Net.dbc", out messages));
            plugin.ImportTarget = new SystemValue("Target", null);
            Assert.Throws<ArgumentException>(() => plugin.DoImport(null, out messages));
            Assert.Throws<ArgumentException>(() => plugin.DoImportNonInteractive("Net.dbc", out messages));
        }

        /// <summary>
        /// Each row gives statements appended to Nodes, the type of the first logged message, and
        /// whether the import fails, which shows as a null result.
        /// </summary>
        [Theory]
        [InlineData("BO_ 100 A: 8 Ghost\n", typeof(BOKeyWordSenderNodeUnknownErrorMessage), true)]
        [InlineData(Message + "BO_ 101 A: 8 Engine\n", typeof(BOKeyWordIPDuNameAlreadyExistsErrorMessage), true)]
        [InlineData(Message + "BO_ 101 B: 8 Engine\n SG_ T : 0|8@1+ (1,0) [0|0] \"\" Ghost\n", typeof(BOKeyWordNodeUnknownErrorMessage), true)]
        [InlineData(Message + "BO_ 100 B: 8 Engine\n", typeof(MessageIdAlreadyExistsWarningMessage), false)]
        [InlineData("BO_ 100 A: 1 Engine\n SG_ S : 4|8@1+ (1,0) [0|0] \"\" Dash\n", typeof(AddSignalToIPDuErrorMessage), false)]
        [InlineData(Message + " SG_ S : 8|8@1+ (1,0) [0|0] \"\" Dash\n", typeof(AddSignalToIPDuErrorMessage), false)]
        public void FaultyStatementsGiveTheirMessage(string messages, Type messageType, bool fails)
        {
            // Messages is refilled by this call, so the later assertion sees only this import's
            // log.
            var results = Import(Nodes + messages);

            Assert.Equal(fails, results == null);
            Assert.IsType(messageType, Messages.First());
        }

        [Fact]
        public void ImportReportsFileLevelFaults()
        {
            // A non-empty version string is refused, while the empty one in Nodes is accepted.
            Assert.Null(Import("VERSION \"1.0\"\n"));
            Assert.IsType<VersionKeyWordNotWellFormedErrorMessage>(Messages.Single());

            Assert.Null(Import(Nodes + "BO_ 100 A: 8 Engine\n SG_ S : 0|8@1+ (1,0) [0|0] \"\" Dash\n SG_ Broken\n"));
            Assert.Equal(new[] { "Syntax error in SG_ statement", "5" }, Assert.IsType<InvalidDbcFileErrorMessage>(Messages.Single()).Parameters);

            // The directory does not exist, so the file cannot be opened and an Error-severity
            // ImportNotPossibleMessage is logged instead of a parse fault.
            Assert.Null(ImportFiles(Path.Combine(Path.GetTempPath(), "missing", "None.dbc")));
            var notPossible = Assert.IsType<ImportNotPossibleMessage>(Messages.Single());
            Assert.Equal("DBC_ERROR_FILE_COULD_NOT_BE_OPENED_FOR_PARSING", notPossible.Parameters.Single());
            Assert.Equal(Severity.Error, notPossible.Severity);

            // A signal named like its frame A still imports but logs a reading warning about
            // ISignalTriggering.
            Assert.NotNull(Import(Nodes + "BO_ 100 A: 8 Engine\n SG_ A : 0|8@1+ (1,0) [0|0] \"\" Dash\n"));
            var readingWarning = Assert.IsType<FileReadingWarningMessage>(Messages.Single());
            Assert.Equal(new[] { "ISignalTriggering", "'ISignalTriggering'" }, readingWarning.Parameters.Take(2));

            Assert.NotNull(Import(Nodes + "#---\n" + Message + "FOO_ 1\n"));
            var warning = Assert.IsType<DbcFileWarningMessage>(Messages.Single());
            Assert.Equal(new[] { "Unknown keyword or EOF without CR&LF in line 3", "3" }, warning.Parameters);
            Assert.Equal("6", warning.Children.Single().Parameters[1]);

            // With no paths at all the converter throws instead of logging.
            Assert.Throws<ArgumentException>(() => ImportFiles());
        }

        [Fact]
        public void ResultViewerAsksForTheMapping()
        {
            var target = new SystemValue("Target", null);
            Instance.ImportTarget = target;
            // With cleared results the viewer returns false even when the dialog would be
            // accepted.
            Results.Clear();
            Assert.False(ShowResults(true));

            Import(Nodes + Message);
            // Cancel leaves no mapping; OK creates one aimed at the ImportTarget.
            Assert.False(ShowResults(false));
            Assert.Null(Results.BusImportMapping);
            Assert.True(ShowResults(true));
            Assert.Same(target, Results.BusImportMapping.Target);
        }

        [Fact]
        public void DistributorWritesTheImportIntoTheTarget()
        {
            var target = new SystemValue("Target", null);
            Instance.ImportTarget = target;
            Import(Nodes + Message);
            Assert.True(ShowResults(true));
            Assert.True(Distribute());
            // The cluster takes its name from the file name Net.dbc.
            Assert.Equal("Net", target.HardwareTopology.Clusters.Single().Name);

            // A second file, Other.dbc, is distributed into the same target without showing the
            // viewer again.
            Import(Nodes + Message, "Other");
            Assert.True(Distribute());
            Assert.Equal(new[] { "Net", "Other" }, target.HardwareTopology.Clusters.Select(cluster => cluster.Name));
            // The ECUs Engine and Dash appear once even though both files declare them.
            Assert.Equal(new[] { "Engine", "Dash" }, target.HardwareTopology.EcuInstances.Select(ecu => ecu.Name));
            Assert.Equal(new[] { "Net", "Other" }, target.NetworkCommunication.ContainingFolders.Select(folder => folder.Name));
            // The second communication folder, Other, holds the SignalIPdus folder with frame A.
            Assert.Equal("A", target.NetworkCommunication.ContainingFolders[1].ContainingFolders.Single(folder => folder.Name == "SignalIPdus").SignalIPdus.Single().Name);
        }
    }
}
