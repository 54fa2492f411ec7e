/*
 * Extends the occupancy and daylight settings script with two single-byte features, occupancy mode
 * and eco level, which are kept at two addresses of the timings bank. The constructor registers a
 * one-column DataTable for each feature in FeatureData. The Read and Write methods clear that
 * table and queue a private bank action with a read or write status. Read replies go to
 * ProcessData, which picks the table by message address and appends one row.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using DevicesOccupancyDaylight = Utility.FeatureSet.OccupancyDaylight;

internal class OccupancyDaylightDevice : OccupancyDaylightControl
{
    /// <summary>
    /// Id under which the plug-in hands out this script.
    /// </summary>
    public new const string ScriptId = "OccupancyDaylightDevice";

    internal OccupancyDaylightDevice(ICommunicationManager commManager) : base(commManager)
    {
        // Each table is keyed in FeatureData by its own feature name and has a single byte column,
        // which ProcessData fills with one row per reply.
        var occupancyMode = new DataTable(DevicesOccupancyDaylight.OccupancyMode);
        occupancyMode.Columns.Add(DevicesOccupancyDaylight.OccupancyMode, typeof(byte));
        FeatureData.Add(DevicesOccupancyDaylight.OccupancyMode, occupancyMode);

        var ecoLevel = new DataTable(DevicesOccupancyDaylight.EcoLevel);
        ecoLevel.Columns.Add(DevicesOccupancyDaylight.EcoLevel, typeof(byte));
        FeatureData.Add(DevicesOccupancyDaylight.EcoLevel, ecoLevel);
    }

    /// <summary>
    /// Reads the Occupancy modes
    /// </summary>
    internal void ReadOccupancyMode(NetworkNode node)
    {
        // Clearing first leaves the table holding only the rows that arrive for this request,
        // because the read itself runs later, when the queued action is taken.
        FeatureData[DevicesOccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => ReadOccupancyModeBank(node), DevicesOccupancyDaylight.OccupancyMode, (ReadWriteStatus)ConstantLookup.dw(1), node);
    }

    internal void ReadEcoLevel(NetworkNode node)
    {
        FeatureData[DevicesOccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => ReadEcoLevelBank(node), DevicesOccupancyDaylight.EcoLevel, (ReadWriteStatus)ConstantLookup.dw(1), node);
    }

    internal void WriteOccupancyMode(byte occupancyMode, NetworkNode node)
    {
        FeatureData[DevicesOccupancyDaylight.OccupancyMode].Clear();
        // The lambda captures the value and the node, so the write uses them as they were when
        // queued.
        QueueAction(() => WriteOccupancyModeBank(occupancyMode, node), DevicesOccupancyDaylight.OccupancyMode, (ReadWriteStatus)ConstantLookup.dw(7), node);
    }

    internal void WriteEcoLevel(byte ecoLevel, NetworkNode node)
    {
        FeatureData[DevicesOccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => WriteEcoLevelBank(ecoLevel, node), DevicesOccupancyDaylight.EcoLevel, (ReadWriteStatus)ConstantLookup.dw(7), node);
    }

    private void ReadOccupancyModeBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.dw(13), (byte)ConstantLookup.dw(15), (byte)ConstantLookup.dw(0), ProcessData, node);
    }

    private void ReadEcoLevelBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.dw(13), (byte)ConstantLookup.dw(16), (byte)ConstantLookup.dw(0), ProcessData, node);
    }

    private void WriteOccupancyModeBank(byte occupancyMode, NetworkNode node)
    {
        // Unlock, write and lock run in this order, as in the parent's WriteSettings, and eco
        // level is written the same way at its own address.
        UnlockMemoryBank((ushort)ConstantLookup.dw(13), node);

        // The buffer is sized by the same constant ProcessData uses for a row, and the mode byte
        // goes at the index ProcessData reads it back from.
        var data = new byte[ConstantLookup.dw(0)];
        data[ConstantLookup.dw(2)] = occupancyMode;

        WriteMemoryBank((ushort)ConstantLookup.dw(13), (byte)ConstantLookup.dw(15), data, node);

        LockMemoryBank((ushort)ConstantLookup.dw(13), node);
    }

    private void WriteEcoLevelBank(byte ecoLevel, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantLookup.dw(13), node);

        var data = new byte[ConstantLookup.dw(0)];
        data[ConstantLookup.dw(2)] = ecoLevel;

        WriteMemoryBank((ushort)ConstantLookup.dw(13), (byte)ConstantLookup.dw(16), data, node);

        LockMemoryBank((ushort)ConstantLookup.dw(13), node);
    }

    private void ProcessData(CommunicationMessage message)
    {
        // Replies at any other address are ignored, so no row is added for them.
        if (message.Addr == ConstantLookup.dw(15))
        {
            var rows = FeatureData[DevicesOccupancyDaylight.OccupancyMode].Rows;
            var values = new object[ConstantLookup.dw(0)];
            values[ConstantLookup.dw(2)] = message.Data[ConstantLookup.dw(2)];
            rows.Add(values);
        }
        else if (message.Addr == ConstantLookup.dw(16))
        {
            var rows = FeatureData[DevicesOccupancyDaylight.EcoLevel].Rows;
            var values = new object[ConstantLookup.dw(0)];
            values[ConstantLookup.dw(2)] = message.Data[ConstantLookup.dw(2)];
            rows.Add(values);
        }
    }
}
