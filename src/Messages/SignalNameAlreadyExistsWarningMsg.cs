using System;
using torneTec.SystemDesk.Core;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// {0}: "The signal &apos;{0}&apos; is used in different IPdus. It is renamed to &apos;{0}_1&apos; to ensure uniqueness of names." 
    /// </summary>
    /// <remarks>
    /// Failure messages are sub-messages of some error/warning message caused by failures
    /// of some sub-level command.
    /// </remarks>
    public class SignalNameAlreadyExistsWarningMsg : RawMessage
    {
        public SignalNameAlreadyExistsWarningMsg(String signalName)
            : base(Severity.Warning)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1013;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(signalName);
		}
    }
}




// ========== END OF FILE ==========
