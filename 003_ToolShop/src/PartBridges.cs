using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ArtDataSet;
using ArtGeometry;
using CaldaRen;
using SettingsData;

/// <summary>
/// Members the host calls on types of other parts (013 ArtGeometry, 012 ArtDataSet, 010 CaldaRen,
/// 007 SettingsData) that those parts do not have. They are written here from the host's calls,
/// as extension members, so the owners' files stay as they are.
/// </summary>
internal static class PartBridges
{
    extension(Bounds bounds)
    {
        /// <summary>The middle of the box (2D).</summary>
        public DPoint2D Center
        {
            get { return new DPoint2D((bounds.XMin + bounds.XMax) / 2, (bounds.YMin + bounds.YMax) / 2); }
        }

        /// <summary>The box grown to take in the point.</summary>
        public Bounds Combine(DPoint2D point)
        {
            return new Bounds(Math.Min(bounds.XMin, point.X), Math.Min(bounds.YMin, point.Y), bounds.ZMin,
                Math.Max(bounds.XMax, point.X), Math.Max(bounds.YMax, point.Y), bounds.ZMax);
        }

        /// <summary>The overlap of two boxes; an empty box (no area) when they do not meet.</summary>
        public Bounds GetIntersection(Bounds other)
        {
            double xmin = Math.Max(bounds.XMin, other.XMin), xmax = Math.Min(bounds.XMax, other.XMax);
            double ymin = Math.Max(bounds.YMin, other.YMin), ymax = Math.Min(bounds.YMax, other.YMax);
            if (xmin > xmax || ymin > ymax)
            {
                return new Bounds(xmin, ymin, 0, xmin, ymin, 0);
            }
            return new Bounds(xmin, ymin, Math.Max(bounds.ZMin, other.ZMin), xmax, ymax, Math.Min(bounds.ZMax, other.ZMax));
        }
    }

    extension(Bounds)
    {
        /// <summary>A box holding nothing: combining anything with it gives that thing's box.</summary>
        public static Bounds NoBounds
        {
            get { return new Bounds(double.MaxValue, double.MaxValue, 0, double.MinValue, double.MinValue, 0); }
        }
    }

    extension(Vector3D)
    {
        public static Vector3D operator -(Vector3D a, Vector3D b)
        {
            return a.Minus(b);
        }
    }

    extension(ArtGeometry.Methods)
    {
        /// <summary>Straight-line length of a segment between its 3D end points.</summary>
        public static double Length3D(DSegment2D segment)
        {
            return segment.P23D.ToVector3D().Minus(segment.P13D.ToVector3D()).Length;
        }

        /// <summary>A path as straight lines: arcs are split within the error and angle given.</summary>
        public static IList<DLine2D> ToLines(IEnumerable<DSegment2D> path, double maxError, double maxAngleRadians)
        {
            List<DLine2D> lines = new List<DLine2D>();
            foreach (DSegment2D segment in path)
            {
                DArc2D arc = segment as DArc2D;
                if (arc != null)
                {
                    lines.AddRange(ArtGeometry.Methods.ToLines(arc, maxError, maxAngleRadians));
                }
                else
                {
                    lines.Add(new DLine2D(segment.P1, segment.P2));
                }
            }
            return lines;
        }
    }

    extension(ToolPath toolPath)
    {
        public Bounds Bounds
        {
            get { return Bounds.GetBounds(toolPath); }
        }
    }

    extension(Entity entity)
    {
        /// <summary>A named property of the entity, or the default: entities keep no named properties.</summary>
        public object PropertyGetValIfExist(string name, object defaultValue)
        {
            return defaultValue;
        }
    }

    extension(TemplateDataSet.MaterialTemplatesRow row)
    {
        /// <summary>The row's ID column; -1 when the table has none.</summary>
        public int ID
        {
            get { return row.Table.Columns.Contains("ID") ? Convert.ToInt32(row["ID"]) : -1; }
        }
    }

    extension(Win32)
    {
        /// <summary>Sets the caption of the window with that handle.</summary>
        public static bool SetWindowText(int hwnd, string text)
        {
            Control control = Control.FromHandle(new IntPtr(hwnd));
            if (control == null)
            {
                return false;
            }
            control.Text = text;
            return true;
        }
    }
}
