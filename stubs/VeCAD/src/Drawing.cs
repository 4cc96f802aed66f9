// Stands in for the drawing database inside the VeCAD ActiveX control: layers, text styles and entities, kept in memory and saved as a .vec file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace AxVECAD_OCXLib
{
    /// <summary>
    /// Entity type codes as EntityGetType reports them. The stand-in makes only these kinds.
    /// </summary>
    internal static class EntType
    {
        public const int Line = 1;
        public const int Polyline = 2;
        /// <summary>Arcs, circles and ellipses (see ArcKindGeneral).</summary>
        public const int Arc = 3;
        /// <summary>Single-line vector text (AddText).</summary>
        public const int Text = 4;
        /// <summary>Multi-line text.</summary>
        public const int MText = 5;
        /// <summary>One character of an exploded text: its outline contours.</summary>
        public const int Glyph = 6;

        /// <summary>
        /// The stand-in keeps one kind of arc, the general (elliptical) arc: centre, two radii,
        /// rotation, start and included angle. A circular arc is its case with equal radii.
        /// </summary>
        public const int ArcKindGeneral = 2;
    }

    [Serializable]
    internal class Layer
    {
        public int ID;
        public string Name;
        public int Color;
        public int LinetypeID;
        public int Lineweight;
        public bool Visible = true;
        public bool Locked;
        public bool Deleted;
    }

    [Serializable]
    internal class TStyle
    {
        public int ID;
        public string Name;
        /// <summary>The vector font file (.vcf) of the style.</summary>
        public string Font;
        /// <summary>The TrueType face the vector font was made from.</summary>
        public string TTFName;
        public bool Bold;
        public bool Italic;
        public bool Underline;
        public double Height;
        public double Oblique;
        public bool Deleted;
    }

    [Serializable]
    internal class Entity
    {
        public int ID;
        public int Type;
        public int LayerID;
        public bool Erased;

        /// <summary>Lines and polylines: x, y, z of each vertex.</summary>
        public List<double> Vertices = new List<double>();
        public bool Closed;

        /// <summary>Arcs: centre, radii, rotation, start and included angle (degrees).</summary>
        public double X, Y, Z;
        public double RadHor, RadVer, RotAngle, StartAngle, ArcAngle;

        /// <summary>Texts: the insertion point is X, Y, Z.</summary>
        public string Text = "";
        public double Height;
        public double Angle;
        public double Oblique;
        public int StyleID;
        public int Align;
        public double LineSpace;

        /// <summary>Glyphs: the closed contours, each as x, y pairs in drawing coordinates.</summary>
        public List<double[]> Contours = new List<double[]>();
    }

    [Serializable]
    internal class Drawing
    {
        public List<Layer> Layers = new List<Layer>();
        public List<TStyle> TStyles = new List<TStyle>();
        public List<Entity> Entities = new List<Entity>();
        public int NextEntityID = 1;
        public int NextLayerID = 1;
        public int NextTStyleID = 1;
        public int CurLayerID;
        public int CurTStyleID;
        public int SnapMode;

        public Entity Find(int id)
        {
            foreach (Entity entity in Entities)
            {
                if (entity.ID == id && !entity.Erased)
                {
                    return entity;
                }
            }
            return null;
        }

        public Layer FindLayer(int id)
        {
            return Layers.Find(l => l.ID == id && !l.Deleted);
        }

        public TStyle FindTStyle(int id)
        {
            return TStyles.Find(s => s.ID == id && !s.Deleted);
        }

        public Entity Add(Entity entity)
        {
            entity.ID = NextEntityID++;
            Entities.Add(entity);
            return entity;
        }
    }

    /// <summary>
    /// The geometry of entities as polylines in drawing coordinates: what is drawn, what the
    /// extents are taken from, and what exploding yields.
    /// </summary>
    internal static class Geometry
    {
        /// <summary>Arcs are followed in steps of at most this many degrees.</summary>
        private const double ArcStep = 5.0;

        public static List<double[]> ArcPoints(Entity arc)
        {
            int steps = Math.Max(1, (int)Math.Ceiling(Math.Abs(arc.ArcAngle) / ArcStep));
            double rot = arc.RotAngle * Math.PI / 180.0;
            List<double[]> points = new List<double[]>();
            for (int i = 0; i <= steps; i++)
            {
                double a = (arc.StartAngle + arc.ArcAngle * i / steps) * Math.PI / 180.0;
                double u = arc.RadHor * Math.Cos(a);
                double v = arc.RadVer * Math.Sin(a);
                points.Add(new double[] { arc.X + u * Math.Cos(rot) - v * Math.Sin(rot), arc.Y + u * Math.Sin(rot) + v * Math.Cos(rot), arc.Z });
            }
            return points;
        }

        /// <summary>
        /// The outline of each character of a text, laid out in the style's TrueType face with
        /// the capital letters height tall, the baseline starting at the insertion point, turned
        /// by the text's angle and slanted by its oblique angle. Whitespace gives no glyph.
        /// </summary>
        public static List<List<double[]>> TextGlyphs(Entity text, TStyle style, Dictionary<string, TStyle> vectorFonts, out double width)
        {
            List<List<double[]>> glyphs = new List<List<double[]>>();
            width = 0.0;
            double height = text.Height > 0.0 ? text.Height : (style != null ? style.Height : 0.0);
            if (string.IsNullOrEmpty(text.Text) || height <= 0.0)
            {
                return glyphs;
            }

            string face = null;
            FontStyle fontStyle = FontStyle.Regular;
            if (style != null)
            {
                face = style.TTFName;
                TStyle vectorFont;
                if (string.IsNullOrEmpty(face) && style.Font != null && vectorFonts.TryGetValue(style.Font, out vectorFont))
                {
                    face = vectorFont.TTFName;
                }
                if (style.Bold) fontStyle |= FontStyle.Bold;
                if (style.Italic) fontStyle |= FontStyle.Italic;
            }
            FontFamily family = FindFamily(face);

            const float em = 1000f;
            StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            double baseline = em * family.GetCellAscent(fontStyle) / (double)family.GetEmHeight(fontStyle);
            double capital;
            using (GraphicsPath h = new GraphicsPath())
            {
                h.AddString("H", family, (int)fontStyle, em, PointF.Empty, format);
                capital = h.GetBounds().Height;
            }
            double scale = height / capital;
            double cos = Math.Cos(text.Angle * Math.PI / 180.0);
            double sin = Math.Sin(text.Angle * Math.PI / 180.0);
            double slant = Math.Tan((text.Oblique + (style != null ? style.Oblique : 0.0)) * Math.PI / 180.0);

            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(family, em, fontStyle, GraphicsUnit.Pixel))
            {
                double advance = 0.0;
                foreach (char c in text.Text)
                {
                    string s = c.ToString();
                    if (!char.IsWhiteSpace(c))
                    {
                        List<double[]> contours = new List<double[]>();
                        using (GraphicsPath path = new GraphicsPath())
                        {
                            path.AddString(s, family, (int)fontStyle, em, new PointF((float)advance, 0f), format);
                            path.Flatten(null, 1f);
                            PointF[] points = path.PathPoints;
                            byte[] types = path.PathTypes;
                            List<double> contour = null;
                            for (int i = 0; i < points.Length; i++)
                            {
                                if ((types[i] & (byte)PathPointType.PathTypeMask) == (byte)PathPointType.Start)
                                {
                                    if (contour != null) contours.Add(contour.ToArray());
                                    contour = new List<double>();
                                }
                                // Glyph units: x along the baseline, y up from it.
                                double gx = points[i].X * scale;
                                double gy = (baseline - points[i].Y) * scale;
                                gx += gy * slant;
                                contour.Add(text.X + gx * cos - gy * sin);
                                contour.Add(text.Y + gx * sin + gy * cos);
                            }
                            if (contour != null) contours.Add(contour.ToArray());
                        }
                        if (contours.Count > 0)
                        {
                            glyphs.Add(contours);
                        }
                    }
                    advance += graphics.MeasureString(s, font, PointF.Empty, format).Width;
                }
                width = advance * scale;
            }
            return glyphs;
        }

        private static FontFamily FindFamily(string face)
        {
            if (!string.IsNullOrEmpty(face))
            {
                foreach (FontFamily family in FontFamily.Families)
                {
                    if (string.Equals(family.Name, face, StringComparison.OrdinalIgnoreCase))
                    {
                        return family;
                    }
                }
            }
            return FontFamily.GenericSansSerif;
        }
    }
}
