/*
 * Connects the occupancy-daylight feature to the feature plugin framework. Script ids are mapped
 * to new script objects that share the caller's communication manager. A view model is created and
 * then filled from device properties. That view model is finally wrapped in a data handler.
 */
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility;
using Utility.FeatureSet;
using CommLayer;
using NetworkLayout;

namespace FeatureOccupancyDaylight
{
    public class FeatureOccupancyDaylight : IFeaturePlugin
    {
        #region Methods

        public string FeatureId { get { return OccupancyDaylight.FeatureId; } }

        /// <summary>
        /// Only the control and device script ids produce a script. Any other id, including null,
        /// reaches the default branch and yields null, so callers must check the result.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            switch (scriptId)
            {
                case OccupancyDaylightControl.ScriptId:
                    {
                        return new OccupancyDaylightControl(commManager);
                    }
                case OccupancyDaylightDevice.ScriptId:
                    {
                        return new OccupancyDaylightDevice(commManager);
                    }
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// The result depends only on featureVersion; the id and short name always come from
        /// OccupancyDaylight.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new OccupancyDaylightViewModel(OccupancyDaylight.FeatureId, OccupancyDaylight.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
            // The passed view model is updated in place rather than replaced.
            DaylightModelUpdater.UpdateFromDeviceProperties(properties, viewModel);
        }

        /// <summary>
        /// The handler is built from the view model alone.
        /// </summary>
        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new OccupancyDaylightDataHandler(viewModel);
        }

        #endregion
    }
}
