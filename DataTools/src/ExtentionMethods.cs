using System.Collections.Generic;
using ArtDataSet;

namespace DataTools
{
    /// <summary>
    /// An entity and the EntityIDs leading to it, from the top level entity down to it.
    /// </summary>
    public class EntityWithIDSequence
    {
        public Entity Entity;
        public List<int> IDSequence;
    }

    public static class ExtentionMethods
    {
        /// <summary>
        /// As AllIndividualEntities for the one entity, each with the EntityIDs of the entities
        /// it lies in, its own last.
        /// </summary>
        public static IEnumerable<EntityWithIDSequence> AllIndividualEntitiesWithIDSequence(this Entity entity)
        {
            return WithIDSequence(entity, new List<int>());
        }

        private static IEnumerable<EntityWithIDSequence> WithIDSequence(Entity entity, List<int> outer)
        {
            List<int> ids = new List<int>(outer);
            ids.Add(entity.EntityID);
            IComplexShape complex = entity as IComplexShape;
            if (complex != null)
            {
                foreach (Entity component in complex.ComponentShapes)
                    foreach (EntityWithIDSequence inner in WithIDSequence(component, ids))
                        yield return inner;
                yield break;
            }
            yield return new EntityWithIDSequence { Entity = entity, IDSequence = ids };
            ClosedShape shape = entity as ClosedShape;
            if (shape != null)
            {
                foreach (Entity hole in shape.Holes)
                    foreach (EntityWithIDSequence inner in WithIDSequence(hole, ids))
                        yield return inner;
                foreach (Entity contour in shape.OpenContours)
                {
                    List<int> contourIds = new List<int>(ids);
                    contourIds.Add(contour.EntityID);
                    yield return new EntityWithIDSequence { Entity = contour, IDSequence = contourIds };
                }
            }
        }

        /// <summary>
        /// The entities that carry their own geometry, found under the given ones: a complex shape
        /// gives its component shapes (at any depth) instead of itself, a closed shape gives
        /// itself, then its holes and its open contours.
        /// </summary>
        public static IEnumerable<Entity> AllIndividualEntities(this IEnumerable<Entity> entities)
        {
            foreach (Entity entity in entities)
                foreach (EntityWithIDSequence individual in entity.AllIndividualEntitiesWithIDSequence())
                    yield return individual.Entity;
        }
    }
}
