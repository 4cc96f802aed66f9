/*
 * Holds the Graphics surface and settings DataSet given at construction, so both can be passed
 * around as one object; the getters return those same references.
 */
using System.Data;
using System.Windows.Forms;
using System.Drawing;

#region Class ReportContext
public sealed class ReportContext
{
    #region Data
    private Graphics _graphics;
    private DataSet _settings;
    #endregion Data
    public ReportContext(Graphics graphics, DataSet settings)
    {
        _graphics = graphics;
        _settings = settings;
    }

    public Graphics GetGraphics()
    {
        return _graphics;
    }
    public DataSet GetDataSet()
    {
        return _settings;
    }
}
#endregion Class ReportContext
