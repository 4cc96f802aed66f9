/*
 * Turns buffered DirectInput keyboard events into camera moves on an ARTView. Initialize creates
 * the keyboard device for the given window, sets foreground non-exclusive access and an
 * eight-event buffer, then acquires it; while no device exists ProcessKeys does nothing. Each
 * ProcessKeys call drains the buffer, keeps the list of keys still held, hands every event to
 * KeyProcessor, then hands in again each key held longer than KeyboardDelay, which gives
 * auto-repeat. KeyProcessor starts out as ProcessKey, which maps key presses to view commands.
 */
namespace ArtControlLibrary.DisplayComponent.DXKeyboard
{
    using System;
    using System.Windows.Forms;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using Microsoft.DirectX;
    using Microsoft.DirectX.DirectInput;

    public class ARTKeybrd : IDisposable
    {
        // ----- Atribute
        private ArtControlLibrary.DisplayComponent.DXView.ARTView pCurrentView;
        /// <summary>
        /// Its handle sets the cooperative level; with the Foreground flag the keyboard only gives
        /// input while this window is active.
        /// </summary>
        Control WindowControl;
        /// <summary>
        /// Null before Initialize creates the device and after Dispose; ProcessKeys returns at once
        /// while it is null.
        /// </summary>
        public Microsoft.DirectX.DirectInput.Device KeyDevice;
        /// <summary>
        /// Called for every buffered event and again for each held key past the repeat delay;
        /// setting it to null reads keys without acting on them.
        /// </summary>
        public KeyProcessorEvent KeyProcessor;
        /// <summary>
        /// BufferedData entries for keys currently down, with the TimeStamp of their press event; a
        /// release removes them by matching Offset.
        /// </summary>
        public ArrayList m_PressedKeys;
        /// <summary>
        /// Compared with Environment.TickCount minus a held key's TimeStamp: a key pressed at tick
        /// 1000 repeats on each ProcessKeys call after tick 1300.
        /// </summary>
        const int KeyboardDelay = 300; // 0.3 seconds delay 
        const int buffer_size = 8;

        // ---- Constructeur
        public ARTKeybrd(ArtControlLibrary.DisplayComponent.DXView.ARTView pClass, Control p)
        {
            this.pCurrentView = pClass;
            this.WindowControl = p;
            KeyDevice = null;
            m_PressedKeys = new ArrayList();
            KeyProcessor = new KeyProcessorEvent(this.ProcessKey);
        }

        // ----- Destructeur
        public void Dispose()
        {
            // Unacquire comes before Dispose, and nulling the field makes a second Dispose and any
            // later ProcessKeys call do nothing.
            if (KeyDevice != null)
            {
                KeyDevice.Unacquire();
                KeyDevice.Dispose();
                KeyDevice = null;
            }
        }

        // ----- Fonction
        // --- Intialise le clavier
        public bool Initialize()
        {
            // --- Essaie d'Initialiser le clavier
            try
            {
                // If creation throws, the message is shown and KeyDevice is not assigned.
                KeyDevice = new Device(SystemGuid.Keyboard);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                return false;
            }

            // --- RAZ des données 
            KeyDevice.SetDataFormat(DeviceDataFormat.Keyboard);
      
            // These two calls sit outside any try, so their exceptions reach the caller;
            // Foreground makes the device lost when the window is deactivated, which ProcessKeys
            // handles by re-acquiring.
            KeyDevice.SetCooperativeLevel(WindowControl.Handle, CooperativeLevelFlags.NonExclusive | CooperativeLevelFlags.Foreground);

            // --- Definie la taille du buffer
            try
            {
                // DirectInput only accepts the buffer size while the device is unacquired, so this
                // must come before Acquire.
                KeyDevice.Properties.BufferSize = buffer_size;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                return false;
            }

            // --- Acquisition
            try
            {
                KeyDevice.Acquire();
            }
            catch (InputException e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                return false;
            }

            return true;
        }

        // --- Traitement Clavier
        public void ProcessKeys()
        {
            BufferedDataCollection KeyData = null;

            // --- Si pas de distpostif on se casse
            if (KeyDevice == null)
            { return; }

            try
            {// --- Acquisition des donnés du clavier
                // Returns the events gathered since the previous call and throws when the device
                // is lost or not acquired.
                KeyData = KeyDevice.GetBufferedData();
            }
            catch (InputException e1)
            {// --- Si le device essty perdu on le réaquire
                // Release events can be missed while the device is unacquired, so held keys are
                // forgotten; otherwise a key let go meanwhile would repeat forever.
                m_PressedKeys.Clear();

                // --- Reacquisition
                try
                {
                    KeyDevice.Acquire();
                }
                catch (InputLostException)
                {// --- Si reacquisition impossible
                    return;
                }
                catch (InputException e2)
                {
                    e1 = e2;
                }
                // e1 is the caught exception and is never null here, so every read failure ends
                // this call; a successful re-acquire only lets the next call read events.
                if (e1 != null)
                { return; }
            }

            if (KeyData != null)
            {
                for (int i = 0; i < KeyData.Count; i++)
                {
                    // --- On récupère une touche
                    BufferedData buf = KeyData[i];

                    // --- Si la touche est pressée
                    if ((KeyData[i].Data & 0x80) != 0)
                    {
                        // The press event is stored as is, so its TimeStamp marks the start of the
                        // repeat delay.
                        m_PressedKeys.Add(buf);
                    }
                    else
                    {
                        // A release removes every held entry with the same key Offset; j-- keeps
                        // the loop from skipping the entry that moves into the freed slot.
                        for (int j = 0; j < m_PressedKeys.Count; j++)
                        {
                            if (((BufferedData)m_PressedKeys[j]).Offset == buf.Offset)
                            {
                                m_PressedKeys.RemoveAt(j--);
                            }
                        }
                    }

                    if (KeyProcessor != null)
                        KeyProcessor(buf);

                } // --- Fin bouclage
            }

            // --- Processus de repetition de touche restée enfoncée
            for (int i = 0; i < m_PressedKeys.Count; i++)
            {
                BufferedData buf = (BufferedData)m_PressedKeys[i];

                // Repeats fire on every call once the delay has passed, not at a fixed rate, so
                // repeat speed follows how often ProcessKeys is called.
                if (((Environment.TickCount - buf.TimeStamp) > KeyboardDelay) && (KeyProcessor != null))
                    KeyProcessor(buf);
            }
        }

        /// <summary>
        /// Only key-down events act: Offset is compared with DirectInput Key codes and any unlisted
        /// key is ignored. Because held keys are passed in again by ProcessKeys, the camera keeps
        /// moving while a key stays down.
        /// </summary>
        public void ProcessKey(BufferedData key)
        {
            // Check for key down events
            if ((key.Data & 0x80) != 0)
            {

                switch (key.Offset)
                {
                    case (int)Key.Space:
                        // Yaw and pitch are zero and only the roll argument is set; the view's
                        // Slerp receives this rotation.
                        Quaternion q = Quaternion.RotationYawPitchRoll(0.0f, 0.0f, 20.0f);
                        this.pCurrentView.Slerp(q);
                        break;
                    case (int)Key.F1:
                        this.pCurrentView.Look_WorldPlan();
                        break;
                    case (int)Key.F2:
                        this.pCurrentView.Look_Left();
                        break;
                    case (int)Key.F3:
                        this.pCurrentView.Look_Front();
                        break;
                    case (int)Key.F4:
                        this.pCurrentView.Look_Bottom();
                        break;
                    case (int)Key.F5:
                        this.pCurrentView.Look_Back();
                        break;
                    case (int)Key.F6:
                        this.pCurrentView.Look_Right();
                        break;
                    case (int)Key.F7:
                        this.pCurrentView.Look_Isometric_SE();
                        break;
                    case (int)Key.F8:
                        this.pCurrentView.Look_Isometric_SW();
                        break;
                    case (int)Key.F9:
                        this.pCurrentView.Look_Isometric_NE();
                        break;
                    case (int)Key.F10:
                        this.pCurrentView.Look_Isometric_NW();
                        break;

                    // Orbit keys use a fixed step of 0.02, while the arrow and roll keys below use
                    // 1.0.
                    case (int)Key.Insert:
                        this.pCurrentView.OrbitLeft(0.02f);
                        break;
                    case (int)Key.PageUp:
                        this.pCurrentView.OrbitRight(0.02f);
                        break;
                    case (int)Key.Home:
                        this.pCurrentView.OrbitUp(0.02f);
                        break;
                    case (int)Key.End:
                        this.pCurrentView.OrbitDown(0.02f);
                        break;
                    case (int)Key.LeftArrow:
                        this.pCurrentView.YawLeft(1.0f);
                        break;
                    case (int)Key.RightArrow:
                        this.pCurrentView.YawRight(1.0f);
                        break;
                    case (int)Key.UpArrow:
                        this.pCurrentView.PitchUp(1.0f);
                        break;
                    case (int)Key.DownArrow:
                        this.pCurrentView.PitchDown(1.0f);
                        break;
                    case (int)Key.NumPad0:
                        this.pCurrentView.RollLeft(1.0f);
                        break;
                    case (int)Key.NumPadPeriod:
                        this.pCurrentView.RollRight(1.0f);
                        break;
                    // Moves and slides use the view's own CameraSlideIncrement, so their step size
                    // is set on the view.
                    case (int)Key.NumPadPlus:
                        this.pCurrentView.MoveForwards(this.pCurrentView.CameraSlideIncrement);
                        break;
                    case (int)Key.NumPadMinus:
                        this.pCurrentView.MoveBackwards(this.pCurrentView.CameraSlideIncrement);
                        break;
                    case (int)Key.NumPad2:
                        this.pCurrentView.SlideDown(this.pCurrentView.CameraSlideIncrement);
                        break;
                    case (int)Key.NumPad4:
                        this.pCurrentView.SlideLeft(this.pCurrentView.CameraSlideIncrement);
                        break;
                    case (int)Key.NumPad8:
                        this.pCurrentView.SlideUp(this.pCurrentView.CameraSlideIncrement);
                        break;
                    case (int)Key.NumPad6:
                        this.pCurrentView.SlideRight(this.pCurrentView.CameraSlideIncrement);
                        break;

                }
            }
        }
    }
}
