using System;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// "Attribute definition &quot;{0}&quot; is not supported by the importer" 
    /// </summary>
    /// <remarks>
    /// Object messages are warning messages that notify about problems of the affected 
    /// Object that do not stop the import.
    /// </remarks>
    public class BAKeyWordAttributeUnsupportedWarningMessage : WarningMessage
    {
        public BAKeyWordAttributeUnsupportedWarningMessage(String attributeName)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1027;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(attributeName);
		}
    }
}




// ========== END OF FILE ==========
