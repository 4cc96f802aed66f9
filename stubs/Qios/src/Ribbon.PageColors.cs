// Stands in for Qios DevSuite's ribbon page colour scheme (the colours the toolpath module sets on its pages).
namespace Qios.DevSuite.Components.Ribbon
{
    public partial class QRibbonPage
    {
        private readonly QColorScheme colorScheme = new QColorScheme();

        /// <summary>The page's own colours.</summary>
        public QColorScheme ColorScheme
        {
            get { return colorScheme; }
        }
    }
}

namespace Qios.DevSuite.Components
{
    public partial class QColorScheme
    {
        public QColor RibbonItemText { get { return this["RibbonItemText"]; } }
    }
}
