using System.ComponentModel;
using System.Drawing;
using ArtDataSet;
using Microsoft.DirectX;

namespace ArtToolPath
{
    /// <summary>
    /// The point under the mouse that the drill hole check looks at, in display coordinates.
    /// </summary>
    internal class DrillHoleFinderArgs
    {
        public readonly Point Point;

        public DrillHoleFinderArgs(Point point)
        {
            Point = point;
        }
    }

    /// <summary>
    /// Whether the mouse is over a drill point.
    /// </summary>
    internal class DrillHoleFinderResult
    {
        public bool IsDrillHole;
    }

    public partial class DynTemplateForm2
    {
        /// <summary>
        /// Looks for the entity under the point, within ten pixels, as a click there would pick
        /// it, and tells whether it is a drill point.
        /// </summary>
        private void BackgroundWorkerIsDrillHole_DoWork(object sender, DoWorkEventArgs e)
        {
            Point point = ((DrillHoleFinderArgs)e.Argument).Point;
            Vector3 location = m_Display.Art3D.UnProjectWorkPlane(point);
            Vector3 near = m_Display.Art3D.UnProjectWorkPlane(new Point(point.X + 10, point.Y));
            double distance = (location - near).Length();
            Entity entity = m_DataBase.FindNearestTo(location.X, location.Y, distance, SettingsData.Globals.WorkSheet);
            DrillHoleFinderResult result = new DrillHoleFinderResult();
            result.IsDrillHole = entity != null && GetDrillPoint(entity) != null;
            e.Result = result;
        }
    }
}
