// Stand-in for the SystemDesk host: the hardware topology of its system model.
using torneTec.SystemDesk.Entities.Communication;
using torneTec.SystemDesk.Entities.EntityFoundation.Collections;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.Systems;

namespace torneTec.SystemDesk.Entities.Topology
{
    /// <summary>
    /// The hardware topology of a system: clusters and ECU instances.
    /// </summary>
    public class TopologyValue : BaseElement
    {
        public TopologyValue(SystemValue system)
            : base(system)
        {
        }

        public ElementList<CanClusterValue> Clusters
        {
            get { return ChildrenOf<CanClusterValue>(); }
        }

        public ElementList<EcuInstanceValue> EcuInstances
        {
            get { return ChildrenOf<EcuInstanceValue>(); }
        }

        public T AddNewCluster<T>() where T : CanClusterValue, new()
        {
            return Adopt(new T());
        }

        public EcuInstanceValue AddNewEcuForImport()
        {
            return Adopt(new EcuInstanceValue());
        }
    }

    /// <summary>
    /// A CAN cluster with its physical channels.
    /// </summary>
    public class CanClusterValue : BaseElement
    {
        public int Speed { get; private set; }

        public ElementCheckResult TrySetSpeed(int speed)
        {
            return TrySetNotNegative(speed, () => Speed = speed);
        }

        public PhysicalChannelValue AddNewPhysicalChannel()
        {
            return new CanPhysicalChannelValue(this);
        }
    }

    /// <summary>
    /// A physical channel with its frame, IPdu and signal triggerings.
    /// </summary>
    public class PhysicalChannelValue : BaseElement
    {
        internal PhysicalChannelValue(BaseElement owner)
            : base(owner)
        {
        }

        public ElementList<FrameTriggeringValue> FrameTriggerings
        {
            get { return ChildrenOf<FrameTriggeringValue>(); }
        }

        public IPduTriggeringValue AddNewIPduTriggering(IPduValue iPdu)
        {
            var triggering = new IPduTriggeringValue(this);
            triggering.TrySetIPdu(iPdu);
            return triggering;
        }

        public FrameTriggeringValue AddNewFrameTriggering(FrameValue frame)
        {
            return new CanFrameTriggeringValue(this, frame);
        }

        public ISignalTriggeringValue AddNewISignalTriggering(ISignalValue iSignal)
        {
            return new ISignalTriggeringValue(this, iSignal);
        }
    }

    /// <summary>
    /// A CAN physical channel.
    /// </summary>
    public class CanPhysicalChannelValue : PhysicalChannelValue
    {
        internal CanPhysicalChannelValue(CanClusterValue cluster)
            : base(cluster)
        {
        }
    }

    /// <summary>
    /// An ECU instance with its communication controllers and connectors.
    /// </summary>
    public class EcuInstanceValue : BaseElement
    {
        public ElementList<CanCommunicationConnectorValue> Connectors
        {
            get { return ChildrenOf<CanCommunicationConnectorValue>(); }
        }

        public T AddNewCommunicationController<T>() where T : CanCommunicationControllerValue, new()
        {
            return Adopt(new T());
        }

        public T AddNewConnector<T>() where T : CanCommunicationConnectorValue, new()
        {
            return Adopt(new T());
        }
    }

    /// <summary>
    /// A CAN communication controller of an ECU.
    /// </summary>
    public class CanCommunicationControllerValue : BaseElement
    {
    }

    /// <summary>
    /// A port of a connector, incoming or outgoing.
    /// </summary>
    public abstract class PortValue : BaseElement
    {
        internal PortValue(BaseElement connector, bool incoming)
            : base(connector)
        {
            Incoming = incoming;
        }

        internal bool Incoming { get; }
    }

    /// <summary>
    /// A frame port.
    /// </summary>
    public class FramePortValue : PortValue
    {
        internal FramePortValue(BaseElement connector, bool incoming)
            : base(connector, incoming)
        {
        }
    }

    /// <summary>
    /// An IPdu port.
    /// </summary>
    public class IPduPortValue : PortValue
    {
        internal IPduPortValue(BaseElement connector, bool incoming)
            : base(connector, incoming)
        {
        }
    }

    /// <summary>
    /// A signal port.
    /// </summary>
    public class SignalPortValue : PortValue
    {
        internal SignalPortValue(BaseElement connector, bool incoming)
            : base(connector, incoming)
        {
        }
    }

    /// <summary>
    /// The connector of an ECU to a CAN channel, with its ports.
    /// </summary>
    public class CanCommunicationConnectorValue : BaseElement
    {
        public CanCommunicationControllerValue CommunicationController { get; private set; }

        public PhysicalChannelValue Channel { get; private set; }

        public ElementList<FramePortValue> IncomingFramePorts
        {
            get { return ChildrenOf<FramePortValue>(port => port.Incoming); }
        }

        public ElementList<FramePortValue> OutgoingFramePorts
        {
            get { return ChildrenOf<FramePortValue>(port => !port.Incoming); }
        }

        public ElementList<IPduPortValue> IncomingIPduPorts
        {
            get { return ChildrenOf<IPduPortValue>(port => port.Incoming); }
        }

        public ElementList<IPduPortValue> OutgoingIPduPorts
        {
            get { return ChildrenOf<IPduPortValue>(port => !port.Incoming); }
        }

        public ElementList<SignalPortValue> IncomingSignalPorts
        {
            get { return ChildrenOf<SignalPortValue>(port => port.Incoming); }
        }

        public ElementList<SignalPortValue> OutgoingSignalPorts
        {
            get { return ChildrenOf<SignalPortValue>(port => !port.Incoming); }
        }

        public ElementCheckResult TrySetCommunicationController(CanCommunicationControllerValue controller)
        {
            CommunicationController = controller;
            return ElementCheckResult.Ok;
        }

        public ElementCheckResult TrySetChannel(PhysicalChannelValue channel)
        {
            Channel = channel;
            return ElementCheckResult.Ok;
        }

        public FramePortValue AddNewIncomingFramePort()
        {
            return new FramePortValue(this, true);
        }

        public FramePortValue AddNewOutgoingFramePort()
        {
            return new FramePortValue(this, false);
        }

        public IPduPortValue AddNewIncomingIPduPort()
        {
            return new IPduPortValue(this, true);
        }

        public IPduPortValue AddNewOutgoingIPduPort()
        {
            return new IPduPortValue(this, false);
        }

        public SignalPortValue AddNewIncomingSignalPort()
        {
            return new SignalPortValue(this, true);
        }

        public SignalPortValue AddNewOutgoingSignalPort()
        {
            return new SignalPortValue(this, false);
        }
    }
}
