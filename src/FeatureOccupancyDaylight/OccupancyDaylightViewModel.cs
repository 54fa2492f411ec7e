using System;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureOccupancyDaylight
{
    /// <summary>
    /// View model for OccupancyDaylight feature.
    /// </summary>
    public sealed class OccupancyDaylightViewModel : OccupancyDaylightViewModelData
    {
        /// <summary>
        /// Constructs a view model for OccupancyDaylight feature.
        /// </summary>
        /// <param name="featureId">Id of the feature.</param>
        /// <param name="readableName">Readable name of the feature.</param>
        /// <param name="featureVersion">Version of the feature.</param>
        /// <param name="featureIdExtension">Extends feature Id if a device has more than one instance of the same feature.</param>
        public OccupancyDaylightViewModel(String featureId, String readableName, Int32 featureVersion = 1, Int32? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The view model listens to its parameters from construction onward, so changes raise
            // notifications without a separate setup step.
            SubscribeEvents();
        }

        /// <summary>
        /// Copies parameters from specified model to this one.
        /// </summary>
        /// <param name="model">Model to copy parameters from.</param>
        public override void Copy(FeatureViewModel model)
        {
            // Events are detached while base.Copy overwrites the parameters, so the bulk copy
            // fires no per-parameter notifications.
            UnsubscribeEvents();
            base.Copy(model);
            // Events are reattached to the copied parameters before the single change notification
            // below.
            SubscribeEvents();

            // One change notification is raised for the whole copy in place of the ones suppressed
            // while copying.
            InvokeViewModelChanged(false);
        }
    }
}
