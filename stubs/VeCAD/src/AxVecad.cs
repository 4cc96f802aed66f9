// Stands in for the VeCAD ActiveX drawing control (AxImp wrapper AxVECAD_OCXLib.AxVecad), which Mono's AxHost cannot host.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace AxVECAD_OCXLib
{
    /// <summary>
    /// A plain drawing control: it keeps the layers, text styles and entities it is given, draws
    /// them, explodes them, selects them and loads and saves them. Handles and IDs are the same
    /// numbers. It is no CAD system: commands that need the user's input in the drawing are not
    /// carried out (Execute returns false for them), and the command window, the aerial view and
    /// plug-ins do not exist.
    /// </summary>
    public partial class AxVecad : UserControl
    {
        /// <summary>The one command code the callers give: fit the drawing into the window.</summary>
        private const int CommandZoomExtents = 102;

        private Drawing drawing = new Drawing();
        private readonly List<int> selection = new List<int>();
        private readonly Dictionary<string, TStyle> vectorFonts = new Dictionary<string, TStyle>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> recentFiles = new List<string>();
        private string fileName = "";
        private readonly int[] navigator = new int[5];

        // The view: drawing point (viewX, viewY) at the window's centre, viewScale pixels a unit.
        // Once fitted to the extents it is fitted again when the window's size changes.
        private double viewX, viewY, viewScale = 1.0;
        private bool viewFitted;

        public event _DVecadEvents_RegenEventHandler RegenEvent;
        public event _DVecadEvents_LoadSaveEventHandler LoadSave;
        public event _DVecadEvents_DistanceEventHandler Distance;
        public event _DVecadEvents_AreaEventHandler Area;
        public event _DVecadEvents_PromptEventHandler Prompt;
        public event _DVecadEvents_SelPageEventHandler SelPage;
        public event _DVecadEvents_MouseMoveEventHandler MouseMoveEvent;
        public event _DVecadEvents_MouseDblClkEventHandler MouseDblClk;

        public AxVecad()
        {
            DoubleBuffered = true;
            BackColor = Color.Black;
        }

        #region Files
        public bool FileOpen(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }
            RaiseLoadSave(0, 0, 0);
            try
            {
                using (FileStream stream = File.OpenRead(fileName))
                {
                    drawing = (Drawing)new BinaryFormatter().Deserialize(stream);
                }
            }
            catch (Exception)
            {
                RaiseLoadSave(0, 2, 100);
                return false;
            }
            selection.Clear();
            this.fileName = fileName;
            RaiseLoadSave(0, 1, 100);
            RaiseLoadSave(0, 2, 100);
            Invalidate();
            return true;
        }

        public bool FileSaveAs(string fileName)
        {
            RaiseLoadSave(1, 0, 0);
            try
            {
                using (FileStream stream = File.Create(fileName))
                {
                    new BinaryFormatter().Serialize(stream, drawing);
                }
            }
            catch (Exception)
            {
                RaiseLoadSave(1, 2, 100);
                return false;
            }
            this.fileName = fileName;
            RaiseLoadSave(1, 1, 100);
            RaiseLoadSave(1, 2, 100);
            return true;
        }

        public string GetFileName()
        {
            return fileName;
        }

        public bool RecentAdd(string fileName)
        {
            recentFiles.Remove(fileName);
            recentFiles.Insert(0, fileName);
            return true;
        }

        private void RaiseLoadSave(int mode, int step, int percent)
        {
            if (LoadSave != null)
            {
                LoadSave(this, new _DVecadEvents_LoadSaveEvent(mode, step, percent));
            }
        }

        /// <summary>
        /// Removes for good what was erased: bit 1 entities, bit 2 layers and text styles.
        /// </summary>
        public void Purge(int mode)
        {
            if ((mode & 1) != 0)
            {
                drawing.Entities.RemoveAll(e => e.Erased);
            }
            if ((mode & 2) != 0)
            {
                drawing.Layers.RemoveAll(l => l.Deleted);
                drawing.TStyles.RemoveAll(s => s.Deleted);
            }
        }
        #endregion

        #region Commands and view
        /// <summary>
        /// Runs a command. The stand-in carries out only zoom to extents; the commands that work
        /// with the user in the drawing are not available and give false.
        /// </summary>
        public bool Execute(int command)
        {
            if (command == CommandZoomExtents)
            {
                ZoomExtents();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Regenerates the display after changes, reporting progress through RegenEvent.
        /// </summary>
        public void Update()
        {
            RaiseRegen(0, 0);
            RaiseRegen(1, 100);
            RaiseRegen(2, 100);
            Invalidate();
        }

        private void RaiseRegen(int step, int percent)
        {
            if (RegenEvent != null)
            {
                RegenEvent(this, new _DVecadEvents_RegenEvent(step, percent));
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (viewFitted) ZoomExtents();
        }

        private void ZoomExtents()
        {
            viewFitted = true;
            double xmin = double.MaxValue, ymin = double.MaxValue, xmax = double.MinValue, ymax = double.MinValue;
            foreach (Entity entity in drawing.Entities)
            {
                if (entity.Erased) continue;
                foreach (double[] polyline in Outline(entity))
                {
                    for (int i = 0; i + 1 < polyline.Length; i += 2)
                    {
                        xmin = Math.Min(xmin, polyline[i]); xmax = Math.Max(xmax, polyline[i]);
                        ymin = Math.Min(ymin, polyline[i + 1]); ymax = Math.Max(ymax, polyline[i + 1]);
                    }
                }
            }
            if (xmin > xmax)
            {
                viewX = viewY = 0.0;
                viewScale = 1.0;
            }
            else
            {
                viewX = (xmin + xmax) / 2.0;
                viewY = (ymin + ymax) / 2.0;
                double w = Math.Max(xmax - xmin, 1e-9), h = Math.Max(ymax - ymin, 1e-9);
                viewScale = 0.9 * Math.Min(Math.Max(ClientSize.Width, 1) / w, Math.Max(ClientSize.Height, 1) / h);
            }
            Invalidate();
        }

        private PointF ToWindow(double x, double y)
        {
            return new PointF((float)(ClientSize.Width / 2.0 + (x - viewX) * viewScale), (float)(ClientSize.Height / 2.0 - (y - viewY) * viewScale));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (MouseMoveEvent != null)
            {
                MouseMoveEvent(this, new _DVecadEvents_MouseMoveEvent(viewX + (e.X - ClientSize.Width / 2.0) / viewScale, viewY - (e.Y - ClientSize.Height / 2.0) / viewScale, 0.0));
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (MouseDblClk != null)
            {
                MouseDblClk(this, new _DVecadEvents_MouseDblClkEvent(viewX + (e.X - ClientSize.Width / 2.0) / viewScale, viewY - (e.Y - ClientSize.Height / 2.0) / viewScale, 0.0));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(Color.White))
            using (Pen selected = new Pen(Color.Yellow))
            {
                foreach (Entity entity in drawing.Entities)
                {
                    Layer layer = drawing.FindLayer(entity.LayerID);
                    if (entity.Erased || (layer != null && !layer.Visible)) continue;
                    foreach (double[] polyline in Outline(entity))
                    {
                        if (polyline.Length < 4) continue;
                        PointF[] points = new PointF[polyline.Length / 2];
                        for (int i = 0; i < points.Length; i++)
                        {
                            points[i] = ToWindow(polyline[2 * i], polyline[2 * i + 1]);
                        }
                        e.Graphics.DrawLines(selection.Contains(entity.ID) ? selected : pen, points);
                    }
                }
            }
        }
        #endregion

        #region Navigator, command window, dialogs
        /// <summary>
        /// The aerial view window. The stand-in has none: it keeps the asked position and size and
        /// reports the window as not existing.
        /// </summary>
        public int NavCreate(int hwParent, int left, int top, int width, int height, int flags)
        {
            navigator[0] = left;
            navigator[1] = top;
            navigator[2] = width;
            navigator[3] = height;
            navigator[4] = 0;
            return 0;
        }

        public int NavGetParam(int iParam)
        {
            return iParam >= 0 && iParam < navigator.Length ? navigator[iParam] : 0;
        }

        /// <summary>The command window. The stand-in has none to create.</summary>
        public bool CWCreate(int hWnd, int left, int top, int width, int height)
        {
            return false;
        }

        public bool CWResize(int left, int top, int width, int height)
        {
            return false;
        }

        public void CWPutText(string szText)
        {
        }

        public void CWDelete()
        {
        }

        public int SnapGetMode()
        {
            return drawing.SnapMode;
        }

        public void SnapPutMode(int mode)
        {
            drawing.SnapMode = mode;
        }

        /// <summary>
        /// Shows the next tip of the tips file (one tip a line). Without a tips file there is
        /// nothing to show.
        /// </summary>
        public void TipOfTheDay(int hWnd, string szFileName, ref int pbShowOnStartup, ref int pTipIndex)
        {
            if (string.IsNullOrEmpty(szFileName) || !File.Exists(szFileName))
            {
                return;
            }
            string[] tips = Array.FindAll(File.ReadAllLines(szFileName), t => t.Trim().Length > 0);
            if (tips.Length == 0)
            {
                return;
            }
            pTipIndex = Math.Max(0, pTipIndex) % tips.Length;
            MessageBox.Show(this, tips[pTipIndex], "Tip of the Day");
            pTipIndex = (pTipIndex + 1) % tips.Length;
        }

        /// <summary>
        /// Lets the user pick a TrueType font and makes a vector font of it.
        /// </summary>
        public void TTF2VCF()
        {
            using (FontDialog dialog = new FontDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Font font = dialog.Font;
                    string flags = (font.Bold ? "B" : "") + (font.Italic ? "I" : "") + (font.Underline ? "U" : "");
                    SaveTTF2VCF(font.FontFamily.Name, font.Bold, font.Italic, font.Underline, font.FontFamily.Name + (flags.Length > 0 ? " " + flags : ""));
                }
            }
        }

        /// <summary>SHX fonts cannot be read by the stand-in.</summary>
        public void SHX2VCF()
        {
        }

        /// <summary>Lists the vector fonts the control knows.</summary>
        public void FontsList()
        {
            MessageBox.Show(this, string.Join(Environment.NewLine, new List<string>(vectorFonts.Keys).ToArray()), "Fonts");
        }

        /// <summary>The stand-in has no plug-ins.</summary>
        public void PlugInsDlg()
        {
        }
        #endregion
    }
}
