public static class StringExtensions
{
    /// <summary>
    /// The string read as an int, or a_default when it is not one.
    /// </summary>
    public static int ToInt(this string value, int a_default)
    {
        int result;
        return int.TryParse(value, out result) ? result : a_default;
    }
}
