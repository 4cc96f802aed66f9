namespace ArtToolPath
{
    /// <summary>
    /// Indicates the type of click event.
    /// </summary>
    public enum MouseEventType
    {
        /// <summary>
        /// Members have implicit values 0, 1 and 2, in declaration order.
        /// </summary>
        MouseDown,
        MouseMove,
        MouseUp
    }
}
