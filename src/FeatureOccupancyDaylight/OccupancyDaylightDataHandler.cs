using System.Data;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility.FeatureSet;

namespace FeatureOccupancyDaylight
{
    /// <summary>
    /// Moves the OccupancyDaylight feature between a device and the view model through a script.
    /// </summary>
    public class OccupancyDaylightDataHandler : FeatureDataHandlerBase
    {
        /// <summary>
        /// Constructs a data handler for the given view model.
        /// </summary>
        /// <param name="viewModel">View model that is read into and written from.</param>
        public OccupancyDaylightDataHandler(FeatureViewModel viewModel) : base(viewModel)
        {
        }

        /// <summary>
        /// Reads the feature from the node into the view model.
        /// </summary>
        public override void ReadDevice(FeatureScript script, NetworkNode node)
        {
            ((OccupancyDaylightScript) script).RefreshValues(node);
            var device = script as OccupancyDaylightDevice;
            if (device != null)
            {
                device.ReadOccupancyMode(node);
                device.ReadEcoLevel(node);
            }

            var model = (OccupancyDaylightViewModelData) ViewModel;
            DataRow row = script.FeatureData[OccupancyDaylight.Values].Rows[0];
            model.HoldTime.Value = (int) row[OccupancyDaylight.HoldTime];
            model.ProlongTime.Value = (int) row[OccupancyDaylight.ProlongTime];
            model.GraceFading.Value = (int) row[OccupancyDaylight.GraceFading];
            model.BackgroundLightLevel.Value = (int) row[OccupancyDaylight.BackgroundLightLevel];
            model.LedIndicator.Value = (bool) row[OccupancyDaylight.LedIndicator];
            model.Occupancy.Value = (bool) row[OccupancyDaylight.Occupancy];
            model.DaylightBasedControl.Value = (bool) row[OccupancyDaylight.DaylightBasedControl];
            if (device != null)
            {
                model.OccupancyMode.Value = (byte) script.FeatureData[OccupancyDaylight.OccupancyMode].Rows[0][0];
                model.EcoLevel.Value = (byte) script.FeatureData[OccupancyDaylight.EcoLevel].Rows[0][0];
            }
        }

        /// <summary>
        /// Validates the view model and writes it to the node.
        /// </summary>
        public override void WriteDevice(FeatureScript script, NetworkNode node)
        {
            OccupancyDaylightValidator.Validate(ViewModel);

            var model = (OccupancyDaylightViewModelData) ViewModel;
            ((OccupancyDaylightScript) script).SendSettings(model.HoldTime.Value, model.ProlongTime.Value, model.GraceFading.Value, model.BackgroundLightLevel.Value,
                model.LedIndicator.Value, model.Occupancy.Value, model.DaylightBasedControl.Value, node);
            var device = script as OccupancyDaylightDevice;
            if (device != null)
            {
                device.WriteOccupancyMode(model.OccupancyMode.Value, node);
                device.WriteEcoLevel(model.EcoLevel.Value, node);
            }
        }
    }
}
