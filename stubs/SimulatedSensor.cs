// Stand-in for the sensor on the network: keeps the memory banks of each node in memory.
using System;
using System.Collections.Generic;
using NetworkLayout;

namespace CommLayer
{
    /// <summary>
    /// Simulated sensor: a read answers from memory; a write lands only while its bank is unlocked.
    /// </summary>
    public class SimulatedSensor : ICommunicationManager
    {
        private const int BankSize = 16;

        private readonly Dictionary<(NetworkNode, ushort), byte[]> _banks = new Dictionary<(NetworkNode, ushort), byte[]>();
        private readonly HashSet<(NetworkNode, ushort)> _unlocked = new HashSet<(NetworkNode, ushort)>();

        public byte[] ReadMemoryBank(NetworkNode node, ushort bank, byte address, byte length)
        {
            return Bank(node, bank).AsSpan(address, length).ToArray();
        }

        public void WriteMemoryBank(NetworkNode node, ushort bank, byte address, byte[] data)
        {
            if (_unlocked.Contains((node, bank)))
            {
                data.CopyTo(Bank(node, bank), address);
            }
        }

        public void UnlockMemoryBank(NetworkNode node, ushort bank)
        {
            _unlocked.Add((node, bank));
        }

        public void LockMemoryBank(NetworkNode node, ushort bank)
        {
            _unlocked.Remove((node, bank));
        }

        private byte[] Bank(NetworkNode node, ushort bank)
        {
            byte[] memory;
            if (!_banks.TryGetValue((node, bank), out memory))
            {
                memory = new byte[BankSize];
                _banks.Add((node, bank), memory);
            }

            return memory;
        }
    }
}
