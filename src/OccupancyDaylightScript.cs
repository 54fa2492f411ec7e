using System;
using System.Data;
using CommLayerInterface;
using CommLayer;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// Base class for feature script.
/// Contains functions used to asynchronously obtain/set values of feature.
/// </summary>
internal abstract class OccupancyDaylightScript : FeatureScript
{
    /// <summary>
    /// Constructs a script base class and initializes all the fields of this feature.
    /// </summary>
    /// <param name="commManager">Instance of the feature manager that is responsible for communication with the network.</param>
    protected OccupancyDaylightScript(ICommunicationManager commManager) : base(commManager, null)
    {
        // The column order here fixes the positional order AddSettingsRow passes to Rows.Add;
        // adding or reordering a column without updating that call shifts values into the wrong
        // fields or fails the type conversion.
        var table = new DataTable(FeatureSet.OccupancyDaylight.Values);
        table.Columns.Add(FeatureSet.OccupancyDaylight.HoldTime, typeof(Int32));
        table.Columns.Add(FeatureSet.OccupancyDaylight.ProlongTime, typeof(Int32));
        table.Columns.Add(FeatureSet.OccupancyDaylight.GraceFading, typeof(Int32));
        table.Columns.Add(FeatureSet.OccupancyDaylight.BackgroundLightLevel, typeof(Int32));
        table.Columns.Add(FeatureSet.OccupancyDaylight.LedIndicator, typeof(Boolean));
        table.Columns.Add(FeatureSet.OccupancyDaylight.Occupancy, typeof(Boolean));
        table.Columns.Add(FeatureSet.OccupancyDaylight.DaylightBasedControl, typeof(Boolean));

        // The table is registered under the same key used to build it, so every later lookup by
        // FeatureSet.OccupancyDaylight.Values reaches this instance.
        FeatureData.Add(FeatureSet.OccupancyDaylight.Values, table);
    }

    /// <summary>
    /// Clears the OccupancyDaylight feature data and queues resetting of the node values.
    /// </summary>
    /// <param name="node">Instance of the NetworkNode class that represents network device.</param>
    internal void RefreshValues(NetworkNode node)
    {
        // Stale values are dropped before the read is queued, so callers see an empty table rather
        // than old data until ResetNodeValues adds a fresh row.
        FeatureData[FeatureSet.OccupancyDaylight.Values].Clear();
        QueueAction(() => ResetNodeValues(node), FeatureSet.OccupancyDaylight.Values, ReadWriteStatus.Reading, node);
    }

    /// <summary>
    /// Synchronizes the OccupancyDaylight feature on the device with provided values.
    /// </summary>
    internal void SendSettings(Int32 holdTime, Int32 prolongTime, Int32 graceFading, Int32 backgroundLightLevel, Boolean ledIndicator, Boolean occupancy, Boolean daylightBasedControl, NetworkNode node)
    {
        // The table is cleared before validation, so a rejected call still leaves the feature data
        // empty.
        FeatureData[FeatureSet.OccupancyDaylight.Values].Clear();

        // Hold time must be at least 1; zero is rejected even though the other times accept zero.
        if (holdTime < 1) throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "holdTime", 0));
        if (holdTime > ConstantLookup.dw(10)) throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "holdTime", 0));

        // Prolong time accepts zero up to the dw(4) bound, plus the single value dw(3) above it;
        // any other value past dw(4) throws.
        if (prolongTime < 0 || (prolongTime > ConstantLookup.dw(4) && prolongTime != ConstantLookup.dw(3))) throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "prolongTime", 2));
        if (graceFading < 0 || graceFading > ConstantLookup.dw(11)) throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "graceFading", 2));
        if (backgroundLightLevel < 0 || backgroundLightLevel > ConstantLookup.dw(12)) throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "backgroundLightLevel", 2));

        // Arguments are checked before the write is queued, so WriteSettings only ever receives
        // values within these ranges.
        QueueAction(() => WriteSettings(holdTime, prolongTime, graceFading, backgroundLightLevel, ledIndicator, occupancy, daylightBasedControl, node), FeatureSet.OccupancyDaylight.Values, ReadWriteStatus.Writing, node);
    }

    /// <summary>
    /// Sets the OccupancyDaylight feature data with provided values.
    /// </summary>
    /// <param name="holdTime">HoldTime value to be set.</param>
    /// <param name="prolongTime">ProlongTime value to be set.</param>
    /// <param name="graceFading">GraceFading value to be set.</param>
    /// <param name="backgroundLightLevel">BackgroundLightLevel value to be set.</param>
    /// <param name="ledIndicator">LedIndicator value to be set.</param>
    /// <param name="occupancy">Occupancy value to be set.</param>
    /// <param name="daylightBasedControl">DaylightBasedControl value to be set.</param>
    protected void AddSettingsRow(Int32 holdTime, Int32 prolongTime, Int32 graceFading, Int32 backgroundLightLevel, Boolean ledIndicator, Boolean occupancy, Boolean daylightBasedControl)
    {
        var rows = FeatureData[FeatureSet.OccupancyDaylight.Values].Rows;
        // Values are added by position, so they must follow the column order set up in the
        // constructor.
        rows.Add(holdTime, prolongTime, graceFading, backgroundLightLevel, ledIndicator, occupancy, daylightBasedControl);
    }

    /// <summary>
    /// Informs the script that the raw OccupancyDaylight feature data has been updated.
    /// </summary>
    /// <param name="message">CommunicationMessage that triggered the update.</param>
    protected abstract void HandleMessage(CommunicationMessage message);

    /// <summary>
    /// Resets the OccupancyDaylight feature values of the node.
    /// </summary>
    /// <param name="node">Instance of the NetworkNode class that represents network device.</param>
    protected abstract void ResetNodeValues(NetworkNode node);

    /// <summary>
    /// Writes the OccupancyDaylight feature on the device with data provided.
    /// </summary>
    protected abstract void WriteSettings(Int32 holdTime, Int32 prolongTime, Int32 graceFading, Int32 backgroundLightLevel, Boolean ledIndicator, Boolean occupancy, Boolean daylightBasedControl, NetworkNode node);
}
