using System;

namespace ArtControlLibrary.DisplayComponent.DXDisplay
{
    /// <summary>
    /// Passed with each rendered frame. RenderJob is true for a full render pass, the only kind
    /// that reloads changed data.
    /// </summary>
    public class RenderingEventArgs : EventArgs
    {
        public bool RenderJob;
    }
}
