using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;

namespace ArtControlLibrary.DisplayComponent.DXDisplay
{
    /// <summary>
    /// The device settings chosen for a window: which adapter and device type to create, how,
    /// and what that device can do.
    /// </summary>
    public class GraphicsSettings
    {
        public uint AdapterOrdinal;
        public DeviceType DeviceType;
        public CreateFlags BehaviorFlags;
        public PresentParameters PresentParameters;
        public Caps Capabilities;
    }

    /// <summary>
    /// Enumerates the Direct3D adapters and their devices, and picks the settings for a windowed
    /// device of the requested type on the first adapter that offers it.
    /// </summary>
    public class Graphics
    {
        public List<AdapterEnum> Adapters;
        public GraphicsSettings WindowedSettings;

        public Graphics()
        {
            Adapters = new List<AdapterEnum>();
            WindowedSettings = null;
        }

        /// <summary>
        /// Fills the adapter list and the windowed settings for the given device type. The back
        /// buffer takes the size of the target control.
        /// </summary>
        public void Initialize(bool windowed, DeviceType deviceType, Control target)
        {
            Adapters.Clear();
            // Each adapter gets one device entry of the requested type and one settings entry, all
            // built from the current display mode. No other modes or formats are enumerated.
            foreach (AdapterInformation info in Manager.Adapters)
            {
                AdapterEnum adapter = new AdapterEnum();
                adapter.AdapterOrdinal = (uint)info.Adapter;
                adapter.AdapterInformation = info;
                adapter.Description = info.Information.Description;
                // The list holds only the current mode, so the sort has nothing to reorder.
                adapter.DisplayModeList.Add(info.CurrentDisplayMode);
                adapter.DisplayModeList.Sort(new DisplayModeSorter());

                DeviceEnum device = new DeviceEnum();
                device.AdapterOrdinal = adapter.AdapterOrdinal;
                device.DeviceType = deviceType;
                device.Capabilities = Manager.GetDeviceCaps(info.Adapter, deviceType);

                DeviceSettingsEnum settings = new DeviceSettingsEnum();
                settings.AdapterOrdinal = adapter.AdapterOrdinal;
                settings.DeviceType = deviceType;
                settings.AdapterFormat = info.CurrentDisplayMode.Format;
                settings.BackBufferFormat = info.CurrentDisplayMode.Format;
                settings.IsWindowed = windowed;
                settings.DepthStencilFormatList.Add(DepthFormat.D16);
                settings.MultiSampleTypeList.Add(MultiSampleType.None);
                settings.MultiSampleQualityList.Add(0);
                settings.PresentIntervalList.Add(PresentInterval.Default);
                // Software vertex processing is the only behaviour offered, whatever the device
                // caps report.
                settings.VertexProcessingTypeList.Add(CreateFlags.SoftwareVertexProcessing);
                settings.AdapterInformation = adapter;
                settings.DeviceInformation = device;
                device.SettingsList.Add(settings);
                adapter.DeviceEnumList.Add(device);
                Adapters.Add(adapter);
            }

            // The first matching settings entry wins, and later adapters never replace it. With no
            // adapters at all, WindowedSettings stays null.
            WindowedSettings = null;
            foreach (AdapterEnum adapter in Adapters)
            {
                foreach (DeviceEnum device in adapter.DeviceEnumList)
                {
                    foreach (DeviceSettingsEnum settings in device.SettingsList)
                    {
                        // Every settings entry above is built with the requested windowed flag and
                        // device type, so the first adapter always matches.
                        if (WindowedSettings == null && settings.IsWindowed == windowed && device.DeviceType == deviceType)
                        {
                            PresentParameters presentParameters = new PresentParameters();
                            presentParameters.Windowed = windowed;
                            // Discard lets the driver drop the back buffer contents after each
                            // present, so every frame must be drawn in full.
                            presentParameters.SwapEffect = SwapEffect.Discard;
                            presentParameters.BackBufferFormat = settings.BackBufferFormat;
                            presentParameters.EnableAutoDepthStencil = true;
                            // Each list was filled with exactly one entry above, so index 0 always
                            // exists.
                            presentParameters.AutoDepthStencilFormat = settings.DepthStencilFormatList[0];
                            presentParameters.MultiSample = settings.MultiSampleTypeList[0];
                            presentParameters.PresentationInterval = settings.PresentIntervalList[0];

                            WindowedSettings = new GraphicsSettings();
                            WindowedSettings.AdapterOrdinal = adapter.AdapterOrdinal;
                            WindowedSettings.DeviceType = device.DeviceType;
                            WindowedSettings.BehaviorFlags = settings.VertexProcessingTypeList[0];
                            WindowedSettings.PresentParameters = presentParameters;
                            WindowedSettings.Capabilities = device.Capabilities;
                        }
                    }
                }
            }
        }
    }
}
