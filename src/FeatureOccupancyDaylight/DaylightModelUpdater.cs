using DeviceLayerInterface;
using FeatureGenerics.ViewModel;
using Utility.FeatureSet;

namespace FeatureOccupancyDaylight
{
    /// <summary>
    /// Fills the OccupancyDaylight view model from the device properties.
    /// </summary>
    internal static class DaylightModelUpdater
    {
        /// <summary>
        /// Sets each parameter of the view model to the device's default value of the same name.
        /// </summary>
        /// <param name="properties">Properties of the device.</param>
        /// <param name="viewModel">View model to fill.</param>
        internal static void UpdateFromDeviceProperties(IDeviceProperties properties, FeatureViewModel viewModel)
        {
            var model = (OccupancyDaylightViewModelData) viewModel;
            model.HoldTime.Value = properties.GetDefaultValue<int>(OccupancyDaylight.HoldTime);
            model.ProlongTime.Value = properties.GetDefaultValue<int>(OccupancyDaylight.ProlongTime);
            model.GraceFading.Value = properties.GetDefaultValue<int>(OccupancyDaylight.GraceFading);
            model.BackgroundLightLevel.Value = properties.GetDefaultValue<int>(OccupancyDaylight.BackgroundLightLevel);
            model.LedIndicator.Value = properties.GetDefaultValue<bool>(OccupancyDaylight.LedIndicator);
            model.Occupancy.Value = properties.GetDefaultValue<bool>(OccupancyDaylight.Occupancy);
            model.DaylightBasedControl.Value = properties.GetDefaultValue<bool>(OccupancyDaylight.DaylightBasedControl);
            model.OccupancyMode.Value = properties.GetDefaultValue<byte>(OccupancyDaylight.OccupancyMode);
            model.EcoLevel.Value = properties.GetDefaultValue<byte>(OccupancyDaylight.EcoLevel);
        }
    }
}
