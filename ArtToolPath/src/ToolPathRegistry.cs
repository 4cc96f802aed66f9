/*
 * Gathers the closed tool paths of outside shapes on the current work sheet into ToolPathChain
 * objects, and groups those chains by the main tool of their first tool path. The constructor
 * starts a chain only at a tool path with no PreviousLink, taking closed shapes directly and
 * walking complex shapes breadth-first through their components. AddChain is the single place that
 * fills both collections, so the flat list and the per-tool lists stay in step. The lookup,
 * removal and relinking methods match a chain when either its first or its last shape and tool
 * path index equal the arguments. FindNode and ResolveRootNode first follow PreviousLink back to
 * the source tool path.
 */
using System;
using System.Collections.Generic;
using SettingsData;
using ArtDataSet;
using ArtGeometry;

[System.Reflection.DefaultMember("Item")]
internal sealed class ToolPathRegistry
{
    /// <summary>
    /// Chains in the order they were added; AddChain also puts each one in the list of a single
    /// tool key, and RemoveNode takes it out of both.
    /// </summary>
    private IList<ToolPathChain> m_ToolPaths = new List<ToolPathChain>();
    /// <summary>
    /// Keys are compared with ToolTypeBuilder.EqualTools rather than dictionary equality, so each
    /// key is the first tool object seen for its group.
    /// </summary>
    private IDictionary<Object, IList<ToolPathChain>> m_ToolPathsByTool = new Dictionary<Object, IList<ToolPathChain>>();
    public ToolPathRegistry(ArtDataSet.ArtTSDataBase database)
    {
        ArtDataSet.ClosedShape closedShape;

        // The entities are copied into a list that the loop consumes from the front.
        List<ArtDataSet.Entity> entities = new List<ArtDataSet.Entity>(database.EntitiesOnSheetNumber(SettingsData.Globals.WorkSheet));

        while (entities.Count > 0)
        {
            ArtDataSet.Entity entity = entities[0];
            entities.RemoveAt(0);

            // Shapes that are not outside shapes are skipped entirely, including any components
            // they hold.
            if (entity.IsOutsideShape)
            {
                if ((closedShape = entity as ArtDataSet.ClosedShape) != null)
                {
                    // The lock on ToolPathLockObject is held for the whole scan of this shape's
                    // tool paths.
                    lock (closedShape.ToolPathLockObject)
                    {
                        for (int i = 0; i < closedShape.ClosedToolPathCount(); i++)
                        {
                            ArtDataSet.ClosedToolPath toolPath = closedShape.GetClosedToolPath(i);
                            
                            //Skip if its just a point
                            if (toolPath.Count == 1 && (toolPath[0].P1 == toolPath[0].P2))
                                continue;

                            // Only tool paths with no previous link start a chain; linked tool
                            // paths belong to the chain of their source.
                            if (toolPath.PreviousLink == null)
                            {
                                // Top-level shapes add two filters that components do not get:
                                // there must be no cleanup pass or this must be the cleanup pass,
                                // and the path must not be counter-clockwise. Such chains get a
                                // null parent entity.
                                if (toolPath.CleanupPass == null || toolPath.IsCleanupPass)
                                { 
                                    if (ArtGeometry.DSegment2D.IsCounterClockwise(toolPath) == false)
                                    {
                                        ToolPathChain chain = new ToolPathChain(closedShape, i, null);
                                        AddChain(chain);
                                    }
                                }
                            }

                        }
                    }
                    // This continue stops a closed shape from also being tested as a complex shape
                    // below.
                    continue;
                }

                ArtDataSet.IComplexShape complexShape;
                if ((complexShape = entity as ArtDataSet.IComplexShape) != null)
                {
                    // This list works as a queue, and nested complex shapes append their
                    // components to it, so any depth is reached. Every chain found records the
                    // top-level entity as its parent. For example, if A holds B and B holds closed
                    // shape C, then C's chain gets parent A, not B.
                    List<ArtDataSet.Entity> components = new List<ArtDataSet.Entity>(complexShape.ComponentShapes);
                    while (components.Count > 0)
                    {
                        ArtDataSet.Entity component;
                        component = components[0];
                        components.RemoveAt(0);

                        if (component.IsOutsideShape)
                        {
                            if ((closedShape = component as ArtDataSet.ClosedShape) != null)
                            {
                                lock (closedShape.ToolPathLockObject)
                                {
                                    for (int i = 0; i < closedShape.ClosedToolPathCount(); i++)
                                    {
                                        ArtDataSet.ClosedToolPath toolPath = closedShape.GetClosedToolPath(i);
                                        //Skip if its just a point
                                        if (toolPath.Count == 1 && (toolPath[0].P1 == toolPath[0].P2))
                                            continue;

                                        if (toolPath.PreviousLink == null)
                                        {
                                            ToolPathChain chain = new ToolPathChain(closedShape, i, entity);
                                            AddChain(chain);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                ArtDataSet.IComplexShape childComplexShape;

                                if ((childComplexShape = component as ArtDataSet.IComplexShape) != null)
                                {
                                    components.AddRange(childComplexShape.ComponentShapes);
                                }
                            }

                        }

                    }
                }
            }
        }
    }

    internal IList<ToolPathChain> GetToolPaths()
    {
        return m_ToolPaths;
    }

    internal IDictionary<Object, IList<ToolPathChain>> GetToolPathsByTool()
    {
        return m_ToolPathsByTool;
    }

    /// <summary>
    /// Follows PreviousLink from the given tool path back to the tool path with no previous link.
    /// It then builds a chain there, registers it through AddChain and returns it. It does not
    /// search the existing chains.
    /// </summary>
    internal ToolPathChain ResolveRootNode(ArtDataSet.ClosedShape entity, int closedToolPathIndex, ArtDataSet.Entity parentEntity)
    {
        //move the link bcak to the source.
        ArtDataSet.ClosedToolPath ctp = entity.GetClosedToolPath(closedToolPathIndex);
        ArtDataSet.LinkData ld = ctp.PreviousLink;

        while (ld != null)
        {
            entity = ld.Source;
            closedToolPathIndex = ld.SourceToolpathIndex;

            ctp = entity.GetClosedToolPath(closedToolPathIndex);
            ld = ctp.PreviousLink;
        }

        ToolPathChain chain = new ToolPathChain(entity, closedToolPathIndex, parentEntity);
        AddChain(chain);
        return chain;
    }

    private void AddChain(ToolPathChain chain)
    {
        m_ToolPaths.Add(chain);

        // The grouping key is the main tool of the strategy on the chain's first tool path.
        object tool = chain.GetFirstShape().GetClosedToolPath(chain.GetFirstToolPathIndex()).Strategy.MainTool;
        bool found = false;

        // This is a linear scan. On a match, the existing key object replaces the chain's own tool
        // so that equal tools share one list.
        foreach (Object existingTool in m_ToolPathsByTool.Keys)
        {
            if (SettingsData.Toolpathing.ToolTypeBuilder.EqualTools(tool, existingTool))
            {
                found = true;
                tool = existingTool;

                break;
            }
        }

        if (found == false)
        {
            m_ToolPathsByTool.Add(tool, new List<ToolPathChain>());
        }

        m_ToolPathsByTool[tool].Add(chain);
    }

    /// <summary>
    /// Scans newest-first and removes only the first chain whose first or last end matches. It then
    /// drops that chain from whichever tool list holds it.
    /// </summary>
    internal void RemoveNode(ArtDataSet.ClosedShape entity, int index)
    {
        int i;
        for (i = m_ToolPaths.Count - 1; i >= 0; i--)
        {
            if ((m_ToolPaths[i].GetLastShape() == entity && m_ToolPaths[i].GetLastToolPathIndex() == index) ||
                (m_ToolPaths[i].GetFirstShape() == entity && m_ToolPaths[i].GetFirstToolPathIndex() == index))
            {
                ToolPathChain removed = m_ToolPaths[i];
                m_ToolPaths.RemoveAt(i);

                foreach (IList<ToolPathChain> toolList in m_ToolPathsByTool.Values)
                {
                    if (toolList.Remove(removed))
                        break;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Unlike RemoveNode, this does not stop at the first match. It calls LinkForward on every
    /// chain whose first or last end matches.
    /// </summary>
    internal void InvalidateMatchingNodes(ArtDataSet.ClosedShape entity, int index)
    {
        for (int i = m_ToolPaths.Count - 1; i >= 0; i--)
        {
            if ((m_ToolPaths[i].GetLastShape() == entity && m_ToolPaths[i].GetLastToolPathIndex() == index) ||
                (m_ToolPaths[i].GetFirstShape() == entity && m_ToolPaths[i].GetFirstToolPathIndex() == index))
            {
                m_ToolPaths[i].LinkForward();
            }
        }
    }

    /// <summary>
    /// Calls LinkBackward on every matching chain, using the same end test as
    /// InvalidateMatchingNodes.
    /// </summary>
    internal void RefreshMatchingNodes(ArtDataSet.ClosedShape entity, int index)
    {
        for (int i = m_ToolPaths.Count - 1; i >= 0; i--)
        {
            if ((m_ToolPaths[i].GetLastShape() == entity && m_ToolPaths[i].GetLastToolPathIndex() == index) ||
                (m_ToolPaths[i].GetFirstShape() == entity && m_ToolPaths[i].GetFirstToolPathIndex() == index))
            {
                m_ToolPaths[i].LinkBackward();
            }
        }
    }

    /// <summary>
    /// Resolves the root tool path the same way ResolveRootNode does, then returns the newest chain
    /// with a matching end, or null if there is none.
    /// </summary>
    internal ToolPathChain FindNode(ArtDataSet.ClosedShape entity, int index)
    {
        //move the link bcak to the source.
        ArtDataSet.ClosedToolPath ctp = entity.GetClosedToolPath(index);
        ArtDataSet.LinkData ld = ctp.PreviousLink;

        while (ld != null)
        {
            entity = ld.Source;
            index = ld.SourceToolpathIndex;

            ctp = entity.GetClosedToolPath(index);
            ld = ctp.PreviousLink;
        }

        for (int i = m_ToolPaths.Count - 1; i >= 0; i--)
        {
            if ((m_ToolPaths[i].GetLastShape() == entity && m_ToolPaths[i].GetLastToolPathIndex() == index) ||
                (m_ToolPaths[i].GetFirstShape() == entity && m_ToolPaths[i].GetFirstToolPathIndex() == index))
            {
                return m_ToolPaths[i];
            }
        }

        return null;
    }
}
