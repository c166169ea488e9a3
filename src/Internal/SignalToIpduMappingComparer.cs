/*
 * Orders signal-to-IPdu mappings by a CAN message id looked up in a dictionary supplied at
 * construction. A mapping that is null or missing from the dictionary counts as id 0, so it sorts
 * level with id 0 and before every higher id.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using torneTec.SystemDesk.Entities.Communication;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Internal
{
    ////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Class to compare signal to IPdu mappings by their CanMessageID.
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////
    internal class SignalToIpduMappingComparer : IComparer<ISignalToIPduMappingValue>
    {
        private readonly Dictionary<ISignalToIPduMappingValue, uint> signalInstanceToMessageIdMapping;

        internal SignalToIpduMappingComparer(Dictionary<ISignalToIPduMappingValue, uint> signalInstanceToMessageIdMapping)
        {
            // Only the reference is stored, so later changes to the caller's dictionary affect
            // subsequent comparisons.
            this.signalInstanceToMessageIdMapping = signalInstanceToMessageIdMapping;
        }

        #region IComparer<ISignalToIPduMappingValue> Members

        /// <summary>
        /// Compares with explicit branches rather than subtraction, because uint subtraction wraps.
        /// For example, ids 0x100 and 0x200 return -1, whereas 0x100 - 0x200 would overflow to a
        /// large positive value.
        /// </summary>
        int IComparer<ISignalToIPduMappingValue>.Compare(ISignalToIPduMappingValue mapping1, ISignalToIPduMappingValue mapping2)
        {
            uint canId1 = GetCanMessageId(mapping1);
            uint canId2 = GetCanMessageId(mapping2);

            if (canId1 > canId2)
            {
                return 1;
            }
            if (canId1 < canId2)
            {
                return -1;
            }
            return 0;
		}

	    #endregion

        internal uint GetCanMessageId(ISignalToIPduMappingValue mapping)
        {
            // The null check comes before ContainsKey, because Dictionary throws on a null key.
            if (mapping != null)
            {
                if (signalInstanceToMessageIdMapping.ContainsKey(mapping))
                {
                    return signalInstanceToMessageIdMapping[mapping];
                }
            }
            return 0;
        }
    }
}
