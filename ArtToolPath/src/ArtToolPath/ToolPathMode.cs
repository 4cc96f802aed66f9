namespace ArtToolPath
{
    /// <summary>
    /// The editing modes of the toolpath form; ApplyMode turns off every mode but the one named.
    /// </summary>
    internal enum ToolPathMode
    {
        None,
        CutOrder,
        StartPoints,
        BridgeFinder,
        Pathing,
        DrillTool
    }
}
