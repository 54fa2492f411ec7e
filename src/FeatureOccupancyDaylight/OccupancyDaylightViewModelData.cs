using System;
using FeatureGenerics.ViewModel;

namespace FeatureOccupancyDaylight
{
    /// <summary>
    /// Parameters of the OccupancyDaylight feature: the seven settings, occupancy mode and eco level.
    /// </summary>
    public abstract class OccupancyDaylightViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Constructs the parameters of the OccupancyDaylight feature.
        /// </summary>
        /// <param name="featureId">Id of the feature.</param>
        /// <param name="readableName">Readable name of the feature.</param>
        /// <param name="featureVersion">Version of the feature.</param>
        /// <param name="featureIdExtension">Extends feature Id if a device has more than one instance of the same feature.</param>
        protected OccupancyDaylightViewModelData(String featureId, String readableName, Int32 featureVersion, Int32? featureIdExtension)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
        }

        public FeatureParameter<Int32> HoldTime { get; } = new FeatureParameter<Int32>();
        public FeatureParameter<Int32> ProlongTime { get; } = new FeatureParameter<Int32>();
        public FeatureParameter<Int32> GraceFading { get; } = new FeatureParameter<Int32>();
        public FeatureParameter<Int32> BackgroundLightLevel { get; } = new FeatureParameter<Int32>();
        public FeatureParameter<Boolean> LedIndicator { get; } = new FeatureParameter<Boolean>();
        public FeatureParameter<Boolean> Occupancy { get; } = new FeatureParameter<Boolean>();
        public FeatureParameter<Boolean> DaylightBasedControl { get; } = new FeatureParameter<Boolean>();
        public FeatureParameter<Byte> OccupancyMode { get; } = new FeatureParameter<Byte>();
        public FeatureParameter<Byte> EcoLevel { get; } = new FeatureParameter<Byte>();

        private FeatureParameter[] Parameters
        {
            get { return new FeatureParameter[] { HoldTime, ProlongTime, GraceFading, BackgroundLightLevel, LedIndicator, Occupancy, DaylightBasedControl, OccupancyMode, EcoLevel }; }
        }

        /// <summary>
        /// Copies the parameter values of the specified model to this one.
        /// </summary>
        /// <param name="model">Model to copy parameters from.</param>
        public override void Copy(FeatureViewModel model)
        {
            var source = (OccupancyDaylightViewModelData) model;
            HoldTime.Value = source.HoldTime.Value;
            ProlongTime.Value = source.ProlongTime.Value;
            GraceFading.Value = source.GraceFading.Value;
            BackgroundLightLevel.Value = source.BackgroundLightLevel.Value;
            LedIndicator.Value = source.LedIndicator.Value;
            Occupancy.Value = source.Occupancy.Value;
            DaylightBasedControl.Value = source.DaylightBasedControl.Value;
            OccupancyMode.Value = source.OccupancyMode.Value;
            EcoLevel.Value = source.EcoLevel.Value;
        }

        /// <summary>
        /// Makes a change of any parameter raise a change notification of the view model.
        /// </summary>
        protected void SubscribeEvents()
        {
            foreach (var parameter in Parameters)
            {
                parameter.ValueChanged += OnParameterChanged;
            }
        }

        /// <summary>
        /// Stops the parameters' changes from raising change notifications of the view model.
        /// </summary>
        protected void UnsubscribeEvents()
        {
            foreach (var parameter in Parameters)
            {
                parameter.ValueChanged -= OnParameterChanged;
            }
        }

        private void OnParameterChanged(object sender, EventArgs e)
        {
            InvokeViewModelChanged(true);
        }
    }
}
