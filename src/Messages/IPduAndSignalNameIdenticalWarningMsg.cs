using System;
using torneTec.SystemDesk.Core;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// {0}: "The name of the Message IPdu &apos;{0}&apos; and the name of the Signal IPdu of the static part are identical. Name of the Message IPdu changed to &apos;{0}1&apos;" 
    /// </summary>
    /// <remarks>
    /// Failure messages are sub-messages of some error/warning message caused by failures
    /// of some sub-level command.
    /// </remarks>
    public class IPduAndSignalNameIdenticalWarningMsg : RawMessage
    {
        public IPduAndSignalNameIdenticalWarningMsg(String messageIPduName)
            : base(Severity.Warning)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1014;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(messageIPduName);
		}
    }
}




// ========== END OF FILE ==========
