/// <summary>
/// Immutable result that the background import returns: the total number of polylines with
/// spline-fit vertices and of block entities that were not imported, and whether the notice for
/// each should be shown.
/// </summary>
public class ATPResult
{
	private int polylineWithSplineCount;
	private bool polylineWithSplineShowNotification;
	private int blockCount;
	private bool blockNotification;

	public ATPResult(int polysplineCount, bool showSplineMsg, int blockCnt, bool showBlockMsg)
	{
		polylineWithSplineCount = polysplineCount;
		polylineWithSplineShowNotification = showSplineMsg;
		blockCount = blockCnt;
		blockNotification = showBlockMsg;
	}

	public int PolylineWithSplineCount
	{
		get { return polylineWithSplineCount; }
	}

	public bool PolylineWithSplineShowNotification
	{
		get { return polylineWithSplineShowNotification; }
	}

	public int BlockCount
	{
		get { return blockCount; }
	}

	public bool BlockNotification
	{
		get { return blockNotification; }
	}
}
