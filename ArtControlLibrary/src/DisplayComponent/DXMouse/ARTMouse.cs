/*
 * Reads the mouse through DirectInput in absolute axis mode and keeps its latest axis values and
 * button bytes. Initialize creates the device for the given window with foreground non-exclusive
 * access, sets absolute axes, registers MouseUpdated for new-input notification and acquires it.
 * Each ProcessMouse call polls the device, re-acquires it when it was lost or not acquired, and
 * then copies the current state into X, Y, Z and the button array.
 */
namespace ArtControlLibrary.DisplayComponent.DXMouse
{
    using System;
    using System.Threading;
    using System.Windows.Forms;
    using Microsoft.DirectX;
    using Microsoft.DirectX.DirectInput;

    public class ARTMouse : IDisposable
    {
        /// <summary>
        /// Null until Initialize reaches its creation; DirectInput signals it when the mouse has
        /// new input, and as an AutoResetEvent it clears after releasing one waiter.
        /// </summary>
        public AutoResetEvent MouseUpdated;

        // ----- Private Attribute
        protected int m_X;
        protected int m_Y;
        /// <summary>
        /// In DirectInput mouse state Z is the wheel axis.
        /// </summary>
        protected int m_Z;
        ArtControlLibrary.DisplayComponent.DXView.ARTView pCurrentView;
        Control WindowControl;
        Device MouseDevice;
        /// <summary>
        /// One byte per button from the last state read; null until the first successful read.
        /// </summary>
        byte[] m_buttons;

        // ---- Accessor
        public int X { get { return m_X; } set { m_X = value; } }
        public int Y { get { return m_Y; } set { m_Y = value; } }
        public int Z { get { return m_Z; } set { m_Z = value; } }

        // ----- Constructor
        public ARTMouse(ArtControlLibrary.DisplayComponent.DXView.ARTView pClass, Control p)
        {
            this.pCurrentView = pClass;
            this.WindowControl = p;
            this.MouseDevice = null;
            X = 0;
            Y = 0;
            Z = 0;
        }

        // ------ Destructor
        public void Dispose()
        {
            if (this.MouseDevice != null)
            {
                this.MouseDevice.Unacquire();
                this.MouseDevice.Dispose();
                this.MouseDevice = null;
            }
        }

        // ------- Fonction
        // --- Initialise la souris
        public bool Initialize()
        {
            // --- Essaie d'Initialiser la souris
            try
            {
                this.MouseDevice = new Device(SystemGuid.Mouse);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                return false;
            }

            // --- RAZ des données 
            MouseDevice.SetDataFormat(DeviceDataFormat.Mouse);
            MouseDevice.SetCooperativeLevel(WindowControl.Handle,
                CooperativeLevelFlags.NonExclusive | CooperativeLevelFlags.Foreground);

            // --- Definie l'axe comme etant absolu
            try
            {
                // Absolute mode makes X, Y and Z running totals of device counts rather than the
                // change since the last read; they are not screen coordinates.
                this.MouseDevice.Properties.AxisModeAbsolute = true;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                return false;
            }

            this.MouseUpdated = new AutoResetEvent(false);
            // The notification event has to be registered while the device is unacquired, hence
            // before Acquire.
            this.MouseDevice.SetEventNotification(this.MouseUpdated);

            try
            {
                this.MouseDevice.Acquire();
            }
            catch (InputException e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                return false;
            }

            return true;
        }

        // --- Traitement Souris
        public void ProcessMouse()
        {
            bool bHaveMouseData = false;

            // M.A.J
            try
            {
                // Initialize must have created the device first: a null MouseDevice throws here,
                // and only DirectXException is caught.
                this.MouseDevice.Poll();
                bHaveMouseData = true;
            }
            catch (DirectXException e)
            {
                // Other poll errors are swallowed and leave the previous values in place.
                if ((e.ErrorCode == Microsoft.DirectX.DirectInput.ErrorCode.NotAcquired) ||
                    (e.ErrorCode == Microsoft.DirectX.DirectInput.ErrorCode.InputLost))
                {
                    try
                    {
                        this.MouseDevice.Acquire();
                        bHaveMouseData = true;
                    }
                    catch (DirectXException e1)
                    {
                        // Any re-acquire error other than 0x80070005 becomes a general exception;
                        // that one code only skips this read.
                        if (e1.ErrorCode != unchecked((int)0x80070005))
                        {
                            throw new Exception("An unknown error has occcurred. This app won't be able to process device info.");
                        }
                        else
                        {
                            bHaveMouseData = false;
                        }
                    }
                }
            }

            // --- Récupère les nouvelles données
            if (bHaveMouseData)
            {
                try
                {
                    // A failed state read is ignored and the previous X, Y, Z and buttons stay.
                    MouseState MouseData = MouseDevice.CurrentMouseState;
                    X = MouseData.X;
                    Y = MouseData.Y;
                    Z = MouseData.Z;
                    this.m_buttons = MouseData.GetMouseButtons();
                }
                catch (DirectXException) { }
            }
        }
    }
}
