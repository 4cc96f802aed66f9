using System.Drawing;
using System.Windows.Forms;

namespace CaldaRen.EventManagers
{
    public static partial class MouseSimulator
    {
        /// <summary>
        /// Moves the mouse pointer to the point, in screen coordinates.
        /// </summary>
        public static void SetCursorPosition(Point screenPoint)
        {
            Cursor.Position = screenPoint;
        }
    }
}
