/*
 * Enumerates five selection kinds: none, normal, print head, fill, and drill.
 */
namespace ArtToolPath
{
    public enum ToolpathSelectionType
    {None, Normal, PrintHead, Fill, Drill}
}
