// Stand-in for the host tool's communication layer: the interface through which scripts reach a
// node's memory banks, the reply message, the read/write status and the network node.
using NetworkLayout;

namespace CommLayer
{
    /// <summary>
    /// Reaches the memory banks of the nodes on the network.
    /// </summary>
    public interface ICommunicationManager
    {
        byte[] ReadMemoryBank(NetworkNode node, ushort bank, byte address, byte length);

        void WriteMemoryBank(NetworkNode node, ushort bank, byte address, byte[] data);

        void UnlockMemoryBank(NetworkNode node, ushort bank);

        void LockMemoryBank(NetworkNode node, ushort bank);
    }
}

namespace CommLayerInterface
{
    /// <summary>
    /// Reply to a memory-bank read: the bank in DC, the address and the bytes read.
    /// </summary>
    public class CommunicationMessage
    {
        public ushort DC { get; set; }
        public byte Addr { get; set; }
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// Kind of a queued action.
    /// </summary>
    public enum ReadWriteStatus
    {
        Reading = 2,
        Writing = 4
    }
}

namespace NetworkLayout
{
    /// <summary>
    /// A device on the network.
    /// </summary>
    public class NetworkNode
    {
    }
}
