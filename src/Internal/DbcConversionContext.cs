/*
 * Holds the working state of one DBC conversion into system entities. Lookup tables map node names
 * to ECU instances, CAN ids to IPdus and back, signal-to-IPdu mappings to message ids, and a
 * string key to the list of mappings under it. Single fields hold the values of the message being
 * converted, such as its owning PDU, sending ECU, triggerings and id. Clear resets all of these so
 * the context can be reused. The two id tables are filled independently, so nothing here keeps
 * them consistent.
 */
using System;
using System.Collections.Generic;
using torneTec.SystemDesk.Entities.Communication;
using torneTec.SystemDesk.Entities.Topology;
using torneTec.SystemDesk.ImportExportBasics;

namespace torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Internal
{
	/// <summary>
	/// This class can be used to store temporarily store values to do source to system integration converison.
	/// </summary>
	public class DbcConversionContext : ConversionContextBase
	{
		#region Members

		/// <summary>
		/// Keyed by node name; Add throws on a duplicate name, while the indexer overwrites the
		/// earlier instance.
		/// </summary>
		private Dictionary<string, EcuInstanceValue> ecuInstanceList = new Dictionary<string, EcuInstanceValue>();

		private Dictionary<uint, IPduValue> idToIPduFrameMapping = new Dictionary<uint, IPduValue>();

		/// <summary>
		/// Each IPdu maps to one id here, while the forward table allows several ids to point to
		/// the same IPdu.
		/// </summary>
		private Dictionary<IPduValue, uint> iPduToIdMapping = new Dictionary<IPduValue, uint>();

		private bool vectorReservedBO;

		private bool bitOrderForward;

		private SignalIPduValue owningSignalIPdu;
		private MultiplexedIPduValue owningMultiplexedIPdu;

		private EcuInstanceValue pduFrameSenderEcu;
		/// <summary>
		/// Temporarily stores the can frame triggering node.
		/// </summary>
		private CanFrameTriggeringValue frameTriggeringSender;
		/// <summary>
		/// Temporarily stores the i pdu triggering node.
		/// </summary>
		private IPduTriggeringValue ipduTriggeringSender;
		/// <summary>
		/// Temporarily stores the currently used message id.
		/// </summary>
		private uint currentMessageId;

		private readonly Dictionary<ISignalToIPduMappingValue, uint> signalInstanceToMessageIdMapping = new Dictionary<ISignalToIPduMappingValue, uint>();

		private readonly Dictionary<String, List<ISignalToIPduMappingValue>>  signalToIpduMappingDictionary= new Dictionary<String, List<ISignalToIPduMappingValue>>();
		#endregion

		/// <summary>
		/// Empties all five lookup tables and drops the per-message references, so a later
		/// conversion starts without entities left over from the previous one.
		/// </summary>
		public override void Clear()
		{
			// After Clear, forward bit order is the default; before the first Clear this field
			// holds false.
			bitOrderForward = true;
			vectorReservedBO = false;
			currentMessageId = 0;
			frameTriggeringSender = null;
			ipduTriggeringSender = null;
			pduFrameSenderEcu = null;
			owningSignalIPdu = null;
			owningMultiplexedIPdu = null;

			idToIPduFrameMapping.Clear();
			ecuInstanceList.Clear();
			iPduToIdMapping.Clear();
			signalToIpduMappingDictionary.Clear();
			signalInstanceToMessageIdMapping.Clear();
		}
		#region propertie

		public DbcIntermediateResults DbcResults
		{
			// The as cast yields null when Results holds another IntermediateResults type, rather
			// than throwing.
			get { return Results as DbcIntermediateResults; }
			set { Results = value; }
		}
		//EcuInstance with key : Node Name
		public Dictionary<string, EcuInstanceValue> EcuInstanceList
		{
			get { return ecuInstanceList; }
			// The setter swaps in a new table, so references taken earlier no longer see later
			// additions; Clear empties whichever instance is current.
			set { ecuInstanceList = value; }
		}
		//can id to IPduFrame mapping
		public Dictionary<uint, IPduValue> IdToIPduFrameMapping
		{
			get { return idToIPduFrameMapping; }
			set { idToIPduFrameMapping = value; }
		}

		public Dictionary<IPduValue, uint> IPduToIdMapping
		{
			get { return iPduToIdMapping; }
			set { iPduToIdMapping = value; }
		}

		public bool VectorReservedBO
		{
			get { return vectorReservedBO; }
			set { vectorReservedBO = value; }
		}

		public bool BitOrderForward
		{
			get { return bitOrderForward; }
			set { bitOrderForward = value; }
		}

		public SignalIPduValue OwningSignalIPdu
		{
			get { return owningSignalIPdu; }
			set { owningSignalIPdu = value; }
		}

		public MultiplexedIPduValue OwningMultiplexedIPdu
		{
			get { return owningMultiplexedIPdu; }
			set { owningMultiplexedIPdu = value; }
		}

		public EcuInstanceValue PduFrameSenderEcu
		{
			get { return pduFrameSenderEcu; }
			set { pduFrameSenderEcu = value; }
		}

		/// <summary>
		/// Gets or sets the frametriggering node.
		/// </summary>
		/// <value>
		/// The frametriggering node.
		/// </value>
		public CanFrameTriggeringValue FrameTriggeringSender
		{
			get { return frameTriggeringSender; }
			set { frameTriggeringSender = value; }
		}

		/// <summary>
		/// Gets or sets the IPduTriggering node.
		/// </summary>
		/// <value>
		/// The IPduTriggering node.
		/// </value>
		public IPduTriggeringValue IpduTriggeringSender
		{
			get { return ipduTriggeringSender; }
			set { ipduTriggeringSender = value; }
		}

		public uint CurrentMessageId
		{
			get { return currentMessageId; }
			set { currentMessageId = value; }
		}

		/// <summary>
		/// No setter, so this table lives as long as the context and only its contents change.
		/// </summary>
		public Dictionary<ISignalToIPduMappingValue, uint> SignalInstanceToMessageIdMapping
		{
			get { return signalInstanceToMessageIdMapping; }
		}

		// key is the Hex representation (string) of CanId
		public Dictionary<String, List<ISignalToIPduMappingValue>> SignalToIpduMappingDictionary
		{
			get { return signalToIpduMappingDictionary; }
		}
		#endregion
		#region method
		/// <summary>
		/// Groups mappings by key: a first call with key "1A" stores a new list [m1], and a second
		/// call with the same key appends to give [m1, m2].
		/// </summary>
		public void AddSignalToIpduMapping(String key, ISignalToIPduMappingValue mapping)
		{

			List<ISignalToIPduMappingValue> entry;

			if (signalToIpduMappingDictionary.ContainsKey(key))
			{
				signalToIpduMappingDictionary.TryGetValue(key, out entry);
				if (entry == null) entry = new List<ISignalToIPduMappingValue>();


				// Appends in call order and does not check for repeats, so adding the same mapping
				// twice stores it twice.
				entry.Add(mapping);
			}
			else
			{
				entry = new List<ISignalToIPduMappingValue>() { mapping };

				signalToIpduMappingDictionary.Add(key, entry);
			}
		}
		#endregion
	}
}
