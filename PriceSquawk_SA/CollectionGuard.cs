/*
 * Extension that throws on a null array, else reports whether any elements exist.
 */
using System;

internal static class CollectionGuard
{
    internal static bool IsNonEmpty<T>(this T[] args)
    {
        if (args == null)
        {
            throw new ArgumentNullException();
        }

        return args.Length > 0;
    }
}
