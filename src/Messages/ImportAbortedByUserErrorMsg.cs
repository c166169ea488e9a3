using torneTec.SystemDesk.Core;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// "Import was aborted by user." 
    /// </summary>
    /// <remarks>
    /// Other messages are messages explaining some topic to the user that are not directly 
    /// caused by the action currently being performed.
    /// </remarks>
    public class ImportAbortedByUserErrorMsg : RawMessage
    {
        public ImportAbortedByUserErrorMsg()
            : base(Severity.Error)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1010;
	        DialogFormat = DialogFormat.Task;
		}
    }
}




// ========== END OF FILE ==========
