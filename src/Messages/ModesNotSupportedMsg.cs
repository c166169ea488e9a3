using System;
using torneTec.SystemDesk.Core;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// {0}: "Modes are not supported. Signal &apos;{0}&apos; is used in more than one mode. There are multiple definitions of this signal." 
    /// </summary>
    /// <remarks>
    /// Failure messages are sub-messages of some error/warning message caused by failures
    /// of some sub-level command.
    /// </remarks>
    public class ModesNotSupportedMsg : RawMessage
    {
        public ModesNotSupportedMsg(String signalName)
            : base(Severity.Warning)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1006;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(signalName);
		}
    }
}




// ========== END OF FILE ==========
