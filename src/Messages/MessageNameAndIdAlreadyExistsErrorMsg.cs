using System;
using torneTec.SystemDesk.Core;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// {0}: "&apos;{0}&apos; is already in use by another IPdu. The IPdu id &lt; {1 } &gt; cannot be assigned twice. The network node names from the new IPdu will be added to the existing IPdu definition. The IPdu &apos;{0}&apos; was not imported." 
    /// </summary>
    /// <remarks>
    /// Other messages are messages explaining some topic to the user that are not directly 
    /// caused by the action currently being performed.
    /// </remarks>
    public class MessageNameAndIdAlreadyExistsErrorMsg : RawMessage
    {
        public MessageNameAndIdAlreadyExistsErrorMsg(String messageIPduName, Int32 messageId)
            : base(Severity.Error)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1020;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(messageIPduName);
	        AddParameter(messageId.ToString());
		}
    }
}




// ========== END OF FILE ==========
