/*
 * Holds a set of entities without duplicates, indexed both by entity ID and by layer name. The
 * constructors copy members in through Add, and a static counter hands out group IDs that stay
 * above any ID set directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using ArtGeometry;

namespace ArtDataSet
{
public class Group : IEnumerable<Entity>
{

	/// <summary>
	/// Each entity goes into exactly one layer list, filled in step with entitiesByNumber.
	/// </summary>
	private Dictionary<string, List<Entity>> entitiesByLayer = new Dictionary<string, List<Entity>>();
	private Dictionary<int, Entity> entitiesByNumber = new Dictionary<int, Entity>();
	private object layerChangeLock = new object();

	// Unique ID
	private int id;
	public int ID
	{
		get { return id; }
		internal set
		{
			id = value;
			// Keeps the shared counter above any assigned ID: setting 7 while indexCount is 3
			// raises it to 8, so later groups skip 7.
			if (indexCount <= id)
			{	indexCount = id + 1;
			}
		}
	}

	internal Group(IEnumerable<Entity> members)
	{	if (members == null) throw new ArgumentNullException("members");
		foreach (Entity e in members) Add(e);
		id = indexCount++;
	}
	
	internal Group(Group other)
	{	if (other == null) throw new ArgumentNullException("other");
		foreach (Entity e in other.Entities) Add(e);
		id = indexCount++;
	}
	
	/// <summary>
	/// An entity whose EntityID is already present is skipped, so duplicate input is ignored; its
	/// layer is read only here.
	/// </summary>
	private void Add(Entity entity)
	{	if (!entitiesByNumber.ContainsKey(entity.EntityID))
		{	entitiesByNumber.Add(entity.EntityID, entity);
			List<Entity> entities;
			if (entitiesByLayer.ContainsKey(entity.Layer))
			{	entities = entitiesByLayer[entity.Layer];
			} else
			{	entities = new List<Entity>();
				entitiesByLayer.Add(entity.Layer, entities);
			}
			entities.Add(entity);
		}
	}

	public IEnumerator<Entity> GetEnumerator()
	{	return entitiesByNumber.Values.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{	return GetEnumerator();
	}

	public IList<Entity> Entities
	{
		// Returns a new list on each call, so changing it leaves the group unchanged.
		get { return new List<Entity>(entitiesByNumber.Values); }
	}

	public IEnumerable<string> Layers
	{
		get { return entitiesByLayer.Keys; }
	}

	public Bounds Bounds
	{
		get
		{	Bounds result = null;
			// Yields null for an empty group; otherwise folds each entity's bounds together with
			// Combine.
			foreach (Entity e in Entities) if (result == null) result = e.Bounds; else result = result.Combine(e.Bounds);
			return result;
		}
	}
	
	/// <summary>
	/// A layer with no entities in this group yields an empty list rather than throwing.
	/// </summary>
	public IEnumerable<Entity> GetEntities(Layer layer)
	{	if (!entitiesByLayer.ContainsKey(layer.Name)) return new List<Entity>();
		else return entitiesByLayer[layer.Name];
	}

	public bool Contains(Entity entity)
	{	if (entity == null) return false;
		return entitiesByNumber.ContainsKey(entity.EntityID);
	}
	
	/// <summary>
	/// Next group ID to hand out, shared by all groups.
	/// </summary>
	private static int indexCount;
}

}
