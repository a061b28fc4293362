using System;

namespace Handheld.Tests
{
    /// <summary>
    /// Saves rows through the real DataControl managers for the business-logic tests. Rows saved
    /// without GUIDs get the store's own key (COMP101_...), as the program's rows do.
    /// </summary>
    internal static class LocalRows
    {
        public static string NewId() => "T" + Guid.NewGuid().ToString("N");

        public static T Save<T>(Func<T, int> save, T row)
        {
            save(row);
            return row;
        }
    }
}
