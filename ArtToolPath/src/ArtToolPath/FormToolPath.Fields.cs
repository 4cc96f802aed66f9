using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ArtDataSet;

namespace ArtToolPath
{
    public partial class FormToolPath
    {
        /// <summary>
        /// The cut order menu's "by rows" item; InitializeComponent creates it.
        /// </summary>
        private ToolStripMenuItem rowCutOrderMenuItem;

        /// <summary>
        /// The fill indices a thread mill uses as prefills, cached once built.
        /// </summary>
        private static Func<ThreadMill, IEnumerable<int>> ThreadMillIndexSelector;
    }
}
