/*
 * Holds one engraving job's settings: pattern, angles, overlap, ramping, inlay, cleanup pass and
 * starting depth. It also holds a cutting tool object of unknown type that it reaches only through
 * reflection. Assigning Tool unhooks the old tool's "...Changed" events and hooks the new tool's,
 * so each is re-raised as a "Tool.X" PropertyChanged. Around that swap the tool's cutting depth is
 * saved into lastCuttingDepth and written back into the new tool. Starting depth is stored
 * relative to a reference (surface, bottom, above bottom), converted through
 * Globals.WorkSheetThickness and clamped to the tool's depth. Custom serialization writes the
 * fields plus prefixed tool and cleanup properties, and the tool is rebuilt lazily on the first
 * read of Tool.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using SettingsData.Toolpathing;
using System.Runtime.Serialization;
using System.Reflection;
using System.Security.Permissions;
using CaldaRen.CustomTypeConverters;
using CaldaRen;
using CaldaRen.DelegateTypes;
using SettingsData.Engraving;

namespace SettingsData.Engraving
{
    [Serializable]
    [TypeDescriptionProvider(typeof(EngravingStrategyTypeDescriptionProvider))]
    
    public class EngravingStrategy : INotifyPropertyChanged, INotifyPropertyChanging, ISerializable
    {
        /// <summary>
        /// Put in front of each tool property name in the serialized entries, so SetSettings can
        /// pick the tool's values out of the same SerializationInfo that holds the plain fields.
        /// None of the plain keys written in GetObjectData start with it.
        /// </summary>
        private const string toolPrefix = "`tool`";
        /// <summary>
        /// Same scheme as toolPrefix, but for the CleanupPassParameters properties. The
        /// deserialization constructor replays these entries with SetSettings.
        /// </summary>
        private const string cleanupPrefix = "`cleanup`";
        /// <summary>
        /// The tool's type is not known at compile time. Every read or write of its depth, tool
        /// number, max depth per pass and pass count goes through reflection on its runtime type.
        /// </summary>
        private object tool = null;
        /// <summary>
        /// Key into the tool changer dictionary. deserializeCuttingTool uses it to rebuild the tool
        /// after loading, and the deserialization constructor requires it.
        /// </summary>
        private int toolChangerNumber;

        /// <summary>
        /// Delegates attached to the current tool's "...Changed" events by the Tool setter. Each
        /// one sits at the same index as its event name in handlerNames, so the next Tool
        /// assignment can detach them one by one.
        /// </summary>
        [NonSerialized]
        private EventHandler[] handlers;

        /// <summary>
        /// Event names that match handlers index by index. Both arrays are replaced together only
        /// when a non-null tool is assigned.
        /// </summary>
        [NonSerialized]
        private string[] handlerNames;

        /// <summary>
        /// Backing delegate for ToolChangerNumberChanged. onToolChangerNumberChanged invokes it on
        /// every ToolChangerNumber assignment.
        /// </summary>
        [NonSerialized]
        private EventHandler normalChanged;

        /// <summary>
        /// Backing delegate for ToolChangerNumberChanging.
        /// </summary>
        [NonSerialized]
        private EventHandler<ValueChangingEventArgs<int>> normalChanging;

        /// <summary>
        /// Backing delegate for HasInlayChanging. The HasInlay setter raises it before the value is
        /// stored.
        /// </summary>
        [NonSerialized]
        private EventHandler hasInlayChanging;

        /// <summary>
        /// Backing delegate for HasInlayChanged. The HasInlay setter raises it after the value is
        /// stored.
        /// </summary>
        [NonSerialized]
        private EventHandler hasInlayChanged;

        /// <summary>
        /// Written under the key "minimizeLifts". On load the key "borderLifts" is tried when that
        /// one is missing.
        /// </summary>
        private bool minimizeLifts;
        private EngravingPattern engravingPattern;
        /// <summary>
        /// Percentage of cut width. The Overlap setter keeps it strictly between 0 and 100. The
        /// deserialization constructor reads it without a fallback, so the key is required.
        /// </summary>
        private double overlap = 10;

        /// <summary>
        /// Defaults to true. The deserialization constructor also forces true when the key is
        /// absent.
        /// </summary>
        [OptionalField]
        private bool hasRamping = true;

        /// <summary>
        /// Degrees. The RampingAngle setter only accepts values strictly between 0 and 90.
        /// </summary>
        [OptionalField]
        private double rampingAngle = 45;
        [OptionalField]
        private double engravingAngle = 0;
        /// <summary>
        /// The instance created here is passed back through the CleanupPassParameters setter by the
        /// parameterless and ToolDefaults constructors, so its change events get forwarded.
        /// </summary>
        [OptionalField]
        private CleanupPassParameters cleanupParams = new CleanupPassParameters();

        /// <summary>
        /// Created once, lazily, by the CleanupPassParameters setter and then reused. That way "-="
        /// removes exactly the delegate that was added to the previous instance.
        /// </summary>
        [NonSerialized]
        private PropertyChangingEventHandler nestedPropertyChanging;

        /// <summary>
        /// Forwards cleanup PropertyChanged as "CleanupPassParameters.X". Like
        /// nestedPropertyChanging, it is created once and reused.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler nestedPropertyChanged;


        /// <summary>
        /// Raised through onHasCleanupChanged whenever the cleanup parameters report
        /// HasCleanupPassChanged.
        /// </summary>
        [NonSerialized]
        private EventHandler hasCleanupChanged;
        [OptionalField]
        private EngravingType engravingType;

        [OptionalField]
        private CornerType cornerType;

        [OptionalField]
        private string layerName;

        [OptionalField]
        private string materialName = null;

        /// <summary>
        /// Null means no thickness was recorded. The deserialization constructor leaves it null
        /// when the stored value is missing or null.
        /// </summary>
        [OptionalField]
        private double? materialThickness = null;

        /// <summary>
        /// Its meaning depends on startingDepthReference. StartingDepthAbsolute converts it to a
        /// depth below the surface using Globals.WorkSheetThickness.
        /// </summary>
        [OptionalField]
        private double startingDepthRelative = 0;

        /// <summary>
        /// Backing delegate for StartingDepthRelativeChanging. Any subscriber can cancel through
        /// the Cancel flag on the event args.
        /// </summary>
        [NonSerialized]
        private EventHandler<ValueChangingEventArgs<double>> startingDepthChanging;

        [NonSerialized]
        private EventHandler startingDepthChanged;

        /// <summary>
        /// Backing delegate for StartingDepthReferenceChanging. It is cancelable in the same way.
        /// </summary>
        [NonSerialized]
        private EventHandler<ValueChangingEventArgs<ToolpathingStrategy.DepthRelativeLocation>> startingRelativeChanging;

        [NonSerialized]
        private EventHandler startingRelativeChanged;

        /// <summary>
        /// Defaults to FromSurface, and the OnDeserializing callback resets it to the same value.
        /// </summary>
        [OptionalField]
        private ToolpathingStrategy.DepthRelativeLocation startingDepthReference =
            ToolpathingStrategy.DepthRelativeLocation.FromSurface;


        [OptionalField]
        private bool inlay;

        /// <summary>
        /// Only ResetMaterialDepth reads this. When it equals FromSurface, a change in material
        /// thickness leaves the tool depth alone. The setter raises no events.
        /// </summary>
        [OptionalField]
        private ToolpathingStrategy.DepthRelativeLocation depthReference;

        /// <summary>
        /// The material thickness that the current cutting depth was set against.
        /// ResetMaterialDepth shifts the depth by the difference between this value and the new
        /// thickness.
        /// </summary>
        [OptionalField]
        private double lastMaterialThickness = 0;

        /// <summary>
        /// Cached tool cutting depth that survives tool swaps. InitialPropertyChanging captures it
        /// from the old tool, and InitialPropertyChanged pushes it into the new one.
        /// </summary>
        [OptionalField]
        private double lastCuttingDepth;

        [OptionalField]
        private double inlayChamferRadius = 0;

        [OptionalField]
        private double inlayOverlap = 0;

        /// <summary>
        /// While true, the Tool setter neither reads the old tool's depth nor writes
        /// lastCuttingDepth into the new tool. A freshly generated, duplicated or rebuilt tool
        /// therefore keeps its own depth.
        /// </summary>
        [NonSerialized]
        private bool loading;

        /// <summary>
        /// The SerializationInfo kept from the deserialization constructor. deserializeCuttingTool
        /// later replays the tool-prefixed entries from it.
        /// </summary>
        private SerializationInfo serializedData = null;
        /// <summary>
        /// When true, the first read of Tool rebuilds the tool from serializedData.
        /// deserializeCuttingTool clears it first, so the Tool reads inside that method do not
        /// recurse.
        /// </summary>
        private bool needsDeserialization = false;

        /// <summary>
        /// Backing delegate for PropertyChanged. Each constructor also adds its own handler here,
        /// so nested "Tool.X" notifications reach the strategy itself.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// Backing delegate for PropertyChanging, raised by OnPropertyChanging.
        /// </summary>
        [NonSerialized]
        private PropertyChangingEventHandler propertyChanging;

        /// <summary>Initializes a new instance of the <see cref="EngravingStrategy"/> class.</summary>
        public EngravingStrategy()
        {
            // Passing the field through its own setter hooks the instance's PropertyChanged,
            // PropertyChanging and HasCleanupPassChanged.
            CleanupPassParameters = cleanupParams;
            // Seeds the reference thickness from the worksheet material when one exists. Otherwise
            // lastMaterialThickness stays 0.
            if (Globals.GetWorkSheetMaterial() != null)
                LastMaterialThickness = Globals.GetWorkSheetMaterial().Thickness;

            // This handler is added before any outside subscriber can attach, so it runs first in
            // the invocation list.
            propertyChanged += new PropertyChangedEventHandler(
                delegate(object o, PropertyChangedEventArgs e)
                {
                    // Reacts only to a change reported under the name "Tool." plus the depth
                    // parameter name. It records the tool's depth and re-clamps the starting
                    // depth.
                    if (e.PropertyName == "Tool." + ToolParameter.Depth.Name)
                    {
                        // Reads the tool field rather than Tool, so this handler does not trigger
                        // the lazy rebuild.
                        this.lastCuttingDepth = (double)ToolParameter.GetPropertyValue(tool, ToolParameter.Depth.Name, typeof(double));
                        this.CheckStartingDepth();
                    }
                });
        }

        /// <summary>Initializes a new instance of the <see cref="EngravingStrategy"/> class.</summary>
        /// <param name="other">The other EngravingStrategy.</param>
        public EngravingStrategy(EngravingStrategy_Proto_2_0 other)
        {
            // loading is on while the tool is created, so lastCuttingDepth (still 0 here) is not
            // pushed into the new tool.
            this.loading = true;

            // Through the setter, a number found among the engraving tools generates a matching
            // tool and is stored. Any other number leaves toolChangerNumber at 0.
            this.ToolChangerNumber = other.ToolChangerNumber;

            if (other.Tool_Proto != null)
            {
                // Replaces any tool generated by the ToolChangerNumber assignment with one
                // recreated from the stored tool data.
                this.Tool = ToolpathingStrategy.RecreateTool(other.Tool_Proto, false);
            }
            this.loading = false;

            // Gives this strategy its own cleanup instance, passed through the setter so its
            // events are forwarded here.
            this.CleanupPassParameters = new CleanupPassParameters(other.CleanupPassParameters);

            this.CornerType = other.CornerType;
            this.EngravingAngle = other.EngravingAngle;
            this.EngravingPattern = other.EngravingPattern;
            // A stored value of zero is replaced with EngravingType.None.
            this.EngravingType = (EngravingType)other.EngravingType;
            if (this.EngravingType == 0)
                this.EngravingType = SettingsData.Engraving.EngravingType.None;

            this.HasInlay = other.HasInlay;
            this.HasRamping = other.HasRamping;
            this.InlayChamferRadius = other.InlayChamferRadius;
            this.InlayOverlap = other.InlayOverlap;
            this.LayerName = other.LayerName;
            this.MaterialName = other.MaterialName;
            this.MaterialThickness = other.MaterialThickness;
            this.MinimizeLifts = other.MinimizeLifts;
            this.Overlap = other.Overlap;
            this.RampingAngle = other.RampingAngle;
            // These fields are set directly, bypassing the clamping in StartingDepthRelative and
            // every change event, so the copied values are kept exactly as stored.
            this.lastCuttingDepth = other.LastCuttingDepth;
            this.lastMaterialThickness = other.LastMaterialThickness;
            this.depthReference = other.DepthReference;
            this.startingDepthRelative = other.StartingDepthRelative;
            this.startingDepthReference = (ToolpathingStrategy.DepthRelativeLocation)other.StartingDepthReference;

            // Added after all the copies, so none of the property sets above can overwrite the
            // copied lastCuttingDepth or trigger clamping.
            this.propertyChanged += new PropertyChangedEventHandler(
                delegate(object o, PropertyChangedEventArgs e)
                {
                    if (e.PropertyName == "Tool." + ToolParameter.Depth.Name)
                    {
                        this.lastCuttingDepth = (double)ToolParameter.GetPropertyValue(tool, ToolParameter.Depth.Name, typeof(double));
                        this.CheckStartingDepth();
                    }
                });
        }

        /// <summary>Initializes a new instance of the <see cref="EngravingStrategy"/> class.</summary>
        /// <param name="other">The other EngravingStrategy.</param>
        public EngravingStrategy(EngravingStrategy other)
        {
            if (other == null)
                throw new ArgumentNullException("other");
            // While loading is on, the duplicated tool keeps whatever depth Duplicate gave it, and
            // no depth is copied into lastCuttingDepth.
            this.loading = true;

            // Through the setter this may generate a tool from the engraving tool changer. The
            // Duplicate call below replaces it when the source has a tool.
            ToolChangerNumber = other.ToolChangerNumber;

            if (other.Tool != null)
                this.Tool = ToolTypeBuilder.Duplicate(other.Tool);
            this.loading = false;

            // Copies the cleanup settings into a new instance, so changes on the copy are not
            // forwarded to the source.
            this.CleanupPassParameters = new CleanupPassParameters(other.CleanupPassParameters);
            
            this.CornerType = other.CornerType;
            this.EngravingAngle = other.EngravingAngle;
            this.EngravingPattern = other.EngravingPattern;
            this.EngravingType = other.EngravingType;
            this.HasInlay = other.HasInlay;
            this.HasRamping = other.HasRamping;
            this.InlayChamferRadius = other.InlayChamferRadius;
            this.InlayOverlap = other.InlayOverlap;
            this.LayerName = other.LayerName;
            this.MaterialName = other.MaterialName;
            this.MaterialThickness = other.MaterialThickness;
            this.MinimizeLifts = other.MinimizeLifts;
            this.Overlap = other.Overlap;
            this.RampingAngle = other.RampingAngle;
            // The source's private fields are read directly, so no StartingDepthRelative clamping
            // or events take place.
            this.lastCuttingDepth = other.lastCuttingDepth;
            this.lastMaterialThickness = other.lastMaterialThickness;
            this.depthReference = other.depthReference;
            this.startingDepthReference = other.startingDepthReference;
            this.startingDepthRelative = other.startingDepthRelative;

            this.propertyChanged += new PropertyChangedEventHandler(
                delegate(object o, PropertyChangedEventArgs e)
                {
                    if (e.PropertyName == "Tool." + ToolParameter.Depth.Name)
                    {
                        this.lastCuttingDepth = (double)ToolParameter.GetPropertyValue(tool, ToolParameter.Depth.Name, typeof(double));
                        this.CheckStartingDepth();
                    }
                });

            // Makes the copy's tool depth equal the source tool's depth, whatever Duplicate
            // copied. If this raises the tool's depth Changed event, the handler above refreshes
            // lastCuttingDepth and re-clamps the starting depth.
            if (this.Tool != null && other.Tool != null)
            {
                PropertyInfo cuttingDepthPInfo = Tool.GetType().GetProperty(ToolParameter.Depth.Name);
                if (cuttingDepthPInfo != null)
                {
                    cuttingDepthPInfo.SetValue(Tool, cuttingDepthPInfo.GetValue(other.Tool, null), null);
                }
            }

        }

        /// <summary>Initializes a new instance of the <see cref="EngravingStrategy"/> class.</summary>
        /// <param name="defaults">The tool defaults.</param>
        public EngravingStrategy(ToolDefaults defaults)
        {
            // Runs before the null check on defaults, so the reference thickness is read even when
            // the constructor then throws.
            if (Globals.GetWorkSheetMaterial() != null)
                LastMaterialThickness = Globals.GetWorkSheetMaterial().Thickness;

            if (defaults == null)
                throw new ArgumentNullException("defaults");
            CleanupPassParameters = cleanupParams;
            this.loading = true;
            // Generated while loading is on, so the tool keeps the depth from its defaults.
            Tool = ToolTypeBuilder.GenerateTool(defaults, false);
            this.loading = false;

            bool xyNumberFound = false;
            int xyNumber = -1;
            // Parameters and NormalDefaults are matched by index. The tool number counts only if
            // the stored default is a boxed int; a value of any other type does not match.
            for (int i = 0; i < defaults.Parameters.Count; i++)
            {
                if (defaults.Parameters[i].Name == SettingsData.Toolpathing.ToolParameter.ToolNumber.Name &&
                    defaults.NormalDefaults[i] != null &&
                    defaults.NormalDefaults[i].GetType() == typeof(int))
                {
                    xyNumberFound = true;
                    xyNumber = (int)defaults.NormalDefaults[i];
                    break;
                }
            }

            if (xyNumberFound)
                this.toolChangerNumber = xyNumber;
            else
                throw new InvalidOperationException("Bad ToolDefaults: The XY Tool number is not specified in ToolDefaults");

            
            propertyChanged += new PropertyChangedEventHandler(
                delegate(object o, PropertyChangedEventArgs e)
                {
                    if (e.PropertyName == "Tool." + ToolParameter.Depth.Name)
                    {
                        this.lastCuttingDepth = (double)ToolParameter.GetPropertyValue(tool, ToolParameter.Depth.Name, typeof(double));
                        this.CheckStartingDepth();
                    }
                });
        }
        /// <summary>Initializes a new instance of the <see cref="EngravingStrategy"/> class.</summary>
        /// <param name="info">The Serialize info.</param>
        /// <param name="context">The streaming context.</param>
        public EngravingStrategy(SerializationInfo info, StreamingContext context)
        {
            // This read and the read of "overlap" below have no fallback. If either key is
            // missing, the SerializationException escapes the constructor.
            toolChangerNumber = info.GetInt32("toolChangerNumber");
            // Each optional key that is missing leaves the field at its initializer value unless
            // the catch block sets another default.
            try { cornerType = (CornerType)info.GetInt32("cornerType"); }
            catch (SerializationException) { }

            try { engravingAngle = info.GetDouble("engravingAngle"); }
            catch (SerializationException) { }

            // A missing pattern becomes IslandFill rather than the enum's zero value.
            try { engravingPattern = (EngravingPattern)info.GetInt32("engravingPattern");}
            catch (SerializationException) { engravingPattern = SettingsData.Engraving.EngravingPattern.IslandFill; }
            
            try{engravingType = (EngravingType)info.GetInt32("engravingType"); }
            catch (SerializationException) { }

            try { inlay = info.GetBoolean("inlay"); }
            catch (SerializationException) { }

            try { hasRamping = info.GetBoolean("hasRamping"); }
            catch (SerializationException) { hasRamping = true; }

            try { inlayChamferRadius = info.GetDouble("inlayChamferRadius"); }
            catch (SerializationException) { }

            try { inlayOverlap = info.GetDouble("inlayOverlap"); }
            catch (SerializationException) { }

            // A missing thickness falls back to the current worksheet material's thickness, when
            // there is one.
            try { lastMaterialThickness = info.GetDouble("lastMaterialThickness"); }
            catch (SerializationException)
            {
                if (Globals.GetWorkSheetMaterial() != null)
                    lastMaterialThickness = Globals.GetWorkSheetMaterial().Thickness;
            }

            try { layerName = info.GetString("layerName"); }
            catch (SerializationException) { }

            try { materialName = info.GetString("materialName"); }
            catch (SerializationException) { }

            // A null stored value, or a missing one, leaves materialThickness null.
            try { materialThickness = info.GetDouble("materialThickness"); }
            catch (ArgumentNullException)
            { }
            catch (SerializationException) { }

            try { minimizeLifts = info.GetBoolean("minimizeLifts"); }
            catch (SerializationException)
            {
              // Fallback key read only when "minimizeLifts" is absent. If both are missing, the
              // field stays false.
              try {  minimizeLifts = info.GetBoolean("borderLifts"); }
              catch (SerializationException) {}
            }

            try { rampingAngle = info.GetDouble("rampingAngle"); }
            catch (SerializationException) { rampingAngle = 45.0; }

            // A missing depth reference defaults to FromBottom, not the enum's zero value.
            try { depthReference = (ToolpathingStrategy.DepthRelativeLocation)info.GetInt32("depthReference"); }
            catch (SerializationException) { depthReference = ToolpathingStrategy.DepthRelativeLocation.FromBottom; }

            overlap = info.GetDouble("overlap");

            try { startingDepthReference = (ToolpathingStrategy.DepthRelativeLocation)info.GetInt32("startingDepthReference"); }
            catch (SerializationException) { startingDepthReference = ToolpathingStrategy.DepthRelativeLocation.FromSurface; }

            try { startingDepthRelative = info.GetDouble("startingDepthRelative"); }
            catch (SerializationException) {}

            // The tool is not rebuilt here. The info is kept, and the first read of Tool calls
            // deserializeCuttingTool.
            this.needsDeserialization = true;
            this.serializedData = info;

            // A new instance receives every cleanup-prefixed entry. The result of SetSettings is
            // ignored, so entries applied before a mismatch stay set. Only HasCleanupPassChanged
            // gets hooked below, since the CleanupPassParameters setter is not used here.
            this.cleanupParams = new CleanupPassParameters();
            this.SetSettings(cleanupPrefix, cleanupParams, info);


            SetCleanupPassParametersDefaults();
            
            try
            {
                // Reading Tool in the catch block below triggers the lazy tool rebuild
                // immediately, because needsDeserialization is already true.
                lastCuttingDepth = info.GetDouble("lastCuttingDepth");
            }
            catch (SerializationException)
            {
                if (Tool != null)
                {
                    PropertyInfo cuttingDepthPInfo;
                    if (null != (cuttingDepthPInfo = Tool.GetType().GetProperty(ToolParameter.Depth.Name)))
                    {
                        // The unboxing cast requires the tool's depth property to be of type
                        // double.
                        lastCuttingDepth = (double)cuttingDepthPInfo.GetValue(Tool, null); 
                    } 
                    else
                        lastCuttingDepth = Globals.WorkSheetThickness;
                }
                else
                    lastCuttingDepth = Globals.WorkSheetThickness;
            }

            // Added last, so the rebuild above cannot run the handler while the fields are still
            // being filled.
            propertyChanged += new PropertyChangedEventHandler(
                    delegate(object o, PropertyChangedEventArgs e)
                    {
                        if (e.PropertyName == "Tool." + ToolParameter.Depth.Name)
                        {
                            this.lastCuttingDepth = (double)ToolParameter.GetPropertyValue(tool, ToolParameter.Depth.Name, typeof(double));
                            this.CheckStartingDepth();
                        }
                    });
        }

        /// <summary>Gets or sets the layer name.</summary>
        /// <value>The layer name.</value>
        [Browsable(false)]
        public string LayerName
        {
            get { return layerName; }
            set { layerName = value; }
        }

        /// <summary>Gets or sets the name of the material.</summary>
        /// <value>The name of the material.</value>
        [Browsable(false)]
        public string MaterialName
        {
            get { return materialName; }
            set { materialName = value; }
        }

        /// <summary>Gets or sets the material thickness.</summary>
        /// <value>The material thickness.</value>
        [Browsable(false)]
        public double? MaterialThickness
        {
            get { return materialThickness; }
            set { materialThickness = value; }
        }

        /// <summary>
        /// Sets the Type of Engraving (Fill or Outline or double-cut fill)
        /// </summary>
        [Browsable(false)]
        public EngravingType EngravingType
        {
            get { return engravingType; }
            // Always raises PropertyChanged, even when the value is unchanged. No PropertyChanging
            // is raised.
            set
            {
                engravingType = value;
                OnPropertyChanged("EngravingType");
            }
        }

        [Browsable(false)]
        /// <summary>
        /// <para>Occurs when the Has Inlay property is changing.</para>
        /// <para>Function signature: void (object sender, EventHandler e)</para></summary>
        public event System.EventHandler HasInlayChanging
        {
            [System.Diagnostics.DebuggerStepThrough()]
            add { hasInlayChanging += value; }
            [System.Diagnostics.DebuggerStepThrough()]
            remove { hasInlayChanging -= value; }
        }

        [Browsable(false)]
        /// <summary>
        /// <para>Occurs when the Has Inlay property has changed.</para>
        /// <para>Function signature: void (object sender, EventHandler e)</para></summary>
        public event System.EventHandler HasInlayChanged
        {
            [System.Diagnostics.DebuggerStepThrough()]
            add { hasInlayChanged += value; }
            [System.Diagnostics.DebuggerStepThrough()]
            remove { hasInlayChanged -= value; }
        }

        [Browsable(false)]
        /// <summary>
        /// <para>Occurs when the Starting Depth Relative property is changing.</para>
        /// <para>Function signature: void (object sender, ValueChangingEventHandler&lt;double&gt; e)</para></summary>
        public event System.EventHandler<ValueChangingEventArgs<double>> StartingDepthRelativeChanging
        {
            [System.Diagnostics.DebuggerStepThrough()]
            add { startingDepthChanging += value; }
            [System.Diagnostics.DebuggerStepThrough()]
            remove { startingDepthChanging -= value; }
        }

        [Browsable(false)]
        /// <summary>
        /// <para>Occurs when the Starting Depth Relative property has been changed.</para>
        /// <para>Function signature: void (object sender, EventHandler e)</para></summary>
        public event System.EventHandler StartingDepthRelativeChanged
        {
            [System.Diagnostics.DebuggerStepThrough()]
            add { startingDepthChanged += value; }
            [System.Diagnostics.DebuggerStepThrough()]
            remove { startingDepthChanged -= value; }
        }

        [Browsable(false)]
        /// <summary>
        /// <para>Occurs when the Starting Depth Location property is changing.</para>
        /// <para>Function signature: void (object sender, ValueChangingEventHandler&lt;DepthRelativeLocation&gt; e)</para></summary>
        public event System.EventHandler<ValueChangingEventArgs<ToolpathingStrategy.DepthRelativeLocation>> StartingDepthReferenceChanging
        {
            [System.Diagnostics.DebuggerStepThrough()]
            add { startingRelativeChanging += value; }
            [System.Diagnostics.DebuggerStepThrough()]
            remove { startingRelativeChanging -= value; }
        }

        [Browsable(false)]
        /// <summary>
        /// <para>Occurs when the Starting Depth Location property has been changed.</para>
        /// <para>Function signature: void (object sender, EventHandler e)</para></summary>
        public event System.EventHandler StartingDepthReferenceChanged
        {
            [System.Diagnostics.DebuggerStepThrough()]
            add { startingRelativeChanged += value; }
            [System.Diagnostics.DebuggerStepThrough()]
            remove { startingRelativeChanged -= value; }
        }

        /// <summary>Gets or sets a value indicating whether the engraving has a ramped entry-point.</summary>
        /// <value><c>true</c> if uses ramped entry; otherwise, <c>false</c>.</value>
        [Category("2. Engraving Settings")]
        [Description("Determines whether the cutting head ramps into the material or enters vertically.")]
        [TypeConverter(typeof(YesNoConverter))]
        [DisplayName("(f) Has a Ramped Entry?")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool HasRamping
        {
            get { return hasRamping; }
            set
            {
                // PropertyChanged is raised only when the value actually differs.
                if (value != hasRamping)
                {
                    hasRamping = value;
                    OnPropertyChanged("HasRamping");
                }
            }
        }

        /// <summary>Gets or sets the ramping angle.</summary>
        /// <value>The ramping angle.</value>
        [Category("2. Engraving Settings")]
        [Description("The downwards angle at which the cutting head should start any new engraving incision.")]
        [DisplayName("(g) Ramping Angle (degrees)")]
        [Browsable(true)]
        [DefaultValue(45.0)]
        [TypeConverter(typeof(TwoDigitConverter))]
        [Custom("The cut angle of V cutter, eg. 90deg cutter profile has 45deg cut angle.", "(g) Cut Angle (degrees)")]
        public double RampingAngle
        {
            get { return rampingAngle; }
            set
            {
                // Values at or outside 0 and 90, or NaN, are silently dropped with no event. For
                // example, 90 is ignored and 45 is stored.
                if (value > 0 && value < 90 && !double.IsNaN(value))
                {
                    rampingAngle = value;
                    OnPropertyChanged("RampingAngle");
                }
            }
        }

        /// <summary>
        /// Sets the type of corners
        /// </summary>
        [Browsable(true)]
        [Category("2. Engraving Settings")]
        [DefaultValue(CornerType.Sharp)]
        [DisplayName("(h) Corner Type")]
        [Description("")]
        public CornerType CornerType
        {
            get { return this.cornerType; }
            set
            {
                // Always raises PropertyChanged, with no check for an unchanged value.
                this.cornerType = value;
                this.OnPropertyChanged("CornerType");
            }
        }

        /// <summary>Gets or sets the toolchanger # of the cutting tool to be used.</summary>
        /// <value>The toolchanger #.</value>
        [Browsable(false)]
        public int ToolChangerNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return toolChangerNumber; }
            set
            {
                // The number is stored only when it differs and setToolByNumber found it among the
                // engraving tools. For example, with the current number 3, setting 7 when 7 is not
                // an engraving tool writes 3 into the tool's number property and keeps 3 here.
                if (value != toolChangerNumber && setToolByNumber(value))
                {
                    this.toolChangerNumber = value;
                }
                // Both events fire on every assignment, including when the number was rejected or
                // unchanged.
                onToolChangerNumberChanged();
                OnPropertyChanged("ToolChangerNumber");
            }
        }

        /// <summary>Gets or sets the cutting tool.</summary>
        /// <value>The tool.</value>
        [Browsable(false)]
        public object Tool
        {
            get
            {
                // Lazy rebuild after deserialization. loading stays on so the rebuilt tool keeps
                // its saved depth.
                if (needsDeserialization)
                {
                    this.loading = true;
                    deserializeCuttingTool();
                    this.loading = false;
                }
                return tool;
            }
            set
            {
                // Before the swap this captures the old tool's depth into lastCuttingDepth (unless
                // loading) and unhooks its tool number listener.
                InitialPropertyChanging();
                if (tool != null && handlers != null)
                {
                    // Removes each handler by its stored event name. handlers and handlerNames
                    // must stay the same length and in the same order.
                    for (int i = 0; i < handlers.Length; i++)
                    {
                        tool.GetType().GetEvent(handlerNames[i]).RemoveEventHandler(tool, handlers[i]);
                    }
                }
                tool = value;

                if (tool != null)
                {
                    List<EventHandler> toolHandlers = new List<EventHandler>();
                    List<string> toolHandlerNames = new List<string>();
                    foreach (EventInfo eventInfo in tool.GetType().GetEvents())
                    {
                        // Only events that end in "Changed" and use plain EventHandler are
                        // forwarded. An event named XChanged loses its 7-character suffix and is
                        // re-raised as PropertyChanged "Tool.X".
                        if (eventInfo.Name.EndsWith("Changed") && eventInfo.EventHandlerType == typeof(EventHandler))
                        {
                            toolHandlerNames.Add(eventInfo.Name);
                            EventHandler handler = OnNestedPropertiesChangedEventHandler("Tool", eventInfo.Name.Substring(0, eventInfo.Name.Length - 7));
                            toolHandlers.Add(handler);
                            eventInfo.AddEventHandler(tool, handler);
                        }
                    }
                    handlers = toolHandlers.ToArray();
                    handlerNames = toolHandlerNames.ToArray();
                }

                // After the swap this writes lastCuttingDepth into the new tool (unless loading)
                // and hooks its tool number event. For example, an old tool at depth 0.5 hands 0.5
                // to the new tool.
                InitialPropertyChanged();
                OnPropertyChanged("Tool");
            }
        }

        /// <summary>
        /// Counterpart of InitialPropertyChanging. It carries the cached depth into the tool that
        /// was just assigned. Writing the depth may raise the tool's depth event, which reaches the
        /// constructor handler and re-clamps the starting depth.
        /// </summary>
        private void InitialPropertyChanged()
        {
            if (tool != null)
            {
                if (!loading)
                {
                    PropertyInfo cuttingDepthPInfo = tool.GetType().GetProperty(ToolParameter.Depth.Name);
                    if (cuttingDepthPInfo != null)
                    {
                        cuttingDepthPInfo.SetValue(tool, lastCuttingDepth, null);
                    }
                }
                detectDepthChange();
            }
        }

        /// <summary>
        /// Runs before the tool field is replaced, so it still sees the outgoing tool. Tools
        /// without a depth property leave lastCuttingDepth unchanged.
        /// </summary>
        private void InitialPropertyChanging()
        {
            if (tool != null)
            {
                if (!loading)
                {
                    PropertyInfo cuttingDepthPInfo = tool.GetType().GetProperty(ToolParameter.Depth.Name);
                    if (cuttingDepthPInfo != null)
                    {
                        lastCuttingDepth = (double)cuttingDepthPInfo.GetValue(tool, null);
                    }
                }

                forgetDepthChange();
            }
        }

        private void onToolChangerNumberChanged()
        {
            if (normalChanged != null)
            {
                normalChanged.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns true only when the number belongs to a tool changer entry whose defaults declare
        /// the XY feed rate. In that case a new tool is generated from those defaults and assigned
        /// through the Tool setter, with the depth carried over unless loading.
        /// </summary>
        private bool setToolByNumber(int value)
        {
            IDictionary<int, ToolChangerType> dict = EngravingStrategy.GetEngravingToolChanger();
            if (dict.ContainsKey(value))
            {
                //engraving tool changer
                Tool = ToolTypeBuilder.GenerateTool(dict[value].ToolDefaults, false);
                return true;
            }
            else
            {               //use the number on this tool
                if (tool != null)
                {
                    // Writes the current, unchanged number back into the existing tool, so the
                    // tool's own number stays consistent with ToolChangerNumber.
                    tool.GetType().GetProperty(ToolParameter.ToolNumber.Name).SetValue(tool, toolChangerNumber, null);
                }
                return false;
            }
        }

        private void onHasCleanupChanged()
        {
            if (hasCleanupChanged != null)
            {
                hasCleanupChanged.Invoke(this, EventArgs.Empty);
            }
        }

        private void onHasInlayChanged()
        {
            if (hasInlayChanged != null)
            {
                hasInlayChanged.Invoke(this, EventArgs.Empty);
            }
        }
        private void onHasInlayChanging()
        {
            if (hasInlayChanging != null)
            {
                hasInlayChanging.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Returns a PropertyChangedEventHandler that chains nested properties.</summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="nestedPropertyName">Name of the nested property.</param>
        /// <returns>A PropertyChangedEventHandler for the object.</returns>
        protected EventHandler OnNestedPropertiesChangedEventHandler(string propertyName, string nestedPropertyName)
        {
            // The closure captures both names. Every call of the returned handler raises
            // "propertyName.nestedPropertyName" on this strategy.
            return delegate(object o, EventArgs e)
            {
                this.OnPropertyChanged(propertyName + "." + nestedPropertyName);
            };
        }

        /// <summary>Accounts for a change in material depth.</summary>
        /// <param name="depth">Thickness of the new material.</param>
        public void ResetMaterialDepth(double depth)
        {
            // Does nothing when the thickness is unchanged or depth is measured from the surface.
            // In both cases LastMaterialThickness is not updated either.
            if (depth != LastMaterialThickness && depthReference != ToolpathingStrategy.DepthRelativeLocation.FromSurface)
            {
                // For example, if LastMaterialThickness is 10 and depth is 12, the difference is 2
                // and a tool depth of 8 becomes 10.
                double difference = depth - LastMaterialThickness;
                PropertyInfo cuttingDepthPInfo = null;
                double cuttingDepth;
                if (Tool != null)
                    cuttingDepthPInfo = Tool.GetType().GetProperty(ToolParameter.Depth.Name);
                if (cuttingDepthPInfo != null)
                {
                    cuttingDepth = (double)cuttingDepthPInfo.GetValue(Tool, null) + difference;
                    // If the tool raises its depth event here, the constructor handler refreshes
                    // lastCuttingDepth from the new value.
                    cuttingDepthPInfo.SetValue(Tool, cuttingDepth, null);
                }
                else        //use our known setting of cutting depth
                {
                    // Without a tool depth property, the cached depth is shifted instead, so a
                    // later tool still receives the adjusted value.
                    lastCuttingDepth += difference;
                    cuttingDepth = this.lastCuttingDepth;
                }

                double maxDepthPerPass = 0;
                if (Tool != null)
                {
                    // The variable is reused, now for the max depth per pass property.
                    // maxDepthPerPass stays 0 when that property is missing, and then the pass
                    // count is not touched.
                    cuttingDepthPInfo = Tool.GetType().GetProperty(ToolParameter.MaxDepthPerPass.Name);
                    if (cuttingDepthPInfo != null)
                    {
                        maxDepthPerPass = (double)cuttingDepthPInfo.GetValue(Tool, null);
                    }

                    if (maxDepthPerPass > 0)
                    {
                        // For example, depth 10 with 3 per pass gives ceil(3.33) = 4 passes. A
                        // depth of zero or less gives 0 or a negative count, so it is raised to 1.
                        int passes = (int)Math.Ceiling(cuttingDepth / maxDepthPerPass);
                        if (passes < 1) passes = 1;
                        cuttingDepthPInfo = Tool.GetType().GetProperty(ToolParameter.NumberOfPasses.Name);
                        if (cuttingDepthPInfo != null)
                        {
                            cuttingDepthPInfo.SetValue(Tool, passes, null);
                        }
                    }
                }

                // Recorded last, so a second call with the same thickness does nothing.
                LastMaterialThickness = depth;
                // A deeper or shallower cut can push the starting depth past the tool depth, so it
                // is re-clamped here.
                CheckStartingDepth();
            }
        }

        private void detectDepthChange()
        {
            // Subscribes to the tool's event named after the tool number parameter plus "Changed",
            // which routes to UserSetDepthChanged. Tools without that event are skipped.
            EventInfo depthEventProperty = tool.GetType().GetEvent(ToolParameter.ToolNumber.Name + "Changed");
            if (depthEventProperty != null)
            {
                depthEventProperty.AddEventHandler(tool, 
                new EventHandler(UserSetDepthChanged));
            }
        }

        private void forgetDepthChange()
        {
            EventInfo depthEventProperty = tool.GetType().GetEvent(ToolParameter.ToolNumber.Name + "Changed");
            if (depthEventProperty != null)
            {
                // A new delegate to the same instance method compares equal to the one added
                // earlier, so removal works without storing it.
                depthEventProperty.RemoveEventHandler(tool, 
                new EventHandler(UserSetDepthChanged));
            }
        }

        void UserSetDepthChanged(object sender, EventArgs e)
        {
            // Pulls the number now set on the tool into ToolChangerNumber. If it names another
            // engraving tool, this replaces the tool entirely.
            this.ToolChangerNumber = (int)ToolParameter.GetPropertyValue(tool, ToolParameter.ToolNumber.Name, typeof(int));
            // Raised under the tool number parameter's name, separately from the
            // "ToolChangerNumber" notification the setter already sent.
            this.OnPropertyChanged(ToolParameter.ToolNumber.Name);
        }

        /// <summary>
        /// Each call adds one more subscription on the current cleanupParams instance.
        /// </summary>
        private void SetCleanupPassParametersDefaults()
        {
            cleanupParams.HasCleanupPassChanged += new EventHandler(cleanupParams_HasCleanupPassChanged);
        }

        /// <summary>
        /// Keeps the starting depth no deeper than the tool's cutting depth. For example, a
        /// starting depth of 5 with a tool depth of 3 becomes 3 through the StartingDepthAbsolute
        /// setter, which also raises the change events.
        /// </summary>
        private void CheckStartingDepth()
        {
            if (Tool != null)
            {
                PropertyInfo toolDepthProperty = Tool.GetType().GetProperty(ToolParameter.Depth.Name);
                if (toolDepthProperty != null)
                {
                    double cuttingDepth = (double)ToolParameter.GetPropertyValue(Tool, ToolParameter.Depth.Name, typeof(double));
                    if (StartingDepthAbsolute > cuttingDepth)
                        StartingDepthAbsolute = cuttingDepth;
                }
            }
        }

        private void onStartingDepthChanged()
        {
            if (startingDepthChanged != null)
            {
                startingDepthChanged.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns the Cancel flag left on the shared args after every subscriber has run. Without
        /// subscribers it returns false, so the change proceeds.
        /// </summary>
        private bool onStartingDepthChanging(double depth)
        {
            if (startingDepthChanging != null)
            {
                var e = new ValueChangingEventArgs<double>();
                e.Value = depth;
                startingDepthChanging.Invoke(this, e);
                return e.Cancel;
            }
            return false;
        }

        private void onStartingRelativeChanged()
        {
            if (startingRelativeChanged != null)
            {
                startingRelativeChanged.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same cancel scheme as onStartingDepthChanging, for a change of reference location.
        /// </summary>
        private bool onStartingRelativeChanging(ToolpathingStrategy.DepthRelativeLocation location)
        {
            if (startingRelativeChanging != null)
            {
                var e = new ValueChangingEventArgs<ToolpathingStrategy.DepthRelativeLocation>();
                e.Value = location;
                startingRelativeChanging.Invoke(this, e);
                return e.Cancel;
            }
            return false;
        }

        /// <summary>
        /// Deserializing callback that puts startingDepthReference back to FromSurface.
        /// </summary>
        [OnDeserializing]
        private void ResetDefaultValue(StreamingContext info)
        {
            this.startingDepthReference = ToolpathingStrategy.DepthRelativeLocation.FromSurface;
        }

        /// <summary>
        /// Populates the serialization info with the data of this strategy.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            // Every key written here must match a key the deserialization constructor reads.
            // Renaming one side alone loses the value on load.
            info.AddValue("toolChangerNumber", toolChangerNumber);
            info.AddValue("cornerType", (int)cornerType);
            info.AddValue("engravingAngle", engravingAngle);
            info.AddValue("engravingPattern", (int)engravingPattern);
            info.AddValue("engravingType", (int)engravingType);
            info.AddValue("inlay", inlay);
            info.AddValue("hasRamping", hasRamping);
            info.AddValue("inlayChamferRadius", inlayChamferRadius);
            info.AddValue("inlayOverlap", inlayOverlap);
            info.AddValue("lastCuttingDepth", lastCuttingDepth);
            info.AddValue("lastMaterialThickness", lastMaterialThickness);
            info.AddValue("layerName", layerName);
            info.AddValue("materialName", materialName);
            // The nullable is stored boxed, so a missing thickness is written as null.
            info.AddValue("materialThickness", materialThickness);
            info.AddValue("minimizeLifts", minimizeLifts);
            info.AddValue("overlap", overlap);
            info.AddValue("rampingAngle", rampingAngle);
            info.AddValue("depthReference",(int)depthReference);
            info.AddValue("startingDepthRelative", startingDepthRelative);
            info.AddValue("startingDepthReference", (int)startingDepthReference);

            // Uses the tool field, not Tool, so it does not trigger the lazy rebuild. Every public
            // property getter's value is written under the tool prefix.
            if (tool != null)
            {     
                foreach (PropertyInfo pinfo in tool.GetType().GetProperties())
                    info.AddValue(toolPrefix + pinfo.Name, pinfo.GetGetMethod().Invoke(tool, new object[] { }));
            }
            // Cleanup properties go under their own prefix, and the deserialization constructor
            // replays them into a new instance.
            if (cleanupParams != null)
            {
                foreach (PropertyInfo pi in cleanupParams.GetType().GetProperties())
                    info.AddValue(cleanupPrefix + pi.Name, pi.GetGetMethod().Invoke(cleanupParams, new object[] { }));
            }
        }


        /// <summary>
        /// Rebuilds the tool from the full tool changer, not only the engraving tools, then
        /// overlays the saved tool properties. When that fails or the number is unknown, the number
        /// is reported as a missing tool.
        /// </summary>
        void deserializeCuttingTool()
        {
            // Cleared before any Tool access below, so the Tool getter does not call this method
            // again.
            needsDeserialization = false;
            IDictionary<int,ToolChangerType> toolChanger = ToolChangerType.GetToolChanger();

            if (toolChanger.ContainsKey(this.toolChangerNumber))
            {
                Tool = ToolTypeBuilder.GenerateTool(toolChanger[this.toolChangerNumber].ToolDefaults, false);

                // If any saved tool entry cannot be applied, the whole tool is dropped to null
                // instead of being left partly restored.
                if (!SetSettings(toolPrefix, tool, serializedData))
                    Tool = null;

                this.InitialPropertyChanged();
            }

            // Each missing number is recorded once, with the saved tool name when that entry
            // exists and null otherwise.
            if (Tool == null && Globals.ListMissingTools)
            {
                if (!Globals.MissingTools.ContainsKey(toolChangerNumber))
                {
                    object missingName = null;
                    try { if (serializedData != null) missingName = serializedData.GetValue(toolPrefix + ToolParameter.ToolName.Name, typeof(string)); }
                    catch (SerializationException) { }
                    Globals.MissingTools.Add(toolChangerNumber, missingName);
                }
            }
        }

        /// <summary>
        /// Copies every entry whose name starts with prefix onto the property named by the rest of
        /// the key. For example, the key prefix + "X" sets property X on dest. It stops with false
        /// at the first entry that has no matching property or no usable conversion, and entries
        /// applied before that stay set.
        /// </summary>
        private new bool SetSettings(string prefix, object dest, SerializationInfo info)
        {
            Type destType = dest.GetType();
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name.StartsWith(prefix))
                {
                    //this is a tool parameter
                    PropertyInfo pInfo = destType.GetProperty(entry.Name.Substring(prefix.Length));
                    if (pInfo == null)
                        return false;

                    object value;
                    // When types differ, the TypeDescriptor converter for the property type must
                    // accept the stored value's type. For a null value, the entry's declared type
                    // is checked instead.
                    if (pInfo.PropertyType != entry.ObjectType)
                    {
                        //convert to correct property type
                        if (!TypeDescriptor.GetConverter(pInfo.PropertyType).CanConvertFrom(entry.Value == null ? entry.ObjectType : entry.Value.GetType()))
                            return false;

                        try { value = TypeDescriptor.GetConverter(pInfo.PropertyType).ConvertFrom(entry.Value); }
                        catch (NotSupportedException) { return false; }
                    }
                    else
                        value = entry.Value;

                    pInfo.GetSetMethod().Invoke(dest, new object[] { value });

                }
            }
            // Also returns true when no entry carried the prefix.
            return true;
        }

        /// <summary>
        /// Called when a property on this object has changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        internal void OnPropertyChanged(string propertyName)
        {
            // Every notification passes through here, including forwarded "Tool.X" and
            // "CleanupPassParameters.X" names, and the constructors' own depth handler listens on
            // the same delegate.
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>Occurs when a property has changed on the object</summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }

        /// <summary>
        /// Returns a PropertyChangedEventHandler that chains nested properties.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>A PropertyChangedEventHandler for the object.</returns>
        protected PropertyChangedEventHandler OnNestedPropertiesChangedEventHandler(string propertyName)
        {
            // Re-raises a nested PropertyChanged as "propertyName.innerName". For example, the
            // CleanupPassParameters setter uses it to forward cleanup changes.
            return delegate(object o, PropertyChangedEventArgs e)
            {
                this.OnPropertyChanged(propertyName + "." + e.PropertyName);
            };
        }

        /// <summary>Occurs when a property is changing on the object</summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            [System.Diagnostics.DebuggerStepThrough()]
            add { propertyChanging += value; }
            [System.Diagnostics.DebuggerStepThrough()]
            remove { propertyChanging -= value; }
        }

        /// <summary>Called when a property is changing on the object.</summary>
        /// <param name="propertyName">Name of the property.</param>
        public void OnPropertyChanging(string propertyName)
        {
            if (propertyChanging != null)
            {
                propertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns a PropertyChangingEventHandler that chains nested properties.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>A PropertyChangedEventHandler for the object.</returns>
        protected PropertyChangingEventHandler OnNestedPropertiesChangingEventHandler(string propertyName)
        {
            // The PropertyChanging counterpart of the adapter above, used to forward cleanup
            // PropertyChanging as "CleanupPassParameters.X".
            return delegate(object o, PropertyChangingEventArgs e)
            {
                this.OnPropertyChanging(propertyName + "." + e.PropertyName);
            };
        }


        /// <summary>Gets a list of toolpath types that can be used for engraving.</summary>
        /// <returns>The list of engraving tools in the tool changer.</returns>
        public static IDictionary<int, ToolChangerType> GetEngravingToolChanger()
        {
            // Builds a new dictionary on each call that keeps only tool changer entries whose
            // defaults declare the XY feed rate parameter. Keys stay unchanged.
            Dictionary<int, ToolChangerType> dict = new Dictionary<int, ToolChangerType>();
            foreach (KeyValuePair<int, ToolChangerType> kvp in ToolChangerType.GetToolChanger())
            {
                if (isEngravingTool(kvp.Value.ToolDefaults))
                {
                    dict.Add(kvp.Key, kvp.Value);
                }
            }
            return dict;
        }

        /// <summary>
        /// A tool counts as an engraving tool as soon as any of its parameters has the XY feed rate
        /// parameter's name.
        /// </summary>
        private static bool isEngravingTool(ToolDefaults kvpValue)
        {
            foreach (ToolParameter param in kvpValue.Parameters)
            {
                if (param.Name == ToolParameter.XYFeedRate.Name)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool EqualStrategies(EngravingStrategy tps1, EngravingStrategy tps2)
        {
            // Returns false when either side is null, even when both are null.
            if (tps1 == null || tps2 == null)
                return false;

            if (tps1.engravingPattern != tps2.engravingPattern)
                return false;

            // The angle matters only for IslandFill, so two strategies with other patterns and
            // different angles still compare equal.
            if (tps1.engravingPattern == EngravingPattern.IslandFill && tps1.engravingAngle != tps2.engravingAngle)
                return false;

            // The ramping angle is compared only when ramping is on. Tools are compared by
            // ToolTypeBuilder.EqualTools, and reading Tool runs any pending lazy rebuild.
            if (tps1.hasRamping != tps2.hasRamping ||
                (tps1.hasRamping && tps1.rampingAngle != tps2.rampingAngle) ||
                !ToolTypeBuilder.EqualTools(tps1.Tool, tps2.Tool))
                return false;

            // Starting depths are compared only when the first strategy's tool has a depth
            // property. Overlap, corners, inlay and the other fields are not compared.
            if (tps1.Tool != null && tps1.Tool.GetType().GetProperty(ToolParameter.Depth.Name) != null)
            {
                if (tps1.StartingDepthAbsolute != tps2.StartingDepthAbsolute)
                    return false;
            }

            return true;
        }

        private void cleanupParams_HasCleanupPassChanged(object sender, EventArgs e)
        {
            onHasCleanupChanged();
        }

        /// <summary>Gets or sets the cleanup Pass Parameters.</summary>
        /// <value>The cleanup params.</value>
        [Browsable(false)]
        public CleanupPassParameters CleanupPassParameters
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return cleanupParams; }
            set
            {
                OnPropertyChanging("CleanupPassParameters");
                // The forwarding delegates are created once and reused, so the "-=" below detaches
                // exactly what an earlier call attached.
                if (nestedPropertyChanged == null)
                    nestedPropertyChanged = OnNestedPropertiesChangedEventHandler("CleanupPassParameters");
                if (nestedPropertyChanging == null)
                    nestedPropertyChanging = OnNestedPropertiesChangingEventHandler("CleanupPassParameters");
                // Detaches from the old instance before switching, so the old instance stops
                // reporting into this strategy. A null value is allowed and leaves nothing hooked.
                if (cleanupParams != null)
                {
                    cleanupParams.PropertyChanged -= nestedPropertyChanged;
                    cleanupParams.PropertyChanging -= nestedPropertyChanging;
                }
                cleanupParams = value;
                if (cleanupParams != null)
                {
                    cleanupParams.PropertyChanged += nestedPropertyChanged;
                    cleanupParams.PropertyChanging += nestedPropertyChanging;
                }
                // Hooks HasCleanupPassChanged on the new instance. The old instance's subscription
                // is not removed here.
                SetCleanupPassParametersDefaults();
                OnPropertyChanged("CleanupPassParameters");
            }
        }


        [Browsable(false)]
        public event EventHandler HasCleanupChanged
        {
            [System.Diagnostics.DebuggerStepThrough()]
            add { this.hasCleanupChanged += value; }
            [System.Diagnostics.DebuggerStepThrough()]
            remove { this.hasCleanupChanged -= value; }

        }

        /// <summary>Gets or sets the last set cutting depth.</summary>
        /// <value>The last cutting depth.</value>
        [Browsable(false)]
        public double LastCuttingDepth
        {
            // Plain storage with no events or clamping. The constructor handler and the Tool
            // setter keep it in step with the tool.
            get { return lastCuttingDepth; }
            set { lastCuttingDepth = value; }
        }

        /// <summary>Gets or sets the last material thickness.</summary>
        /// <value>The last thickness of the material.</value>
        [Browsable(false)]
        public double LastMaterialThickness
        {
            // Plain storage with no events. ResetMaterialDepth compares new thicknesses against
            // it.
            get { return lastMaterialThickness; }
            set { lastMaterialThickness = value; }
        }

        /// <summary>Defines whether to create a toolpath in the area near the material's edge</summary>
        [TypeConverter(typeof(YesNoConverter))]
        [Category("7. Inlay")]
        [DisplayName("(a) Toolpath for Inlay?")]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool HasInlay
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return inlay; }
            // Always raises all four notifications, even when the value is unchanged:
            // PropertyChanging, HasInlayChanging, then the store, then PropertyChanged and
            // HasInlayChanged.
            set
            {
                this.OnPropertyChanging("HasInlay");
                this.onHasInlayChanging();
                inlay = value;
                this.OnPropertyChanged("HasInlay");
                this.onHasInlayChanged();
            }
        }

        /// <summary>Inlay corner radius size</summary>
        [Category("7. Inlay")]
        [Description("The smallest angle to be used for corners. If the value is less than the tool radius, the tool radius will be used instead.")]
        [DisplayName("(b) Inlay Chamfer Radius")]
        [TypeConverter(typeof(ThreeDigitConverter))]
        [Browsable(true)]
        public double InlayChamferRadius
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.inlayChamferRadius; }
            // No range check. Any value is stored and reported.
            set
            {
                this.OnPropertyChanging("InlayChamferRadius");
                this.inlayChamferRadius = value;
                this.OnPropertyChanged("InlayChamferRadius");
            }
        }


        /// <summary>Distance to the material edge</summary>
        [Category("7. Inlay")]
        [DisplayName("(c) Overlap thickness")]
        [TypeConverter(typeof(ConvertToUnits))]
        [Browsable(true)]
        public double InlayOverlap
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.inlayOverlap; }
            // No range check. Any value is stored and reported.
            set
            {
                this.OnPropertyChanging("InlayOverlap");
                this.inlayOverlap = value;
                this.OnPropertyChanged("InlayOverlap");
            }
        }

        [Browsable(false)]
        [TypeConverter(typeof(ToolpathingStrategy.DepthReferenceConverter))]
        public ToolpathingStrategy.DepthRelativeLocation DepthReference
        {
            get { return this.depthReference; }
            // Changes take effect silently. No events are raised.
            set
            {
                this.depthReference = value;
            }
        }

        [Browsable(false)]
        [TypeConverter(typeof(ToolpathingStrategy.DepthReferenceConverter))]
        public ToolpathingStrategy.DepthRelativeLocation StartingDepthReference
        {
            get { return this.startingDepthReference; }
            // Switching the reference keeps the absolute depth fixed and rewrites the relative
            // number. For example, with a worksheet 20 thick and an absolute depth of 5,
            // FromBottom stores -15 and AboveBottom stores 15. The change is cancelable.
            set
            {
                if (onStartingRelativeChanging(value))
                    return;

                // Reported as "StartingDepthRelative" because it is the stored relative number
                // that changes. The relative setter's clamping and events are bypassed.
                OnPropertyChanging("StartingDepthRelative");
                var oldDepth = this.StartingDepthAbsolute;
                this.startingDepthReference = value;

                switch (value)
                {
                    // Unknown enum values are handled like FromSurface.
                    default:
                    case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
                        this.startingDepthRelative = oldDepth;
                        break;
                    case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
                        this.startingDepthRelative = oldDepth - Globals.WorkSheetThickness;
                        break;
                    case ToolpathingStrategy.DepthRelativeLocation.AboveBottom:
                        this.startingDepthRelative = Globals.WorkSheetThickness - oldDepth;
                        break;
                }
                this.OnPropertyChanged("StartingDepthRelative");
                this.onStartingRelativeChanged();
            }
        }

        [Browsable(true)]
        [Description("Starting depth of the first pass or peck. The distance below the surface that the primary toolpath starts. Negative values are permitted, but have the opposite effect.")]
        [DisplayName("(g) Starting Depth")]
        [TypeConverter(typeof(EngravingStrategyTypeDescriptionProvider.StartingDepthConverter))]
        [Category("5. Multiple-Pass Settings")]
        [DefaultValue(2)]
        public EngravingStrategyTypeDescriptionProvider.StartingDepthWrapperClass StartingDepthWrapper
        {
            // Builds a new wrapper around this strategy on every read. The setter discards
            // whatever it receives.
            get
            {
                return new EngravingStrategyTypeDescriptionProvider.StartingDepthWrapperClass(this);
            }
            set
            {
            }
        }

        [Browsable(false)]
        public double StartingDepthAbsolute
        {
            get
            {
                // For example, with a worksheet 20 thick and a relative value of -12, FromBottom
                // gives 8 and AboveBottom would give 32.
                switch (this.startingDepthReference)
                {
                    default:
                    case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
                        return this.startingDepthRelative;
                    case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
                        return Globals.WorkSheetThickness + this.startingDepthRelative;
                    case ToolpathingStrategy.DepthRelativeLocation.AboveBottom:
                        return Globals.WorkSheetThickness - this.startingDepthRelative;
                }
            }
            set
            {
                // NaN and infinities are ignored without raising any event.
                if (double.IsNaN(value))
                    return;
                if (double.IsInfinity(value))
                    return;

                double v = value;
                // Clamps to the tool's depth before converting. The StartingDepthRelative setter
                // then clamps again to the same limit and raises the events.
                if (this.Tool != null)
                {
                    PropertyInfo cuttingDepthPInfo = this.Tool.GetType().GetProperty(ToolParameter.Depth.Name);
                    if (cuttingDepthPInfo != null)
                    {
                        var cuttingDepth = (double)cuttingDepthPInfo.GetValue(this.Tool, null);
                        if (cuttingDepth < v)
                            v = cuttingDepth;

                    }
                }

                switch (this.startingDepthReference)
                {
                    default:
                    case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
                        this.StartingDepthRelative = v; break;
                    case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
                        this.StartingDepthRelative = v - Globals.WorkSheetThickness; break;
                    case ToolpathingStrategy.DepthRelativeLocation.AboveBottom:
                        this.StartingDepthRelative = Globals.WorkSheetThickness - v; break;
                }
            }
        }

        [Browsable(false)]
        public double StartingDepthRelative
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.startingDepthRelative; }
            // Converts to an absolute depth, clamps it to the tool depth, then converts back. For
            // example, FromBottom with a worksheet 20 thick and value -12 gives 8. A tool depth of
            // 6 clamps that to 6, which is stored as -14.
            set
            {
                if (double.IsNaN(value))
                    return;
                if (double.IsInfinity(value))
                    return;

                double v;

                switch (this.startingDepthReference)
                {
                    default:
                    case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
                        v = value; break;
                    case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
                        v = Globals.WorkSheetThickness + value; break;
                    case ToolpathingStrategy.DepthRelativeLocation.AboveBottom:
                        v = Globals.WorkSheetThickness - value; break;
                }

                if (this.Tool != null)
                {
                    PropertyInfo cuttingDepthPInfo = this.Tool.GetType().GetProperty(ToolParameter.Depth.Name);
                    if (cuttingDepthPInfo != null)
                    {
                        var cuttingDepth = (double)cuttingDepthPInfo.GetValue(this.Tool, null);
                        if (cuttingDepth < v)
                            v = cuttingDepth;

                    }
                }

                double r;

                switch (this.startingDepthReference)
                {
                    default:
                    case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
                        r = v; break;
                    case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
                        r = v - Globals.WorkSheetThickness; break;
                    case ToolpathingStrategy.DepthRelativeLocation.AboveBottom:
                        r = Globals.WorkSheetThickness - v; break;
                }

                // The cancel check runs after clamping, so listeners see the value that would
                // actually be stored.
                if (this.onStartingDepthChanging(r))
                    return;

                this.OnPropertyChanging("StartingDepthRelative");
                this.startingDepthRelative = r;
                this.OnPropertyChanged("StartingDepthRelative");
                this.onStartingDepthChanged();
            }
        }

        /// <summary>Gets or sets the angle corresponding to the strategy's engraving angle.</summary>
        /// <value>The angle.</value>
        [TypeConverter(typeof(TwoDigitConverter))]
        [DisplayName("(e) Fill Angle (degrees)")]
        [Description("Hatch direction.")]
        [Category("2. Engraving Settings")]
        [Browsable(true)]
        [DefaultValue(0.0d)]
        public double EngravingAngle
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return engravingAngle; }
            set
            {
                engravingAngle = value;
                OnPropertyChanged("EngravingAngle");
            }
        }

        /// <summary>Percentage to overlap</summary>
        [Browsable(true)]
        [Category("2. Engraving Settings")]
        [Description("Percentage of the cut-width to overlap engraving paths")]
        [DisplayName("(a) Overlap Percentage")]
        [DefaultValue(10.0)]
        public double Overlap
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return overlap; }
            set
            {
                // Values of 0 or below, or 100 or above, are ignored, but PropertyChanged is still
                // raised.
                if(value >0 && value < 100)
                    overlap = value;
                OnPropertyChanged("Overlap");
            }
        }

        /// <summary>Should the cutting tool move left and right often?</summary>
        [Browsable(true)]
        [Category("2. Engraving Settings")]
        [Description("Setting this true will make the cutter avoid raising the cutting head, but is not likely to reduce the time spent cutting.")]
        [DisplayName("(c) Minimize Lifting the Cutter Head")]
        [DefaultValue(false)]
        [TypeConverter(typeof(YesNoConverter))]
        public bool MinimizeLifts
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return minimizeLifts; }
            set
            {
                // Stored and reported without validation.
                minimizeLifts = value;
                OnPropertyChanged("MinimizeLifts");
            }
        }
        /// <summary>The pattern of engraving (dither pattern fill for 3D parts, or plain fill for 2D designs)</summary>
        [Category("2. Engraving Settings")]
        [Description("Engraving pattern to be used. This affects the type of finish and length of time taken to calculate.")]
        [DisplayName("(d) Engraving Pattern")]
        [Browsable(true)]
        [DefaultValue(EngravingPattern.Linear)]
        [TypeConverter(typeof(DescriptionAttributeEnumConverter<EngravingPattern>))]
        public EngravingPattern EngravingPattern
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return engravingPattern; }
            set
            {
                // Stored and reported without validation or an equality check.
                engravingPattern = value;
                OnPropertyChanged("EngravingPattern");
            }
        }

        /// <summary>
        /// <para>The event that can be used to detect a changed tool id.</para>
        /// <para>Function signature: void (object sender, EventHandler e)</para></summary>
        [Browsable(false)]
        public event System.EventHandler ToolChangerNumberChanged
        {
            // onToolChangerNumberChanged invokes these subscribers on every ToolChangerNumber
            // assignment, whether or not the number changed.
            [System.Diagnostics.DebuggerStepThrough()]
            add { normalChanged += value; }
            [System.Diagnostics.DebuggerStepThrough()]
            remove { normalChanged -= value; }
        }

        /// <summary>
        /// <para>The event that occurs when the tool id is being changed.</para>
        /// <para>Function signature: void (object sender, ValueChangingEventHandler&lt;int&gt; e)</para></summary>
        [Browsable(false)]
        public event System.EventHandler<ValueChangingEventArgs<int>> ToolChangerNumberChanging
        {
            // Subscribers are kept in normalChanging.
            [System.Diagnostics.DebuggerStepThrough()]
            add { normalChanging += value; }
            [System.Diagnostics.DebuggerStepThrough()]
            remove { normalChanging -= value; }
        }
    }
}
