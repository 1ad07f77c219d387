namespace DorvoLor.UI
{
  internal static class ArrayHelpers
  {
    public static bool HasElements<T>(T[] array)
    {
      return array != null && array.Length > 0;
    }
  }
}
