/*
 * Holds one layer's index, label, owning Reading and a marked flag.
 */
using System;

public sealed class LayerInfo
{
    public int Index;
    public string Label;
    public Reading Parent;
    public bool IsMarked;
}
