using System;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// "Cannot add signal {0} to IPdu {1}." 
    /// </summary>
    /// <remarks>
    /// Object messages are failure messages signaling an error whose cause is 
    /// a mis-behaviour of the affected object.
    /// </remarks>
    public class AddSignalToIPDuErrorMessage : ErrorMessage
    {
        public AddSignalToIPDuErrorMessage(String signalName, BaseElement signalIPDu)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1015;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(signalName);
            string elementName, stringResourceKey, fileContext;
            EntityMessageHelper.GetEntityMessageInfos(signalIPDu, out elementName, out stringResourceKey, out fileContext);
            if (!string.IsNullOrEmpty(elementName))
            {
                
                AddParameter(stringResourceKey, elementName);
            }
            else
            {
                AddParameter(stringResourceKey);
            }
		}
    }
}




// ========== END OF FILE ==========
