/*
 * Enumerates four dialog modes: normal, toolpath editing, template editing, and new template.
 */
namespace ArtToolPath
{
    public enum ToolpathDialogType
    {Normal, EditToolpath, EditTemplate, NewTemplate };
}
