using System;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// "{0}, in line {1}." 
    /// </summary>
    /// <remarks>
    /// Object messages are warning messages that notify about problems of the affected 
    /// Object that do not stop the import.
    /// </remarks>
    public class DbcFileWarningMessage : WarningMessage
    {
        public DbcFileWarningMessage(String warning, int line)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1005;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(warning);
	        AddParameter(line.ToString());
		}
    }
}




// ========== END OF FILE ==========
