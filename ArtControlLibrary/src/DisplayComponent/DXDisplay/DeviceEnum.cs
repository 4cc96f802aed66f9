/*
 * Pairs one adapter ordinal and Direct3D device type with that device's Caps and the
 * DeviceSettingsEnum combinations held in SettingsList.
 */
using System.Collections.Generic;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;

namespace ArtControlLibrary.DisplayComponent.DXDisplay
{
    public class DeviceEnum
    {
        public uint AdapterOrdinal;
        public DeviceType DeviceType;
        public Caps Capabilities;
        public List<DeviceSettingsEnum> SettingsList;

        /// <summary>
        /// SettingsList starts empty, never null.
        /// </summary>
        public DeviceEnum()
        {
            SettingsList = new List<DeviceSettingsEnum>();
        }
    }
}
