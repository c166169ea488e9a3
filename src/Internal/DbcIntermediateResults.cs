using torneTec.SystemDesk.Entities.Projects;
using torneTec.SystemDesk.Entities.Systems;
using torneTec.SystemDesk.ImportExportBasics;
using torneTec.SystemDesk.Plugins.ImportExport.BusImExportHelper;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Internal
{
	/// <summary>
	/// This class can be used to store temporarily store converted or mapped values prior to confirmation by the user.
	/// </summary>
	public class DbcIntermediateResults : IntermediateResults
	{
		#region members
		private SystemValue rootSystem;

		/// <summary>
		/// Stays null until the user confirms the mapping dialog, and is reset to null by Clear.
		/// </summary>
		private IBusImportMapping busImportMapping;

		/// <summary>
		/// Used after confirmation to clear this name from the target's communication folders.
		/// </summary>
		private string importedName;
		#endregion

		#region CTOR
		public DbcIntermediateResults(DbcImportPlugin parent)
		{
		}
		#endregion

		#region method
		/// <summary>
		/// Resets all stored results to make sure they haven't further big objects alive.
		/// This is automatically called after a successful import.
		/// </summary>
		override public void Clear()
		{
			// A fresh empty system replaces the old one instead of null, so RootSystem stays
			// non-null after Clear.
			rootSystem = new SystemValue("System", (Folder) null);

			busImportMapping = null;
		}
		#endregion

		#region propertie
		/// <summary>
		/// Gets or sets the root system created.
		/// </summary>
		/// <value>The root system.</value>
		public SystemValue RootSystem 
		{
			get { return rootSystem; }
			set { rootSystem = value; }
		}
		/// <summary>
		/// Gets or sets the bus import mapping created.
		/// </summary>
		/// <value>The bus import mapping.</value>
		public IBusImportMapping BusImportMapping 
		{
			get { return busImportMapping; }
			set { busImportMapping = value; }
		}

		public string ImportedName
		{
			get { return importedName; }
			set { importedName = value; }
		}
		#endregion
	}
}
