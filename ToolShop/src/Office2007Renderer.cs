using System.Windows.Forms;

namespace Office2007Renderer
{
    /// <summary>
    /// Renderer of the host's tool strips.
    /// </summary>
    public class Office2007Renderer : ToolStripProfessionalRenderer
    {
    }
}
