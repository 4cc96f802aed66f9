/*
 * Holds what was gathered about one Direct3D adapter: its ordinal, adapter information, a
 * description, its display modes and a list of DeviceEnum entries.
 */
using System.Collections.Generic;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;

namespace ArtControlLibrary.DisplayComponent.DXDisplay
{
    public class AdapterEnum
    {
        public uint AdapterOrdinal;
        public AdapterInformation AdapterInformation;
        public List<DisplayMode> DisplayModeList;
        public List<DeviceEnum> DeviceEnumList;

        public string Description;

        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them at once.
        /// </summary>
        public AdapterEnum()
        {
            DisplayModeList = new List<DisplayMode>();
            DeviceEnumList = new List<DeviceEnum>();
        }

    }
}
