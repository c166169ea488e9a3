// Stand-in for the SystemDesk host: the network communication of its system model.
using System.Linq;
using torneTec.SystemDesk.Entities.EntityFoundation.Collections;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems.Datatype;
using torneTec.SystemDesk.Entities.Systems;

namespace torneTec.SystemDesk.Entities.Communication
{
    /// <summary>
    /// Byte order of a signal or multiplexed part.
    /// </summary>
    public enum ByteOrderEnum
    {
        BigEndian,
        LittleEndian
    }

    /// <summary>
    /// CAN addressing mode of a frame.
    /// </summary>
    public enum CanAdressingModeType
    {
        Standard,
        Extended
    }

    /// <summary>
    /// An element that holds communication folders.
    /// </summary>
    public abstract class CommunicationFolderOwner : BaseElement
    {
        internal CommunicationFolderOwner(BaseElement owner)
            : base(owner)
        {
        }

        public ElementList<CommunicationFolderValue> ContainingFolders
        {
            get { return ChildrenOf<CommunicationFolderValue>(); }
        }

        public CommunicationFolderValue AddNewCommunicationFolder()
        {
            return new CommunicationFolderValue(this);
        }
    }

    /// <summary>
    /// The network communication of a system.
    /// </summary>
    public class CommunicationValue : CommunicationFolderOwner
    {
        public CommunicationValue(SystemValue system)
            : base(system)
        {
        }
    }

    /// <summary>
    /// A folder of communication elements.
    /// </summary>
    public class CommunicationFolderValue : CommunicationFolderOwner
    {
        internal CommunicationFolderValue(BaseElement owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the name of the file the folder was imported from.
        /// </summary>
        public string ImportedName { get; private set; }

        public ElementList<FrameValue> Frames
        {
            get { return ChildrenOf<FrameValue>(); }
        }

        public ElementList<SignalIPduValue> SignalIPdus
        {
            get { return ChildrenOf<SignalIPduValue>(); }
        }

        public ElementList<MultiplexedIPduValue> MultiplexedIPdus
        {
            get { return ChildrenOf<MultiplexedIPduValue>(); }
        }

        public ElementList<ISignalValue> ISignals
        {
            get { return ChildrenOf<ISignalValue>(); }
        }

        public ElementList<SystemSignalValue> SystemSignals
        {
            get { return ChildrenOf<SystemSignalValue>(); }
        }

        public ElementCheckResult TrySetImportedName(string importedName)
        {
            ImportedName = importedName;
            return ElementCheckResult.Ok;
        }

        public FrameValue AddNewFrame()
        {
            return Adopt(new FrameValue());
        }

        public SignalIPduValue AddNewSignalIPdu()
        {
            return new SignalIPduValue(this);
        }

        public MultiplexedIPduValue AddNewMultiplexedIPdu()
        {
            return Adopt(new MultiplexedIPduValue());
        }

        public ISignalValue AddNewISignal(SystemSignalValue systemSignal)
        {
            return Adopt(new ISignalValue { SystemSignal = systemSignal });
        }

        public SystemSignalValue AddNewSystemSignal()
        {
            return Adopt(new SystemSignalValue());
        }

        public ElementCheckResult TryRemoveSignalIPdu(SignalIPduValue signalIPdu)
        {
            if (signalIPdu.Owner != this)
            {
                return ElementCheckResult.Fail("The IPdu '" + signalIPdu.Name + "' is not in folder '" + Name + "'.");
            }
            signalIPdu.Remove();
            return ElementCheckResult.Ok;
        }
    }

    /// <summary>
    /// A frame with its PDU mappings.
    /// </summary>
    public class FrameValue : BaseElement
    {
        public int FrameLength { get; private set; }

        public ElementList<PduToFrameMappingValue> PduToFrameMappings
        {
            get { return ChildrenOf<PduToFrameMappingValue>(); }
        }

        public ElementCheckResult TrySetFrameLength(int frameLength)
        {
            return TrySetNotNegative(frameLength, () => FrameLength = frameLength);
        }

        public PduToFrameMappingValue AddNewPduToFrameMapping(IPduValue pdu)
        {
            return Adopt(new PduToFrameMappingValue { Pdu = pdu });
        }
    }

    /// <summary>
    /// The mapping of a PDU into a frame.
    /// </summary>
    public class PduToFrameMappingValue : BaseElement
    {
        public IPduValue Pdu { get; internal set; }

        public ElementCheckResult TrySetPdu(IPduValue pdu)
        {
            Pdu = pdu;
            return ElementCheckResult.Ok;
        }
    }

    /// <summary>
    /// An IPdu, with the triggerings that point at it.
    /// </summary>
    public abstract class IPduValue : BaseElement
    {
        internal IPduValue(BaseElement owner = null)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the length in bits.
        /// </summary>
        public int Length { get; private set; }

        public ReferenceCollection IPduTriggerings { get; } = new ReferenceCollection();

        public ElementCheckResult TrySetLength(int length)
        {
            return TrySetNotNegative(length, () => Length = length);
        }
    }

    /// <summary>
    /// An IPdu that carries signals.
    /// </summary>
    public class SignalIPduValue : IPduValue
    {
        internal SignalIPduValue(BaseElement owner)
            : base(owner)
        {
            IPduTimingSpecification = new IPduTimingSpecification(this);
        }

        public IPduTimingSpecification IPduTimingSpecification { get; }

        public ElementList<ISignalToIPduMappingValue> SignalToPduMappings
        {
            get { return ChildrenOf<ISignalToIPduMappingValue>(); }
        }

        /// <summary>
        /// Checks that no mapping of this IPdu carries the system signal yet.
        /// </summary>
        public ElementCheckResult CheckAddNewSignalToPduMapping(SystemSignalValue systemSignal)
        {
            if (SignalToPduMappings.Any(mapping => mapping.Signal != null && mapping.Signal.SystemSignal == systemSignal))
            {
                return ElementCheckResult.Fail("The signal '" + systemSignal.Name + "' is already mapped to IPdu '" + Name + "'.");
            }
            return ElementCheckResult.Ok;
        }

        public ISignalToIPduMappingValue AddNewSignalToPduMapping(ISignalValue iSignal)
        {
            return Adopt(new ISignalToIPduMappingValue { Signal = iSignal });
        }

        /// <summary>
        /// Moves a mapping into the mapping list of another IPdu at the index.
        /// </summary>
        public void MoveSignalToPduMappingTo(ISignalToIPduMappingValue mapping, ElementList<ISignalToIPduMappingValue> mappings, int index)
        {
            var target = mappings.Owner;
            target.Adopt(mapping);
            if (index < mappings.Count)
            {
                target.children.Remove(mapping);
                target.children.Insert(target.children.IndexOf(mappings[index]), mapping);
            }
        }
    }

    /// <summary>
    /// A multiplexed IPdu: selector field, static part and dynamic parts.
    /// </summary>
    public class MultiplexedIPduValue : IPduValue
    {
        public int SelectorFieldStartPosition { get; set; }

        public int SelectorFieldLength { get; set; }

        public ByteOrderEnum SelectorFieldByteOrder { get; set; }

        public StaticPartValue StaticPart { get; private set; }

        public ElementList<DynamicPartValue> DynamicParts
        {
            get { return ChildrenOf<DynamicPartValue>(); }
        }

        public ElementCheckResult TrySetStaticPart(StaticPartValue staticPart)
        {
            StaticPart = staticPart;
            return ElementCheckResult.Ok;
        }

        public DynamicPartValue AddNewDynamicPart(SignalIPduValue signalIPdu)
        {
            var dynamicPart = Adopt(new DynamicPartValue());
            dynamicPart.TrySetIPdu(signalIPdu);
            return dynamicPart;
        }
    }

    /// <summary>
    /// A part of a multiplexed IPdu, carried by a signal IPdu.
    /// </summary>
    public abstract class MultiplexedPartValue : BaseElement
    {
        internal MultiplexedPartValue(BaseElement owner = null)
            : base(owner)
        {
        }

        public SignalIPduValue IPdu { get; private set; }

        public int StartPosition { get; private set; }

        public int BitLength { get; private set; }

        public ByteOrderEnum PduMultiplexerDataPartByteOrder { get; private set; }

        public ElementCheckResult TrySetIPdu(SignalIPduValue signalIPdu)
        {
            IPdu = signalIPdu;
            return ElementCheckResult.Ok;
        }

        public ElementCheckResult TrySetStartPosition(int startPosition)
        {
            return TrySetNotNegative(startPosition, () => StartPosition = startPosition);
        }

        public ElementCheckResult TrySetBitLength(int bitLength)
        {
            return TrySetNotNegative(bitLength, () => BitLength = bitLength);
        }

        public ElementCheckResult TrySetPduMultiplexerDataPartByteOrder(ByteOrderEnum byteOrder)
        {
            PduMultiplexerDataPartByteOrder = byteOrder;
            return ElementCheckResult.Ok;
        }
    }

    /// <summary>
    /// The static part of a multiplexed IPdu.
    /// </summary>
    public class StaticPartValue : MultiplexedPartValue
    {
        public StaticPartValue(MultiplexedIPduValue multiplexedIPdu, SignalIPduValue signalIPdu)
            : base(multiplexedIPdu)
        {
            TrySetIPdu(signalIPdu);
        }
    }

    /// <summary>
    /// A dynamic part of a multiplexed IPdu, selected by its selector field code.
    /// </summary>
    public class DynamicPartValue : MultiplexedPartValue
    {
        public int SelectorFieldCode { get; private set; }

        public ElementCheckResult TrySetSelectorFieldCode(int selectorFieldCode)
        {
            return TrySetNotNegative(selectorFieldCode, () => SelectorFieldCode = selectorFieldCode);
        }
    }

    /// <summary>
    /// A system signal with its length and data type.
    /// </summary>
    public class SystemSignalValue : BaseElement
    {
        public int Length { get; private set; }

        public DataTypeValue DataType { get; private set; }

        public ElementCheckResult TrySetLength(int length)
        {
            return TrySetNotNegative(length, () => Length = length);
        }

        public DataTypeValue SetNewDataType()
        {
            DataType?.Remove();
            DataType = new DataTypeValue(this);
            return DataType;
        }
    }

    /// <summary>
    /// An ISignal: the instance of a system signal, with the triggerings that point at it.
    /// </summary>
    public class ISignalValue : BaseElement
    {
        public SystemSignalValue SystemSignal { get; internal set; }

        public ReferenceCollection ISignalTriggerings { get; } = new ReferenceCollection();
    }

    /// <summary>
    /// The mapping of an ISignal into a signal IPdu.
    /// </summary>
    public class ISignalToIPduMappingValue : BaseElement
    {
        public ISignalValue Signal { get; internal set; }

        public ByteOrderEnum PackingByteOrder { get; private set; }

        /// <summary>
        /// Gets the position of the signal's least significant bit.
        /// </summary>
        public int? StartPosition { get; private set; }

        public ElementCheckResult TrySetPackingByteOrder(ByteOrderEnum byteOrder)
        {
            PackingByteOrder = byteOrder;
            return ElementCheckResult.Ok;
        }

        public ElementCheckResult TrySetStartPosition(int startPosition)
        {
            return TrySetNotNegative(startPosition, () => StartPosition = startPosition);
        }
    }

    /// <summary>
    /// The triggering of a frame on a channel.
    /// </summary>
    public class FrameTriggeringValue : BaseElement
    {
        internal FrameTriggeringValue(BaseElement channel, FrameValue frame)
            : base(channel)
        {
            Frame = frame;
        }

        public FrameValue Frame { get; }

        public ReferenceCollection FramePorts { get; } = new ReferenceCollection();

        public ElementCheckResult TryAddFramePort(BaseElement framePort)
        {
            return FramePorts.Add(framePort);
        }

        public void AddFramePort(BaseElement framePort)
        {
            FramePorts.Add(framePort);
        }
    }

    /// <summary>
    /// The triggering of a CAN frame with its identifier and addressing mode.
    /// </summary>
    public class CanFrameTriggeringValue : FrameTriggeringValue
    {
        internal CanFrameTriggeringValue(BaseElement channel, FrameValue frame)
            : base(channel, frame)
        {
        }

        public int Identifier { get; private set; }

        public CanAdressingModeType CanAddressingMode { get; private set; }

        public ElementCheckResult TrySetIdentifier(int identifier)
        {
            return TrySetNotNegative(identifier, () => Identifier = identifier);
        }

        public ElementCheckResult TrySetCanAddressingMode(CanAdressingModeType addressingMode)
        {
            CanAddressingMode = addressingMode;
            return ElementCheckResult.Ok;
        }
    }

    /// <summary>
    /// The triggering of an IPdu on a channel.
    /// </summary>
    public class IPduTriggeringValue : BaseElement
    {
        internal IPduTriggeringValue(BaseElement channel)
            : base(channel)
        {
        }

        public IPduValue IPdu { get; private set; }

        public ReferenceCollection IPduPorts { get; } = new ReferenceCollection();

        /// <summary>
        /// Points the triggering at the IPdu; the IPdus' back references follow.
        /// </summary>
        public ElementCheckResult TrySetIPdu(IPduValue iPdu)
        {
            IPdu?.IPduTriggerings.targets.Remove(this);
            IPdu = iPdu;
            IPdu?.IPduTriggerings.Add(this);
            return ElementCheckResult.Ok;
        }

        public ElementCheckResult TryAddIPduPort(BaseElement iPduPort)
        {
            return IPduPorts.Add(iPduPort);
        }

        public void AddIPduPort(BaseElement iPduPort)
        {
            IPduPorts.Add(iPduPort);
        }
    }

    /// <summary>
    /// The triggering of an ISignal on a channel.
    /// </summary>
    public class ISignalTriggeringValue : BaseElement
    {
        internal ISignalTriggeringValue(BaseElement channel, ISignalValue iSignal)
            : base(channel)
        {
            ISignal = iSignal;
            iSignal.ISignalTriggerings.Add(this);
        }

        public ISignalValue ISignal { get; }

        public ReferenceCollection SignalPorts { get; } = new ReferenceCollection();

        public ElementCheckResult TryAddSignalPort(BaseElement signalPort)
        {
            return SignalPorts.Add(signalPort);
        }
    }

    /// <summary>
    /// The timing of an IPdu: minimum delay and transmission mode.
    /// </summary>
    public class IPduTimingSpecification : BaseElement
    {
        internal IPduTimingSpecification(BaseElement owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets the minimum delay between two sendings in seconds.
        /// </summary>
        public double MinimumDelay { get; private set; }

        public TransmissionModeDeclaration TransmissionModeDeclaration { get; private set; }

        public ElementCheckResult TrySetMinimumDelay(double minimumDelay)
        {
            return TrySetNotNegative(minimumDelay, () => MinimumDelay = minimumDelay);
        }

        public ElementCheckResult TrySetTransmissionModeDeclaration(TransmissionModeDeclaration declaration)
        {
            TransmissionModeDeclaration = declaration;
            return ElementCheckResult.Ok;
        }
    }

    /// <summary>
    /// The transmission mode of an IPdu: its conditions and its timing while they hold.
    /// </summary>
    public class TransmissionModeDeclaration : BaseElement
    {
        public TransmissionModeDeclaration(IPduTimingSpecification owner)
            : base(owner)
        {
        }

        public TransmissionModeTiming TransmissionModeTrueTiming { get; private set; }

        public ElementList<TransmissionModeCondition> TransmissionModeConditions
        {
            get { return ChildrenOf<TransmissionModeCondition>(); }
        }

        public ElementCheckResult TrySetTransmissionModeTrueTiming(TransmissionModeTiming timing)
        {
            TransmissionModeTrueTiming = timing;
            return ElementCheckResult.Ok;
        }

        public TransmissionModeCondition AddNewTransmissionModeCondition()
        {
            return Adopt(new TransmissionModeCondition());
        }
    }

    /// <summary>
    /// A condition of a transmission mode.
    /// </summary>
    public class TransmissionModeCondition : BaseElement
    {
    }

    /// <summary>
    /// A transmission mode timing: cyclic and event controlled.
    /// </summary>
    public class TransmissionModeTiming : BaseElement
    {
        public TransmissionModeTiming(TransmissionModeDeclaration owner)
            : base(owner)
        {
        }

        public CyclicTiming CyclicTiming { get; private set; }

        public EventControlledTiming EventControlledTiming { get; private set; }

        public ElementCheckResult TrySetCyclicTiming(CyclicTiming timing)
        {
            CyclicTiming = timing;
            return ElementCheckResult.Ok;
        }

        public ElementCheckResult TrySetEventControlledTiming(EventControlledTiming timing)
        {
            EventControlledTiming = timing;
            return ElementCheckResult.Ok;
        }
    }

    /// <summary>
    /// Event controlled timing: repetitions of a sending.
    /// </summary>
    public class EventControlledTiming : BaseElement
    {
        public EventControlledTiming(TransmissionModeTiming owner)
            : base(owner)
        {
        }

        public int NumberOfRepetitions { get; private set; }

        public ElementCheckResult TrySetNumberOfRepetitions(int numberOfRepetitions)
        {
            return TrySetNotNegative(numberOfRepetitions, () => NumberOfRepetitions = numberOfRepetitions);
        }
    }

    /// <summary>
    /// Cyclic timing: the time period of the sendings.
    /// </summary>
    public class CyclicTiming : BaseElement
    {
        public CyclicTiming(TransmissionModeTiming owner)
            : base(owner)
        {
        }

        public TimeRangeType TimePeriod { get; private set; }

        public ElementCheckResult TrySetTimePeriod(TimeRangeType timePeriod)
        {
            TimePeriod = timePeriod;
            return ElementCheckResult.Ok;
        }
    }

    /// <summary>
    /// A time in seconds.
    /// </summary>
    public class TimeRangeType : BaseElement
    {
        public TimeRangeType(CyclicTiming owner)
            : base(owner)
        {
        }

        public double Value { get; private set; }

        public ElementCheckResult TrySetValue(double value)
        {
            return TrySetNotNegative(value, () => Value = value);
        }
    }
}
