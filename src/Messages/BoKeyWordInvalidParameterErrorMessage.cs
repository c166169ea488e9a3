using System;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// "Object {0} could not be imported because of an invalid keyword BO_ with an invalid network node and a too small message length." 
    /// </summary>
    /// <remarks>
    /// Object messages are failure messages signaling an error whose cause is 
    /// a mis-behaviour of the affected object.
    /// </remarks>
    public class BOKeyWordInvalidParameterErrorMessage : ErrorMessage
    {
        public BOKeyWordInvalidParameterErrorMessage(String messageName)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1023;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(messageName);
		}
    }
}




// ========== END OF FILE ==========
