using System;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// {0}: "Network node &quot;{0}&quot; is signal type in a multiplex signal group. Modes are not supported. There are multiple SG_ definitions of network node &quot;{0}&quot;." 
    /// </summary>
    /// <remarks>
    /// Failure messages are sub-messages of some error/warning message caused by failures
    /// of some sub-level command.
    /// </remarks>
    public class SignalTypeMsg : RawMessage
    {
        public SignalTypeMsg(String signalName)
            : base(Severity.Warning)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1008;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(signalName);
		}
    }
}




// ========== END OF FILE ==========
