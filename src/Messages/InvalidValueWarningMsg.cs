using System;
using torneTec.SystemDesk.Core;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// {0}: "Value {0} not allowed for parameter &quot;{0}&quot;" 
    /// </summary>
    /// <remarks>
    /// Failure messages are sub-messages of some error/warning message caused by failures
    /// of some sub-level command.
    /// </remarks>
    public class InvalidValueWarningMsg : RawMessage
    {
        public InvalidValueWarningMsg(Double value, String parameterName)
            : base(Severity.Warning)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1018;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(value.ToString());
	        AddParameter(parameterName);
		}
    }
}




// ========== END OF FILE ==========
