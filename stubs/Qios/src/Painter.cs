// Stand-in drawing for Qios DevSuite parts: lays items out as plain buttons (icon and title) and finds the item under the mouse.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Qios.DevSuite.Components
{
    internal sealed class QPartLayout
    {
        public readonly List<KeyValuePair<QCompositeItemBase, Rectangle>> Items = new List<KeyValuePair<QCompositeItemBase, Rectangle>>();
        public readonly List<KeyValuePair<QCompositeItemBase, Rectangle>> Frames = new List<KeyValuePair<QCompositeItemBase, Rectangle>>();

        public QCompositeItemBase HitTest(Point p)
        {
            foreach (KeyValuePair<QCompositeItemBase, Rectangle> kv in Items)
            {
                if (kv.Value.Contains(p))
                {
                    return kv.Key;
                }
            }
            return null;
        }

        public static Font Font
        {
            get { return QGlobalFont.Instance.Font ?? SystemFonts.DefaultFont; }
        }

        public static int TextWidth(string text)
        {
            return string.IsNullOrEmpty(text) ? 0 : TextRenderer.MeasureText(text, Font).Width;
        }

        public static string TitleOf(QCompositeItemBase item)
        {
            if (!string.IsNullOrEmpty(item.Title))
            {
                return item.Title.Replace("&", string.Empty);
            }
            return string.Join(" ", item.Items.OfType<QCompositeText>().Select(t => t.Title));
        }

        /// <summary>One button: large items put the icon over the title, small ones beside it.</summary>
        public Size Measure(QCompositeItemBase item)
        {
            Size icon = item.Configuration.IconConfiguration.IconSize;
            int text = TextWidth(TitleOf(item));
            if (icon.Height > 16)
            {
                return new Size(Math.Max(icon.Width, Math.Min(text, 90)) + 8, icon.Height + Font.Height * 2 + 6);
            }
            return new Size(16 + text + 10, 22);
        }

        public void AddItem(QCompositeItemBase item, Rectangle bounds)
        {
            Items.Add(new KeyValuePair<QCompositeItemBase, Rectangle>(item, bounds));
        }

        /// <summary>Lays out the panels of a ribbon page from left to right.</summary>
        public void LayoutPanels(IEnumerable<IQPart> parts, Rectangle area)
        {
            int x = area.Left + 2;
            int captionHeight = Font.Height + 4;
            foreach (IQPart part in parts)
            {
                QCompositeItemBase panel = part as QCompositeItemBase;
                if (panel == null || !panel.Visible)
                {
                    continue;
                }
                int left = x;
                int top = area.Top + 2;
                int bottom = area.Bottom - captionHeight - 2;
                int column = x + 3;
                int columnWidth = 0;
                int y = top;
                foreach (IQPart child in panel.Items)
                {
                    QCompositeItemBase item = child as QCompositeItemBase;
                    if (item == null || !item.Visible)
                    {
                        continue;
                    }
                    List<QCompositeItemBase> stack = item.GetType().Name.EndsWith("ItemGroup")
                        ? item.Items.OfType<QCompositeItemBase>().Where(i => i.Visible).ToList()
                        : new List<QCompositeItemBase> { item };
                    if (item.GetType().Name.EndsWith("ItemGroup") && y != top)
                    {
                        column += columnWidth + 2;
                        columnWidth = 0;
                        y = top;
                    }
                    foreach (QCompositeItemBase one in stack)
                    {
                        Size size = Measure(one);
                        if (y + size.Height > bottom && y != top)
                        {
                            column += columnWidth + 2;
                            columnWidth = 0;
                            y = top;
                        }
                        AddItem(one, new Rectangle(column, y, size.Width, size.Height));
                        columnWidth = Math.Max(columnWidth, size.Width);
                        y += size.Height + 1;
                        if (size.Height > 30)
                        {
                            column += columnWidth + 2;
                            columnWidth = 0;
                            y = top;
                        }
                    }
                }
                int right = Math.Max(column + columnWidth + 3, left + TextWidth(panel.Title) + 10);
                Frames.Add(new KeyValuePair<QCompositeItemBase, Rectangle>(panel, new Rectangle(left, top - 1, right - left, area.Bottom - top - 1)));
                x = right + 3;
            }
        }

        /// <summary>Lays items out in one row or one column.</summary>
        public void LayoutLine(IEnumerable<IQPart> parts, Point start, bool vertical, int minWidth)
        {
            int x = start.X, y = start.Y;
            foreach (IQPart part in parts)
            {
                QCompositeItemBase item = part as QCompositeItemBase;
                if (item == null || !item.Visible)
                {
                    continue;
                }
                Size size = Measure(item);
                if (item is QCompositeSeparator)
                {
                    size = vertical ? new Size(minWidth, 5) : new Size(6, size.Height);
                }
                else if (vertical)
                {
                    size = new Size(Math.Max(minWidth, size.Width), Math.Max(size.Height, item.Configuration.IconConfiguration.IconSize.Height + 6));
                }
                AddItem(item, new Rectangle(x, y, size.Width, size.Height));
                if (vertical)
                {
                    y += size.Height + 1;
                }
                else
                {
                    x += size.Width + 1;
                }
            }
        }

        public void Paint(Graphics g, QCompositeItemBase hot)
        {
            Font font = Font;
            foreach (KeyValuePair<QCompositeItemBase, Rectangle> kv in Frames)
            {
                Rectangle r = kv.Value;
                g.DrawRectangle(SystemPens.ControlDark, r);
                Rectangle caption = new Rectangle(r.Left, r.Bottom - font.Height - 4, r.Width, font.Height + 4);
                TextRenderer.DrawText(g, kv.Key.Title, font, caption, SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            foreach (KeyValuePair<QCompositeItemBase, Rectangle> kv in Items)
            {
                QCompositeItemBase item = kv.Key;
                Rectangle r = kv.Value;
                if (item is QCompositeSeparator)
                {
                    g.DrawLine(SystemPens.ControlDark, r.Left + r.Width / 2, r.Top + 2, r.Left + r.Width / 2, r.Bottom - 2);
                    continue;
                }
                if (item == hot || item.Checked)
                {
                    g.FillRectangle(SystemBrushes.ControlLight, r);
                    g.DrawRectangle(SystemPens.Highlight, r.Left, r.Top, r.Width - 1, r.Height - 1);
                }
                Size icon = item.Configuration.IconConfiguration.IconSize;
                Color color = item.Enabled ? SystemColors.ControlText : SystemColors.GrayText;
                bool large = icon.Height > 16;
                Rectangle iconRect = large
                    ? new Rectangle(r.Left + (r.Width - icon.Width) / 2, r.Top + 2, icon.Width, icon.Height)
                    : new Rectangle(r.Left + 3, r.Top + (r.Height - 16) / 2, 16, 16);
                Icon image = item.Icon;
                if (image != null)
                {
                    try
                    {
                        g.DrawIcon(image, iconRect);
                    }
                    catch (Exception)
                    {
                    }
                }
                Rectangle textRect = large
                    ? new Rectangle(r.Left, iconRect.Bottom + 1, r.Width, r.Bottom - iconRect.Bottom - 1)
                    : new Rectangle(iconRect.Right + 3, r.Top, r.Right - iconRect.Right - 3, r.Height);
                TextFormatFlags flags = large
                    ? TextFormatFlags.HorizontalCenter | TextFormatFlags.Top | TextFormatFlags.WordBreak
                    : TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.PathEllipsis;
                TextRenderer.DrawText(g, TitleOf(item), font, textRect, color, flags);
            }
        }
    }
}
