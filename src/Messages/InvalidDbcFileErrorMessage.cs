using System;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// "The cause of the problem in the file is: {0} in line: {1}" 
    /// </summary>
    /// <remarks>
    /// Object messages are failure messages signaling an error whose cause is 
    /// a mis-behaviour of the affected object.
    /// </remarks>
    public class InvalidDbcFileErrorMessage : ErrorMessage
    {
        public InvalidDbcFileErrorMessage(String error, int line)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1003;
	        DialogFormat = DialogFormat.Task;
	        AddParameter(error);
	        AddParameter(line.ToString());
		}
    }
}




// ========== END OF FILE ==========
