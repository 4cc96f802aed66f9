using System;

/// <summary>
/// Maps a square logical area (in drawing units, origin at the bottom left) onto a panel of the
/// given size in pixels, keeping the aspect ratio.
/// </summary>
public sealed class UnitView
{
    private readonly double logicalSize;
    private readonly int physicalWidth;
    private readonly int physicalHeight;
    private readonly double scale;

    public UnitView(double logicalSize, int physicalWidth, int physicalHeight)
    {
        this.logicalSize = logicalSize;
        this.physicalWidth = physicalWidth;
        this.physicalHeight = physicalHeight;
        scale = Math.Min(physicalWidth, physicalHeight) / logicalSize;
    }

    public double GetLogicalWidth()
    {
        return physicalWidth / scale;
    }

    public double GetLogicalHeight()
    {
        return physicalHeight / scale;
    }

    public int GetPhysicalX(double x)
    {
        return (int)Math.Round(x * scale);
    }

    public int GetPhysicalY(double y)
    {
        return physicalHeight - (int)Math.Round(y * scale);
    }
}
