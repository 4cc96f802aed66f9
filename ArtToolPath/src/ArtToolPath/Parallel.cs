using System;
using System.Collections.Generic;

namespace ArtToolPath
{
    /// <summary>
    /// Runs work on the items of a list at the same time, returning when all are done.
    /// </summary>
    internal static class Parallel
    {
        public static void EachParallel<T>(IEnumerable<T> items, Action<T> action)
        {
            System.Threading.Tasks.Parallel.ForEach(new List<T>(items), action);
        }
    }
}
