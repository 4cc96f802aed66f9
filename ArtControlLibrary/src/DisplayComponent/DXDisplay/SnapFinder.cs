namespace ArtControlLibrary.DisplayComponent.DXDisplay
{
    /// <summary>
    /// Switch for snapping the mouse to drawing points. Modes that place items themselves turn it
    /// off and back on; this view has no snapping of its own, so nothing else reads it.
    /// </summary>
    public class SnapFinder
    {
        private bool enabled = true;

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
    }
}
