using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

using ArtGeometry;
using CaldaRen;

namespace DataTools
{
    /// <summary>
    /// Turns one line of text into the outline segments of a TrueType font, taken from the
    /// system's fonts through the graphics library.
    /// </summary>
    public static class TrueTypeFont
    {
        /// <summary>
        /// The text with a width ratio of 1.
        /// </summary>
        public static List<DSegment2D> GetTextOutLine(string text, string font, FontStyle fontStyle, double x, double y, double z,
            double angle, double height, ref string fontFromFilePath, ref double width)
        {
            return GetTextOutLine(text, font, fontStyle, x, y, z, 1.0, angle, height, ref fontFromFilePath, ref width);
        }

        /// <summary>
        /// Outlines the text with its baseline starting at (x, y), rotated by angle (degrees)
        /// about that point, capital letters height tall and stretched along the baseline by
        /// widthRatio. width gets the length of the baseline. font is a face name or a TrueType
        /// file; when a file is found, fontFromFilePath gets its full path. A font that is no
        /// TrueType font (SHX) gives no segments.
        /// </summary>
        public static List<DSegment2D> GetTextOutLine(string text, string font, FontStyle fontStyle, double x, double y, double z,
            double widthRatio, double angle, double height, ref string fontFromFilePath, ref double width)
        {
            List<DSegment2D> segments = new List<DSegment2D>();
            string filePath;
            FontFamily family = FindFamily(font, out filePath);
            if (family == null || string.IsNullOrEmpty(text))
            {
                return segments;
            }
            if (filePath != null)
            {
                fontFromFilePath = filePath;
            }

            // Glyphs are laid out CHAR_BASE_SIZE units to the em, with Y pointing down from the
            // top of the line; the baseline lies at the font's ascent.
            float em = Win32.CHAR_BASE_SIZE;
            double baseline = em * family.GetCellAscent(fontStyle) / (double)family.GetEmHeight(fontStyle);
            StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;

            double capitalHeight;
            using (GraphicsPath capital = new GraphicsPath())
            {
                capital.AddString("H", family, (int)fontStyle, em, new PointF(0, 0), format);
                capitalHeight = capital.GetBounds().Height;
            }
            double scale = height / capitalHeight;

            double advance;
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font measureFont = new Font(family, em, fontStyle, GraphicsUnit.Pixel))
            {
                advance = graphics.MeasureString(text, measureFont, PointF.Empty, format).Width;
            }
            width = advance * scale * widthRatio;

            double cos = Math.Cos(angle * Math.PI / 180.0);
            double sin = Math.Sin(angle * Math.PI / 180.0);
            using (GraphicsPath glyphs = new GraphicsPath())
            {
                glyphs.AddString(text, family, (int)fontStyle, em, new PointF(0, 0), format);
                if (glyphs.PointCount == 0)
                {
                    return segments;
                }
                glyphs.Flatten();
                PointF[] points = glyphs.PathPoints;
                byte[] types = glyphs.PathTypes;

                DPoint2D first = null, last = null;
                for (int i = 0; i < points.Length; i++)
                {
                    double u = points[i].X * scale * widthRatio;
                    double v = (baseline - points[i].Y) * scale;
                    DPoint2D p = new DPoint2D(x + u * cos - v * sin, y + u * sin + v * cos);
                    if ((types[i] & (byte)PathPointType.PathTypeMask) == (byte)PathPointType.Start)
                    {
                        first = p;
                    }
                    else
                    {
                        AddSegment(segments, last, p, z);
                    }
                    last = p;
                    if ((types[i] & (byte)PathPointType.CloseSubpath) != 0)
                    {
                        AddSegment(segments, last, first, z);
                    }
                }
            }
            return segments;
        }

        private static void AddSegment(List<DSegment2D> segments, DPoint2D p1, DPoint2D p2, double z)
        {
            if (p1 == null || (p1.X == p2.X && p1.Y == p2.Y))
            {
                return;
            }
            if (z == 0)
            {
                segments.Add(new DLine2D(p1, p2));
            }
            else
            {
                segments.Add(new DLine3D(p1.X, p1.Y, z, p2.X, p2.Y, z));
            }
        }

        /// <summary>
        /// A face name is handed to the system, which stands in a similar font for one it lacks.
        /// A TrueType file is taken by its name, and its full path is given back when the file is
        /// there as given or in the fonts folder. Any other file (SHX) has no family.
        /// </summary>
        private static FontFamily FindFamily(string font, out string filePath)
        {
            filePath = null;
            if (string.IsNullOrEmpty(font))
            {
                return FontFamily.GenericSansSerif;
            }
            string extension = Path.GetExtension(font).ToUpperInvariant();
            if (extension.Length == 0)
            {
                return new FontFamily(font);
            }
            if (extension != ".TTF" && extension != ".TTC" && extension != ".OTF")
            {
                return null;
            }
            string file = font;
            if (!File.Exists(file))
            {
                file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), Path.GetFileName(font));
            }
            if (File.Exists(file))
            {
                filePath = Path.GetFullPath(file);
            }
            return new FontFamily(Path.GetFileNameWithoutExtension(font));
        }
    }
}
