using System.Windows.Forms;

namespace CaldaRen.EventManagers
{
    /// <summary>
    /// Moves the mouse on the spot, so the control under it sets its cursor again.
    /// </summary>
    public static partial class MouseSimulator
    {
        public static void RefreshCursor()
        {
            Cursor.Position = Cursor.Position;
        }
    }
}
