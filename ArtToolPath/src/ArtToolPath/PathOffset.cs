namespace ArtToolPath
{
    /// <summary>
    /// Which side of a path an offset path lies on; numbered as ToolpathOffset (Left, Centre, Right).
    /// </summary>
    public enum PathOffset
    {
        Left = 0,
        None = 1,
        Right = 2
    }
}
