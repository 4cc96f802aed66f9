/*
 * Collects the head endpoints of toolpath link chains on the work sheet, in one list and grouped
 * by main tool. The constructor scans the sheet's entities, including shapes nested in complex
 * shapes, and registers each qualifying toolpath through Add, which keeps both collections in
 * step. Later calls find, reset, mark or remove endpoints by shape and toolpath index.
 * CreateRootLink and FindLink first follow PreviousLink back to the chain's head.
 */
using System.Collections.Generic;
using System.Reflection;
using ArtGeometry;
using SettingsData;
using ArtDataSet;

[DefaultMember("Item")]
internal sealed class ToolPathRegistry
{
    /// <summary>
    /// Endpoints in the order they were added. FindLink and RemoveLink scan from the end, so the
    /// most recently added match wins.
    /// </summary>
    private IList<LinkEndpoint> m_Connects = new List<LinkEndpoint>();
    /// <summary>
    /// Keys are matched with ToolTypeBuilder.EqualTools inside Add rather than by dictionary
    /// equality.
    /// </summary>
    private IDictionary<object, IList<LinkEndpoint>> m_ByTool = new Dictionary<object, IList<LinkEndpoint>>();

    public ToolPathRegistry(ArtTSDataBase dataBase)
    {
        List<Entity> unchecked_set = new List<Entity>(dataBase.EntitiesOnSheetNumber(Globals.WorkSheet));
        // Entities are taken from the front of a working copy until it is empty, and only outside
        // shapes are kept.
        while (unchecked_set.Count > 0)
        {
            Entity e = unchecked_set[0];
            unchecked_set.RemoveAt(0);
            if (!e.IsOutsideShape)
            {
                continue;
            }
            ClosedShape outer = e as ClosedShape;
            if (outer != null)
            {
                for (int i = 0; i < outer.ToolPaths.Count; i++)
                {
                    // A toolpath qualifies when it is not one segment with coinciding ends, has no
                    // PreviousLink, has no cleanup pass or is one, and is not counterclockwise.
                    // Such an endpoint records null as its containing entity.
                    if ((outer.ToolPaths[i].Count != 1) || (outer.ToolPaths[i][0].P1 != outer.ToolPaths[i][0].P2))
                    {
                        if (outer.ToolPaths[i].PreviousLink == null && ((outer.ToolPaths[i].CleanupPass == null) || (((ToolPath)outer.ToolPaths[i]).IsCleanupPass)))
                        {
                            if (!DSegment2D.IsCounterClockwise(outer.ToolPaths[i]))
                            {
                                LinkEndpoint snode = new LinkEndpoint(outer, i, null);
                                Add(snode);
                            }
                        }
                    }
                }
            }
            else
            {
                IComplexShape complex = e as IComplexShape;
                if (complex != null)
                {
                    // Components are expanded breadth-first, and nested complex components join
                    // the same queue only if they are outside shapes. Their toolpaths need only be
                    // non-degenerate with no PreviousLink, and they record the top-level entity e.
                    List<Entity> complex_set = new List<Entity>(complex.ComponentShapes);
                    while (complex_set.Count > 0)
                    {
                        Entity complex_entity = complex_set[0];
                        complex_set.RemoveAt(0);
                        if (complex_entity.IsOutsideShape)
                        {
                            ClosedShape inner = complex_entity as ClosedShape;
                            if (inner != null)
                            {
                                for (int i = 0; i < inner.ToolPaths.Count; i++)
                                {
                                    if ((inner.ToolPaths[i].Count != 1) || (inner.ToolPaths[i][0].P1 != inner.ToolPaths[i][0].P2))
                                    {
                                        if (inner.ToolPaths[i].PreviousLink == null)
                                        {
                                            LinkEndpoint snode = new LinkEndpoint(inner, i, e);
                                            Add(snode);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                IComplexShape subcomplex = complex_entity as IComplexShape;
                                if (subcomplex != null)
                                {
                                    complex_set.AddRange(subcomplex.ComponentShapes);
                                }
                            }
                        }
                    }
                }

            }
        }
    }

    internal IList<LinkEndpoint> GetLinks()
    {
        return m_Connects;
    }

    internal IDictionary<object, IList<LinkEndpoint>> GetLinksByTool()
    {
        return m_ByTool;
    }

    internal LinkEndpoint CreateRootLink(ClosedShape shape, int index, Entity completeSheet)
    {
        // Steps back through each link's source shape and index until it reaches a toolpath with
        // no predecessor.
        for (LinkData link = shape.ToolPaths[index].PreviousLink; link != null; link = shape.ToolPaths[index].PreviousLink)
        {
            shape = link.Source;
            index = link.SourceToolpathIndex;
        }
        LinkEndpoint snode = new LinkEndpoint(shape, index, completeSheet);
        Add(snode);
        return snode;
    }

    private void Add(LinkEndpoint connect)
    {
        m_Connects.Add(connect);

        // Groups by the Strategy.MainTool of the toolpath at index wv() in wr()'s ToolPaths. An
        // existing key that is equal by EqualTools is reused, so distinct but equal tool objects
        // share one list.
        object tolltype= ((LinearToolPath)(connect.wr().ToolPaths[connect.wv()])).Strategy.MainTool;
        bool contains = false;
        foreach (object toolT in m_ByTool.Keys)
        {
            if (SettingsData.Toolpathing.ToolTypeBuilder.EqualTools(tolltype, toolT))
            {
                contains = true;
                tolltype = toolT;
                break;
            }
        }
        if (!contains)
            m_ByTool.Add(tolltype, new List<LinkEndpoint>());
        m_ByTool[tolltype].Add(connect);
    }

    internal void RemoveLink(ClosedShape shape, int index)
    {
        for (int i = m_Connects.Count - 1; i >= 0; i--)
        {
            // A link matches when its wj()/wh() pair or its wr()/wv() pair equals the given shape
            // and index. Only the last-added match is removed, both from the list and from the one
            // tool group that holds it.
            if ((m_Connects[i].wj() == shape) && (m_Connects[i].wh() == index) || (m_Connects[i].wr() == shape) && m_Connects[i].wv() == index)
            {
                LinkEndpoint node = m_Connects[i];
                m_Connects.RemoveAt(i);
                foreach (IList<LinkEndpoint> nodes in m_ByTool.Values)
                {
                    if (nodes.Remove(node))
                        break;
                }
                break;
            }
        }
    }

    internal void ResetLinks(ClosedShape shape, int index)
    {
        for (int i = m_Connects.Count - 1; i >= 0; i--)
        {
            if ((m_Connects[i].wj() == shape) && (m_Connects[i].wh() == index) || (m_Connects[i].wr() == shape) && m_Connects[i].wv() == index)
            {
                // Unlike RemoveLink, every match gets wx(), not just the first one found.
                m_Connects[i].wx();
            }
        }
    }

    internal void MarkLinks(ClosedShape shape, int index)
    {
        for (int i = m_Connects.Count - 1; i >= 0; i--)
        {
            if ((m_Connects[i].wj() == shape) && (m_Connects[i].wh() == index) || (m_Connects[i].wr() == shape) && m_Connects[i].wv() == index)
            {
                m_Connects[i].wy();
            }
        }
    }

    internal LinkEndpoint FindLink(ClosedShape shape, int index)
    {
        // Resolves to the chain's head as CreateRootLink does, then returns the newest matching
        // endpoint, or null when none matches.
        for (LinkData link = shape.ToolPaths[index].PreviousLink; link != null; link = shape.ToolPaths[index].PreviousLink)
        {
            shape = link.Source;
            index = link.SourceToolpathIndex;
        }
        for (int i = m_Connects.Count - 1; i >= 0; i--)
        {
            if ((m_Connects[i].wj() == shape) && (m_Connects[i].wh() == index) || (m_Connects[i].wr() == shape) && m_Connects[i].wv() == index)
            {
                return m_Connects[i];
            }
        }
        return null;
    }
}
