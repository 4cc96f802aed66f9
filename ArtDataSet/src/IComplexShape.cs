/*
 * Declares getters for a shape's component entities and two lists of additional toolpaths.
 */
using System.Collections;
using System.Collections.Generic;

namespace ArtDataSet
{
    public interface IComplexShape
    {
        IList<Entity> ComponentShapes { get; }
        IList<ToolPath> AdditionalToolpaths { get; }
        IList<ToolPath> RawAdditionalToolpaths { get; }
    }
}
