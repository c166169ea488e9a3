using System;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// "Attribute {0} of Object {1}. The MessageId is Unknown. No Defaults were generated!" 
    /// </summary>
    /// <remarks>
    /// Object messages are warning messages that notify about problems of the affected 
    /// Object that do not stop the import.
    /// </remarks>
    public class BAKeyWordAttributeMessageIDUnknownWarningMessage : WarningMessage
    {
        public BAKeyWordAttributeMessageIDUnknownWarningMessage(String attributeName, String messageId)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1026;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(attributeName);
	        AddParameter(messageId);
		}
    }
}




// ========== END OF FILE ==========
