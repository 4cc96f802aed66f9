// Stand-in for the appearance and configuration objects of Qios DevSuite (margins, colour scheme, global font, part configuration).
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Qios.DevSuite.Components
{
    public struct QMargin
    {
        public int Left, Top, Right, Bottom;

        public QMargin(int left, int top, int right, int bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }
    }

    public struct QPadding
    {
        public int Left, Top, Right, Bottom;

        public QPadding(int left, int top, int right, int bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }
    }

    public class QColor
    {
        public string ColorReference { get; set; }
        public Color Color { get; private set; }

        public void SetColor(string themeName, Color color, bool notify)
        {
            Color = color;
        }
    }

    /// <summary>Colours by name; a scheme may take another as its base.</summary>
    public partial class QColorScheme
    {
        private static readonly QColorScheme global = new QColorScheme();
        private readonly Dictionary<string, QColor> colors = new Dictionary<string, QColor>();

        public static QColorScheme Global { get { return global; } }

        public QColorScheme BaseColorScheme { get; private set; }
        public bool InheritCurrentThemeFromWindows { get; set; }
        public string CurrentTheme { get; set; }
        public QColorSchemeScope Scope { get; set; }

        public QColor this[string name]
        {
            get
            {
                QColor c;
                if (!colors.TryGetValue(name, out c))
                {
                    c = new QColor();
                    colors[name] = c;
                }
                return c;
            }
        }

        public QColor RibbonPanelActiveBackground1 { get { return this["RibbonPanelActiveBackground1"]; } }
        public QColor RibbonPanelActiveBackground2 { get { return this["RibbonPanelActiveBackground2"]; } }
        public QColor RibbonPanelBackground1 { get { return this["RibbonPanelBackground1"]; } }
        public QColor RibbonPanelBackground2 { get { return this["RibbonPanelBackground2"]; } }
        public QColor RibbonPanelCaptionArea1 { get { return this["RibbonPanelCaptionArea1"]; } }
        public QColor RibbonPanelCaptionArea2 { get { return this["RibbonPanelCaptionArea2"]; } }
        public QColor RibbonPanelHotBackground1 { get { return this["RibbonPanelHotBackground1"]; } }
        public QColor RibbonPanelHotBackground2 { get { return this["RibbonPanelHotBackground2"]; } }
        public QColor RibbonPanelHotCaptionArea1 { get { return this["RibbonPanelHotCaptionArea1"]; } }
        public QColor RibbonPanelHotCaptionArea2 { get { return this["RibbonPanelHotCaptionArea2"]; } }
        public QColor RibbonPanelText { get { return this["RibbonPanelText"]; } }
        public QColor RibbonPanelTextActive { get { return this["RibbonPanelTextActive"]; } }
        public QColor RibbonPanelTextDisabled { get { return this["RibbonPanelTextDisabled"]; } }
        public QColor RibbonPanelTextHot { get { return this["RibbonPanelTextHot"]; } }

        public void SetBaseColorScheme(QColorScheme baseScheme, bool notify)
        {
            BaseColorScheme = baseScheme;
        }
    }

    /// <summary>The font every part draws with unless it has its own.</summary>
    public class QGlobalFont
    {
        private static readonly QGlobalFont instance = new QGlobalFont();

        public static QGlobalFont Instance { get { return instance; } }

        public bool InheritFromWindows { get; set; } = true;
        public Font Font { get; set; } = SystemFonts.MessageBoxFont ?? SystemFonts.DefaultFont;
    }

    public class QShowDialogConfiguration
    {
        public QTristateBool Visible { get; set; }
    }

    public class QIconConfiguration
    {
        public Size IconSize { get; set; } = new Size(16, 16);
        public QPartAlignment AlignmentHorizontal { get; set; }
        public QPartAlignment AlignmentVertical { get; set; }
        public QMargin Margin { get; set; }
        public QTristateBool Visible { get; set; }
    }

    public class QTitleConfiguration
    {
        public QPartAlignment ContentAlignmentHorizontal { get; set; }
        public QPartAlignment AlignmentVertical { get; set; }
        public Size MaximumSize { get; set; }
        public bool WrapText { get; set; }
    }

    public class QShortcutConfiguration
    {
        public QTristateBool Visible { get; set; }
        public QContentOrientation Orientation { get; set; }
    }

    public class QCaptionConfiguration
    {
        public QMargin Margin { get; set; }
        public QPadding Padding { get; set; }
        public QShowDialogConfiguration ShowDialogConfiguration { get; } = new QShowDialogConfiguration();
    }

    public class QAppearance
    {
        public int MetallicOffset { get; set; }
    }

    /// <summary>Base properties a configuration may take over from another one.</summary>
    public class QConfigurationProperties
    {
        public QConfigurationProperties BaseProperties { get; private set; }

        public void SetBaseProperties(QConfigurationProperties baseProperties, bool setChildren, bool notify)
        {
            BaseProperties = baseProperties;
        }
    }

    /// <summary>Layout settings of a part (item, panel, page, bar or window).</summary>
    public class QPartConfiguration
    {
        public string ContentLayoutOrder { get; set; }
        public QPartDirection Direction { get; set; }
        public QIconConfiguration IconConfiguration { get; } = new QIconConfiguration();
        public QTitleConfiguration TitleConfiguration { get; } = new QTitleConfiguration();
        public QShortcutConfiguration ShortcutConfiguration { get; } = new QShortcutConfiguration();
        public QCaptionConfiguration CaptionConfiguration { get; } = new QCaptionConfiguration();
        public QShowDialogConfiguration CustomizeItemConfiguration { get; } = new QShowDialogConfiguration();
        public QAppearance Appearance { get; } = new QAppearance();
        public QConfigurationProperties Properties { get; } = new QConfigurationProperties();
        public QHotkeyVisibilityType HotkeyPrefixVisibilityType { get; set; }
        public QPartAlignment AlignmentHorizontal { get; set; }
        public QDrawTextOptions DrawTextOptions { get; set; }
        public QMargin Margin { get; set; }
        public QPadding Padding { get; set; }
        public Size MinimumSize { get; set; }
        public bool StretchVertical { get; set; }
        public bool StretchHorizontal { get; set; }
        public bool ShrinkHorizontal { get; set; }
        public bool DropDownSeparated { get; set; }
    }

    /// <summary>Page configuration: its own settings plus the defaults of its panels.</summary>
    public class QPageConfiguration : QPartConfiguration
    {
        public QPartConfiguration DefaultPanelConfiguration { get; } = new QPartConfiguration();
    }

    public class QTabStripButtonConfiguration
    {
        public QPadding Padding { get; set; }
    }

    public class QTabStripConfiguration
    {
        public QMargin ButtonAreaMargin { get; set; }
        public QTabStripButtonConfiguration ButtonConfiguration { get; } = new QTabStripButtonConfiguration();
        public bool MdiCloseButtonVisible { get; set; } = true;
        public bool MdiMinimizeButtonVisible { get; set; } = true;
        public bool MdiRestoreButtonVisible { get; set; } = true;
    }

    public class QScrollConfiguration
    {
        public QCompositeScrollType ScrollType { get; set; }
        public QCompositeScrollVisibility ScrollVertical { get; set; }
    }

    public class QDocumentsConfiguration
    {
        public QScrollConfiguration ScrollConfiguration { get; } = new QScrollConfiguration();
    }

    public class QDocumentAreaConfiguration
    {
        public QDocumentsConfiguration DocumentsConfiguration { get; } = new QDocumentsConfiguration();
    }

    public class QContentConfiguration
    {
        public QDocumentAreaConfiguration DocumentAreaConfiguration { get; } = new QDocumentAreaConfiguration();
    }

    public class QCompositeConfiguration
    {
        public QContentConfiguration ContentConfiguration { get; } = new QContentConfiguration();
    }
}
