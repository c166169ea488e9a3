using torneTec.SystemDesk.Core;
using System.Diagnostics.CodeAnalysis;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages
{
    /// <summary>
    /// {0}: "Network node &apos;{0}&apos; is assigned as sending network node on bus &apos;{1}&apos;. Its attribute &apos;transmitting network node not alive&apos; according to database was set to &apos;{2}&apos;." 
    /// </summary>
    /// <remarks>
    /// Other messages are messages explaining some topic to the user that are not directly 
    /// caused by the action currently being performed.
    /// </remarks>
    public class TransmittingNetworkNodeMsg : RawMessage
    {
        public TransmittingNetworkNodeMsg()
            : base(Severity.Information)
		{
	        ModuleName = "DbcImport";
	        MainModuleNumber = 103;
	        SubModuleNumber = 30;
	        MessageCode = 1001;
	        DialogFormat = DialogFormat.Task;
		}
    }
}




// ========== END OF FILE ==========
