// Stand-in for the maker's bus import/export helper: licence check, signal positions, import mapping and update.
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Entities.Communication;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.Systems;

namespace torneTec.SystemDesk.Plugins.ImportExport.BusImExportHelper
{
    /// <summary>
    /// The licence check of the bus import. No licence can be had on this host.
    /// </summary>
    public static class BusLicenseCheck
    {
        public static bool BusImportAvailable()
        {
            return false;
        }
    }

    /// <summary>
    /// How a signal's start bit is to be read.
    /// </summary>
    public enum BusImportSignalFormat
    {
        /// <summary>Intel: the start bit is the LSB.</summary>
        LittleEndian,
        /// <summary>Motorola, the start bit is the LSB.</summary>
        BigEndian,
        /// <summary>Motorola, the start bit is the MSB.</summary>
        BigEndianMsbStart
    }

    /// <summary>
    /// Where a signal lies in the message array, whose big endian bits are numbered by byte from the most significant bit.
    /// </summary>
    public class BusImportSignalAllocation
    {
        public int FreeLeadingMessageBits { get; internal set; }

        public int MessageArrayLastBitUsed { get; internal set; }

        public int SignalLSBit { get; internal set; }

        public bool IsValid { get; internal set; }
    }

    /// <summary>
    /// Converts between signal bit numbers and message array indexes.
    /// </summary>
    public static class BusImportSignalIndexConverter
    {
        public static int GetArrayToSignalIndex(int index)
        {
            return 8 * (index / 8) + 7 - index % 8;
        }
    }

    /// <summary>
    /// Signal position arithmetic.
    /// </summary>
    public static class BusImportSignalHelper
    {
        /// <summary>
        /// Gives the format of a DBC byte order: 1 Intel, 0 Motorola.
        /// </summary>
        public static BusImportSignalFormat GetSignalFormat(int type, bool bitOrderForward)
        {
            if (type == 1)
            {
                return BusImportSignalFormat.LittleEndian;
            }
            return bitOrderForward ? BusImportSignalFormat.BigEndianMsbStart : BusImportSignalFormat.BigEndian;
        }

        public static ByteOrderEnum GetByteOrder(BusImportSignalFormat format)
        {
            return format == BusImportSignalFormat.LittleEndian ? ByteOrderEnum.LittleEndian : ByteOrderEnum.BigEndian;
        }

        /// <summary>
        /// Gives where a signal of count bits starting at the start bit lies in a message of messageLength bits.
        /// </summary>
        public static BusImportSignalAllocation GetSignalAllocation(int start, int count, BusImportSignalFormat format, int messageLength)
        {
            int first, last, lsb;
            switch (format)
            {
                case BusImportSignalFormat.LittleEndian:
                    first = start;
                    last = start + count - 1;
                    lsb = start;
                    break;
                case BusImportSignalFormat.BigEndianMsbStart:
                    first = BusImportSignalIndexConverter.GetArrayToSignalIndex(start);
                    last = first + count - 1;
                    lsb = BusImportSignalIndexConverter.GetArrayToSignalIndex(last);
                    break;
                default:
                    last = BusImportSignalIndexConverter.GetArrayToSignalIndex(start);
                    first = last - count + 1;
                    lsb = start;
                    break;
            }
            return new BusImportSignalAllocation
            {
                FreeLeadingMessageBits = first,
                MessageArrayLastBitUsed = last,
                SignalLSBit = lsb,
                IsValid = count > 0 && first >= 0 && last < messageLength
            };
        }

        /// <summary>
        /// Gives the byte order of the IPdu's first mapping; true where another mapping has the other order.
        /// </summary>
        public static bool CheckIsMixedByteOrder(SignalIPduValue iPdu, out ByteOrderEnum byteOrder)
        {
            var byteOrders = iPdu.SignalToPduMappings.Select(mapping => mapping.PackingByteOrder).ToList();
            byteOrder = byteOrders.FirstOrDefault();
            var first = byteOrder;
            return byteOrders.Any(order => order != first);
        }

        /// <summary>
        /// Moves a least significant bit n bits back towards the start of the message.
        /// </summary>
        public static int MoveLSBitBackToStart(BusImportSignalFormat format, int lsb, int n)
        {
            if (format == BusImportSignalFormat.LittleEndian)
            {
                return lsb - n;
            }
            return BusImportSignalIndexConverter.GetArrayToSignalIndex(BusImportSignalIndexConverter.GetArrayToSignalIndex(lsb) - n);
        }
    }

    /// <summary>
    /// The mapping of an imported system onto the target system.
    /// </summary>
    public interface IBusImportMapping
    {
        SystemValue Source { get; }

        SystemValue Target { get; }
    }

    /// <summary>
    /// Maps the whole imported system onto the target system.
    /// </summary>
    public class BusImportMapping : IBusImportMapping
    {
        public BusImportMapping(SystemValue source, SystemValue target)
        {
            Source = source;
            Target = target;
        }

        public SystemValue Source { get; }

        public SystemValue Target { get; }

        /// <summary>
        /// Clears the imported name on the communication folders that hold it.
        /// </summary>
        public static void ClearAssociatedCommunicationFolderImportedName(CommunicationValue communication, string importedName)
        {
            foreach (var folder in communication.ContainingFolders.Where(folder => folder.ImportedName == importedName))
            {
                folder.TrySetImportedName(null);
            }
        }
    }

    /// <summary>
    /// Writes an import into its target system.
    /// </summary>
    public static class UpdateHelper
    {
        /// <summary>
        /// Moves the source's clusters, ECU instances and communication folders into the target,
        /// replacing a target element of the same name.
        /// </summary>
        public static void Update(IBusImportMapping mapping)
        {
            MoveInto(mapping.Source.HardwareTopology.Clusters, mapping.Target.HardwareTopology);
            MoveInto(mapping.Source.HardwareTopology.EcuInstances, mapping.Target.HardwareTopology);
            MoveInto(mapping.Source.NetworkCommunication.ContainingFolders, mapping.Target.NetworkCommunication);
        }

        private static void MoveInto(IEnumerable<BaseElement> elements, BaseElement target)
        {
            foreach (var element in elements)
            {
                target.children.FirstOrDefault(child => child.Name == element.Name)?.Remove();
                target.Adopt(element);
            }
        }
    }
}

namespace torneTec.SystemDesk.Plugins.ImportExport.BusImExportHelper.Properties
{
    /// <summary>
    /// Names of the folders an import creates.
    /// </summary>
    public static class Resources
    {
        public static string FrameFolderName
        {
            get { return "Frames"; }
        }

        public static string SignalIPduFolderName
        {
            get { return "SignalIPdus"; }
        }

        public static string MultiplexedIPduFolderName
        {
            get { return "MultiplexedIPdus"; }
        }

        public static string ISignalFolderName
        {
            get { return "ISignals"; }
        }

        public static string SystemSignalFolderName
        {
            get { return "SystemSignals"; }
        }
    }
}
