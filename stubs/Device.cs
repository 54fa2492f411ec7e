// Stand-in for the host tool's device layer and its shared names: a device's default settings, the
// user's privileges and the OccupancyDaylight feature's names.
using System.Collections.Generic;

namespace DeviceLayerInterface
{
    /// <summary>
    /// Properties of a device type.
    /// </summary>
    public interface IDeviceProperties
    {
        /// <summary>
        /// The device's default value of the setting with the given name.
        /// </summary>
        T GetDefaultValue<T>(string name);
    }

    /// <summary>
    /// Properties of the simulated sensor, with defaults within the plug-in's ranges.
    /// </summary>
    public class SimulatedDeviceProperties : IDeviceProperties
    {
        private readonly Dictionary<string, object> _defaults = new Dictionary<string, object>
        {
            { Utility.FeatureSet.OccupancyDaylight.HoldTime, 20 },
            { Utility.FeatureSet.OccupancyDaylight.ProlongTime, 5 },
            { Utility.FeatureSet.OccupancyDaylight.GraceFading, 10 },
            { Utility.FeatureSet.OccupancyDaylight.BackgroundLightLevel, 50 },
            { Utility.FeatureSet.OccupancyDaylight.LedIndicator, true },
            { Utility.FeatureSet.OccupancyDaylight.Occupancy, true },
            { Utility.FeatureSet.OccupancyDaylight.DaylightBasedControl, false },
            { Utility.FeatureSet.OccupancyDaylight.OccupancyMode, (byte) 1 },
            { Utility.FeatureSet.OccupancyDaylight.EcoLevel, (byte) 0 }
        };

        public T GetDefaultValue<T>(string name)
        {
            return (T) _defaults[name];
        }
    }
}

namespace Utility
{
    /// <summary>
    /// What the user may do.
    /// </summary>
    public class PrivilegesData
    {
    }
}

namespace Utility.FeatureSet
{
    /// <summary>
    /// Names of the OccupancyDaylight feature, its data tables and its settings.
    /// </summary>
    public static class OccupancyDaylight
    {
        public const string FeatureId = "OccupancyDaylight";
        public const string ShortName = "Occupancy/Daylight";
        public const string Values = "Values";
        public const string HoldTime = "HoldTime";
        public const string ProlongTime = "ProlongTime";
        public const string GraceFading = "GraceFading";
        public const string BackgroundLightLevel = "BackgroundLightLevel";
        public const string LedIndicator = "LedIndicator";
        public const string Occupancy = "Occupancy";
        public const string DaylightBasedControl = "DaylightBasedControl";
        public const string OccupancyMode = "OccupancyMode";
        public const string EcoLevel = "EcoLevel";
    }
}
