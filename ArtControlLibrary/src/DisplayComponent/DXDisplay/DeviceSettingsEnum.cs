/*
 * Records one settings combination, made of adapter, device type, adapter format, back buffer
 * format and windowed flag. It keeps lists of the depth-stencil formats, multisample types and
 * qualities, present intervals and vertex processing flags that go with that combination.
 */
using System.Collections.Generic;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;

namespace ArtControlLibrary.DisplayComponent.DXDisplay
{
    public class DeviceSettingsEnum
    {
        #region Variables

        public uint AdapterOrdinal;
        public DeviceType DeviceType;
        public Format AdapterFormat ;
        public Format BackBufferFormat;
        public bool IsWindowed;
        public List<DepthFormat> DepthStencilFormatList;
        public List<MultiSampleType> MultiSampleTypeList;
        public List<int> MultiSampleQualityList;
        public List<PresentInterval> PresentIntervalList;
        public List<CreateFlags> VertexProcessingTypeList;
        /// <summary>
        /// Links back to the owning AdapterEnum and DeviceEnum; both stay null until a caller sets
        /// them.
        /// </summary>
        public AdapterEnum AdapterInformation;
        public DeviceEnum DeviceInformation;

        #endregion


        public DeviceSettingsEnum()
        {
            DepthStencilFormatList = new List<DepthFormat>();
            MultiSampleTypeList = new List<MultiSampleType>();
            // Kept as a separate list beside MultiSampleTypeList; nothing in this class ties an
            // index in one list to the same index in the other.
            MultiSampleQualityList = new List<int>();
            PresentIntervalList = new List<PresentInterval>();
            VertexProcessingTypeList = new List<CreateFlags>();

            AdapterInformation = null;
            DeviceInformation = null;
        }
    }
}
