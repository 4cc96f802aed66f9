using System;
using System.Collections.Generic;
using Microsoft.DirectX.Direct3D;

namespace ArtControlLibrary.DisplayComponent.DXDisplay
{
    // DisplayModeSorter
    // This is a class for creating a display mode list sorter that gets easily 
    // called by List<DisplayMode>.Sort()
    // This sorter uses the Width (primary), Height (secondary), Format (third) 
    // and RefreshRate (fourth) to determine how to sort the list
    public class DisplayModeSorter : IComparer<DisplayMode>
    {
        /// <summary>
        /// Format is compared by its underlying enum value, not by any notion of size or quality.
        /// Returns 0 only when all four keys match. Because List.Sort is unstable, equal modes may
        /// come out in any order.
        /// </summary>
        public virtual int Compare(DisplayMode x, DisplayMode y)
        {
            DisplayMode a = x;
            DisplayMode b = y;
            if (a.Width > b.Width)
            {
                return 1;
            }
            if (a.Width < b.Width)
            {
                return -1;
            }
            if (a.Height > b.Height)
            {
                return 1;
            }
            if (a.Height < b.Height)
            {
                return -1;
            }
            if (a.Format > b.Format)
            {
                return 1;
            }
            if (a.Format < b.Format)
            {
                return -1;
            }
            if (a.RefreshRate > b.RefreshRate)
            {
                return 1;
            }
            if (a.RefreshRate < b.RefreshRate)
            {
                return -1;
            }
            return 0;
        }
    }
}
