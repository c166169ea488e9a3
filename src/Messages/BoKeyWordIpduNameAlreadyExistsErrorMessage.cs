using System;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// "Object {0} is in conflict with another Object having the same name (renaming not allowed), so the object could not be imported." 
    /// </summary>
    /// <remarks>
    /// Object messages are failure messages signaling an error whose cause is 
    /// a mis-behaviour of the affected object.
    /// </remarks>
    public class BOKeyWordIPDuNameAlreadyExistsErrorMessage : ErrorMessage
    {
        public BOKeyWordIPDuNameAlreadyExistsErrorMessage(String messageName)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1017;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(messageName);
		}
    }
}




// ========== END OF FILE ==========
