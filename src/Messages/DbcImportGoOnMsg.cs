using torneTec.SystemDesk.Core;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// "Objects that could not be imported:&quot;" 
    /// </summary>
    /// <remarks>
    /// Header System are headers under which file-related messages are included.
    /// </remarks>
    public class DbcImportGoOnMsg : RawMessage
    {
        public DbcImportGoOnMsg()
            : base(Severity.CriticalError)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1007;
	        DialogFormat = DialogFormat.ContinueTaskCancelTask;
		}
    }
}




// ========== END OF FILE ==========
