/*
 * Holds the editable settings of one layer: its name, the name it started with, visibility, lock,
 * import, hierarchy and shape-inversion flags, a toolpathing template name and a current-job flag.
 * There are three constructors: one for defaults, one that copies another instance and one that
 * takes every value. Each field is read and written through a matching property with no checks.
 */
using ArtDataSet;

namespace ArtSelect
{
    public class LayerInfo
    {
        private string name;
        /// <summary>
        /// Starts equal to name when built from a name and changes only through OriginalName. This
        /// lets it keep the first name while Name is edited.
        /// </summary>
        private string originalname;
        private bool visible;
        private bool locked;
        private bool import;
        private bool hierarchy;
        private bool invertshapes;
        private string toolpathingtemplate;
        private bool currentJob;

        /// <summary>
        /// Default state is visible and imported, with every other flag false. Both names and the
        /// template are empty strings rather than null.
        /// </summary>
        public LayerInfo()
        {
            this.name = "";
            this.originalname = "";
            this.visible = true;
            this.locked = false;
            this.import = true;
            this.hierarchy = false;
            this.invertshapes = false;
            this.toolpathingtemplate = "";
            this.currentJob = false;
        }

        /// <summary>
        /// Copies every value by reading the other instance's properties. other must not be null,
        /// or the first read throws a NullReferenceException.
        /// </summary>
        public LayerInfo(LayerInfo other)
        {
            this.name = other.Name;
            this.originalname = other.OriginalName;
            this.visible = other.Visible;
            this.locked = other.Locked;
            this.import = other.Import;
            this.hierarchy = other.Hierarchy;
            this.invertshapes = other.InvertShapes;
            this.toolpathingtemplate = other.ToolpathingTemplate;
            this.currentJob = other.CurrentJob;
        }

        /// <summary>
        /// Sets both name and originalname from Name, so a new instance starts with the two equal.
        /// For example, "CUT" gives Name and OriginalName "CUT" until one is reassigned.
        /// </summary>
        public LayerInfo(string Name,bool Visible, bool Locked, bool Import, bool Hierarchy, bool InvertShapes, string ToolpathingTemplate, bool CurrentJob)
        {
            this.name = Name;
            this.originalname = Name;
            this.visible = Visible;
            this.locked = Locked;
            this.import = Import;
            this.hierarchy = Hierarchy;
            this.invertshapes = InvertShapes;
            this.toolpathingtemplate = ToolpathingTemplate;
            this.currentJob = CurrentJob;
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string OriginalName
        {
            get { return this.originalname; }
            set { this.originalname = value; }
        }
        
        public bool Visible
        {
            get { return this.visible; }
            set { this.visible = value; }
        }

        public bool Locked
        {
            get { return this.locked; }
            set { this.locked = value; }
        }

        public bool Import
        {
            get { return this.import; }
            set { this.import = value; }
        }

        public bool Hierarchy
        {
            get { return this.hierarchy; }
            set { this.hierarchy = value; }
        }

        public bool InvertShapes
        {
            get { return this.invertshapes; }
            set { this.invertshapes = value; }
        }

        public string ToolpathingTemplate
        {
            get { return this.toolpathingtemplate; }
            set { this.toolpathingtemplate = value; }
        }

        public bool CurrentJob
        {
            get { return this.currentJob; }
            set { this.currentJob = value; }
        }
    }
}
