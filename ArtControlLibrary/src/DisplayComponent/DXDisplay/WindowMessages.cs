namespace ArtControlLibrary.DisplayComponent.DXDisplay
{
    /// <summary>
    /// Window message numbers the view handles itself.
    /// </summary>
    public enum WindowMessages : uint
    {
        WM_ERASEBKGND = 0x0014
    }
}
