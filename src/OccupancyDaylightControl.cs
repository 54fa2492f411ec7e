/*
 * Reads and writes a node's occupancy and daylight settings, which are kept in two memory banks:
 * one holds four timing values and the other holds three on/off flags. ResetNodeValues starts a
 * fresh OccupancyDaylightData and requests both banks, and their replies can arrive in either
 * order through HandleMessage. HandleMessage decodes each reply by its DC bank id into that shared
 * object and adds a settings row once both halves are present. WriteSettings uses the same byte
 * layout and writes each bank between an unlock and a lock.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class OccupancyDaylightControl : OccupancyDaylightScript
{
    /// <summary>
    /// Id under which the plug-in hands out this script.
    /// </summary>
    public const string ScriptId = "OccupancyDaylightControl";

    /// <summary>
    /// Collects the two halves of one node's settings as replies arrive; HasTimings and HasFlags
    /// are set only by SetTimings and SetFlags, so HandleMessage can tell when both banks have been
    /// decoded.
    /// </summary>
    internal class OccupancyDaylightData
    {
        public int HoldTime { get; private set; }
        public int ProlongTime { get; private set; }
        public int GraceFading { get; private set; }
        public int BackgroundLightLevel { get; private set; }
        public bool LedIndicator { get; private set; }
        public bool Occupancy { get; private set; }
        public bool DaylightBasedControl { get; private set; }
        public bool HasTimings { get; private set; }
        public bool HasFlags { get; private set; }

        public void SetTimings(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel)
        {
            HoldTime = holdTime;
            ProlongTime = prolongTime;
            GraceFading = graceFading;
            BackgroundLightLevel = backgroundLightLevel;
            HasTimings = ConstantLookup.dw(0) != 0;
        }

        public void SetFlags(bool ledIndicator, bool occupancy, bool daylightBasedControl)
        {
            LedIndicator = ledIndicator;
            Occupancy = occupancy;
            DaylightBasedControl = daylightBasedControl;
            HasFlags = ConstantLookup.dw(0) != 0;
        }
    }

    /// <summary>
    /// Null until ResetNodeValues runs, and HandleMessage dereferences it without a check, so no
    /// reply may be handled before the first reset.
    /// </summary>
    private OccupancyDaylightData _occupancyDaylightData;

    internal OccupancyDaylightControl(ICommunicationManager commManager) : base(commManager)
    {

    }

    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        return new System.Collections.Generic.List<ushort>()
        {
            (ushort) ConstantLookup.dw(13),
            (ushort) ConstantLookup.dw(14)
        };
    }

    protected override void ResetNodeValues(NetworkNode node)
    {
        // Replaced before the reads go out, so halves left over from an earlier node are not
        // paired with the new replies.
        _occupancyDaylightData = new OccupancyDaylightData();

        // Both reads share HandleMessage as their callback, which tells the replies apart by their
        // bank id.
        ReadMemoryBank((ushort) ConstantLookup.dw(13), (byte) ConstantLookup.dw(7), (byte) ConstantLookup.dw(7), HandleMessage, node);
        ReadMemoryBank((ushort) ConstantLookup.dw(14), (byte) ConstantLookup.dw(7), (byte) ConstantLookup.dw(6), HandleMessage, node);
    }


    protected override void WriteSettings(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel,
        bool ledIndicator,
        bool occupancy, bool daylightBasedControl, NetworkNode node)
    {
        var mb11Data = new byte[ConstantLookup.dw(7)];

        // Each int is cast to one byte, so in an unchecked context only the low eight bits are
        // stored: a hold time of 300 is written as 44. These byte positions must match the ones
        // HandleMessage reads back.
        mb11Data[ConstantLookup.dw(2)] = (byte) holdTime;
        mb11Data[ConstantLookup.dw(0)] = (byte) prolongTime;
        mb11Data[ConstantLookup.dw(1)] = (byte) graceFading;
        mb11Data[ConstantLookup.dw(6)] = (byte) backgroundLightLevel;

        // The bank is unlocked before the write and locked again after it, and the flag bank below
        // follows the same order.
        UnlockMemoryBank((ushort) ConstantLookup.dw(13), node);
        WriteMemoryBank((ushort) ConstantLookup.dw(13), (byte) ConstantLookup.dw(7), mb11Data, node);
        LockMemoryBank((ushort) ConstantLookup.dw(13), node);

        var mb12Data = new byte[ConstantLookup.dw(6)];

        // Each flag is stored as one of two byte values; HandleMessage reads a flag back
        // as true only when it equals the value written for true.
        mb12Data[ConstantLookup.dw(2)] = (byte) (ledIndicator ? ConstantLookup.dw(0) : ConstantLookup.dw(2));
        mb12Data[ConstantLookup.dw(0)] = (byte) (occupancy ? ConstantLookup.dw(0) : ConstantLookup.dw(2));
        mb12Data[ConstantLookup.dw(1)] = (byte) (daylightBasedControl ? ConstantLookup.dw(0) : ConstantLookup.dw(2));

        UnlockMemoryBank((ushort) ConstantLookup.dw(14), node);
        WriteMemoryBank((ushort) ConstantLookup.dw(14), (byte) ConstantLookup.dw(7), mb12Data, node);
        LockMemoryBank((ushort) ConstantLookup.dw(14), node);
    }

    protected override void HandleMessage(CommunicationMessage message)
    {
        // The two checks are independent, so one reply fills at most one half and the other half
        // keeps whatever an earlier reply set.
        if (message.DC == ConstantLookup.dw(13))
        {
            var holdTime = message.Data[ConstantLookup.dw(2)];
            var prolongTime = message.Data[ConstantLookup.dw(0)];
            var graceFading = message.Data[ConstantLookup.dw(1)];
            var backgroundLightLevel = message.Data[ConstantLookup.dw(6)];

            _occupancyDaylightData.SetTimings(holdTime, prolongTime, graceFading, backgroundLightLevel);
        }

        if (message.DC == ConstantLookup.dw(14))
        {
            var ledIndicator = message.Data[ConstantLookup.dw(2)] == ConstantLookup.dw(0);
            var occupancy = message.Data[ConstantLookup.dw(0)] == ConstantLookup.dw(0);
            var daylightBasedControl = message.Data[ConstantLookup.dw(1)] == ConstantLookup.dw(0);

            _occupancyDaylightData.SetFlags(ledIndicator, occupancy, daylightBasedControl);
        }

        // Once both halves are set, this runs for every later reply as well, so each further reply
        // from either bank adds another row.
        if (_occupancyDaylightData.HasTimings && _occupancyDaylightData.HasFlags)
        { AddSettingsRow(_occupancyDaylightData.HoldTime, _occupancyDaylightData.ProlongTime, _occupancyDaylightData.GraceFading, _occupancyDaylightData.BackgroundLightLevel, _occupancyDaylightData.LedIndicator, _occupancyDaylightData.Occupancy, _occupancyDaylightData.DaylightBasedControl); }
    }
}
