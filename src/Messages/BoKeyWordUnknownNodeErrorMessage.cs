using System;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// "Object {0} is in conflict with a Network Node, so the object could not be imported." 
    /// </summary>
    /// <remarks>
    /// Object messages are failure messages signaling an error whose cause is 
    /// a mis-behaviour of the affected object.
    /// </remarks>
    public class BOKeyWordNodeUnknownErrorMessage : ErrorMessage
    {
        public BOKeyWordNodeUnknownErrorMessage(String messageName)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1029;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(messageName);
		}
    }
}




// ========== END OF FILE ==========
