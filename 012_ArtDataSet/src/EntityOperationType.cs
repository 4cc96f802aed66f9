namespace ArtDataSet
{
    /// <summary>
    /// The user operations or tool modes that act on entities. Members are added at the end so
    /// existing numeric values stay stable.
    /// </summary>
    public enum EntityOperationType
    {
        SelectFromPoint,
        SelectWindow,
        Move,
        Rotate,
        Copy,
        CopyArray,
        Negate,
        ReverseOpenContours,
        Group,
        Ungroup,
        Delete,
        AddToolpath,
        AddPrintHeadToolpath,
        DeleteToolpath,
        EditToolpath,
        Fills,
        MoveStartPointsAndLeadins,
        CutOrder,
        LinkCutting,
        Bridges,
        MoveToSheet,
        ManualNest,
        CleanUp,
        Hierarchy,
        RemoveHierarchy,
        AutomaticCutOrderRows,
        AutomaticCutOrderColumns,
        ModifyShapesWithHierarchy,
        MoveToLayer,
        AddCleanupToolpath,
    }
}
