/*
 * Runs the ribbon application menu for the main form: it builds the menu items, the footer buttons
 * and a template for recent-file rows, and most items send a short command code to the main form.
 * Each time the window is shown, the recent-file list in the application settings loses blank and
 * duplicate entries, is capped at 100 entries, and is drawn as rows up to the configured count.
 * Each row opens its file or offers to drop it if the file is missing. The main form reference
 * comes from the parent control chain during a refresh or an item activation, so handlers that use
 * it rely on one of those having run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ToolShop.Properties;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.Ribbon;
using SettingsData;

namespace ToolShop
{
    public sealed class AppRibbonWindow : QRibbonMenuWindow
    {
        private FormMain mainForm;
        private IContainer components;
        private QCompositeMenuItem newFileItem;
        private QCompositeButton exitButton;
        private QCompositeButton settingsButton;
        private QCompositeItemTemplate recentItemTemplate;
        private QCompositeText templateNumberText;
        private QCompositeText templatePathText;
        private QCompositeItem sampleRecentItem;
        private QCompositeText sampleNumberText;
        private QCompositeText samplePathText;
        private QCompositeMenuItem openItem;
        private QCompositeMenuItem infoItem;
        private QCompositeMenuItem propertiesItem;
        private QCompositeMenuItem clearRecentItem;
        private QCompositeMenuItem recentCountItem;
        private QCompositeMenuItem modulesItem;
        public QCompositeMenuItem saveFileItem;
        public QCompositeMenuItem addItem;
        private QCompositeMenuItem closeItem;

        public AppRibbonWindow()
        {
            InitializeComponent();
        }

        void ExitButton_ItemActivated(object a, QCompositeEventArgs e)
        {
            base.Close(e.ActivationType);
        }

        void AddItem_ItemActivated(object a, QCompositeEventArgs e)
        {
            mainForm.Execute("DES");
        }

        void InfoItem_ItemActivated(object a, QCompositeEventArgs e)
        {
            mainForm.Execute("INF");
        }

        void RefreshRecentFiles()
        {
            // The window's parent chain must end at a FormMain, or this cast throws.
            mainForm = (FormMain)this.ParentItem.ParentControl.Parent;
            HashSet<string> hs = new HashSet<string>();

            // A null settings collection is replaced here so the loops and Clear below can run.
            if (Settings.Default.RecentFiles == null)
                Settings.Default.RecentFiles = new StringCollection();

            // Blank entries are skipped and the set drops duplicates. The stored list is then
            // rebuilt from the set.
            foreach (string x in Settings.Default.RecentFiles)
            {
                if (String.IsNullOrWhiteSpace(x))
                    continue;
                hs.Add(x);
            }
            Settings.Default.RecentFiles.Clear();
            Settings.Default.RecentFiles.AddRange(new List<string>(hs).ToArray());

            int count = Settings.Default.RecentFiles.Count;
            // Extra entries are removed from the end, so 105 stored paths lose the last five.
            while (Settings.Default.RecentFiles.Count > 100)
            {
                Settings.Default.RecentFiles.RemoveAt(Settings.Default.RecentFiles.Count - 1);
            }

            // Notifications stay suspended while the rows are rebuilt and are resumed once the
            // loop ends.
            this.DocumentItems.SuspendChangeNotification();
            this.DocumentItems.Clear();
            int knt = 0;
            foreach (string x in Settings.Default.RecentFiles)
            {
                knt++;
                QCompositeItem qi = new QCompositeItem();
                recentItemTemplate.Apply(qi);

                string path = x;
                qi.ToolTipText = System.Security.SecurityElement.Escape(x);
                ((QCompositeText)qi.Items[0]).Title = "fil" + knt;
                ((QCompositeText)qi.Items[1]).Title = FormMain.TruncatePath(x, 25);
                qi.ItemActivated += (a, e) =>
                {
                    string file = path;
                    // When the file is missing, the user may remove the entry from settings. The
                    // rows on screen keep it until the next refresh.
                    if (!System.IO.File.Exists(file))
                    {
                        if (ArtMessageBox.MessageBoxEx.Show("Datei wurde nicht gefunden:"+Environment.NewLine+"möchten sie den Eintrag aus der Liste entfernen?", "Programm anlegen", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            if(Settings.Default.RecentFiles.Contains(file))
                                Settings.Default.RecentFiles.Remove(file);
                        }
                        return;
                    }
                    mainForm.OpenSingleFile(file);
                };
                this.DocumentItems.Add(qi);
                // The check runs after the add, so at least one row appears even when RecentCount
                // is zero or negative. With RecentCount 10 and 40 entries, 10 rows are shown.
                if (knt >= Settings.Default.RecentCount)
                    break;
            }           
            this.DocumentItems.ResumeChangeNotification(true);     
        }

        /// <summary>
        /// The rows are rebuilt before the base call draws the window.
        /// </summary>
        public override void Show(Rectangle a, QCommandDirections e)
        {
            RefreshRecentFiles();   
            base.Show(a, e);
        }

        public override void Show(Rectangle a, Rectangle e, QRelativePositions m, QCommandDirections s)
        {
            RefreshRecentFiles(); 
            base.Show(a, e, m, s);
        }

        /// <summary>
        /// The path is returned unchanged when its directory name, minus 3, is shorter than e.
        /// Otherwise it keeps the first and last (int)(e*0.5) characters around "...", so e=25
        /// keeps 12 on each side. A path too short for the regex is also returned unchanged.
        /// </summary>
        public static string ShortenPath(string a, int e)
        {
            if ((System.IO.Path.GetDirectoryName(a).Length - 3) < e)
                return a;
            string pattern;
            pattern = @"^(.{" + (int)(e * 0.5) + @"}).+(.{" + (int)(e * 0.5) + @"})$";
            if (System.Text.RegularExpressions.Regex.IsMatch(a, pattern))
            {
                return System.Text.RegularExpressions.Regex.Replace(a, pattern, @"$1...$2");
            }
            return a;
        }

        void ClearRecentFiles(object a, QCompositeEventArgs e)
        {
            // After the user confirms, the list is emptied and redrawn, which leaves no rows.
            if(ArtMessageBox.MessageBoxEx.Show("Möchten Sie alle Einträge aus der Liste löschen?", "Löschen", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                if (Settings.Default.RecentFiles == null)
                    Settings.Default.RecentFiles = new StringCollection();
                Settings.Default.RecentFiles.Clear();
                RefreshRecentFiles();
            }
        }

        void MenuWindow_Enter(object a, System.EventArgs e)
        {

        }

        void CloseItem_ItemActivated(object a, QCompositeEventArgs e)
        {
            mainForm.Close();
        }

        protected override void Dispose(bool a)
        {
            if (a && components != null)
            {
                components.Dispose();
            }
            base.Dispose(a);
        }

        /// <summary>
        /// Sets up every item and handler. The sample row is cleared on the first refresh. The
        /// count item stores the entered value as an int and redraws the list.
        /// </summary>
        void InitializeComponent()
        {
            exitButton = new QCompositeButton();
            settingsButton = new QCompositeButton();
            clearRecentItem = new QCompositeMenuItem();
            recentCountItem = new QCompositeMenuItem();
            recentItemTemplate = new QCompositeItemTemplate();
            templateNumberText = new QCompositeText();
            templatePathText = new QCompositeText();
            sampleRecentItem = new QCompositeItem();
            sampleNumberText = new QCompositeText();
            samplePathText = new QCompositeText();
            newFileItem = new QCompositeMenuItem();
            openItem = new QCompositeMenuItem();
            saveFileItem = new QCompositeMenuItem();
            addItem = new QCompositeMenuItem();
            infoItem = new QCompositeMenuItem();
            propertiesItem = new QCompositeMenuItem();
            modulesItem = new QCompositeMenuItem();
            closeItem = new QCompositeMenuItem();
            SuspendLayout();
            // 
            // exitButton
            // 
            exitButton.Configuration.AlignmentHorizontal = QPartAlignment.FarPrimary;
            exitButton.HotkeyText = "ESC";
            exitButton.Title = "Beenden";
            exitButton.ToolTipText = "Anwendung sofort beenden";
            exitButton.ItemActivated += ExitButton_ItemActivated;
            // 
            // settingsButton
            // 
            settingsButton.ChildItems.Add(clearRecentItem);
            settingsButton.ChildItems.Add(recentCountItem);
            settingsButton.Configuration.AlignmentHorizontal = QPartAlignment.FarPrimary;
            settingsButton.Configuration.DropDownSeparated = false;
            settingsButton.Configuration.ShortcutConfiguration.Orientation = QContentOrientation.Right;
            settingsButton.HotkeyText = "Einst.";
            settingsButton.Title = "Einstellungen";
            settingsButton.ToolTipText = "Programmeinstellungen öffnen";
            // 
            // clearRecentItem
            // 
            clearRecentItem.Title = "Datei Anzeige";
            clearRecentItem.ItemActivated += ClearRecentFiles;
            // 
            // recentCountItem
            // 
            recentCountItem.Title = "Lösch-Intervall";
            recentCountItem.ItemActivated += (a, e) =>
            {
                ArtControlLibrary.DynNumberInput q = new ArtControlLibrary.DynNumberInput(Settings.Default.RecentCount);
                q.Text = "100 ist der Maximalwert für Zuletzt verwendete Dateien";
                if (q.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Settings.Default.RecentCount = (int)(q.Value);
                    RefreshRecentFiles();
                }
            };
            // 
            // recentItemTemplate
            // 
            recentItemTemplate.Configuration.ShrinkHorizontal = true;
            recentItemTemplate.Configuration.StretchHorizontal = true;
            recentItemTemplate.Items.Add(templateNumberText);
            recentItemTemplate.Items.Add(templatePathText);
            templateNumberText.Configuration.Padding = new QPadding(5, 0, 0, 5);
            templateNumberText.Title = "Datei 1";
            templatePathText.Configuration.DrawTextOptions = QDrawTextOptions.PathEllipsis;
            templatePathText.Configuration.ShrinkHorizontal = true;
            templatePathText.Configuration.StretchHorizontal = true;
            templatePathText.Title = "C:\\Arbeitsordner\\...\\MeineDatei.txt";
            // 
            // sampleRecentItem
            // 
            sampleRecentItem.Configuration.ShrinkHorizontal = true;
            sampleRecentItem.Configuration.StretchHorizontal = true;
            sampleRecentItem.Items.Add(sampleNumberText);
            sampleRecentItem.Items.Add(samplePathText);
            sampleNumberText.Configuration.Padding = new QPadding(5, 0, 0, 5);
            sampleNumberText.Title = "Datei 1";
            samplePathText.Configuration.DrawTextOptions = QDrawTextOptions.PathEllipsis;
            samplePathText.Configuration.ShrinkHorizontal = true;
            samplePathText.Configuration.StretchHorizontal = true;
            samplePathText.Title = "C:\\Arbeitsordner\\...\\MeineDatei.txt";
            // 
            // newFileItem
            // 
            newFileItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
            newFileItem.Configuration.ShortcutConfiguration.Visible = QTristateBool.True;
            newFileItem.HotkeyText = "ALT+N";
            newFileItem.IconResourceName = "qdevsuite.reset32x32.png";
            newFileItem.Title = "Neue Programmodul-Datei";
            newFileItem.ToolTipText = "Datei für ein Programmodul anlegen\r\n";
            newFileItem.ItemActivated += (a, e) => { (this.mainForm).Execute("NEW"); };
            // 
            // openItem
            // 
            openItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
            openItem.Configuration.ShortcutConfiguration.Visible = QTristateBool.True;
            openItem.HotkeyText = "STRG+O";
            openItem.IconResourceName = "qdevsuite.exit32x32.png";
            openItem.Shortcut = Shortcut.CtrlO;
            openItem.Title = "Öffnen";
            openItem.ToolTipText = "Programmodul-Datei öffnen";
            openItem.ItemActivated += (a, e) => { (this.mainForm).Execute("OPE"); };
            // 
            // saveFileItem
            // 
            saveFileItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
            saveFileItem.Configuration.ShortcutConfiguration.Visible = QTristateBool.True;
            saveFileItem.HotkeyText = "STRG+S";
            saveFileItem.IconResourceName = "Speichern.png";
            saveFileItem.Shortcut = Shortcut.CtrlS;
            saveFileItem.Title = "Speichern";
            saveFileItem.ToolTipText = "Speichert die aktuelle Datei";
            saveFileItem.ItemActivated += (a, e) => { (this.mainForm).Execute("SAV"); };
            // 
            // addItem
            // 
            addItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
            addItem.Configuration.ShortcutConfiguration.Visible = QTristateBool.True;
            addItem.HotkeyText = "STRG+A";
            addItem.IconResourceName = "Speichern.png";
            addItem.Shortcut = Shortcut.CtrlA;
            addItem.Title = "Speichern unter...";
            addItem.ToolTipText = "Fügt die aktuelle Datei im ausgewähkten Ordner hinzu";
            addItem.ItemActivated += AddItem_ItemActivated;
            // 
            // infoItem
            // 
            infoItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
            infoItem.Configuration.ShortcutConfiguration.Visible = QTristateBool.True;
            infoItem.HotkeyText = "STRG+I";
            infoItem.IconResourceName = "Info.png";
            infoItem.Shortcut = Shortcut.CtrlI;
            infoItem.Title = "Informationen";
            infoItem.ToolTipText = "Informationen zur aktuellen Datei";
            infoItem.ItemActivated += InfoItem_ItemActivated;
            // 
            // propertiesItem
            // 
            propertiesItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
            propertiesItem.Configuration.ShortcutConfiguration.Visible = QTristateBool.True;
            propertiesItem.HotkeyText = "STRG+E";
            propertiesItem.IconResourceName = "IconEditor.bmp";
            propertiesItem.Shortcut = Shortcut.CtrlE;
            propertiesItem.Title = "Eigenschaften";
            propertiesItem.ToolTipText = "Eigenschaften der Datei anzeigen";
            propertiesItem.ItemActivated += (a, e) => { (this.mainForm).Execute("EIG"); };
            // 
            // modulesItem
            // 
            modulesItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
            modulesItem.Configuration.ShortcutConfiguration.Visible = QTristateBool.True;
            modulesItem.Configuration.TitleConfiguration.MaximumSize = new Size(60, 0);
            modulesItem.Configuration.TitleConfiguration.WrapText = true;
            modulesItem.HotkeyText = "STRG+L";
            modulesItem.IconResourceName = "layout.icon.png";
            modulesItem.Title = "Programmodule";
            modulesItem.ToolTipText = "Programmodul-Übersicht öffnen";
            modulesItem.ItemActivated += (a, e) => { Globals.ExecuteMdiParent("LAY"); };
            // 
            // closeItem
            // 
            closeItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
            closeItem.Configuration.ShortcutConfiguration.Visible = QTristateBool.True;
            closeItem.HotkeyText = "STRG+F";
            closeItem.IconResourceName = "Beenden.png";
            closeItem.Title = "Schließen";
            closeItem.ToolTipText = "Programmodul schließen";
            closeItem.ItemActivated += CloseItem_ItemActivated;
            // 
            // AppRibbonWindow
            // 
            this.BackgroundImageAlign = QImageAlign.Center;
            this.CompositeConfiguration.ContentConfiguration.DocumentAreaConfiguration.DocumentsConfiguration.ScrollConfiguration.ScrollType = QCompositeScrollType.Pixel;
            this.CompositeConfiguration.ContentConfiguration.DocumentAreaConfiguration.DocumentsConfiguration.ScrollConfiguration.ScrollVertical = QCompositeScrollVisibility.Visible;
            this.DocumentItems.Add(sampleRecentItem);
            this.FontScope = QFontScope.CompositeItems;
            this.FooterItems.Add(settingsButton);
            this.FooterItems.Add(exitButton);
            this.Items.Add(newFileItem);
            this.Items.Add(openItem);
            this.Items.Add(saveFileItem);
            this.Items.Add(addItem);
            this.Items.Add(infoItem);
            this.Items.Add(propertiesItem);
            this.Items.Add(modulesItem);
            this.Items.Add(closeItem);
            Name = "dateimenue";
            Size = new Size(386, 403);
            Text = "Dateimenü";
            ItemActivated += (a, e) => { mainForm = (FormMain)this.ParentItem.ParentControl.Parent; };
            base.VisibleChanged += (a, e) =>
            {
            };
            this.Enter += MenuWindow_Enter;
            ResumeLayout(false);
        }
    }
}
