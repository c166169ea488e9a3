// Stand-in for the maker's bus import/export helper: the dialog that maps an import onto the target system.
using System.Linq;
using System.Windows.Forms;
using torneTec.SystemDesk.Entities.Systems;
using torneTec.SystemDesk.ImportExportBasics.ImportWizard;

namespace torneTec.SystemDesk.Plugins.ImportExport.BusImExportHelper
{
    /// <summary>
    /// Lists what the imported system holds and the target it goes into; OK accepts the mapping.
    /// </summary>
    public class BusImportMappingForm : Form
    {
        private readonly SystemValue source;
        private readonly SystemValue target;

        public BusImportMappingForm(SystemValue source, SystemValue target, RpDialogManager dialogManager)
        {
            this.source = source;
            this.target = target;
            Text = "Bus Import Mapping";

            var content = new ListBox { Dock = DockStyle.Fill };
            content.Items.AddRange(source.HardwareTopology.Clusters.Select(cluster => "Cluster " + cluster.Name)
                .Concat(source.HardwareTopology.EcuInstances.Select(ecu => "ECU " + ecu.Name))
                .Concat(source.NetworkCommunication.ContainingFolders.Select(folder => "Communication folder " + folder.Name))
                .ToArray<object>());
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { cancel, ok });

            Controls.Add(content);
            Controls.Add(buttons);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = "Import into system '" + target.Name + "':" });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Gives the mapping of the imported system onto the target.
        /// </summary>
        public IBusImportMapping GetBusImportMapping()
        {
            return new BusImportMapping(source, target);
        }
    }
}
