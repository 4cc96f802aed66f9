using System.Collections.Generic;
using ArtDataSet;

namespace DataTools
{
    public static class ExtentionMethods
    {
        /// <summary>
        /// The entities that carry their own geometry, found under the given ones: a complex shape
        /// gives its component shapes (at any depth) instead of itself, a closed shape gives
        /// itself, then its holes and its open contours.
        /// </summary>
        public static IEnumerable<Entity> AllIndividualEntities(this IEnumerable<Entity> entities)
        {
            foreach (Entity entity in entities)
            {
                IComplexShape complex = entity as IComplexShape;
                if (complex != null)
                {
                    foreach (Entity component in AllIndividualEntities(complex.ComponentShapes))
                        yield return component;
                    continue;
                }
                yield return entity;
                ClosedShape shape = entity as ClosedShape;
                if (shape != null)
                {
                    foreach (Entity hole in AllIndividualEntities(shape.Holes))
                        yield return hole;
                    foreach (Entity contour in shape.OpenContours)
                        yield return contour;
                }
            }
        }
    }
}
