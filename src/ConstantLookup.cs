/// <summary>
/// Plain table of the numbers the plug-in's files look up by index: byte positions, lengths,
/// addresses, memory banks and the bounds of the settings.
/// </summary>
internal static class ConstantLookup
{
    private static readonly int[] Values =
    {
        1, 2, 0, 255, 60, 0, 3, 4, 0, 0, 120, 60, 100, 11, 12, 8, 9
    };

    /// <summary>
    /// Returns the number stored at the given index.
    /// </summary>
    /// <param name="index">Index of the number.</param>
    internal static int dw(int index)
    {
        return Values[index];
    }
}
