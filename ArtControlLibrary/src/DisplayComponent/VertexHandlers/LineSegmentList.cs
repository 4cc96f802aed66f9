// LineSegmentList.cs
using System;
using System.Drawing;
using System.Collections.Generic;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;
using ArtGeometry;

namespace ArtControlLibrary.DisplayComponent.VertexHandlers
{
	public partial class LineSegmentList : 
		Dictionary<string, Pair<bool, List<LineSegment>>>
	{
		#region "Variables"
		bool _dataChanged = false;
		/// <summary>
		/// Set by OnDataChanged and cleared at the end of RegenerateVertexBuffer; Render rebuilds
		/// the vertex buffer while it is true.
		/// </summary>
		object _vertexData = null;
		/// <summary>
		/// Holds the array built by RecalculateVerticies, either a PositionColored[] or a
		/// TransformedColored[], boxed as object so one field serves both; OnCreateVertexBuffer
		/// copies it into the buffer.
		/// </summary>
		VertexBuffer _vertexBuffer = null;
		/// <summary>
		/// Disposed and replaced on every regeneration, so only the newest buffer is live.
		/// </summary>
		bool _visible = false;
		/// <summary>
		/// Only stored and returned through Visible; Render does not consult it.
		/// </summary>
		VertexBufferDictionary _parent;
		#endregion

		#region "Constructors"
		internal LineSegmentList(VertexBufferDictionary parent)
		{
			_parent = parent;
		}

		#endregion

		#region "Private Properties"
		/// <summary>
		/// The vertex type is taken from the first segment of the first non-empty layer. This throws
		/// if there are no segments.
		/// </summary>
		private System.Type VertexType 
		{
			// Absolute maps to PositionColored; Transformed and FromReference both map to
			// TransformedColored. The enumerator test only rejects a list with no layers, so
			// layers that are all empty reach FirstVertexType, which throws.
			get 
			{
				using (Dictionary<string, Pair<bool, List<LineSegment>>>.ValueCollection.Enumerator e = Values.GetEnumerator())
				{
					if (e.MoveNext())
					{
						if (FirstVertexType() == DisplayComponent.VertexHandlers.VertexType.Absolute)
							return typeof(CustomVertex.PositionColored);
						else
							return typeof(CustomVertex.TransformedColored);
					}
					else
						throw new System.InvalidOperationException("Cannot determine VertexType. No line elements defined.");
				}
			}
		}
	
		private Microsoft.DirectX.Direct3D.VertexFormats VertexFormat
		{
			// Must map the same way as VertexType, so the struct given to the buffer and the
			// format set on the device agree.
			get
			{
				using (Dictionary<string, Pair<bool, List<LineSegment>>>.ValueCollection.Enumerator e = Values.GetEnumerator())
				{
					if (e.MoveNext())
					{
						if (FirstVertexType() == DisplayComponent.VertexHandlers.VertexType.Absolute)
							return CustomVertex.PositionColored.Format;
						else
							return CustomVertex.TransformedColored.Format;
					}
					else
						throw new System.InvalidOperationException("Cannot determine VertexFormat. No line elements defined.");
				}
			}
		}

		#endregion

		#region "Events"
		event EventHandler _dataChangedHandler;
		public event System.EventHandler DataChanged
		{
			// Synchronized add and remove lock on the list instance, so concurrent subscriptions
			// cannot lose handlers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				_dataChangedHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				_dataChangedHandler -= value;
			}
		}

		#endregion
		#region "Private Methods"
		/// <summary>
		/// Serves both as the handler for each segment's DataChanged and as the call made after
		/// every change to the list itself; it marks the buffer stale and re-raises with this list
		/// as sender.
		/// </summary>
		private void OnDataChanged(object sender, System.EventArgs e)
		{
			_dataChanged = true;
			if (_dataChangedHandler != null)
				_dataChangedHandler(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// Dispose the old buffer, rebuild the array, size the new buffer from it, then fill it;
		/// the Created handler refills the buffer from _vertexData whenever the buffer raises
		/// Created.
		/// </summary>
		private void RegenerateVertexBuffer(Device device, ProjectionTransformation project)
		{
			if (_vertexBuffer != null)
				_vertexBuffer.Dispose();
			
			// Must run before the count is read, because the count comes from the freshly built
			// array.
			this.RecalculateVerticies(project);
			
			int count = ((Array)_vertexData).Length;
				
			_vertexBuffer = new VertexBuffer(VertexType, count * 2, device, Usage.WriteOnly, VertexFormat, Pool.Default);
			_vertexBuffer.Created += OnCreateVertexBuffer;
			// Called directly so the new buffer holds data at once, not only after Created fires.
			OnCreateVertexBuffer(null, null);
			_dataChanged = false;
		}

		/// <summary>
		/// This fills _vertexData with two vertices per segment, taken only from visible layers and
		/// in dictionary order. The vertex type of the first segment in the first non-empty layer decides the
		/// vertex struct for every segment.
		/// </summary>
		private void RecalculateVerticies(ProjectionTransformation project)
		{
			// If there are no layers nothing is rebuilt and the previous _vertexData stays in
			// place.
			using (Dictionary<string, Pair<bool, List<LineSegment>>>.ValueCollection.Enumerator valueEnumerator = Values.GetEnumerator())
			{
				if (valueEnumerator.MoveNext())
				{
					VertexType vertexType = FirstVertexType();
					switch (vertexType)
					{
						case DisplayComponent.VertexHandlers.VertexType.Absolute:
							// Count holds only segments in visible layers, so two slots each fills
							// the array exactly. Example: visible layer A with 3 segments and
							// hidden layer B with 2 give Count 3 and 6 slots.
							CustomVertex.PositionColored[] v1 = new CustomVertex.PositionColored[this.Count * 2];
							int j = 0;

							object start = null, end = null;
							foreach (KeyValuePair<string, Pair<bool, List<LineSegment>>> p in this)
							{
								if (p.Value.Value1)
								{
									foreach (LineSegment l in p.Value.Value2)
									{
										// The vertices come back boxed; project is passed through
										// and is null when called from the bounding computations.
										l.GetVerticies(out start, out end, project);
										v1[j++] = (CustomVertex.PositionColored)start;
										v1[j++] = (CustomVertex.PositionColored)end;
									}
								}
							}
							_vertexData = v1;
							break;
					
						case DisplayComponent.VertexHandlers.VertexType.Transformed:
						// Both types produce screen-space TransformedColored vertices, so they
						// share one branch.
						case DisplayComponent.VertexHandlers.VertexType.FromReference:
							CustomVertex.TransformedColored[] v2 = new CustomVertex.TransformedColored[this.Count * 2];
							int i = 0;

							object start2 = null, end2 = null;
							foreach (KeyValuePair<string, Pair<bool, List<LineSegment>>> p in this)
							{
								if (p.Value.Value1)
								{
									foreach (LineSegment l in p.Value.Value2)
									{
										l.GetVerticies(out start2, out end2, project);
										v2[i++] = (CustomVertex.TransformedColored)start2;
										v2[i++] = (CustomVertex.TransformedColored)end2;
									}
								}
							}
							_vertexData = v2;

							break;

						default:
							throw new System.InvalidOperationException("Unknown vertex type");	
					}
				}
			}
		}

		/// <summary>
		/// Writes the whole array from offset 0, so _vertexData must already match the buffer's
		/// vertex type.
		/// </summary>
		private void OnCreateVertexBuffer(object sender, System.EventArgs e)
		{
			_vertexBuffer.SetData(_vertexData, 0, LockFlags.None);
		}

		/// <summary>
		/// Walks layers in dictionary order, skips empty ones and does not skip hidden ones, so a
		/// hidden layer's first segment can decide the type.
		/// </summary>
		private DisplayComponent.VertexHandlers.VertexType FirstVertexType()
		{
			foreach (Pair<bool, List<LineSegment>> p in Values)
			{
				if (p.Value2.Count > 0)
					return p.Value2[0].VertexType;
			}
			throw new System.InvalidOperationException("No line segments defined.");
		}

		#endregion

		#region "Overrides"
		/// <summary>
		/// Puts the segment in the default layer, keyed by the empty string and created visible.
		/// The type check compares only with that layer's first segment.
		/// </summary>
		public new void Add(LineSegment value)
		{
			if (System.Object.ReferenceEquals(value,null))
				throw new ArgumentNullException("value");
			
			if (!this.ContainsKey(""))
			{
				Add("", new Pair<bool,List<LineSegment>>());
				this[""].Value1 = true;
				this[""].Value2 = new List<LineSegment>();
			}
			else if (this[""].Value2.Count > 0 && 
				value.VertexType != this[""].Value2[0].VertexType)
			{
				throw new System.ArgumentException("Cannot mix vertex types", "value");	
			}
			
			// Subscribing means later edits to the segment mark this list changed too.
			value.DataChanged += OnDataChanged;

			this[""].Value2.Add(value);	
			OnDataChanged(this, System.EventArgs.Empty);
		}
		#endregion

		#region "Public Members"

		/// <summary>
		/// Hides Dictionary.Count: it counts segments in visible layers, not layers. Example:
		/// visible layers of 2 and 5 segments plus a hidden one of 4 give 7.
		/// </summary>
		public new int Count
		{
			get
			{
				int count = 0;
				foreach (KeyValuePair<string, Pair<bool, List<LineSegment>>> p in this)
				{
					if (p.Value.Value1)
						count += p.Value.Value2.Count;
				}
				return count;
			}
		}

		/// <summary>
		/// The visible flag is applied only when the layer is new; an existing layer keeps its
		/// current flag.
		/// </summary>
		public void Add(string layer, LineSegment value, bool visible)
		{
			if (System.Object.ReferenceEquals(layer, null))
				throw new ArgumentNullException("layer");
			
			if (System.Object.ReferenceEquals(value,null))
				throw new ArgumentNullException("value");
			
			if (!this.ContainsKey(layer))
			{
				this.Add(layer, new Pair<bool,List<LineSegment>>());
				this[layer].Value1 = visible;
				this[layer].Value2 = new List<LineSegment>();
			}
			else if (this[layer].Value2.Count > 0 && 
				value.VertexType != this[layer].Value2[0].VertexType)
			{
				throw new System.ArgumentException("Cannot mix vertex types", "value");	
			}
			
			value.DataChanged += OnDataChanged;

			this[layer].Value2.Add(value);	
			OnDataChanged(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// Straight-line Euclidean distance between two points.
		/// </summary>
		private float GetDistanceIn3D(Vector3 v1, Vector3 v2)
		{
			return (float)Math.Sqrt((double) ((v2.X - v1.X) * (v2.X - v1.X) + 
				(v2.Y - v1.Y)*(v2.Y - v1.Y) + (v2.Z - v1.Z) * (v2.Z - v1.Z)));
		}

		/// <summary>
		/// Rebuilds _vertexData without a projection, so only visible layers count. The radius is
		/// half the box diagonal and the centre is the box midpoint. Example: min (0,0,0) and max
		/// (2,2,1) give diagonal 3, radius 1.5 and centre (1,1,0.5).
		/// </summary>
		public void ComputeBoundingBox(out Vector3 minCoordinate, out Vector3 maxCoordinate, out 
			Vector3 centreCoordinate, out float centreRadius)
		{
			using(Dictionary<string, Pair<bool, List<LineSegment>>>.ValueCollection.Enumerator valueEnumerator = Values.GetEnumerator())
			{
				if (valueEnumerator.MoveNext())
				{
					int stride = (FirstVertexType() == DisplayComponent.VertexHandlers.VertexType.Absolute) ? 
						CustomVertex.PositionColored.StrideSize : CustomVertex.TransformedColored.StrideSize;
					RecalculateVerticies(null);
					Microsoft.DirectX.Direct3D.Geometry.ComputeBoundingBox((Array)_vertexData, stride, out minCoordinate, out maxCoordinate);
					centreRadius = GetDistanceIn3D(minCoordinate, maxCoordinate) / 2.0f;
					centreCoordinate = new Vector3(minCoordinate.X + (maxCoordinate.X - minCoordinate.X)/ 2.0f,
						minCoordinate.Y + (maxCoordinate.Y - minCoordinate.Y)/ 2.0f, minCoordinate.Z + 
						(maxCoordinate.Z - minCoordinate.Z)/ 2.0f);
					return;
				}

				// A list with no layers yields an all-zero box and radius.
				minCoordinate = new Vector3(0,0,0);
				maxCoordinate = new Vector3(0,0,0);
				centreCoordinate = new Vector3(0,0,0);
				centreRadius = 0.0f;
			}
		}

		/// <summary>
		/// Same rebuild as ComputeBoundingBox, but the Direct3D sphere routine finds the centre and
		/// radius directly.
		/// </summary>
		public void ComputeBoundingSphere(out Vector3 centreCoordinate, out float centreRadius)
		{
			using(Dictionary<string, Pair<bool, List<LineSegment>>>.ValueCollection.Enumerator valueEnumerator = Values.GetEnumerator())
			{
				if (valueEnumerator.MoveNext())
				{
					int stride = (FirstVertexType() == DisplayComponent.VertexHandlers.VertexType.Absolute) ? 
						CustomVertex.PositionColored.StrideSize : CustomVertex.TransformedColored.StrideSize;
					RecalculateVerticies(null);
					centreRadius = Microsoft.DirectX.Direct3D.Geometry.ComputeBoundingSphere((Array)_vertexData, stride, out centreCoordinate);
					return;
				}
				centreCoordinate = new Vector3(0,0,0);
				centreRadius = 0.0f;
			}
		}

		/// <summary>
		/// Dictionary.Remove ignores a missing key, yet the change is still raised.
		/// </summary>
		public void RemoveLayer(string layer)
		{
			Remove(layer);
			OnDataChanged(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// The indexer throws KeyNotFoundException for an unknown layer; the layer itself and its
		/// visible flag remain.
		/// </summary>
		public void ClearLayerSegments(string layer)
		{
			this[layer].Value2.Clear();
		    OnDataChanged(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// Declared with new, so the change is raised only when Clear is called through a
		/// LineSegmentList reference.
		/// </summary>
		new public void Clear()
		{
			base.Clear();
			OnDataChanged(this, System.EventArgs.Empty);
		}

		public bool Visible
		{
			get
			{
				return _visible;
			}
			set
			{
				_visible = value;
			}
		}

		#endregion
		#region "Rendering"
		/// <summary>
		/// Returns early when no visible segments exist, which also keeps FirstVertexType from
		/// throwing. FromReference vertices depend on the projection, so a view change forces a
		/// rebuild for them.
		/// </summary>
		public void Render(Device device, bool viewChanged, ProjectionTransformation project)
		{
			if (this.Count == 0)
				return;

			using (Dictionary<string, Pair<bool, List<LineSegment>>>.ValueCollection.Enumerator v = Values.GetEnumerator())
			{
				if (v.MoveNext())
				{
					if (_dataChanged || (viewChanged && (FirstVertexType() ==
						DisplayComponent.VertexHandlers.VertexType.FromReference)))
						RegenerateVertexBuffer(device, project);


					device.SetStreamSource(0, _vertexBuffer, 0);
					device.VertexFormat = VertexFormat;

					// One line per segment; the loop cuts the list into draw calls of at most
					// MaxPrimitiveCount lines.
					int primitiveCountRemaining = this.Count;
					int numDraws = 0, prims = 0, startVertex = 0, numP = 0;

					for (int i = 0; i < primitiveCountRemaining; ++i)
					{	
						// Example with MaxPrimitiveCount 3 and 7 lines: i=2 draws from vertex 0
						// for 3 lines, i=5 draws from vertex 10-4=6 for 3, and i=6 draws from
						// vertex 6+6=12 for 7-6=1.
						if (prims == _parent.MaxPrimitiveCount-1 || i == primitiveCountRemaining - 1)
						{
							if (prims == _parent.MaxPrimitiveCount-1)
							{
								numP = _parent.MaxPrimitiveCount;
								startVertex = i*2 - (_parent.MaxPrimitiveCount-1)*2;
								numDraws++;
								// Set to -1 so the increment below restarts the batch count at 0.
								prims = -1;
							}
							else if (numDraws == 0)
							{
								startVertex = 0;
								numP = primitiveCountRemaining;
							}
							else
							{
								startVertex += _parent.MaxPrimitiveCount * 2;
								numP = primitiveCountRemaining - startVertex/2;
							}

							// An InvalidCallException from one batch is swallowed, so later
							// batches are still drawn.
							try
							{
								device.DrawPrimitives(PrimitiveType.LineList, startVertex, numP);
							}
							catch (InvalidCallException)
							{
							}
						}
						prims++;
					}
				}
			}
		}
		#endregion

		static public void AddOctagon(LineSegmentList list, Vector3 @ref, Color color)
		{
			LineSegment segment = new LineSegment();
			segment.Set(DisplayComponent.VertexHandlers.VertexType.FromReference,
				new Vector3(-2.5f, -5.0f, 0.0f), 
				new Vector3(2.5f, -5.0f, 0.0f), @ref, color);
			list.Add(segment);

			segment = new LineSegment();
			segment.Set(DisplayComponent.VertexHandlers.VertexType.FromReference,
				new Vector3(2.5f, -5.0f, 0.0f), 
				new Vector3(5.0f, -2.5f, 0.0f), @ref, color);
			list.Add(segment);

			segment = new LineSegment();
			segment.Set(DisplayComponent.VertexHandlers.VertexType.FromReference,
				new Vector3(5.0f, -2.5f, 0.0f), 
				new Vector3(5.0f, 2.5f, 0.0f), @ref, color);
			list.Add(segment);

			segment = new LineSegment();
			segment.Set(DisplayComponent.VertexHandlers.VertexType.FromReference,
				new Vector3(5.0f, 2.5f, 0.0f), 
				new Vector3(2.5f, 5.0f, 0.0f), @ref, color);
			list.Add(segment);

			segment = new LineSegment();
			segment.Set(DisplayComponent.VertexHandlers.VertexType.FromReference,
				new Vector3(2.5f, 5.0f, 0.0f), 
				new Vector3(-2.5f, 5.0f, 0.0f), @ref, color);
			list.Add(segment);

			segment = new LineSegment();
			segment.Set(DisplayComponent.VertexHandlers.VertexType.FromReference,
				new Vector3(-2.5f, 5.0f, 0.0f), 
				new Vector3(-5.0f, 2.5f, 0.0f), @ref, color);
			list.Add(segment);

			segment = new LineSegment();
			segment.Set(DisplayComponent.VertexHandlers.VertexType.FromReference,
				new Vector3(-5.0f, 2.5f, 0.0f), 
				new Vector3(-5.0f, -2.5f, 0.0f), @ref, color);
			list.Add(segment);

			segment = new LineSegment();
			segment.Set(DisplayComponent.VertexHandlers.VertexType.FromReference,
				new Vector3(-5.0f, -2.5f, 0.0f), 
				new Vector3(-2.5f,-5.0f,0.0f), @ref, color);
			list.Add(segment);
		}
	}

}
