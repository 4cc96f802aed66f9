/*
 * Enumerates four start-point orderings: by columns, by rows, by path, and minimum distance.
 */
namespace ArtToolPath
{
    public enum StartPointSortType
    {ByColumns, ByRows, ByPath, MinDist };
}
