using System.Drawing;

namespace ArtControlLibrary
{
    /// <summary>
    /// The font and colour one item of a list is drawn with.
    /// </summary>
    public class ItemCustomStyle
    {
        private Font _font;
        private Color _foreColor;

        public ItemCustomStyle(Font font, Color foreColor)
        {
            _font = font;
            _foreColor = foreColor;
        }

        public ItemCustomStyle(ItemCustomStyle other)
        {
            _font = other._font;
            _foreColor = other._foreColor;
        }

        public Font Font
        {
            get { return _font; }
        }

        public Color ForeColor
        {
            get { return _foreColor; }
        }
    }
}
