using System.Collections.Generic;
using ArtGeometry;

namespace DataTools
{
	public partial class PathFinder2D
	{
		private readonly List<IList<DPoint2D>> solutionsAvailable = new List<IList<DPoint2D>>();

		/// <summary>
		/// The paths found so far, in the order they were found; each later one is better.
		/// </summary>
		public IList<IList<DPoint2D>> SolutionsAvailable
		{
			get { return solutionsAvailable; }
		}
	}
}
