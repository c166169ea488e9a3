using System;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// "Version Keyword not well-formed." 
    /// </summary>
    /// <remarks>
    /// Object messages are failure messages signaling an error whose cause is 
    /// a mis-behaviour of the affected object.
    /// </remarks>
    public class VersionKeyWordNotWellFormedErrorMessage : ErrorMessage
    {
        public VersionKeyWordNotWellFormedErrorMessage()
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1022;
	        DialogFormat = DialogFormat.Task;
		}
    }
}




// ========== END OF FILE ==========
