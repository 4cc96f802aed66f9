namespace ArtControlLibrary.DisplayComponent.VertexHandlers
{
    /// <summary>
    /// VertexType made to know the origin of the vertex and it's transformations
    /// </summary>
    public enum VertexType
    {
        /// <summary>
        /// Records where a vertex's coordinates come from and which transformations apply to it.
        /// </summary>
        Absolute,
        Transformed,
        FromReference
    }
}
