using System;
using System.Collections.Generic;
using System.Drawing;

namespace CaldaRen.Barcode
{
    public enum BarcodeSymbology
    {
        Code39
    }

    /// <summary>Draws one kind of barcode.</summary>
    public abstract class BarcodeDraw
    {
        /// <summary>The barcode of the text, scaled to fill the given size.</summary>
        public abstract Image Draw(string text, int minHeight, int maxHeight, int minWidth, int maxWidth);
    }

    public static class BarcodeDrawFactory
    {
        public static BarcodeDraw GetSymbology(BarcodeSymbology symbology)
        {
            // Every symbology gives a Code39Draw. Code39 is the only value of the enum.
            return new Code39Draw();
        }
    }

    /// <summary>Code 39: each character is five bars and four spaces, three of them wide.</summary>
    internal sealed class Code39Draw : BarcodeDraw
    {
        /// <summary>
        /// The index of a character here picks the pattern at the same index in Patterns. Both hold
        /// 44 entries, and '*' is the start and stop character.
        /// </summary>
        private const string Characters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%*";

        /// <summary>
        /// Each pattern has nine elements that alternate bar and space, starting with a bar. 'w' is
        /// wide and 'n' is narrow.
        /// </summary>
        private static readonly string[] Patterns =
        {
            "nnnwwnwnn", "wnnwnnnnw", "nnwwnnnnw", "wnwwnnnnn", "nnnwwnnnw", "wnnwwnnnn", "nnwwwnnnn", "nnnwnnwnw", "wnnwnnwnn", "nnwwnnwnn",
            "wnnnnwnnw", "nnwnnwnnw", "wnwnnwnnn", "nnnnwwnnw", "wnnnwwnnn", "nnwnwwnnn", "nnnnnwwnw", "wnnnnwwnn", "nnwnnwwnn", "nnnnwwwnn",
            "wnnnnnnww", "nnwnnnnww", "wnwnnnnwn", "nnnnwnnww", "wnnnwnnwn", "nnwnwnnwn", "nnnnnnwww", "wnnnnnwwn", "nnwnnnwwn", "nnnnwnwwn",
            "wwnnnnnnw", "nwwnnnnnw", "wwwnnnnnn", "nwnnwnnnw", "wwnnwnnnn", "nwwnwnnnn", "nwnnnnwnw", "wwnnnnwnn", "nwwnnnwnn", "nwnwnwnnn",
            "nwnwnnnwn", "nwnnnwnwn", "nnnwnwnwn", "nwnnwnwnn"
        };

        public override Image Draw(string text, int minHeight, int maxHeight, int minWidth, int maxWidth)
        {
            List<bool> modules = new List<bool>();
            // Lowercase letters are encoded as their uppercase forms.
            foreach (char c in "*" + text.ToUpperInvariant() + "*")
            {
                int index = Characters.IndexOf(c);
                if (index < 0)
                {
                    throw new ArgumentException("Code 39 cannot encode '" + c + "'.", "text");
                }
                string pattern = Patterns[index];
                for (int i = 0; i < pattern.Length; i++)
                {
                    // A wide element is three modules and a narrow one is one module. With three
                    // wide elements, a character takes 6 + 9 = 15 modules, plus the gap added
                    // below.
                    int width = pattern[i] == 'w' ? 3 : 1;
                    for (int j = 0; j < width; j++)
                    {
                        modules.Add(i % 2 == 0);
                    }
                }
                // A one-module space separates characters, and it also follows the stop character.
                modules.Add(false);
            }
            // Integer division. "AB" with start and stop is 4 × 16 = 64 modules, so a maxWidth of
            // 200 gives 3-pixel modules and a 192-pixel image. Below 64, modules stay 1 pixel wide
            // and the image is wider than maxWidth.
            int moduleWidth = Math.Max(1, maxWidth / modules.Count);
            Bitmap image = new Bitmap(Math.Max(1, modules.Count * moduleWidth), Math.Max(1, maxHeight));
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.White);
                for (int i = 0; i < modules.Count; i++)
                {
                    if (modules[i])
                    {
                        g.FillRectangle(Brushes.Black, i * moduleWidth, 0, moduleWidth, image.Height);
                    }
                }
            }
            return image;
        }
    }
}
