namespace FeatureOccupancyDaylight
{
    /// <summary>
    /// Texts the plug-in shows to the user.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// Warning for a prolong time above 60 other than 255.
        /// </summary>
        internal const string ExtraText = "Prolong time above 60 is accepted only as 255.";
    }
}
