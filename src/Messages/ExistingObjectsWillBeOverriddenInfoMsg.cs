using torneTec.SystemDesk.Core;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// "At least one object in the list will be overridden." 
    /// </summary>
    /// <remarks>
    /// Other messages are messages explaining some topic to the user that are not directly 
    /// caused by the action currently being performed.
    /// </remarks>
    public class ExistingObjectsWillBeOverriddenInfoMsg : RawMessage
    {
        public ExistingObjectsWillBeOverriddenInfoMsg()
            : base(Severity.Information)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1009;
	        DialogFormat = DialogFormat.Task;
		}
    }
}




// ========== END OF FILE ==========
