using System;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// {0}: "Import not possible! {0}" 
    /// </summary>
    /// <remarks>
    /// Error messages are messages that explain why a command could not be executed. In
    /// contrast to Failure Messages, which are sub-messages of a certain main message and
    /// followed by further Failure Message to describe the cause in more detail, more then
    /// one Error Message may be the first message printed within a command and the actual
    /// starting point of the cause tree.
    /// </remarks>
    public class ImportNotPossibleMessage : ErrorMessage
    {
        /// <summary>
        /// Message code 1004 in module 103/30. The error text fills {0}, and the message then reads
        /// as a bare prefix when that text is empty.
        /// </summary>
        public ImportNotPossibleMessage(String errorMessage)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1004;
	        DialogFormat = DialogFormat.Task;
	        // A null text becomes an empty string, so {0} always gets a non-null parameter. An
	        // empty text passes through unchanged.
	        if (string.IsNullOrEmpty(errorMessage))
	        {
	            errorMessage = string.Empty;
	        }
	        AddParameter(errorMessage);
		}
    }
}




// ========== END OF FILE ==========
