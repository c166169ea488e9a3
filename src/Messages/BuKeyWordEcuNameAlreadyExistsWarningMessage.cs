using System;
using torneTec.SystemDesk.Core;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// {0}: "Network node &apos;{0}&apos; is renamed to &apos;{0}&apos; to ensure uniqueness of names." 
    /// </summary>
    /// <remarks>
    /// Failure messages are sub-messages of some error/warning message caused by failures
    /// of some sub-level command.
    /// </remarks>
    public class BUKeyWordEcuNameAlreadyExistsWarningMessage : RawMessage
    {
        public BUKeyWordEcuNameAlreadyExistsWarningMessage(String nodeName, String ecuName, String substituteName)
            : base(Severity.Warning)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1016;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(nodeName);
	        AddParameter(ecuName);
	        AddParameter(substituteName);
		}
    }
}




// ========== END OF FILE ==========
