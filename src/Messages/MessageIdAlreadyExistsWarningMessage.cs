using System;
using torneTec.SystemDesk.Core;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// {0}: "&apos;{0}&apos; is a multiple used CAN identifier. &apos;{1}&apos; will be overridden. &apos;{2}&apos; references the signal." 
    /// </summary>
    /// <remarks>
    /// Failure messages are sub-messages of some error/warning message caused by failures
    /// of some sub-level command.
    /// </remarks>
    public class MessageIdAlreadyExistsWarningMessage : RawMessage
    {
        public MessageIdAlreadyExistsWarningMessage(String messageId, String newMessageIPduName, String oldMessageIPduName)
            : base(Severity.Warning)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1011;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(messageId);
	        AddParameter(newMessageIPduName);
	        AddParameter(oldMessageIPduName);
		}
    }
}




// ========== END OF FILE ==========
