using System;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// "Error reading {0} &quot;{1}&quot;: \n{2}" 
    /// </summary>
    /// <remarks>
    /// Object messages are warning messages that notify about problems of the affected 
    /// Object that do not stop the import.
    /// </remarks>
    public class FileReadingWarningMessage : WarningMessage
    {
        public FileReadingWarningMessage(String elementName, String elementType, String message)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1028;
	        DialogFormat = DialogFormat.Task;
	        // Parameters are added by placeholder position, not in constructor order: elementType
	        // fills {0}, elementName the quoted {1}, and message {2}.
	        AddParameter(elementType);
	        AddParameter(elementName);
	        AddParameter(message);
		}
    }
}




// ========== END OF FILE ==========
