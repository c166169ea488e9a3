/*
 * Feeds DBC text through Import from the statically imported TestPlugin and checks the system
 * model it builds: the CAN topology, the IPdus, frames and signals filed in folders, their
 * mappings, conversions, timing and descriptions, and the messages logged. Most tests prefix their
 * DBC with Nodes and reach the results through Folder, IPdu and Mapping, which take a folder, IPdu
 * or signal name. Many asserts fix an order, such as ECUs Engine before Dash or the sender's port
 * before the receiver's, so the importer must keep those orders for the tests to pass.
 */
using System.Linq;
using torneTec.SystemDesk.Entities.Communication;
using torneTec.SystemDesk.Entities.SoftwareSystems.Datatype;
using torneTec.SystemDesk.Entities.Topology;
using torneTec.SystemDesk.Plugins.ImportExport.DbcImport.Messages;
using Xunit;
using static DbcImport.Tests.TestPlugin;

namespace DbcImport.Tests
{
    public class ConversionTests
    {
        [Fact]
        public void NodesAndMessagesBecomeTopologyFramesAndIPdus()
        {
            // Three messages: one sent by Engine, one with an extended identifier sent by Dash,
            // and one sent by Vector__XXX, which must produce no IPdu, frame or system signal.
            var results = Import(Nodes +
                "BO_ 100 EngineData: 8 Engine\n SG_ Speed : 0|16@1+ (1,0) [0|0] \"\" Dash\n" +
                "BO_ 2566844672 Status: 2 Dash\n SG_ Light : 0|1@1+ (1,0) [0|1] \"\" Engine\n" +
                "BO_ 300 Unused: 1 Vector__XXX\n SG_ Nothing : 0|8@1+ (1,0) [0|0] \"\" Dash\n");

            var topology = results.RootSystem.HardwareTopology;
            // Without a cluster name passed to Import, the single cluster is asserted to be named
            // Net.
            var cluster = topology.Clusters.Single();
            Assert.Equal("Net", cluster.Name);
            Assert.Equal(new[] { "Engine", "Dash" }, topology.EcuInstances.Select(ecu => ecu.Name));
            // Each ECU has exactly one connector, because there is only one cluster; connector,
            // controller and channel names all combine the ECU name with the cluster name.
            var engine = topology.EcuInstances[0].Connectors.Single();
            var dash = topology.EcuInstances[1].Connectors.Single();
            Assert.Equal("Connector_Engine_Net", engine.Name);
            Assert.Equal("Controller_Engine_Net", engine.CommunicationController.Name);
            Assert.Same(cluster, engine.Channel.Owner);
            Assert.Equal("CanPhysicalChannel_Net", engine.Channel.Name);

            Assert.Equal(new[] { "EngineData", "Status" }, Folder(results, "SignalIPdus").SignalIPdus.Select(iPdu => iPdu.Name));
            // The IPdu length is in bits and the frame length in bytes: the DLC 8 gives 64 bits
            // and the DLC 2 gives 16, while the frames keep 8 and 2.
            Assert.Equal(64, IPdu(results, "EngineData").Length);
            Assert.Equal(16, IPdu(results, "Status").Length);
            Assert.Equal(new[] { 8, 2 }, Folder(results, "Frames").Frames.Select(frame => frame.FrameLength));
            Assert.DoesNotContain(Folder(results, "SystemSignals").SystemSignals, signal => signal.Name == "Nothing");

            var triggerings = engine.Channel.FrameTriggerings.Cast<CanFrameTriggeringValue>().ToList();
            Assert.Equal(new[] { "Frame_EngineData", "Frame_Status" }, triggerings.Select(triggering => triggering.Name));
            // 2566844672 is 0x98FEF100; the importer drops the top bit, which marks an extended
            // identifier in DBC, leaving 0x18FEF100 with Extended addressing, while 100 stays
            // Standard.
            Assert.Equal(new[] { 100, 0x18FEF100 }, triggerings.Select(triggering => triggering.Identifier));
            Assert.Equal("Standard Extended", string.Join(" ", triggerings.Select(triggering => triggering.CanAddressingMode)));
            // The sender's outgoing port comes first, then the receiver's incoming port; index 0
            // is enough because each connector has one port of each direction per message it sends
            // or receives.
            Assert.Equal(new object[] { engine.OutgoingFramePorts[0], dash.IncomingFramePorts[0] }, triggerings[0].FramePorts.AliveTargets);
            Assert.Equal("Frame_EngineData", triggerings[0].Frame.Name);
            // The frame carries the same IPdu object through its single PDU-to-frame mapping, not
            // a copy of it.
            Assert.Same(IPdu(results, "EngineData"), triggerings[0].Frame.PduToFrameMappings.Single().Pdu);

            var iPduTriggering = (IPduTriggeringValue)IPdu(results, "EngineData").IPduTriggerings.AliveTargets.Single();
            Assert.Equal("EngineData", iPduTriggering.Name);
            Assert.Equal(new object[] { engine.OutgoingIPduPorts[0], dash.IncomingIPduPorts[0] }, iPduTriggering.IPduPorts.AliveTargets);
            // The IPdu triggering takes the message name, while IPdu ports are named after the ECU
            // with the suffix IPduOut.
            Assert.Equal("Engine_IPduOut", engine.OutgoingIPduPorts[0].Name);
        }

        [Fact]
        public void SignalsGetDataTypeScalingMappingAndTriggering()
        {
            // Speed is Intel (@1) with scaling 0.25 and a range; Temp is Motorola (@0) and signed
            // with offset -40 and no range; Raw has factor 0 and offset 5.
            var results = Import(Nodes + "BO_ 100 EngineData: 8 Engine\n" +
                " SG_ Speed : 0|16@1+ (0.25,0) [0|16383.75] \"rpm\" Dash\n" +
                " SG_ Temp : 7|12@0- (1,-40) [0|0] \"degC\" Dash\n" +
                " SG_ Raw : 24|8@1+ (0,5) [0|0] \"\" Dash\n");

            var iPdu = IPdu(results, "EngineData");
            var speed = Mapping(iPdu, "Speed");
            Assert.Equal(ByteOrderEnum.LittleEndian, speed.PackingByteOrder);
            Assert.Equal(0, speed.StartPosition);
            var speedSignal = speed.Signal.SystemSignal;
            Assert.Equal(16, speedSignal.Length);
            Assert.Same(Folder(results, "ISignals").ISignals[0], speed.Signal);
            Assert.Equal("DT_Speed", speedSignal.DataType.Name);
            Assert.Equal(BaseTypeEnum.Uint16, speedSignal.DataType.BaseType);
            // The minimum and maximum come straight from the DBC range [0|16383.75].
            Assert.Equal(new[] { 0, 16383.75 }, new[] { speedSignal.DataType.MinValue.Value, speedSignal.DataType.MaxValue.Value });
            var linear = (LinearConversion)speedSignal.DataType.Scaling.InternalToPhysConversion;
            Assert.Equal(new[] { 0.25, 0 }, new[] { linear.Lsb, linear.Offset });
            Assert.Equal("rpm", speedSignal.DataType.Scaling.Unit);

            var temp = Mapping(iPdu, "Temp");
            // Motorola start bit 7 is the most significant bit: the 12 bits run through bits 7..0
            // of byte 0 and 15..12 of byte 1, so the least significant bit, stored as
            // StartPosition, is bit 12.
            Assert.Equal(ByteOrderEnum.BigEndian, temp.PackingByteOrder);
            Assert.Equal(12, temp.StartPosition);
            var tempType = temp.Signal.SystemSignal.DataType;
            // A signed 12-bit signal gets Int16, and because the DBC range is [0|0] its limits are
            // taken from the raw range of 12 signed bits, -2048 to 2047.
            Assert.Equal(BaseTypeEnum.Int16, tempType.BaseType);
            Assert.Equal(new[] { -2048.0, 2047 }, new[] { tempType.MinValue.Value, tempType.MaxValue.Value });

            // A factor of 0 gives a rational conversion whose numerator holds the offset 5, so the
            // physical value is 5 whatever the raw value.
            var rational = (RationalConversion)Mapping(iPdu, "Raw").Signal.SystemSignal.DataType.Scaling.InternalToPhysConversion;
            Assert.Equal(new[] { 5.0, 0, 0 }, rational.Numerator);
            Assert.Equal(new[] { 1.0, 0, 0 }, rational.Denominator);

            var ecus = results.RootSystem.HardwareTopology.EcuInstances;
            var triggering = (ISignalTriggeringValue)speed.Signal.ISignalTriggerings.AliveTargets.Single();
            Assert.Equal("Speed", triggering.Name);
            // The signal triggering links the sender's outgoing signal port (Engine, ecus[0]) and
            // the receiver's incoming one (Dash, ecus[1]), in that order.
            Assert.Equal(new object[] { ecus[0].Connectors[0].OutgoingSignalPorts[0], ecus[1].Connectors[0].IncomingSignalPorts[0] },
                triggering.SignalPorts.AliveTargets);

            // Under VERSION 1.0B a Motorola start bit of 12 is kept as StartPosition 12, without
            // the conversion traced above for the first import.
            var backward = Import("VERSION \"1.0B\"\nBU_: Engine Dash\nBO_ 100 EngineData: 8 Engine\n SG_ Temp : 12|12@0- (1,-40) [0|0] \"degC\" Dash\n");
            Assert.Equal(12, Mapping(IPdu(backward, "EngineData"), "Temp").StartPosition);
        }

        [Fact]
        public void MultiplexedMessageGetsSelectorStaticAndDynamicParts()
        {
            // Counter has no multiplexer mark and so goes to the static part; Selector M is the
            // selector field; m0, m1 and m2 each open a dynamic part, and m1 holds an Intel and a
            // Motorola signal. Message Late has its static signal after the selector.
            var results = Import(Nodes + "BO_ 200 Mux: 8 Engine\n" +
                " SG_ Counter : 0|4@1+ (1,0) [0|0] \"\" Dash\n" +
                " SG_ Selector M : 8|8@1+ (1,0) [0|0] \"\" Dash\n" +
                " SG_ A m0 : 16|8@1+ (1,0) [0|0] \"\" Dash\n" +
                " SG_ B m1 : 24|16@1+ (1,0) [0|0] \"\" Dash\n" +
                " SG_ C m1 : 47|8@0+ (1,0) [0|0] \"\" Dash\n" +
                " SG_ D m2 : 39|8@0+ (1,0) [0|0] \"\" Dash\n" +
                "BO_ 201 Late: 8 Engine\n SG_ Sel M : 0|8@1+ (1,0) [0|0] \"\" Dash\n SG_ Flag : 12|4@1+ (1,0) [0|0] \"\" Dash\n");

            // A multiplexed message is filed only under MultiplexedIPdus, not under SignalIPdus.
            Assert.DoesNotContain(Folder(results, "SignalIPdus").SignalIPdus, iPdu => iPdu.Name == "Mux");
            var mux = Folder(results, "MultiplexedIPdus").MultiplexedIPdus[0];
            Assert.Equal("Mux", mux.Name);
            Assert.Equal(64, mux.Length);
            Assert.Equal(new[] { 8, 8 }, new[] { mux.SelectorFieldStartPosition, mux.SelectorFieldLength });
            Assert.Equal(ByteOrderEnum.LittleEndian, mux.SelectorFieldByteOrder);

            var staticPart = mux.StaticPart;
            Assert.Equal("Mux_StaticPart", staticPart.Name);
            // The static part spans only its signal, bits 0..3, so its start is 0 and both its bit
            // length and its IPdu length are 4.
            Assert.Equal(new[] { 0, 4, 4 }, new[] { staticPart.StartPosition, staticPart.BitLength, staticPart.IPdu.Length });
            Assert.Equal(0, staticPart.IPdu.SignalToPduMappings.Single().StartPosition);
            Assert.Single(staticPart.IPdu.IPduTriggerings.AliveTargets);
            var lateStatic = Folder(results, "MultiplexedIPdus").MultiplexedIPdus[1].StaticPart;
            // In Late, Flag sits at bits 12..15, so the static part starts at 12 while the mapping
            // inside its IPdu starts at 0: positions inside a part are relative to the part.
            Assert.Equal(new[] { 12, 4, 4 }, new[] { lateStatic.StartPosition, lateStatic.BitLength, lateStatic.IPdu.Length });
            Assert.Equal(0, lateStatic.IPdu.SignalToPduMappings.Single().StartPosition);

            var parts = mux.DynamicParts;
            Assert.Equal(new[] { "Mux_DynamicPart_m0", "Mux_DynamicPart_m1", "Mux_DynamicPart_m2" }, parts.Select(part => part.Name));
            Assert.Equal(new[] { 0, 1, 2 }, parts.Select(part => part.SelectorFieldCode));
            // m0: A covers bits 16..23. m1: B covers 24..39 and Motorola C at 47|8 covers 40..47,
            // so the part is 24..47, 24 bits long. m2: Motorola D at 39|8 covers 32..39.
            Assert.Equal(new[] { 16, 24, 32 }, parts.Select(part => part.StartPosition));
            Assert.Equal(new[] { 8, 24, 8 }, parts.Select(part => part.BitLength));
            Assert.Equal(new[] { 8, 24, 8 }, parts.Select(part => part.IPdu.Length));
            Assert.Equal("LittleEndian LittleEndian BigEndian", string.Join(" ", parts.Select(part => part.PduMultiplexerDataPartByteOrder)));
            // Inside part m1, B starts at 24-24 = 0 and C at 40-24 = 16.
            Assert.Equal(new int?[] { 0, 16 }, parts[1].IPdu.SignalToPduMappings.Select(mapping => mapping.StartPosition));
            Assert.Equal(0, parts[2].IPdu.SignalToPduMappings.Single().StartPosition);

            // Only part m1 mixes byte orders, so exactly one warning is logged; its parameters use
            // the form kind 'name' for the part and the multiplexed IPdu.
            var warning = Assert.IsType<MixedByteOrderInMultiplexedPartWarningMessage>(Messages.Single());
            Assert.Equal(new[] { "DynamicPart 'Mux_DynamicPart_m1'", "MultiplexedIPdu 'Mux'" }, warning.Parameters);
        }

        [Fact]
        public void AttributesSetTimingAndBaudrate()
        {
            // Message A takes the default cycle time 100 and sets delay time and repetitions, B
            // sets cycle time 20 and uses the default repetitions 2, C gives its cycle time in
            // microseconds, and GenMsgStartDelayTime is set for two messages.
            var results = Import(Nodes + "BO_ 100 A: 8 Engine\nBO_ 101 B: 8 Engine\nBO_ 102 C: 8 Engine\n" +
                "BA_DEF_ BO_ \"GenMsgCycleTime\" INT 0 65535;\nBA_DEF_ \"Baudrate\" INT 0 1000000;\n" +
                "BA_DEF_DEF_ \"GenMsgCycleTime\" 100;\nBA_DEF_DEF_ \"GenMsgNrOfRepetition\" 2;\n" +
                "BA_ \"GenMsgCycleTime\" BO_ 101 20;\nBA_ \"GenMsgDelayTime\" BO_ 100 5;\nBA_ \"GenMsgNrOfRepetition\" BO_ 100 3;\n" +
                "BA_ \"GenMsgCycleTimeus\" BO_ 102 20000;\nBA_ \"Baudrate\" 500000;\nBA_ \"GenMsgStartDelayTime\" BO_ 100 1;\nBA_ \"GenMsgStartDelayTime\" BO_ 101 1;\n");

            var a = IPdu(results, "A").IPduTimingSpecification;
            var b = IPdu(results, "B").IPduTimingSpecification;
            // Cycle times in milliseconds become seconds: 100 ms gives 0.1 and 20 ms gives 0.02.
            Assert.Equal(0.1, a.TransmissionModeDeclaration.TransmissionModeTrueTiming.CyclicTiming.TimePeriod.Value);
            Assert.Equal(0.02, b.TransmissionModeDeclaration.TransmissionModeTrueTiming.CyclicTiming.TimePeriod.Value);
            // GenMsgCycleTimeus is read in microseconds: 20000 gives 0.02 s.
            Assert.Equal(0.02, IPdu(results, "C").IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming.CyclicTiming.TimePeriod.Value);
            // GenMsgDelayTime 5 ms gives a minimum delay of 0.005 s.
            Assert.Equal(0.005, a.MinimumDelay);
            Assert.Equal(3, a.TransmissionModeDeclaration.TransmissionModeTrueTiming.EventControlledTiming.NumberOfRepetitions);
            Assert.Equal(2, b.TransmissionModeDeclaration.TransmissionModeTrueTiming.EventControlledTiming.NumberOfRepetitions);
            Assert.Single(a.TransmissionModeDeclaration.TransmissionModeConditions);
            Assert.Equal(500000, results.RootSystem.HardwareTopology.Clusters[0].Speed);
            // Although GenMsgStartDelayTime is set for two messages, only one warning is logged,
            // naming the attribute.
            var warning = Assert.IsType<BAKeyWordAttributeUnsupportedWarningMessage>(Messages.Single());
            Assert.Equal("GenMsgStartDelayTime", warning.Parameters.Single());
        }

        [Fact]
        public void CommentsBecomeDescriptions()
        {
            // The message comment contains a semicolon and a line break inside its quotes, and X
            // lies in dynamic part m3 of message M.
            var results = Import(Nodes + "BO_ 100 A: 8 Engine\n SG_ S : 0|8@1+ (2,0) [0|0] \"\" Dash\n" +
                "BO_ 101 M: 8 Engine\n SG_ Sel M : 0|8@1+ (1,0) [0|0] \"\" Dash\n SG_ X m3 : 8|8@1+ (1,0) [0|0] \"\" Dash\n" +
                "CM_ \"The network\";\nCM_ BO_ 100 \"First line;\nsecond line\";\nCM_ SG_ 100 S \"Signal S\";\nCM_ SG_ 101 X \"Signal X\";\n");

            var a = IPdu(results, "A");
            var frameTriggering = results.RootSystem.HardwareTopology.EcuInstances[0].Connectors[0].Channel
                .FrameTriggerings.First();
            // The semicolon and line break inside the quotes survive unchanged.
            Assert.Equal("First line;\nsecond line", a.Description);
            // The message comment is copied to the IPdu, the frame triggering, the frame, the
            // PDU-to-frame mapping and the IPdu triggering.
            Assert.Equal(a.Description, frameTriggering.Description);
            Assert.Equal(a.Description, frameTriggering.Frame.Description);
            Assert.Equal(a.Description, frameTriggering.Frame.PduToFrameMappings[0].Description);
            Assert.Equal(a.Description, a.IPduTriggerings.AliveTargets[0].Description);

            var s = Mapping(a, "S");
            var signal = s.Signal.SystemSignal;
            // The signal comment reaches all six elements built for the signal.
            Assert.All(new[] { s.Description, s.Signal.Description, signal.Description, signal.DataType.Description, signal.DataType.Scaling.Description,
                s.Signal.ISignalTriggerings.AliveTargets[0].Description }, description => Assert.Equal("Signal S", description));
            // A signal in a dynamic part is reached through the IPdu named after the message,
            // DynamicPart and the selector mark.
            Assert.Equal("Signal X", Mapping(IPdu(results, "M_DynamicPart_m3"), "X").Description);
        }

        [Fact]
        public void ValueTablesBecomeSymbolicConversions()
        {
            // The value table States is defined but not used; Plain has the identity scaling
            // (1,0), Lin is linear and Rat has factor 0.
            var results = Import(Nodes + "BO_ 100 A: 8 Engine\n" +
                " SG_ Plain : 0|8@1+ (1,0) [0|0] \"\" Dash\n SG_ Lin : 8|8@1+ (0.5,1) [0|0] \"\" Dash\n SG_ Rat : 16|8@1+ (0,2) [0|0] \"\" Dash\n" +
                "VAL_TABLE_ States 0 \"Off\" 1 \"On\" ;\nVAL_ 100 Plain 0 \"Off\" 1 \"On 1\" ;\nVAL_ 100 Lin 0 \"Low\" ;\nVAL_ 100 Rat 1 \"One\" ;\n");

            var iPdu = IPdu(results, "A");
            var plain = (SymbolicConversion)Mapping(iPdu, "Plain").Signal.SystemSignal.DataType.Scaling.InternalToPhysConversion;
            // The space in the label On 1 is replaced by an underscore.
            Assert.Equal(new[] { "Off", "On_1" }, plain.SymbolValuePairs.Select(pair => pair.Label));
            Assert.Equal(new[] { 0.0, 1 }, plain.SymbolValuePairs.Select(pair => pair.InternalPhysicalValue));

            // With a scaling other than (1,0), the value table is joined with the linear scale
            // instead of replacing it.
            var linear = (LinearAndSymbolicConversion)Mapping(iPdu, "Lin").Signal.SystemSignal.DataType.Scaling.InternalToPhysConversion;
            Assert.Equal(new[] { 0.5, 1 }, new[] { linear.LinearScale.Lsb, linear.LinearScale.Offset });
            Assert.Equal("Low", linear.SymbolicScale.SymbolValuePairs.Single().Label);

            // With factor 0 the symbolic scale is joined with the rational form, numerator 2 and
            // denominator 1.
            var rational = (RationalAndSymbolicConversion)Mapping(iPdu, "Rat").Signal.SystemSignal.DataType.Scaling.InternalToPhysConversion;
            Assert.Equal(new[] { 2.0, 0, 0 }, rational.RationalScale.Numerator);
            Assert.Equal(new[] { 1.0, 0, 0 }, rational.RationalScale.Denominator);
            Assert.Equal(1, rational.SymbolicScale.SymbolValuePairs.Single().InternalPhysicalValue);
        }

        [Fact]
        public void SameNamedSignalsOfOtherLengthsAreNumberedByMessageId()
        {
            // Three signals named Sig with lengths 8, 16 and 12, in messages listed with
            // identifiers 100, 300 and 200.
            var results = Import(Nodes + "BO_ 100 A: 8 Engine\n SG_ Sig : 0|8@1+ (1,0) [0|0] \"\" Dash\n" +
                "BO_ 300 B: 8 Engine\n SG_ Sig : 0|16@1+ (1,0) [0|0] \"\" Dash\n" +
                "BO_ 200 C: 8 Engine\n SG_ Sig : 0|12@1+ (1,0) [0|0] \"\" Dash\n");

            var mappings = new[] { "A", "C", "B" }.Select(name => IPdu(results, name).SignalToPduMappings.Single()).ToList();
            // Names are numbered by ascending message identifier, not file order: 100 keeps Sig,
            // 200 gets Sig_1 and 300 gets Sig_2, though message 300 appears before 200 in the
            // text.
            Assert.Equal(new[] { "Sig", "Sig_1", "Sig_2" }, mappings.Select(mapping => mapping.Name));
            Assert.Equal(new[] { "Sig", "Sig_1", "Sig_2" }, mappings.Select(mapping => mapping.Signal.Name));
            Assert.Equal(new[] { "Sig", "Sig_1", "Sig_2" }, mappings.Select(mapping => mapping.Signal.SystemSignal.Name));
            Assert.Equal(new[] { 8, 12, 16 }, mappings.Select(mapping => mapping.Signal.SystemSignal.Length));
            // The mapping, the ISignal, the system signal and the signal triggering all take the
            // same numbered name.
            Assert.Equal(new[] { "Sig", "Sig_1", "Sig_2" }, mappings.Select(mapping => mapping.Signal.ISignalTriggerings.AliveTargets[0].Name));
        }

        [Fact]
        public void ExtendedIdsReachTheirMessageAndOtherKeywordsAreReadOver()
        {
            // The header keywords, BO_TX_BU_, EV_ and SIG_VALTYPE_ must be read over without any
            // message, and CM_, BA_ and VAL_ must find the message by its extended identifier as
            // written in the DBC.
            var results = Import("VERSION \"\"\n\nNS_ :\n\tNS_DESC_\n\tCM_\n\nBS_:\n\nBU_: Engine Dash\n" +
                "BO_ 2566844672 Ext: 8 Engine\n SG_ S : 0|8@1+ (1,0) [0|0] \"\" Dash\n\n" +
                "BO_TX_BU_ 2566844672 : Engine,Dash;\nEV_ Env: 0 [0|1] \"\" 0 1 DUMMY_NODE_VECTOR0 Vector__XXX;\n" +
                "CM_ SG_ 2566844672 S \"Ext signal\";\nBA_DEF_ BO_ \"GenMsgCycleTime\" INT 0 1000;\n" +
                "BA_ \"GenMsgCycleTime\" BO_ 2566844672 50;\nVAL_ 2566844672 S 0 \"Zero\" ;\nSIG_VALTYPE_ 2566844672 S : 1;\n", "2 Net-A");

            Assert.Empty(Messages);
            // The cluster name 2 Net-A becomes _2_Net_A: the space and hyphen turn into
            // underscores and an underscore goes before the leading digit.
            Assert.Equal("_2_Net_A", results.RootSystem.HardwareTopology.Clusters[0].Name);
            var iPdu = IPdu(results, "Ext");
            // The cycle time 50 ms set by extended identifier gives 0.05 s.
            Assert.Equal(0.05, iPdu.IPduTimingSpecification.TransmissionModeDeclaration.TransmissionModeTrueTiming.CyclicTiming.TimePeriod.Value);
            var signal = Mapping(iPdu, "S").Signal.SystemSignal;
            Assert.Equal("Ext signal", signal.Description);
            Assert.Equal("Zero", ((SymbolicConversion)signal.DataType.Scaling.InternalToPhysConversion).SymbolValuePairs.Single().Label);
        }

        [Theory]
        [InlineData(1, 1, BaseTypeEnum.Boolean)]
        [InlineData(8, 0, BaseTypeEnum.Int8)]
        [InlineData(8, 1, BaseTypeEnum.Uint8)]
        [InlineData(32, 0, BaseTypeEnum.Int32)]
        [InlineData(33, 0, BaseTypeEnum.Uint64)]
        public void BaseTypeFollowsLengthAndSign(int length, int unsigned, BaseTypeEnum baseType)
        {
            // unsigned 1 writes + and 0 writes - after the Intel mark @1; the range [0|0] leaves
            // the limits to the base type.
            var results = Import(Nodes + "BO_ 100 A: 8 Engine\n SG_ S : 0|" + length + "@1" + (unsigned == 1 ? "+" : "-") + " (1,0) [0|0] \"\" Dash\n");

            var dataType = Mapping(IPdu(results, "A"), "S").Signal.SystemSignal.DataType;
            Assert.Equal(baseType, dataType.BaseType);
            // Only Boolean has no minimum value; for the other base types the importer sets one.
            Assert.Equal(baseType == BaseTypeEnum.Boolean, dataType.MinValue == null);
        }
    }
}
