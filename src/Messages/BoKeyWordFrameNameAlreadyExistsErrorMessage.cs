using System;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// "Object {0} could not be imported because Frame {1} and Message IPdu have the same name." 
    /// </summary>
    /// <remarks>
    /// Object messages are failure messages signaling an error whose cause is 
    /// a mis-behaviour of the affected object.
    /// </remarks>
    public class BOKeyWordFrameNameAlreadyExistsErrorMessage : ErrorMessage
    {
        public BOKeyWordFrameNameAlreadyExistsErrorMessage(String messageName, String frameName)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1021;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(messageName);
	        AddParameter(frameName);
		}
    }
}




// ========== END OF FILE ==========
