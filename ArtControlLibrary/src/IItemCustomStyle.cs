namespace ArtControlLibrary
{
    /// <summary>
    /// this interface is meant to be implemented by elements like editor
    /// that support itemsCollections. With this interface he can serve
    /// help to obtain a ItemCustomStyle from the item the editor is currently
    /// pointing to. this doesn't make sense without an editor!!
    /// </summary>
    public interface IItemCustomStyle
    {
        /// <summary>
        /// Returns the custom style of the item the implementing editor currently points to.
        /// </summary>
        ItemCustomStyle GetItemStyle();
    }
}
