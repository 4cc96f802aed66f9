using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using SettingsData.Toolpathing;
using CaldaRen.CustomTypeConverters;

namespace SettingsData.Engraving
{
    /// <summary>
    /// Describes a toolpath.
    /// Contains a tool type, and any corresponding parameters (feed rate, etc).
    /// </summary>
    [Serializable, TypeDescriptionProvider(typeof(EngravingStrategyTypeDescriptionProvider))]
    public class EngravingStrategy : ISerializable,INotifyPropertyChanged,INotifyPropertyChanging
    {
        private const string toolPrefix = "`tool`";
        private const string cleanupPrefix = "`cleanup`";
        private double overlap = 10;
        private object tool;
        private int toolChangerNumber;
        [NonSerialized]
        private EventHandler[] toolPropertyChangedEventHandlers;
        [NonSerialized]
        private String[] toolPropertyChangedEventHandlerNames;
        [field:NonSerializedAttribute]
        [Browsable(false)]
        public event EventHandler HasInlayChanging
        {
            add { _hasInlayChanging += value; }
            remove { _hasInlayChanging -= value; }
        }
        [field:NonSerializedAttribute]
        [Browsable(false)]
        public event System.EventHandler HasInlayChanged
        {
            add { _hasInlayChanged += value; }
            remove { _hasInlayChanged -= value; }
        }
        [OptionalField]
        private Boolean hasRamping = true;

        /// <summary>
        /// This property determines if the cutting head ramps into the shape vertically,
        /// or uses a downwards angle.
        /// </summary>
        [Browsable(true)]
        [DisplayName("(e) Has a Ramped Entry?")]
        [Description("Determines whether the cutting head ramps into the material or enters vertically.")]
        [DefaultValue(true)]
        [TypeConverter(typeof(YesNoConverter))]
        [CategoryAttribute("2. Engraving Settings")]
        public Boolean HasRamping
        {
            get { return hasRamping; }
            set
            {
                if (value != hasRamping)
                {
                    hasRamping = value;
                    OnPropertyChanged("HasRamping");
                }
            }
        }
        [OptionalField]
        private Double rampingAngle = 45;
        /// <summary>
        /// This property determines the angle upon which the cutting head ramps into the material.
        /// </summary>
        [Description("The downwards angle at which the cutting head should start any new engraving incision.")]
        [DisplayName("(f) Ramping Angle (degrees)")]
        [CategoryAttribute("2. Engraving Settings")]
        [Browsable(true)]
        [DefaultValue(45d)]
        public Double RampingAngle
        {
            get { return rampingAngle; }
            set{
                    // Only angles strictly between 0 and 90 degrees are accepted. Anything else,
                    // including 0, 90 and NaN, is ignored, and no change event is raised.
                    if( value > 0 && value < 90 && !Double.IsNaN(value))
                    {
                        this.rampingAngle = value;
                        OnPropertyChanged("RampingAngle");
                    }
               }
        }
        
        /// <summary>
        /// This property determines the Tool Number of the cutting tool.
        /// It is obsolete. Use ToolNumber -> Tool -> ToolNumber
        /// </summary>
        [Browsable(false)]
        public int ToolChangerNumber
        {
            get { return toolChangerNumber; }
            set 
            {
                // The changing hook either replaces Tool with a freshly generated tool for the new
                // number and returns true, or puts the old number back on the current tool and
                // returns false. The field is therefore only updated for numbers known to the
                // engraving tool changer.
                if ( value != toolChangerNumber && OnToolChangerNumberChanging(value))
                {
                    toolChangerNumber = value;
                }
                // The Changed notifications fire even when the value was rejected or unchanged, so
                // listeners and the grid re-read the value that is actually held.
                OnToolChangerNumberChanged();
                OnPropertyChanged("ToolChangerNumber");
            }
        }

        /// <summary>
        /// Holds any tool parameters. Use Tool.[Parameter] to call specific parameters.
        /// </summary>
        [Browsable(false)]
        public object Tool
        {
            // The tool is rebuilt lazily on first read after deserialization, because the stored
            // SerializationInfo is kept until then and read here. Code inside the class that reads
            // the field "tool" directly sees null until this getter has run once.
            get 
           {
                if (needsDeserialization)
                {
                    DeserializeTool();
                }
               return tool;
           }
            set
            {
                // The handler and name arrays are parallel: entry i was attached to the event
                // named at index i. They are detached before the tool is swapped, so the old tool
                // no longer raises PropertyChanged on this instance.
                if (tool != null && toolPropertyChangedEventHandlers != null)
                {
                    for (int i = 0; i < toolPropertyChangedEventHandlers.Length; i++)
                    {
                        tool.GetType().GetEvent(toolPropertyChangedEventHandlerNames[i]).RemoveEventHandler(tool, toolPropertyChangedEventHandlers[i]);
                    }
                }
                tool = value;
                if (tool != null)
                {
                    List<EventHandler> newEventHandlers = new List<EventHandler>();
                    List<String> newEventHandlerNames = new List<String>();
                    var v = tool.GetType().GetEvents();
                    foreach (var e in v)
                    {
                        // Only events named "...Changed" of plain EventHandler type are forwarded.
                        // Substring drops the 7 characters of "Changed", so "DepthChanged" is
                        // raised here as PropertyChanged "Tool.Depth".
                        if (e.Name.EndsWith("Changed") && (e.EventHandlerType == typeof(EventHandler)))
                        {
                            newEventHandlerNames.Add(e.Name);
                            EventHandler h = this.OnNestedPropertiesChangedEventHandler("Tool", e.Name.Substring(0, e.Name.Length - 7));
                            newEventHandlers.Add(h);
                            e.AddEventHandler(tool, h);
                        }
                    }
                    this.toolPropertyChangedEventHandlers = newEventHandlers.ToArray();
                    this.toolPropertyChangedEventHandlerNames = newEventHandlerNames.ToArray();
                }
                // OnToolChanged hooks the tool's ToolNumberChanged event. The new tool's number
                // then feeds back into ToolChangerNumber.
                OnToolChanged();
                OnPropertyChanged("Tool");
            }
        }
        [CategoryAttribute("2. Engraving Settings")]
        [Browsable(true)]
        [DefaultValue(10d)]
        [Description("Percentage of the cut-width to overlap engraving paths")]
        [DisplayName("(a) Overlap Percentage")]
        public Double Overlap
        {
            get { return this.overlap; }
            set
            {
                // Only values strictly between 0 and 100 percent are stored. PropertyChanged still
                // fires for rejected values, so a property grid snaps back to the value that was
                // kept.
                if (value > 0 && value < 100)
                {
                    this.overlap = value;
                }
                OnPropertyChanged("Overlap");
            }
        }

        /// <summary>
        ///Create a copy of a tpsm (ToolPaths Strategy for Materials)
        /// </summary>
        /// <param name="other">The original tpsm</param>
        public EngravingStrategy(EngravingStrategy other)
        {
            // Setting the number through the property regenerates a tool for it. The copied tool
            // below then replaces that one.
            ToolChangerNumber = other.ToolChangerNumber;
            if (other.Tool != null)
            {
                Tool = ToolTypeBuilder.Duplicate(other.Tool);
            }
            this.Overlap = other.Overlap;
            this.EngravingPattern = other.EngravingPattern;
            this.engravingAngle = other.engravingAngle;
            // Ramping fields are copied directly rather than through the setters, so no change
            // events fire and the angle range check is skipped.
            this.hasRamping = other.hasRamping;
            this.rampingAngle = other.rampingAngle;
            this.HasInlay = other.HasInlay;
            this.InlayChamferRadius = other.InlayChamferRadius;
            this.InlayOverlap = other.InlayOverlap;
        }

        /// <summary>
        /// Creates a new EngravingStrategy, populating it with default items.
        /// </summary>
        /// <param name="defaults"></param>
        public EngravingStrategy(ToolDefaults defaults)
        {
            // Defaults must contain a "Tool Number" parameter whose normal default is a boxed int.
            // Otherwise construction fails.
            if( defaults == null){ throw new ArgumentNullException("defaults"); }
            Tool = ToolTypeBuilder.GenerateTool(defaults,false);
            //have to find out the tool's number
            bool havent_found_number=true;
            int number=-1;
            for (int j = 0; j < defaults.Parameters.Count; j++)
                if( defaults.Parameters[j].Name == "Tool Number"){
                    if(defaults.NormalDefaults[j] != null && 
                       defaults.NormalDefaults[j].GetType() == typeof(int)){
                                                
                        havent_found_number=false;
                        number = (int)defaults.NormalDefaults[j];
                        break;
                    }
                }
            if (havent_found_number) { throw new InvalidOperationException("Tool does not have a number"); }
            else
            {
                // Set on the field, not the property, so the tool just generated is not
                // regenerated by the changing hook.
                toolChangerNumber = number;
            }
        }

        /// <summary>
        /// Called when the tool changes.
        /// </summary>
        private void OnToolChanged()
        {
            if (tool != null)
            {
                AddToolChangerNumberChangedEventHandler();
            }
        }
        [field:NonSerializedAttribute]
        [Browsable(false)]
        public event EventHandler ToolChangerNumberChanged
        {
            add { _toolChangerNumberChanged += value; }
            remove { _toolChangerNumberChanged -= value; }
        }
        [field:NonSerializedAttribute]
        [Browsable(false)]
        public event EventHandler<CaldaRen.DelegateTypes.ValueChangingEventArgs<int>> ToolChangerNumberChanging
        {
            add { _toolChangerNumberChanging += value; }
            remove { _toolChangerNumberChanging -= value; }
        }
        /// <summary>
        /// This event is fired when this instance's toolChangerNumber has been changed.
        /// </summary>
        [NonSerialized]
        private EventHandler _toolChangerNumberChanged;
        [NonSerialized]
        private EventHandler _hasInlayChanging;
        [NonSerialized]
        private EventHandler _hasInlayChanged;

        /// <summary>
        /// This event is fired when this instance's toolChangerNumber has is changing.
        /// </summary>
        [NonSerialized]
        private EventHandler<CaldaRen.DelegateTypes.ValueChangingEventArgs<int>> _toolChangerNumberChanging;

        /// <summary>
        /// Called when the value of toolChangerNumber has been changed.
        /// </summary>
        private void OnToolChangerNumberChanged()
        {
            if (_toolChangerNumberChanged != null)
            {
                _toolChangerNumberChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Called when the value of toolChangerNumber is supposed to be changed.
        /// </summary>
        private Boolean OnToolChangerNumberChanging(int value)
        {
            // Only tool changer entries that have both a Depth and an XYFeedRate parameter are
            // accepted as engraving tools.
            IDictionary<int, ToolChangerType> eng_picture = EngravingStrategy.GetEngravingToolChanger();
            
            if (eng_picture.ContainsKey(value))
            {
                Tool = ToolTypeBuilder.GenerateTool(eng_picture[value].ToolDefaults, false);
                return true;
            }
            else
            {
                if (tool != null)
                {
                    // For an unknown number the tool's own ToolNumber is reset to the held value,
                    // so the tool and this instance stay in agreement.
                    tool.GetType().GetProperty(ToolParameter.ToolNumber.Name).SetValue(tool, toolChangerNumber, null);
                }
                return false;
            }
        }

        [TypeConverter(typeof(YesNoConverter))]
        [Browsable(true)]
        [CategoryAttribute("2. Engraving Settings")]
        [Description("Setting this true will make the cutter avoid raising the cutting head, but is not likely to reduce the time spent cutting.")]
        [DisplayName("(c) Minimize Lifting the Cutter Head")]
        [DefaultValue(false)]
        public bool MimimizeLifts
        {
            get { return this.mimimizeLifts; }
            set { mimimizeLifts = value; OnPropertyChanged("MimimizeLifts"); }
        }
        private bool mimimizeLifts;

        /// <summary>
        /// Gets or sets something that designates how the toolpath is constructed.
        /// </summary>
        /// <remarks>
        /// Bzr map and vector fills have different toolpathing algorithms which 
        /// produce different results. 
        /// Use this property to flag the strategy with a name of the type of algorithm 
        /// used to generate the toolpath.
        /// 
        /// </remarks>
        [Description("Engraving pattern to be used. This affects the type of finish and length of time taken to calculate.")]
        [CategoryAttribute("2. Engraving Settings")]
        [DefaultValue(EngravingPattern.IslandFill)]
        [Browsable(true)]
        [DisplayName("(d) Engraving Pattern")]
        public EngravingPattern EngravingPattern
        {
            get { return this.engravingPattern; }
            set { this.engravingPattern = value;
            OnPropertyChanged("EngravingPattern");
            }
        }
        private EngravingPattern engravingPattern;

        [OptionalField]
        private Double engravingAngle = 0.0;

        /// <summary>
        /// This property gets or sets which direction the engraving is done in.
        /// Only meaningful for certain toolchanger ones, though.
        /// </summary>
        [Browsable(true)]
        [Description("Hatch direction.")]
        [DefaultValueAttribute(0.0)]
        [CategoryAttribute("2. Engraving Settings")]
        [DisplayName("(e) Fill Angle (degrees)")]
        public Double EngravingAngle
        {
            get { return engravingAngle; }
            set { engravingAngle = value; OnPropertyChanged("EngravingAngle"); }
        }

        /// <summary>
        /// Creates a new instance of EngravingStrategy using data from a SerializationInfo instance.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public EngravingStrategy(SerializationInfo info, StreamingContext context)
        {
            // Only toolChangerNumber and overlap are required. Any other key missing from the
            // stream throws SerializationException, which is caught so that the field default is
            // used instead.
            toolChangerNumber = info.GetInt32("toolChangerNumber");
            overlap = info.GetDouble("overlap");
            try
            {
                // A missing key leaves the field at 0, the same as its initializer.
                this.engravingAngle = info.GetDouble("engravingAngle");
            }
            catch (SerializationException)
            {
            }
            try 
            {
                this.engravingPattern = (EngravingPattern)info.GetInt32("pattern");
            }
            catch (SerializationException)
            {
                engravingPattern = EngravingPattern.IslandFill;
            }
            try
            {
                this.hasRamping = info.GetBoolean("hasRamping");
            }
            catch (SerializationException)
            {
                this.hasRamping = true;
            }
            try
            {
                this.rampingAngle = info.GetDouble("rampingAngle");
            }
            catch (SerializationException)
            {
                this.rampingAngle = 45;
            }
            // Missing inlay keys leave false and 0, the field defaults.
            try
            {
                this.inlay = info.GetBoolean("inlay");
            }
            catch (SerializationException)
            {
            }
            try 
            {
                this.inlayChamferRadius = info.GetDouble("inlayChamferRadius");
            }
            catch (SerializationException)
            {
            }
            try
            {
                this.inlayOverlap = info.GetDouble("inlayOverlap");
            }
            catch (SerializationException)
            {
            }

            // The tool cannot be built yet; DeserializeTool does it on first access to Tool, using
            // this stored info.
            needsDeserialization = true;
            serializedData = info;
            this.cleanupParams = new CleanupPassParameters();
            // Cleanup values are restored eagerly into a fresh object from the keys beginning with
            // cleanupPrefix.
            this.DeserializeFromPrefix(cleanupPrefix, cleanupParams, info);
            AddHasCleanupChangedEventHandler();
        }

        /// <summary>
        /// Populates this instance from serialization-based data.
        /// </summary>
        private void DeserializeTool()
        {
            // The flag is cleared first, so that property events raised while the tool is being
            // filled cannot re-enter deserialization through the Tool getter.
            needsDeserialization = false;
            IDictionary<int, ToolChangerType> eng_picture = ToolChangerType.GetToolChanger();
            // If the stored number is not in the tool changer, Tool stays null.
            if (eng_picture.ContainsKey(toolChangerNumber))
            {
                // retrieve desired ToolDefaults, and generate a tool using those parameters.
                Tool = ToolTypeBuilder.GenerateTool(eng_picture[toolChangerNumber].ToolDefaults, false);
                // If any stored tool value cannot be applied, the whole tool is discarded rather
                // than kept half-restored.
                if( !DeserializeFromPrefix(toolPrefix,tool,serializedData))
                {
                    this.Tool = null;
                }
                OnToolChanged();
            }
        }

        /// <summary>
        /// Sets target's properties to the same as specified by the info.
        /// </summary>
        /// <param name="prefix">The prefix used by the serialization data keys to signify
        /// that it is for the target who's type has been used to create the prefix.</param>
        /// <param name="target">The target whose properties are getting set.</param>
        /// <param name="info">The serialization data.</param>
        /// <returns>False if unable to convert the serialization data, true otherwise.</returns>
        /// <remarks>This function doesn't do the conversion from serialization data, but contains
        /// some extra logic used to check for conversion.</remarks>
        private bool DeserializeFromPrefix(String prefix, object target, SerializationInfo info)
        {
            Type t = target.GetType();
            foreach (SerializationEntry e in info)
            {
                // Keys look like prefix plus property name, e.g. "`tool`Depth" sets property Depth
                // on the target.
                if (!e.Name.StartsWith(prefix))
                {
                    continue;
                }
                PropertyInfo p = t.GetProperty(e.Name.Substring(prefix.Length));
                // The first unknown property or unconvertible value stops the loop with false.
                // Properties set before that point keep their new values.
                if (p == null)
                {
                    return false;
                }
                Object value;
                // A TypeConverter is used only when the stored runtime type differs from the
                // property type.
                if (p.PropertyType != e.ObjectType)
                {
                    if ( !TypeDescriptor.GetConverter(p.PropertyType).CanConvertFrom(e.ObjectType))
                    {
                        return false;
                    }
                    try
                    {
                        value = TypeDescriptor.GetConverter(p.PropertyType).ConvertFrom(e.Value);
                    }
                    catch (NotSupportedException)
                    {
                        return false;
                    }
                }
                else
                {
                    value = e.Value;
                }

                p.GetSetMethod().Invoke(target, new object[] { value });
            }
            return true;
        }

        [OptionalField]
        Boolean inlay = false;

        [Browsable(true)]
        [DisplayName("(a) Toolpath for Inlay?")]
        [DefaultValue(false)]
        [TypeConverter(typeof(YesNoConverter))]
        [Category("7. Inlay")]
        public Boolean HasInlay
        {
            get { return this.inlay; }
            set
            {
                // Both changing notifications fire before assignment and both changed
                // notifications fire after it, even if the value is the same.
                OnPropertyChanging("HasInlay");
                OnHasInlayChanging();
                this.inlay = value;   
                OnPropertyChanged("HasInlay");
                OnHasInlayChanged();
            }
        }

        [OptionalField]
        Double inlayChamferRadius;
        /// <summary>
        /// The tool and generator need the angle to be quite low for good results. Anything bigger
        /// than the tool-size and they can't generate a toolpath. Hence this is the minimum value
        /// </summary>
        [Description("The smallest angle to be used for corners. If the value is less than the "+
            "tool radius, the tool radius will be used instead.")]
        [Browsable(true)]
        [DisplayName("(b) Inlay Chamfer Radius")]
        [TypeConverter(typeof(ThreeDigitConverter))]
        [Category("7. Inlay")]
        public Double InlayChamferRadius
        {
            get { return this.inlayChamferRadius; }
            set 
            {
                OnPropertyChanging("InlayChamferRadius");
                this.inlayChamferRadius = value;
                OnPropertyChanged("InlayChamferRadius"); 
            }
        }

        /// <summary>
        /// This seems to control how 'deep' the tool reaches into the recess.
        /// </summary>
        [Browsable(true)]
        [DisplayName("(c) Overlap thickness")]
        [TypeConverter(typeof(ThreeDigitConverter))]
        [Category("7. Inlay")]
        public Double InlayOverlap
        {
            get { return this.inlayOverlap; }
            set 
            {
                OnPropertyChanging("InlayOverlap");
                this.inlayOverlap = value; 
                OnPropertyChanged("InlayOverlap"); 
            }
        }
        [OptionalField]
        Double inlayOverlap;

        [OptionalField]
        CleanupPassParameters cleanupParams = new CleanupPassParameters();

        /// <summary>
        /// Gets or sets the parameters of the strategy's cleanup pass.
        /// </summary>
        [Browsable(false)]
        public CleanupPassParameters CleanupPassParameters
        {
            get { return this.cleanupParams; }
            set
            {
                OnPropertyChanging("CleanupPassParameters");
                // The forwarding delegates are created once and cached, so that the exact same
                // instances can later be unsubscribed from the old cleanup object.
                if (cleanupParamsPropertyChangedEventHandler == null)
                {
                    this.cleanupParamsPropertyChangedEventHandler = this.OnNestedPropertiesChangedEventHandler("CleanupPassParameters");
                }
                if (cleanupParamsPropertyChangingEventHandler == null)
                {
                    this.cleanupParamsPropertyChangingEventHandler = this.OnNestedPropertiesChangingEventHandler("CleanupPassParameters");
                }
                if (cleanupParams != null)
                {
                    cleanupParams.PropertyChanged -= cleanupParamsPropertyChangedEventHandler;
                    cleanupParams.PropertyChanging -= cleanupParamsPropertyChangingEventHandler;
                }
                this.cleanupParams = value;
                if (cleanupParams != null)
                {
                    cleanupParams.PropertyChanged += cleanupParamsPropertyChangedEventHandler;
                    cleanupParams.PropertyChanging += cleanupParamsPropertyChangingEventHandler;
                }
                AddHasCleanupChangedEventHandler();
                OnPropertyChanged("CleanupPassParameters");
            }
        }
        [NonSerialized]
        private PropertyChangingEventHandler cleanupParamsPropertyChangingEventHandler;
        [NonSerialized]
        private PropertyChangedEventHandler cleanupParamsPropertyChangedEventHandler;
        
        /// <summary>
        /// Adds an event handler to the cleanup params which which fires this instance's 
        /// HasCleanupChanged event.
        /// </summary>
        private void AddHasCleanupChangedEventHandler()
        {
            cleanupParams.HasCleanupPassChanged += delegate(Object sender, EventArgs e)
            {
                OnHasCleanupChanged();
            };
        }

        /// <summary>
        /// This event is fired when GetHasCleanup changes.
        /// </summary>
        [field:NonSerializedAttribute]
        [Browsable(false)]
        public event EventHandler HasCleanupChanged
        {
            add { _hasCleanupChanged += value; }
            remove { _hasCleanupChanged -= value; }
        }
        [NonSerialized]
        private EventHandler _hasCleanupChanged;

        private SerializationInfo serializedData;

        /// <summary>
        /// Marked true if this is a newly created instance and is waiting to be deserialized from serialization-based data.
        /// </summary>
        private bool needsDeserialization;

        /// <summary>
        /// Fires the _hasCleanupChanged event.
        /// </summary>
        private void OnHasCleanupChanged()
        {
            if (_hasCleanupChanged != null)
            {
                _hasCleanupChanged(this, EventArgs.Empty);
            }
        }

        #region ### Misc Methods ###
        /// <summary>
        /// Fires the HasInlayChanged event.
        /// </summary>
        private void OnHasInlayChanged()
        {
            if (_hasInlayChanged != null)
            {
                _hasInlayChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fires the HasInlayChanging event.
        /// </summary>
        private void OnHasInlayChanging()
        {
            if (_hasInlayChanging != null)
            {
                _hasInlayChanging(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Creates a new EventHandler that just calls OnPropertyChanged.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns>An event handler.</returns>
        protected EventHandler OnNestedPropertiesChangedEventHandler(String propertyName, String nestedPropertyName)
        {
            return (
                delegate(Object sender, EventArgs e)
                {
                    OnPropertyChanged(propertyName + "." + nestedPropertyName);
                }
                );
        }

        /// <summary>
        /// Adds an event handler to the value of Tool so that the tool value is capable of
        /// firing this object's ToolChangerNumberChanged event.
        /// </summary>
        private void AddToolChangerNumberChangedEventHandler()
        {
            // The tool may not expose a ToolNumberChanged event. In that case nothing is hooked,
            // and number changes made on the tool are not mirrored.
            EventInfo v = tool.GetType().GetEvent(ToolParameter.ToolNumber.Name + "Changed");
            if (v != null)
            {
                v.AddEventHandler(tool,
                    new EventHandler(
                        delegate(Object sender, EventArgs e)
                        {
                            // Copies the tool's number back through the property setter, which
                            // runs the changing hook and fires the change events.
                            this.ToolChangerNumber =
                                (int)ToolParameter.GetPropertyValue(tool, ToolParameter.ToolNumber.Name, typeof(int));
                            OnPropertyChanged(ToolParameter.ToolNumber.Name);
                        }
                    )
                );
            }
        }
        #endregion

        #region ### Serialization Code ###

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            
            info.AddValue("toolChangerNumber", toolChangerNumber);
            info.AddValue("overlap", overlap);
            info.AddValue("pattern", (int)engravingPattern);
            info.AddValue("engravingAngle", this.engravingAngle);
            info.AddValue("hasRamping", this.hasRamping);
            info.AddValue("rampingAngle", this.rampingAngle);

            info.AddValue("inlay",this.inlay);
            info.AddValue("inlayChamferRadius", this.inlayChamferRadius);
            info.AddValue("inlayOverlap", this.inlayOverlap);

            // Add the values that are specific to the type of tool the user has selected.
            if (Tool != null)
            {
                // Every public property of the tool is written under toolPrefix.
                // DeserializeFromPrefix later expects each of these names to exist on the
                // regenerated tool.
                System.Reflection.PropertyInfo[] properties = tool.GetType().GetProperties();
                foreach (System.Reflection.PropertyInfo p in properties)
                {
                    info.AddValue(toolPrefix + p.Name, p.GetGetMethod().Invoke(tool, new object[] { }));
                }
            }
            if (cleanupParams != null)
            {
                // Cleanup properties are stored flat under cleanupPrefix in the same stream, next
                // to the tool entries.
                System.Reflection.PropertyInfo[] properties = cleanupParams.GetType().GetProperties();
                foreach (System.Reflection.PropertyInfo p in properties)
                {
                    info.AddValue(cleanupPrefix + p.Name, p.GetGetMethod().Invoke(cleanupParams, new object[] { }));
                }
            }
        }

        #endregion
        #region ### PropertyChanged Support ###
        [field:NonSerializedAttribute]
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _PropertyChanged += value; }
            remove { _PropertyChanged -= value; }
        }
        [NonSerialized]
        private PropertyChangedEventHandler _PropertyChanged;

        /// <summary>
        /// Fires the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The name of the property which has been changed,
        /// which gets put into the events args.</param>
        private void OnPropertyChanged(string propertyName)
        {
            if (_PropertyChanged != null)
            {
                _PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Creates a new PropertyChangedEventHandler that just calls OnPropertyChanged.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        protected PropertyChangedEventHandler OnNestedPropertiesChangedEventHandler(String propertyName)
        {
            return (
                delegate(Object sender, PropertyChangedEventArgs e)
                {
                    OnPropertyChanged(propertyName + "." + e.PropertyName);
                }
                );
        }
        #endregion
        #region ### PropertyChanging Support ###
        [field: NonSerializedAttribute]
        public event PropertyChangingEventHandler PropertyChanging
        {
            add { _propertyChanging += value; }
            remove { _propertyChanging -= value; }
        }
        [NonSerialized]
        private PropertyChangingEventHandler _propertyChanging;

        /// <summary>
        /// Fires the PropertyChanging event.
        /// </summary>
        /// <param name="propertyName">The name of the property which is changing,
        /// which gets put into the events args.</param>
        public void OnPropertyChanging(string propertyName)
        {
            if (_propertyChanging != null)
            {
                _propertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        protected PropertyChangingEventHandler OnNestedPropertiesChangingEventHandler(String propertyName)
        {
            return (
                delegate(Object sender, PropertyChangingEventArgs e)
                {
                    OnPropertyChanging(propertyName + "." + e.PropertyName);
                }
                );
        }

        #endregion


        #region ### Extra Helper Methods ###

        /// <summary>
        /// Gets a list of toolchangers that can be used for engraving.
        /// </summary>
        public static IDictionary<Int32, ToolChangerType> GetEngravingToolChanger()
        {
            Dictionary<Int32, ToolChangerType> engTool = new Dictionary<Int32, ToolChangerType>();
            foreach (KeyValuePair<Int32, ToolChangerType> kvp in ToolChangerType.GetToolChanger())
            {
                if (VerifyTool(kvp.Value.ToolDefaults))
                {
                    engTool.Add(kvp.Key, kvp.Value);
                }
            }

            return engTool;
        }

        /// <summary>
        /// Determines if the args tool is passible for engraving operations.
        /// </summary>
        private static Boolean VerifyTool(ToolDefaults toolDefaults)
        {
            // Both parameters must be found, in any order, for the tool to count as usable for
            // engraving.
            bool hasDepth = false, hasXYFeedRate = false;
            foreach (ToolParameter p in toolDefaults.Parameters)
            {
                hasDepth = hasDepth || (p.Name == ToolParameter.Depth.Name);
                hasXYFeedRate = hasXYFeedRate || (p.Name == ToolParameter.XYFeedRate.Name);

                if (hasDepth && hasXYFeedRate)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Two strategies are equal when pattern, ramping flag and tool match. The fill angle
        /// counts only for IslandFill, and the ramping angle only when ramping is on. Overlap, lift
        /// and inlay settings are not compared. A null argument gives false.
        /// </summary>
        public static Boolean EqualStrategies(EngravingStrategy tps1, EngravingStrategy tps2)
        {
            if (tps1 == null || tps2 == null)
            {
                return false;
            }
            if (tps1.engravingPattern != tps2.engravingPattern)
            {
                return false;
            }
            // For any pattern other than IslandFill, strategies that differ only in angle compare
            // equal.
            if (tps1.engravingPattern == EngravingPattern.IslandFill &&
                tps1.engravingAngle != tps2.engravingAngle)
            {
                /* if the fill is island-fill and has a different angle then
                   not the same tool */
                return false;
            }

            if (tps1.hasRamping != tps2.hasRamping)
            {
                return false;
            }
            if (tps1.hasRamping && tps1.rampingAngle != tps2.rampingAngle)
            {
                return false;
            }
            return ToolTypeBuilder.EqualTools(tps1.Tool, tps2.Tool);
        }
        #endregion
    }
}
