using torneTec.SystemDesk.Core;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// {0}: "The node &apos;{0}&apos; is neither the sending nor in the list of receiving networknodes of the message &apos;{1}&apos;. The attribute &apos;receiving network node not alive&apos; according to database was set to &apos;{2}&apos;" 
    /// </summary>
    /// <remarks>
    /// Other messages are messages explaining some topic to the user that are not directly 
    /// caused by the action currently being performed.
    /// </remarks>
    public class ReceivingNetworkNodeMsg : RawMessage
    {
        public ReceivingNetworkNodeMsg()
            : base(Severity.Information)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1002;
	        DialogFormat = DialogFormat.Task;
		}
    }
}




// ========== END OF FILE ==========
