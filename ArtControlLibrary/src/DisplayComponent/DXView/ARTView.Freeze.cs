using ArtControlLibrary.DisplayComponent.DXDisplay;

namespace ArtControlLibrary.DisplayComponent.DXView
{
	public partial class ARTView
	{
		private bool m_freezeCameraOffPending;

		/// <summary>
		/// Releases the frozen camera once the update still waiting to be drawn has been drawn,
		/// so that update keeps the current view. With nothing waiting, the camera is released
		/// at once.
		/// </summary>
		public void FreezeCameraOffDelayed()
		{
			if (!parent.SuspendDisplayUpdate && !parent.DataSetDataChanged)
			{
				FreezeCamera = false;
				return;
			}
			if (!m_freezeCameraOffPending)
				parent.Render += OnRenderedFreezeCameraOff;
			m_freezeCameraOffPending = true;
		}

		private void OnRenderedFreezeCameraOff(object sender, RenderingEventArgs e)
		{
			// Only a full pass with updates allowed has read the waiting data.
			if (e.RenderJob && !parent.SuspendDisplayUpdate && !parent.DataSetDataChanged)
			{
				parent.Render -= OnRenderedFreezeCameraOff;
				m_freezeCameraOffPending = false;
				FreezeCamera = false;
			}
		}
	}
}
