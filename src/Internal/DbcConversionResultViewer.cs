/*
 * Shows the converted DBC result in a bus import mapping dialog and stores the mapping the user
 * confirms. ShowResults first checks that the converted root system has network communication with
 * at least one folder. It then gives the import target system communication and topology
 * containers if they are absent, and opens the form. Only on OK does it save the mapping into the
 * results, call ClearAssociatedCommunicationFolderImportedName with the imported name, and return
 * true.
 */
using System;
using System.Linq;
using torneTec.SystemDesk.Entities.Communication;
using torneTec.SystemDesk.ImportExportBasics;
using torneTec.SystemDesk.Entities.Projects;
using torneTec.SystemDesk.Entities.Topology;
using torneTec.SystemDesk.Entities.Systems;
using torneTec.SystemDesk.Plugins.ImportExport.BusImExportHelper;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Internal
{
	/// <summary>
	/// This class can be used to show intermediate results to the user and to ask question concerning this.
	/// </summary>
	class DbcConversionResultViewer : IntermediateResultViewer
	{
		#region Members
		private readonly DbcImportPlugin parent;
		#endregion
		#region CTOR

		public DbcConversionResultViewer(DbcImportPlugin parent)
		{
			this.parent = parent;
		}
		#endregion
		#region Overwritten methods

		/// <summary>
		/// Both casts throw InvalidCastException if results is not DbcIntermediateResults or
		/// ImportTarget is not a SystemValue.
		/// </summary>
		public override bool ShowResults( IntermediateResults results)
		{
			SystemValue sysVal = ((DbcIntermediateResults)results).RootSystem;

			if (sysVal == null ||
			    sysVal.NetworkCommunication == null ||
			    sysVal.NetworkCommunication.ContainingFolders.Count < 1) return false;

			SystemValue container = (SystemValue)this.parent.ImportTarget;

			if (container.NetworkCommunication == null)
				container.TrySetNetworkCommunication(new CommunicationValue(container));

			if (container.HardwareTopology == null)
				container.TrySetHardwareTopology(new TopologyValue(container));

			using (var dlg =	new BusImportMappingForm(sysVal, container, parent.RpDialogManager))
			{
				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					((DbcIntermediateResults)results).BusImportMapping = dlg.GetBusImportMapping();
					var importedName = ((DbcIntermediateResults)results).ImportedName;
					BusImportMapping.ClearAssociatedCommunicationFolderImportedName(container.NetworkCommunication, importedName);
					return true;
				}
			}
			// Cancelling leaves BusImportMapping untouched, but any containers created above stay
			// on the target.
			return false;
		}

		#endregion
	}
}
