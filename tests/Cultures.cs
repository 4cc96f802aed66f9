using System;
using System.Globalization;
using System.Threading;

namespace ToolShop.Tests
{
    static class Cultures
    {
        // Runs the action under the named culture (e.g. "de-DE", which writes a decimal comma)
        // and gives the thread its own culture back afterwards.
        internal static void InCulture(string name, Action action)
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
            try
            {
                action();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }
    }
}
