using System;
using System.Reflection;
using System.Windows.Forms;
using ArtDataSet;
using ArtControlLibrary.DisplayComponent.DXDisplay;

namespace ArtDisplay
{
    /// <summary>
    /// The VIEW module: the window that shows the drawing in its 3D view (Art3D), which the other
    /// modules draw into and take their mouse and key input from. The host gives it the drawing
    /// (SetDataBase) and sends it the VIEW commands (Execute).
    /// </summary>
    public class FormDisplay : Form
    {
        #region Form
        private System.ComponentModel.IContainer components = null;
        public ART3DX Art3D;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Art3D = new ART3DX();
            this.SuspendLayout();
            // 
            // Art3D
            // 
            this.Art3D.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Art3D.Location = new System.Drawing.Point(0, 0);
            this.Art3D.Name = "Art3D";
            this.Art3D.Size = new System.Drawing.Size(792, 566);
            this.Art3D.TabIndex = 0;
            this.Art3D.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Art3D_MouseMove);
            // 
            // FormDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.Art3D);
            this.Name = "FormDisplay";
            this.Text = "View";
            this.Load += new System.EventHandler(this.FormDisplay_Load);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>The host's method that shows the drawing point under the mouse, bound by its plain name.</summary>
        private MethodInfo _ShowMouseCoordinates;

        public FormDisplay()
        {
            InitializeComponent();
        }

        private void FormDisplay_Load(object sender, EventArgs e)
        {
            // The rendering device needs the view placed on its form; without one the view
            // stays empty.
            if (Art3D.Create3DDevice(Art3D))
            {
                Art3D.SuspendDisplayUpdate = false;
                Art3D.UpdateDisplay = true;
            }
            if (MdiParent != null)
                _ShowMouseCoordinates = MdiParent.GetType().GetMethod("ShowMouseCoordinates", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
        }

        /// <summary>
        /// The host shows the drawing point under the mouse in its X / Y / Z labels; a view shown
        /// on its own has no host to tell.
        /// </summary>
        private void Art3D_MouseMove(object sender, MouseEventArgs e)
        {
            if (_ShowMouseCoordinates == null)
                return;
            MousePoint point;
            point.screenX = e.X;
            point.screenY = e.Y;
            VectorPair real = Art3D.ConvertMouseCoordinates(point);
            _ShowMouseCoordinates.Invoke(MdiParent, new object[] { (double)real.xreal, (double)real.yreal, (double)real.zreal });
        }

        /// <summary>
        /// Shows the given drawing; it is read on the next render.
        /// </summary>
        public void SetDataBase(ArtTSDataBase db)
        {
            Art3D.SetDataBase(db);
            Art3D.DataSetDataChanged = true;
            Art3D.UpdateDisplay = true;
        }

        /// <summary>
        /// Runs a VIEW command ("VIEW:ZoomExtents", "View:SuspendUpdateOn", ...): the name
        /// after the colon, up to the first blank, in any case.
        /// </summary>
        public void Execute(string cmd)
        {
            string command = cmd.Trim();
            int colon = command.IndexOf(':');
            if (colon >= 0)
                command = command.Substring(colon + 1).Trim();
            int blank = command.IndexOfAny(new char[] { ' ', '\t', '\r', '\n' });
            if (blank >= 0)
                command = command.Substring(0, blank);

            switch (command.ToUpper())
            {
                case "UPDATEDISPLAY":
                    Art3D.UpdateDisplay = true;
                    break;
                case "SUSPENDUPDATEON":
                    Art3D.SuspendDisplayUpdate = true;
                    break;
                case "SUSPENDUPDATEOFF":
                    Art3D.SuspendDisplayUpdate = false;
                    break;
                case "FREEZECAMERAON":
                    if (Art3D.m_CurrentView != null)
                        Art3D.m_CurrentView.FreezeCamera = true;
                    break;
                case "FREEZECAMERAOFF":
                    if (Art3D.m_CurrentView != null)
                        Art3D.m_CurrentView.FreezeCamera = false;
                    break;
                case "NEWDRAWINGLOADED":
                    // The next fit of the view takes the new drawing's extents, even with the
                    // camera frozen.
                    Art3D.m_newDrawingLoaded = true;
                    break;
                case "ZOOMEXTENTS":
                    // Changed data is read first, so the extents are those of the drawing now.
                    Art3D.UpdateDisplay = true;
                    if (Art3D.m_CurrentView != null)
                        Art3D.m_CurrentView.Look_Extents();
                    Art3D.UpdateDisplay = true;
                    break;
                case "ZOOMSHEET":
                    Art3D.UpdateDisplay = true;
                    if (Art3D.m_CurrentView != null)
                        Art3D.m_CurrentView.Look_WorldPlanSheet();
                    Art3D.UpdateDisplay = true;
                    break;
            }
        }
    }
}
