using System;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// {0}: "Mixed Byte Orderings in Multiplex Signal Group {0} of Message &quot;{1}&quot;  are not supported." 
    /// </summary>
    /// <remarks>
    /// Failure messages are sub-messages of some error/warning message caused by failures
    /// of some sub-level command.
    /// </remarks>
    public class MixedByteOrderInMultiplexedPartWarningMessage : RawMessage
    {
        public MixedByteOrderInMultiplexedPartWarningMessage(BaseElement multiplexedPart, BaseElement multiplexedIPDu)
            : base(Severity.Warning)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1012;
	        DialogFormat = DialogFormat.Task;
            string elementName, stringResourceKey, fileContext;
            EntityMessageHelper.GetEntityMessageInfos(multiplexedPart, out elementName, out stringResourceKey, out fileContext);
            if (!string.IsNullOrEmpty(elementName))
            {
                AddParameter(stringResourceKey, elementName);
            }
            else
            {
                AddParameter(stringResourceKey);
            }

            EntityMessageHelper.GetEntityMessageInfos(multiplexedIPDu, out elementName, out stringResourceKey, out fileContext);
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
