namespace ArtControlLibrary.DisplayComponent.VertexHandlers
{
	public partial class LineSegmentList
	{
		/// <summary>
		/// Shows or hides the segments of one layer. A change marks the buffer stale so the next
		/// Render rebuilds it; an unknown layer is ignored.
		/// </summary>
		internal void SetLayerVisible(string layer, bool visible)
		{
			if (layer != null && ContainsKey(layer) && this[layer].Value1 != visible)
			{
				this[layer].Value1 = visible;
				OnDataChanged(this, System.EventArgs.Empty);
			}
		}
	}
}
