/*
 * Folds the pages of secondary ribbons into the form's main ribbon and then fixes the global font
 * and color theme, alongside helpers that push status, progress and coordinate text to the UI.
 * PerformRibbonMerging walks ribbonsToMerge, copies the main ribbon's layout and colors onto each
 * source ribbon, records its items in ribbonItems, and either moves each page over or merges it
 * into a same-named page through MergeRibbonParts. Panels are matched by part name or title, and a
 * matched panel can receive the incoming panel's event handlers, copied by reflection. Status and
 * progress changes are marshalled through the MDI parent, and splash text is drawn onto a copy of
 * the splash image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.Ribbon;
using SettingsData;

namespace ToolShop
{
    public partial class FormMain : QRibbonForm, IToolShop, IMessageFilter
    {
        /// <summary>
        /// Expects ribbonsToMerge to be filled before the call, and leaves the source ribbons
        /// emptied of the pages it moves.
        /// </summary>
        public void PerformRibbonMerging()
        {
            foreach (QRibbon ribbon in ribbonsToMerge)
            {
                // Giving each source ribbon the main ribbon's page properties, padding, panel
                // margin and color scheme makes its pages look like native pages once they move.
                ribbon.DefaultPageConfiguration.Properties.SetBaseProperties(Ribbon.DefaultPageConfiguration.Properties, true, true);
                ribbon.DefaultPageConfiguration.Padding = Ribbon.DefaultPageConfiguration.Padding;
                ribbon.DefaultPageConfiguration.DefaultPanelConfiguration.Margin = Ribbon.DefaultPageConfiguration.DefaultPanelConfiguration.Margin;
                ribbon.ColorScheme.SetBaseColorScheme(Ribbon.ColorScheme, false);

                // The pages are snapshotted because adding a page to Ribbon.Controls below takes
                // it out of ribbon.Controls. Enumerating the live collection would then fail. Cast
                // throws if any control on the source ribbon is not a QRibbonPage.
                List<QRibbonPage> pages = ribbon.Controls.Cast<QRibbonPage>().ToList();
                foreach (QRibbonPage page in pages)
                {
                    // Two levels are walked: items directly in a panel and items inside item
                    // groups in a panel. Other part kinds are passed over.
                    foreach (IQPart pagePart in page.Items)
                    {
                        QRibbonPanel panel = pagePart as QRibbonPanel;
                        if (panel == null)
                        {
                            continue;
                        }

                        foreach (IQPart panelPart in panel.Items)
                        {
                            QRibbonItem item = panelPart as QRibbonItem;
                            if (item != null)
                            {
                                ribbonItems.Add(item);
                                // An icon taller than 16, such as 32, marks a large button, which
                                // is stretched to full height with icon and title aligned to the
                                // top. A 16-high icon keeps its default layout.
                                if (item.Configuration.IconConfiguration.IconSize.Height > 16)
                                {
                                    item.Configuration.StretchVertical = true;
                                    item.Configuration.TitleConfiguration.AlignmentVertical = QPartAlignment.Near;
                                    item.Configuration.IconConfiguration.AlignmentVertical = QPartAlignment.Near;
                                }
                                continue;
                            }

                            QRibbonItemGroup group = panelPart as QRibbonItemGroup;
                            if (group != null)
                            {
                                // Groups are stretched whatever their items' icon sizes.
                                group.Configuration.StretchVertical = true;
                                foreach (IQPart groupPart in group.Items)
                                {
                                    QRibbonItem groupItem = groupPart as QRibbonItem;
                                    if (groupItem != null)
                                    {
                                        ribbonItems.Add(groupItem);
                                        if (groupItem.Configuration.IconConfiguration.IconSize.Height > 16)
                                        {
                                            groupItem.Configuration.StretchVertical = true;
                                            groupItem.Configuration.TitleConfiguration.AlignmentVertical = QPartAlignment.Near;
                                            groupItem.Configuration.IconConfiguration.AlignmentVertical = QPartAlignment.Near;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Change notification and layout stay suspended while the page is moved or
                    // merged. They are resumed below with a forced layout.
                    page.SuspendChangeNotification();
                    page.SuspendLayout();
                    // A page is matched by Name alone. With no match it moves over whole and takes
                    // the main page view's margin and padding.
                    if (!Ribbon.Controls.ContainsKey(page.Name))
                    {
                        Ribbon.Controls.Add(page);
                        page.Margin = ribbonPageView.Margin;
                        page.Padding = ribbonPageView.Padding;
                        page.Configuration.Margin = Ribbon.DefaultPageConfiguration.Margin;
                        page.Configuration.Padding = Ribbon.DefaultPageConfiguration.Padding;
                        // Panels of a moved page take their spacing from the source ribbon's
                        // default panel configuration.
                        foreach (IQPart pagePart in page.Items)
                        {
                            QRibbonPanel panel = pagePart as QRibbonPanel;
                            if (panel != null)
                            {
                                panel.Configuration.Padding = ribbon.DefaultPageConfiguration.DefaultPanelConfiguration.Padding;
                                panel.Configuration.Margin = ribbon.DefaultPageConfiguration.DefaultPanelConfiguration.Margin;
                                panel.Configuration.Padding = ribbon.DefaultPageConfiguration.DefaultPanelConfiguration.Padding;
                                panel.Configuration.CaptionConfiguration.Margin = ribbon.DefaultPageConfiguration.DefaultPanelConfiguration.CaptionConfiguration.Margin;
                                panel.Configuration.CaptionConfiguration.Padding = ribbon.DefaultPageConfiguration.DefaultPanelConfiguration.CaptionConfiguration.Padding;
                            }
                        }
                    }
                    else
                    {
                        // With a match, the incoming page's panels are merged into the existing
                        // page. Its hotkey text is filled only when empty, and its TabControl only
                        // when unset.
                        QRibbonPage existingPage = Ribbon.Controls[page.Name] as QRibbonPage ?? page;
                        if (existingPage != null)
                        {
                            if (existingPage.HotkeyText == string.Empty || existingPage.HotkeyText == null)
                            {
                                existingPage.HotkeyText = page.HotkeyText;
                            }
                            if (existingPage.TabControl == null)
                            {
                                existingPage.TabControl = Ribbon;
                            }
                            MergeRibbonParts(existingPage.Items, page.Items);
                        }
                    }
                    page.ResumeChangeNotification(true);
                    page.ResumeLayout();
                    page.PerformLayout();
                }
            }

            // After every source ribbon is done, the main ribbon is rescaled and laid out once
            // before global styling is applied.
            Ribbon.PerformAutoScale();
            Ribbon.PerformLayout();
            QGlobalFont.Instance.InheritFromWindows = false;
            // The 9-point font is tried first. Any exception while building it, such as a missing
            // font family, falls back to a second resource-named font at 8.25 points.
            try
            {
                FontFamily fontFamily = new FontFamily(StringResources.GetString(1984246519));
                QGlobalFont.Instance.Font = new Font(fontFamily, 9f);
            }
            catch
            {
                QGlobalFont.Instance.Font = new Font(StringResources.GetString(1984246520), 8.25f);
            }
            // Turning off Windows theme inheritance first stops the theme chosen on the next line
            // from following the system theme.
            QColorScheme.Global.InheritCurrentThemeFromWindows = false;
            QColorScheme.Global.CurrentTheme = StringResources.GetString(1984246507);
        }

        /// <summary>
        /// Drains source from the front, merging source[0] on each pass. A pass that does not
        /// shrink source drops that part by index so the loop ends. For example, with three parts
        /// where the first is merged and removed, count goes 3 to 2 and nothing more is removed. If
        /// the count stays 3, RemoveAt(0) brings it to 2.
        /// </summary>
        private static void MergeRibbonParts(QPartCollection target, QPartCollection source)
        {
            int count = source.Count;
            while (source.Count > 0)
            {
                // The static type picks the overload: panels go to the matching overload, and
                // every other part goes to the reparenting one.
                QRibbonPanel panel = source[0] as QRibbonPanel;
                if (panel != null)
                {
                    MergeRibbonPart(target, source, panel);
                }
                else
                {
                    MergeRibbonPart(target, source, source[0]);
                }

                if (count == source.Count)
                {
                    source.RemoveAt(0);
                }
                count = source.Count;
            }
        }

        /// <summary>
        /// Looks for a panel in target with the same name or title. With none, the incoming panel
        /// is added to target, and the caller's count check handles its removal from source. With a
        /// match, the two are combined and the incoming panel is removed from source.
        /// </summary>
        private static void MergeRibbonPart(QPartCollection target, QPartCollection source, QRibbonPanel part)
        {
            QRibbonPanel existingPanel = FindEquivilentRibbonPart(target, part) as QRibbonPanel;
            if (existingPanel == null)
            {
                target.Add(part, true);
                return;
            }

            // Shows the existing panel's dialog launcher only if it is explicitly hidden and the
            // incoming panel does not hide it. The incoming panel's handler for the resource-named
            // event is copied so the launcher does something.
            if (existingPanel.Configuration.CaptionConfiguration.ShowDialogConfiguration.Visible == QTristateBool.False
                && part.Configuration.CaptionConfiguration.ShowDialogConfiguration.Visible != QTristateBool.False)
            {
                existingPanel.Configuration.CaptionConfiguration.ShowDialogConfiguration.Visible = QTristateBool.True;
                string[] eventNames = new string[1];
                eventNames[0] = StringResources.GetString(1984246490);
                CopyRibbonPartEvents(part, existingPanel, eventNames);
            }

            // Recurses so the incoming panel's items are merged into the existing panel in the
            // same way before the incoming panel is discarded.
            MergeRibbonParts(existingPanel.Items, part.Items);
            source.Remove(part);
        }

        /// <summary>
        /// Moves the part under the target's parent part and collection without looking for a
        /// same-named part, so non-panel parts are appended rather than combined.
        /// </summary>
        private static void MergeRibbonPart(QPartCollection target, QPartCollection source, IQPart part)
        {
            part.SetParent(target.ParentPart, target, true, true);
        }

        /// <summary>
        /// Tries the collection's name indexer first. If it yields null, every part is scanned with
        /// the matcher's MatchesPanel. FirstOrDefault gives null when nothing matches, which
        /// callers treat as no equivalent.
        /// </summary>
        private static IQPart FindRibbonPartByName(QPartCollection CollectionToSearch, string NameOrTitle)
        {
            PanelNameMatcher matcher = new PanelNameMatcher();
            matcher.PanelTitle = NameOrTitle;
            IQPart part = CollectionToSearch[matcher.PanelTitle];
            if (part != null)
            {
                return part;
            }

            List<IQPart> parts = new List<IQPart>();
            CollectionToSearch.CopyTo(parts);
            return parts.FirstOrDefault(new Func<IQPart, bool>(matcher.MatchesPanel));
        }

        /// <summary>
        /// A null PartName counts as empty. An unnamed panel is looked up by Title, while an
        /// unnamed non-panel part searches for the empty string.
        /// </summary>
        private static IQPart FindEquivilentRibbonPart(QPartCollection CollectionToSearch, IQPart source)
        {
            string name = source.PartName ?? string.Empty;
            if (name == string.Empty && source is QRibbonPanel)
            {
                name = ((QRibbonPanel)source).Title;
            }
            return FindRibbonPartByName(CollectionToSearch, name);
        }

        /// <summary>
        /// The parameter named Ribbon hides the form's Ribbon property here. Controls are
        /// snapshotted, cleared and reinserted in GetPageSortIndex order, and each page's
        /// ButtonOrder is set to its new index. For example, sort indexes 2, 0, 1 put the second
        /// control first. OrderBy is stable, so equal indexes keep their previous order. The
        /// selector is created once and cached in a static field.
        /// </summary>
        private static void SortRibbonParts(QRibbon Ribbon, bool recursive)
        {
            Ribbon.SuspendLayout();
            if (Ribbon.Controls.Count > 1)
            {
                ICollection<Control> controls = new List<Control>(Ribbon.Controls.Cast<Control>());
                Ribbon.Controls.Clear();
                int order = 0;
                if (ControlOrderSelector == null)
                {
                    ControlOrderSelector = new Func<Control, int>(GetPageSortIndex);
                }
                foreach (Control control in controls.OrderBy(ControlOrderSelector))
                {
                    if (control is QRibbonPage)
                    {
                        ((QRibbonPage)control).ButtonOrder = order;
                    }
                    Ribbon.Controls.Insert(order++, control);
                }
            }

            if (recursive)
            {
                // The foreach casts each control to QRibbonPage, so a non-page control in the
                // ribbon throws here when recursive is true.
                foreach (QRibbonPage page in Ribbon.Controls)
                {
                    if (page.Items != null && page.Items.Count > 1)
                    {
                        SortRibbonParts(page.Items, true);
                    }
                }
            }
            Ribbon.ResumeLayout(true);
        }

        /// <summary>
        /// Sorts by giving each part a layout order from GetPartSortIndex, then having the
        /// collection sort itself by those orders. The recursion descends only into child
        /// collections with more than one part.
        /// </summary>
        private static void SortRibbonParts(QPartCollection Collection, bool recursive)
        {
            if (Collection.Count > 1)
            {
                ICollection<IQPart> parts = new List<IQPart>(Collection.Cast<IQPart>());
                int order = 0;
                if (PartOrderSelector == null)
                {
                    PartOrderSelector = new Func<IQPart, int>(GetPartSortIndex);
                }
                foreach (IQPart part in parts.OrderBy(PartOrderSelector))
                {
                    part.SetLayoutOrder(order++);
                }
                Collection.SortParts(true);
            }

            if (recursive)
            {
                foreach (IQPart part in Collection)
                {
                    if (part.Parts != null && part.Parts.Count > 1)
                    {
                        SortRibbonParts(part.Parts, true);
                    }
                }
            }
        }

        /// <summary>
        /// Passing null as the name list makes the other overload copy handlers for every matching
        /// event field.
        /// </summary>
        private static void CopyRibbonPartEvents(IQPart sourcePart, IQPart targetPart)
        {
            CopyRibbonPartEvents(sourcePart, targetPart, (string[])null);
        }

        /// <summary>
        /// Finds every instance field in the source's type hierarchy whose type name equals a
        /// resource string. The field's name, stripped of two resource substrings, is checked
        /// against EventNames. Each non-null value has a public property and a non-public field
        /// read by reflection, and these become the target object and method. A delegate is then
        /// bound by method name to the event on the target that shares the field's name with one
        /// substring removed.
        /// </summary>
        private static void CopyRibbonPartEvents(IQPart sourcePart, IQPart targetPart, params string[] EventNames)
        {
            ICollection<FieldInfo> fields = new List<FieldInfo>();
            FindFields(sourcePart.GetType(), ref fields);
            foreach (FieldInfo field in fields)
            {
                if (!(field.FieldType.Name == StringResources.GetString(1984246437)))
                {
                    continue;
                }

                if (EventNames == null || EventNames.Length == 0 || EventNames.Contains(field.Name.Replace(StringResources.GetString(1984246417), string.Empty).Replace(StringResources.GetString(1984246407), string.Empty)))
                {
                    object handler = field.GetValue(sourcePart);
                    if (handler != null)
                    {
                        object handlerTarget = handler.GetType().GetProperty(StringResources.GetString(1984246408), BindingFlags.Instance | BindingFlags.Public).GetValue(handler, null);
                        MethodInfo handlerMethod = handler.GetType().GetField(StringResources.GetString(1984246651), BindingFlags.Instance | BindingFlags.NonPublic).GetValue(handler) as MethodInfo;
                        EventInfo eventInfo = targetPart.GetType().GetEvent(field.Name.Replace(StringResources.GetString(1984246417), string.Empty));
                        if (eventInfo != null)
                        {
                            // Because throwOnBindFailure is false, a method that cannot bind
                            // returns null and that handler is skipped.
                            Delegate handlerCopy = Delegate.CreateDelegate(eventInfo.EventHandlerType, handlerTarget, handlerMethod.Name, false, false);
                            if (handlerCopy != null)
                            {
                                eventInfo.AddEventHandler(targetPart, handlerCopy);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// GetFields on a type does not return private fields declared by its base classes, so the
        /// walk climbs BaseType until null. Fields are added only by their declaring type so no
        /// field is listed twice.
        /// </summary>
        private static void FindFields(Type t, ref ICollection<FieldInfo> target)
        {
            foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.DeclaringType == t)
                {
                    target.Add(field);
                }
            }

            Type baseType = t.BaseType;
            if (baseType != null)
            {
                FindFields(baseType, ref target);
            }
        }

        /// <summary>
        /// Gates text and progress-value updates. It does not gate the progress bar's visibility.
        /// </summary>
        public void SetStatusUpdatesMode(bool isEnabled)
        {
            statusUpdatesEnabled = isEnabled;
        }

        /// <summary>
        /// When updates are disabled, the updater is built but the call returns before anything is
        /// sent to the MDI parent.
        /// </summary>
        public void ShowStatusText(string statusText)
        {
            StatusTextUpdater updater = new StatusTextUpdater();
            updater.StatusText = statusText;
            updater.Owner = this;
            if (!statusUpdatesEnabled)
            {
                return;
            }
            Globals.MdiParent.Invoke(new ThreadStart(updater.ApplyStatusText));
        }

        /// <summary>
        /// Goes through Globals.InvokeExMdiParent with an empty argument array. It is not gated by
        /// statusUpdatesEnabled, so the bar can be shown or hidden while updates are off.
        /// </summary>
        public void ShowProgressBar(bool visible)
        {
            ProgressBarVisibilityUpdater updater = new ProgressBarVisibilityUpdater();
            updater.ShowProgress = visible;
            updater.Owner = this;
            Globals.InvokeExMdiParent(new ThreadStart(updater.ApplyProgressState), new object[0]);
        }

        /// <summary>
        /// The percentage is passed through unchanged; nothing here clamps it to a range.
        /// </summary>
        public void UpdateProgressBar(int progressPercentage)
        {
            ProgressBarUpdater updater = new ProgressBarUpdater();
            updater.Progress = progressPercentage;
            updater.Owner = this;
            if (!statusUpdatesEnabled)
            {
                return;
            }
            Globals.MdiParent.Invoke(new ThreadStart(updater.UpdateProgressBar2));
        }

        /// <summary>
        /// Each label is a resource prefix plus the value formatted by Units.GetString. The labels
        /// are set directly on the calling thread, unlike the status methods.
        /// </summary>
        public void ShowMouseCoordinates(double x, double y, double z)
        {
            xCoordinate.Text = StringResources.GetString(1984246635) + Units.GetString(x);
            yCoordinate.Text = StringResources.GetString(1984246610) + Units.GetString(y);
            zCoordinate.Text = StringResources.GetString(1984246617) + Units.GetString(z);
        }

        /// <summary>
        /// The size and selection labels are shown and hidden together with the three coordinate
        /// labels.
        /// </summary>
        private void MouseCoordinatesVisibility(bool areVisible)
        {
            xCoordinate.Visible = areVisible;
            yCoordinate.Visible = areVisible;
            zCoordinate.Visible = areVisible;
            sizeToolStripStatusLabel.Visible = areVisible;
            selectedObjectsToolStripStatusLabel.Visible = areVisible;
        }

        public StatusStrip REF_mainStatusBar()
        {
            return mainStatusBar;
        }

        /// <summary>
        /// Returns the four panels in a fixed order, toolStripPanel1 through toolStripPanel4, as
        /// indexes 0 to 3.
        /// </summary>
        public ToolStripPanel[] GetToolStripPanels()
        {
            ToolStripPanel[] panels = new ToolStripPanel[4];
            panels[0] = toolStripPanel1;
            panels[1] = toolStripPanel2;
            panels[2] = toolStripPanel3;
            panels[3] = toolStripPanel4;
            return panels;
        }

        /// <summary>
        /// Draws only while the splash window exists, is visible and is not disposed.
        /// </summary>
        private void SetSplashStatus(string status)
        {
            if (splashWindow != null && splashWindow.Visible && !splashWindow.IsDisposed)
            {
                // The clean image kept in Tag is cloned for every call, so each status is drawn on
                // a fresh copy instead of over the previous text.
                Image image = (splashWindow.Tag as Image).Clone() as Image;
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Far;
                    format.LineAlignment = StringAlignment.Near;
                    // With far alignment the text's right edge sits at x 450, and its top is at y
                    // 220 in a white, bold italic, 15-pixel font.
                    graphics.DrawString(status, new Font(StringResources.GetString(1984246592), 15f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Pixel), Brushes.White, 450f, 220f, format);
                }
                splashWindow.BackgroundImage = image;
            }
        }
    }
}
