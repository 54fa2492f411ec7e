/*
 * Checks an OccupancyDaylight view model, throwing ArgumentException for any other model type and
 * otherwise flagging ProlongTime with a warning status and message instead of rejecting it.
 */
using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureOccupancyDaylight;

static class OccupancyDaylightValidator
{
    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        if (!(viewModel is OccupancyDaylightViewModelData typedViewModel))
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(viewModel)));
        }

        // Both bounds are exclusive, so values equal to dw(4) or dw(3) are not flagged; this code
        // only sets the warning and never clears it.
        if (typedViewModel.ProlongTime.Value > ConstantLookup.dw(4) && typedViewModel.ProlongTime.Value < ConstantLookup.dw(3))
        {
            typedViewModel.ProlongTime.Status = ParameterStatus.Warning;
            typedViewModel.ProlongTime.StatusMessage = Strings.ExtraText;
        }
    }

    internal static void Validate(FeatureViewModel viewModel)
    {
        ValidateViewModel(viewModel);
    }
}
