/*
 * Declares two enumerations: ChangeType, which names kinds of edit to the data, and LayerType,
 * which names kinds of layer. Each also defines alias names that share a value with an earlier
 * member.
 */
using System;

namespace ArtDataSet
{
    public enum ChangeType
    {
        None,
        Add,
        Delete,
        Join,
        Reverse,
        AddToolPath,
        RemoveToolPaths,
        RemoveToolPath,
        ChangeCutOrder,
        ReplaceLeadin,
        Move,
        Rotate,
        SelectionChanged,
        RemoveHierarchy,
        AddChildElement,
        AddBridge,
        AddBridgeLink,
        RemoveBridge,
        RemoveBridgeLink,
        EditBridge,
        Clear,
        Group,
        Ungroup,
        ChangeSheetNumber,
        LayerChange,
        Negate,
        Link,
        DeLink,
        AddEngraving,
        RemoveEngraving,
        ModifyShape,
        AddCleanupToolpath,
        DecrementCleanupBridgeIndex,
        RemoveCleanupLinks,
        Edit,
        GeometryOnlyTool_Modified,
        ModifyThreadMill,
        ReSortNodes,
        Tool_Remove_and_Add,
        // Names the callers use for the members above.
        ADD = Add,
        ADDED = Add,
        DrawItem = Add,
        EntitiesHierarchyUpdated = RemoveHierarchy,
        NO_PROPERTY = SelectionChanged,
        RedrawLayer = SelectionChanged,
        ReplaceEngraving = RemoveEngraving,
    }

    [Serializable]
    public enum LayerType
    {
        None,
        Cutting,
        Marking,
        Engraving,
        Other,
        // Names the callers use for the layer type above.
        CUT = Cutting,
        Import = Cutting,
        JobSetup = Cutting,
        Normal = Cutting,
        ProdTool = Cutting,
    }
}
