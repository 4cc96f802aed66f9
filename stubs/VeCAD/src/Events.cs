// Stands in for the event data classes and handler delegates of the VeCAD ActiveX control's AxImp wrapper (AxVECAD_OCXLib).
namespace AxVECAD_OCXLib
{
    public delegate void _DVecadEvents_RegenEventHandler(object sender, _DVecadEvents_RegenEvent e);
    public delegate void _DVecadEvents_LoadSaveEventHandler(object sender, _DVecadEvents_LoadSaveEvent e);
    public delegate void _DVecadEvents_DistanceEventHandler(object sender, _DVecadEvents_DistanceEvent e);
    public delegate void _DVecadEvents_AreaEventHandler(object sender, _DVecadEvents_AreaEvent e);
    public delegate void _DVecadEvents_PromptEventHandler(object sender, _DVecadEvents_PromptEvent e);
    public delegate void _DVecadEvents_SelPageEventHandler(object sender, _DVecadEvents_SelPageEvent e);
    public delegate void _DVecadEvents_MouseMoveEventHandler(object sender, _DVecadEvents_MouseMoveEvent e);
    public delegate void _DVecadEvents_MouseDblClkEventHandler(object sender, _DVecadEvents_MouseDblClkEvent e);

    /// <summary>
    /// Regeneration progress: step 0 starts, step 1 reports percent, step 2 ends.
    /// </summary>
    public class _DVecadEvents_RegenEvent
    {
        public int step;
        public int percent;

        public _DVecadEvents_RegenEvent(int step, int percent)
        {
            this.step = step;
            this.percent = percent;
        }
    }

    /// <summary>
    /// Load (mode 0) or save (mode 1) progress, in the same three steps as regeneration.
    /// </summary>
    public class _DVecadEvents_LoadSaveEvent
    {
        public int mode;
        public int step;
        public int percent;

        public _DVecadEvents_LoadSaveEvent(int mode, int step, int percent)
        {
            this.mode = mode;
            this.step = step;
            this.percent = percent;
        }
    }

    /// <summary>
    /// Distance tool: the measured distance between (x1, y1) and (x2, y2).
    /// </summary>
    public class _DVecadEvents_DistanceEvent
    {
        public int step;
        public double dist;
        public double x1;
        public double y1;
        public double x2;
        public double y2;
    }

    /// <summary>
    /// Area tool: the last measured area and the running total.
    /// </summary>
    public class _DVecadEvents_AreaEvent
    {
        public int step;
        public double areaLast;
        public double areaTotal;
    }

    /// <summary>
    /// A prompt of the running command.
    /// </summary>
    public class _DVecadEvents_PromptEvent
    {
        public string text;
    }

    /// <summary>
    /// The page that was selected.
    /// </summary>
    public class _DVecadEvents_SelPageEvent
    {
        public string pageName;
    }

    /// <summary>
    /// The cursor position in drawing coordinates.
    /// </summary>
    public class _DVecadEvents_MouseMoveEvent
    {
        public double xdwg;
        public double ydwg;
        public double zdwg;

        public _DVecadEvents_MouseMoveEvent(double xdwg, double ydwg, double zdwg)
        {
            this.xdwg = xdwg;
            this.ydwg = ydwg;
            this.zdwg = zdwg;
        }
    }

    /// <summary>
    /// A double click in the drawing, in drawing coordinates.
    /// </summary>
    public class _DVecadEvents_MouseDblClkEvent
    {
        public double xdwg;
        public double ydwg;
        public double zdwg;

        public _DVecadEvents_MouseDblClkEvent(double xdwg, double ydwg, double zdwg)
        {
            this.xdwg = xdwg;
            this.ydwg = ydwg;
            this.zdwg = zdwg;
        }
    }
}
