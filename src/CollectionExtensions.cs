using System.Collections.Generic;

public static class CollectionExtensions
{
    /// <summary>
    /// The items' ToString joined by commas, for logs.
    /// </summary>
    public static string ToText<T>(this List<T> list)
    {
        return string.Join(", ", list);
    }
}
