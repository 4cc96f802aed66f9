// Stand-in for the ribbon of Qios DevSuite (Qios.DevSuite.Components.Ribbon): form, ribbon, pages, panels, items, caption and application menu.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Qios.DevSuite.Components.Ribbon
{
    public class QRibbonForm : Form
    {
        public QImageAlign BackgroundImageAlign { get; set; }
    }

    public class QRibbonPanel : QCompositeItemBase
    {
    }

    public class QRibbonItemGroup : QCompositeItemBase
    {
    }

    public class QRibbonSeparator : QCompositeSeparator
    {
    }

    public class QRibbonItem : QCompositeItemBase
    {
        /// <summary>The panel the item sits in, directly or through an item group.</summary>
        public QRibbonPanel RibbonPanel
        {
            get
            {
                IQPart parent = ParentPart;
                while (parent != null && !(parent is QRibbonPanel))
                {
                    parent = parent.ParentPart;
                }
                return (QRibbonPanel)parent;
            }
        }
    }

    public class QRibbonLaunchBar : QCompositeItemBase
    {
    }

    public class QRibbonApplicationButton : QCompositeItemBase
    {
        internal Control Caption;

        public Image ForegroundImage { get; set; }
        public QRibbonMenuWindow CustomChildWindow { get; set; }

        public override Control ParentControl
        {
            get { return Caption ?? base.ParentControl; }
        }
    }

    /// <summary>A ribbon page: a row of panels drawn as plain buttons.</summary>
    public partial class QRibbonPage : Control, ISupportInitialize
    {
        private readonly QPartLayout layout0 = new QPartLayout();
        private QPartLayout layout = new QPartLayout();
        private QCompositeItemBase hot;
        private bool buttonVisible = true;

        public QRibbonPage()
        {
            Items = new QPartCollection(this);
            DoubleBuffered = true;
        }

        public QPartCollection Items { get; private set; }
        public int ButtonOrder { get; set; }
        public int ManualSortIndex { get; set; }
        public Guid PersistGuid { get; set; }
        public string HotkeyText { get; set; }
        public QRibbon TabControl { get; set; }
        public QPartConfiguration Configuration { get; } = new QPartConfiguration();

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public bool ButtonVisible
        {
            get { return buttonVisible; }
            set
            {
                buttonVisible = value;
                if (Parent != null)
                {
                    Parent.Invalidate();
                }
            }
        }

        public event EventHandler Activated;

        internal void OnActivated()
        {
            if (Activated != null)
            {
                Activated(this, EventArgs.Empty);
            }
        }

        public void SuspendChangeNotification()
        {
            Items.SuspendChangeNotification();
        }

        public void ResumeChangeNotification(bool notify)
        {
            Items.ResumeChangeNotification(notify);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private QPartLayout Layout()
        {
            layout = new QPartLayout();
            layout.LayoutPanels(Items, ClientRectangle);
            return layout;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Layout().Paint(e.Graphics, hot);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            QCompositeItemBase now = layout.HitTest(e.Location);
            if (now != hot)
            {
                hot = now;
                Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hot = null;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            QCompositeItemBase item = Layout().HitTest(e.Location);
            if (item != null && e.Button == MouseButtons.Left)
            {
                item.Activate(QCompositeActivationType.MouseDown);
            }
        }
    }

    /// <summary>The ribbon: a row of page tabs over the active page.</summary>
    public class QRibbon : Control, ISupportInitialize
    {
        private const int TabHeight = 24;
        private QRibbonPage activePage;
        private readonly List<KeyValuePair<QRibbonPage, Rectangle>> tabs = new List<KeyValuePair<QRibbonPage, Rectangle>>();
        private Rectangle helpButton;

        public QRibbon()
        {
            Dock = DockStyle.Top;
            Height = 130;
            DoubleBuffered = true;
        }

        public QColorScheme ColorScheme { get; } = new QColorScheme();
        public QPageConfiguration DefaultPageConfiguration { get; } = new QPageConfiguration();
        public QTabStripConfiguration TabStripConfiguration { get; } = new QTabStripConfiguration();
        public Guid PersistGuid { get; set; }

        public event EventHandler HelpButtonActivated;

        public new QRibbonControlCollection Controls
        {
            get { return (QRibbonControlCollection)base.Controls; }
        }

        protected override ControlCollection CreateControlsInstance()
        {
            return new QRibbonControlCollection(this);
        }

        public QRibbonPage ActiveTabPage
        {
            get { return activePage; }
            set
            {
                activePage = value;
                PerformLayout();
                Invalidate();
                if (value != null)
                {
                    value.OnActivated();
                }
            }
        }

        public void PerformAutoScale()
        {
            PerformLayout();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private IEnumerable<QRibbonPage> VisiblePages()
        {
            return base.Controls.OfType<QRibbonPage>().Where(p => p.ButtonVisible).OrderBy(p => p.ButtonOrder);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            QRibbonPage page = e.Control as QRibbonPage;
            if (page != null)
            {
                page.TabControl = this;
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (activePage == null || !base.Controls.Contains(activePage) || !activePage.ButtonVisible)
            {
                activePage = VisiblePages().FirstOrDefault();
            }
            foreach (Control c in base.Controls)
            {
                c.Bounds = new Rectangle(0, TabHeight, Width, Math.Max(0, Height - TabHeight));
                c.Visible = c == activePage;
            }
            base.OnLayout(levent);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            tabs.Clear();
            Font font = QPartLayout.Font;
            int x = 4;
            foreach (QRibbonPage page in VisiblePages())
            {
                string text = (page.Text ?? string.Empty).Replace("&", string.Empty);
                Rectangle r = new Rectangle(x, 2, QPartLayout.TextWidth(text) + 16, TabHeight - 2);
                tabs.Add(new KeyValuePair<QRibbonPage, Rectangle>(page, r));
                if (page == activePage)
                {
                    e.Graphics.FillRectangle(SystemBrushes.ControlLightLight, r);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, r.Left, r.Top, r.Width, r.Height);
                }
                TextRenderer.DrawText(e.Graphics, text, font, r, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                x = r.Right + 2;
            }
            helpButton = new Rectangle(Width - TabHeight, 2, TabHeight - 4, TabHeight - 4);
            TextRenderer.DrawText(e.Graphics, "?", font, helpButton, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            foreach (KeyValuePair<QRibbonPage, Rectangle> kv in tabs)
            {
                if (kv.Value.Contains(e.Location))
                {
                    ActiveTabPage = kv.Key;
                    return;
                }
            }
            if (helpButton.Contains(e.Location) && HelpButtonActivated != null)
            {
                HelpButtonActivated(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>The ribbon's pages; unlike a plain control collection it can insert at a place.</summary>
    public class QRibbonControlCollection : Control.ControlCollection
    {
        public QRibbonControlCollection(Control owner) : base(owner)
        {
        }

        public void Insert(int index, Control control)
        {
            Add(control);
            SetChildIndex(control, index);
        }
    }

    /// <summary>The bar above the ribbon: application button and quick launch items.</summary>
    public class QRibbonCaption : Control, ISupportInitialize
    {
        private QRibbonApplicationButton applicationButton;
        private QRibbonLaunchBar launchBar;
        private QPartLayout layout = new QPartLayout();
        private Rectangle buttonRect;

        public QRibbonCaption()
        {
            Dock = DockStyle.Top;
            Height = 26;
            DoubleBuffered = true;
        }

        public QPartConfiguration Configuration { get; } = new QPartConfiguration();
        public bool HandleAltKey { get; set; }
        public bool HandleShortcutKeys { get; set; }

        public QRibbonApplicationButton ApplicationButton
        {
            get { return applicationButton; }
            set
            {
                applicationButton = value;
                if (value != null)
                {
                    value.Caption = this;
                }
            }
        }

        public QRibbonLaunchBar LaunchBar
        {
            get { return launchBar; }
            set
            {
                launchBar = value;
                if (value != null)
                {
                    launchBar.Items.Changed = Invalidate;
                }
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void Layout()
        {
            layout = new QPartLayout();
            buttonRect = applicationButton != null && applicationButton.Visible ? new Rectangle(2, 1, 40, Height - 2) : Rectangle.Empty;
            if (launchBar != null && launchBar.Visible)
            {
                layout.LayoutLine(launchBar.Items, new Point(buttonRect.Right + 6, 2), false, 0);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Layout();
            if (!buttonRect.IsEmpty)
            {
                e.Graphics.FillRectangle(SystemBrushes.ControlDark, buttonRect);
                if (applicationButton.ForegroundImage != null)
                {
                    e.Graphics.DrawImage(applicationButton.ForegroundImage, buttonRect.Left + 12, buttonRect.Top + 3, 16, 16);
                }
            }
            layout.Paint(e.Graphics, null);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Layout();
            if (buttonRect.Contains(e.Location) && applicationButton.Enabled)
            {
                applicationButton.Activate(QCompositeActivationType.MouseDown);
                QRibbonMenuWindow window = applicationButton.CustomChildWindow;
                if (window != null)
                {
                    window.ParentItem = applicationButton;
                    window.Show(RectangleToScreen(buttonRect), QCommandDirections.Down);
                }
                return;
            }
            QCompositeItemBase item = layout.HitTest(e.Location);
            if (item != null && (launchBar == null || launchBar.Enabled))
            {
                item.Activate(QCompositeActivationType.MouseDown);
            }
        }
    }

    /// <summary>The application menu: command items, a document list and footer buttons.</summary>
    public class QRibbonMenuWindow : Form
    {
        private QPartLayout layout = new QPartLayout();

        public QRibbonMenuWindow()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Items = new QPartCollection(this);
            DocumentItems = new QPartCollection(this);
            FooterItems = new QPartCollection(this);
            DoubleBuffered = true;
        }

        public QPartCollection Items { get; private set; }
        public QPartCollection DocumentItems { get; private set; }
        public QPartCollection FooterItems { get; private set; }
        public QCompositeConfiguration CompositeConfiguration { get; } = new QCompositeConfiguration();
        public QFontScope FontScope { get; set; }
        public QImageAlign BackgroundImageAlign { get; set; }
        public QPart ParentItem { get; set; }

        public event QCompositeEventHandler ItemActivated;

        /// <summary>
        /// directions is ignored in this stub and the menu always opens below the item, whereas the
        /// Qios window opens in the given direction.
        /// </summary>
        public virtual void Show(Rectangle openingItemBounds, QCommandDirections directions)
        {
            Location = new Point(openingItemBounds.Left, openingItemBounds.Bottom);
            Show();
            Activate();
        }

        /// <summary>
        /// availableBounds and positions are ignored in this stub, whereas the Qios window places
        /// itself by them.
        /// </summary>
        public virtual void Show(Rectangle openingItemBounds, Rectangle availableBounds, QRelativePositions positions, QCommandDirections directions)
        {
            Show(openingItemBounds, directions);
        }

        public void Close(QCompositeActivationType activationType)
        {
            Hide();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            Hide();
        }

        private void DoLayout()
        {
            layout = new QPartLayout();
            layout.LayoutLine(Items, new Point(4, 4), true, 150);
            layout.LayoutLine(DocumentItems, new Point(160, 4), true, Math.Max(100, Width - 164));
            layout.LayoutLine(FooterItems, new Point(160, Height - 28), false, 0);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DoLayout();
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            layout.Paint(e.Graphics, null);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            DoLayout();
            QCompositeItemBase item = layout.HitTest(e.Location);
            if (item == null || !item.Enabled)
            {
                return;
            }
            if (item.ChildItems.Count > 0)
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                foreach (QCompositeItemBase child in item.ChildItems.OfType<QCompositeItemBase>())
                {
                    QCompositeItemBase target = child;
                    menu.Items.Add(QPartLayout.TitleOf(child), null, (s, a) => target.Activate(QCompositeActivationType.MouseDown));
                }
                menu.Show(this, e.Location);
                return;
            }
            item.Activate(QCompositeActivationType.MouseDown);
            if (ItemActivated != null)
            {
                ItemActivated(this, new QCompositeEventArgs(item, QCompositeActivationType.MouseDown));
            }
        }
    }
}
