/// <summary>
/// Orders ToolStrips by ascending TabIndex for sorting, so index 2 sorts before index 5; equal
/// indices compare as 0, which leaves their relative order to the sort.
/// </summary>
internal sealed class TabIndexComparer : System.Collections.Generic.IComparer<System.Windows.Forms.ToolStrip> {
    public int Compare(System.Windows.Forms.ToolStrip x, System.Windows.Forms.ToolStrip y) {
        if ((x.TabIndex > y.TabIndex)) {
            return 1;
        }
        if ((x.TabIndex < y.TabIndex)) {
            return -1;
        }
        if ((x.TabIndex == y.TabIndex)) {
            return 0;
        }
        return 0;
    }
}
