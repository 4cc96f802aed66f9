/*
 * Holds the settings for one named layer: its type, visibility, lock, import, hierarchy and invert
 * flags, toolpathing template, material and thickness. Lists of layers are saved to and loaded
 * from a SOAP file. SaveLayerSettings writes the list as a Layer array. ReadLayerSettings reads
 * that array back and returns a dictionary of copies keyed by layer name. Defaults applied at
 * deserialization let files that lack some fields still load.
 */
namespace ArtDataSet
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Soap;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// SoapFormatter serializes this class; the OptionalField marks let files written without those
    /// fields still deserialize.
    /// </summary>
    [Serializable]
    public class Layer
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name = "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LayerType layerType = LayerType.Cutting;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), OptionalField]
        private bool visible = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), OptionalField]
        private bool locked;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), OptionalField]
        private bool import = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), OptionalField]
        private bool hierarchy = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), OptionalField]
        private bool invert;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), OptionalField]
        private string template = "";
        [DebuggerBrowsable(DebuggerBrowsableState.Never), OptionalField]
        private string material;
        [DebuggerBrowsable(DebuggerBrowsableState.Never), OptionalField]
        private double thickness;

        public Layer()
        {
        }

        /// <summary>
        /// Copies all ten fields one by one; ReadLayerSettings uses it so the layers it returns are
        /// separate from the deserialized objects.
        /// </summary>
        public Layer(Layer other)
        {
            name = other.name;
            layerType = other.layerType;
            visible = other.visible;
            locked = other.locked;
            import = other.import;
            hierarchy = other.hierarchy;
            invert = other.invert;
            template = other.template;
            material = other.material;
            thickness = other.thickness;
        }

        /// <summary>
        /// Chains to the two-argument constructor, so a null name throws ArgumentNullException
        /// before any other field is set; template and material are stored as passed, null
        /// included.
        /// </summary>
        public Layer(string name, LayerType type, bool visible, bool locked, bool import, bool hierarchy, bool invert, string template, string material, double thickness)
            : this(name, type)
        {
            this.visible = visible;
            this.locked = locked;
            this.import = import;
            this.hierarchy = hierarchy;
            this.invert = invert;
            this.template = template;
            this.material = material;
            this.thickness = thickness;
        }

        /// <summary>
        /// Material and thickness this layer's template is meant for, kept in the layer library.
        /// </summary>
        internal string Material
        {
            get { return this.material; }
        }

        /// <summary>
        /// Like Material, this has no setter, so only the full constructor or a stored file gives
        /// it a value other than 0.
        /// </summary>
        internal double Thickness
        {
            get { return this.thickness; }
        }

        /// <summary>
        /// Field initializers run before this body, so the flags keep their defaults here: visible,
        /// import and hierarchy true, the rest false.
        /// </summary>
        public Layer(string name, LayerType type)
        {
            if (name == null) { throw new ArgumentNullException("name"); }

            this.name = name;
            this.layerType = type;
        }

        /// <summary>
        /// The formatter builds the object without running constructors or field initializers, so
        /// this restores those defaults before stored values are applied; a field absent from the
        /// file keeps the value set here. Locked, material and thickness are not set here and stay
        /// false, null and 0.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            this.layerType = LayerType.Cutting;
            this.visible = true;
            this.import = true;
            this.name = "";
            this.hierarchy = true;
            this.invert = false;
            this.template = "";
        }

        public string Name
        {
            [DebuggerStepThrough]
            get { return this.name; }
            [DebuggerStepThrough]
            set
            {
                // Null is rejected, as in the constructor; ReadLayerSettings uses the name as its
                // dictionary key.
                if (value == null) { throw new ArgumentNullException("value"); }

                this.name = value;
            }
        }

        public bool Locked
        {
            [DebuggerStepThrough]
            get { return this.locked; }
            [DebuggerStepThrough]
            set
            {
                this.locked = value;
            }
        }

        public bool Visible
        {
            [DebuggerStepThrough]
            get { return this.visible; }
            [DebuggerStepThrough]
            set
            {
                this.visible = value;
            }
        }

        public bool Import
        {
            [DebuggerStepThrough]
            get { return this.import; }
            [DebuggerStepThrough]
            set
            {
                this.import = value;
            }
        }

        public bool Hierarchy
        {
            [DebuggerStepThrough]
            get { return this.hierarchy; }
            [DebuggerStepThrough]
            set
            {
                this.hierarchy = value;
            }
        }

        public bool InvertShapes
        {
            [DebuggerStepThrough]
            get { return this.invert; }
            [DebuggerStepThrough]
            set
            {
                this.invert = value;
            }
        }

        public string ToolpathingTemplate
        {
            [DebuggerStepThrough]
            get { return this.template; }
            // Unlike Name, null is accepted here.
            [DebuggerStepThrough]
            set
            {
                this.template = value;
            }
        }

        public LayerType LayerType
        {
            [DebuggerStepThrough]
            get { return this.layerType; }
            [DebuggerStepThrough]
            set
            {
                this.layerType = value;
            }
        }

        public static void SaveLayerSettings(ICollection<Layer> layers)
        {
            if (layers == null) { throw new ArgumentNullException("layers"); }

            // Nothing is written unless SettingsData.Globals.IsATPLoaded is true; the file name is
            // resolved through GetFullPath.
            if (SettingsData.Globals.IsATPLoaded)
            {
                SaveLayerSettings(SettingsData.Globals.GetFullPath(@"Layers.soap"), layers);
            }
        }

        public static void SaveLayerSettings(string path, ICollection<Layer> layers)
        {
            FileStream fs = null;
            try
            {
                // FileMode.Create replaces any existing file, so the whole list is rewritten on
                // each save.
                fs = new FileStream(path, FileMode.Create);
                SoapFormatter formatter = new SoapFormatter();
                // The collection is copied to a plain array because SoapFormatter cannot serialize
                // generic types; ReadLayerSettings expects this array back.
                Layer[] array = new Layer[layers.Count];
                layers.CopyTo(array, 0);
                formatter.Serialize(fs, array);
            }
            finally
            {
                // Closing in finally releases the file even when serialization throws.
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }
        }

        public static IDictionary<string, Layer> ReadLayerSettings(string path)
        {
            if (path == null) { throw new ArgumentNullException("path"); }

            Dictionary<string, Layer> dict = new Dictionary<string, Layer>();
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    SoapFormatter formatter = new SoapFormatter();
                    // Layer[] implements ICollection<Layer>, so the array written by
                    // SaveLayerSettings casts straight back.
                    ICollection<Layer> layers = formatter.Deserialize(fs) as ICollection<Layer>;
                    foreach (Layer layer in layers)
                    {
                        // If two layers share a name, Add throws ArgumentException. That exception
                        // is not among the kinds handled below, so it reaches the caller.
                        dict.Add(layer.Name, new Layer(layer));
                    }
                    return dict;
                }
            }
            catch (Exception ex)
            {
                // Only serialization, I/O and XML errors are handled. They arise while opening or
                // deserializing, before any Add, so the dictionary returned here is empty. Any
                // other exception is rethrown with its original stack.
                if (ex is SerializationException | ex is IOException | ex is XmlException)
                {
                    // FileNotFoundException derives from IOException, so a missing file silently
                    // yields an empty dictionary, while an unreadable or malformed file is
                    // reported in a message box.
                    if (!(ex is FileNotFoundException)) 
                    {
                        MessageBox.Show("Cannot read layer settings from " + path + Environment.NewLine + Environment.NewLine + "(" + ex.GetType().ToString() + ") " + ex.Message, "ToolShop");
                    }
                    return dict;
                }
                else
                {
                    throw;
                }
            }
        }
    }
}
