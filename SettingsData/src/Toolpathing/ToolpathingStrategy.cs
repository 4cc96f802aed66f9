/*
 * Holds the settings that decide how one toolpath operation is generated: the main and
 * pre-piercing tools, lead-in and lead-out, cleanup pass, bridges, ramping, inlay and starting
 * depth. It also keeps related values consistent as they change. Tools are held as plain objects
 * and read or written through reflection by parameter name. Every change, including one inside a
 * nested object or tool, is re-raised through this object's PropertyChanged under the owning
 * property's name joined by NestedPropertySeparator, and DeepPropertyModifiedWatcher listens to
 * that event to recompute lead-in lengths, clamp the starting depth and keep paired thread-milling
 * parameters in step. Serialization writes tools and nested parameter objects as prefixed
 * per-member entries; on load the SerializationInfo is kept, and the tools are rebuilt from the
 * tool changer on the first read of MainTool or PrepiercingTool.
 */
using CaldaRen;
using CaldaRen.CustomTypeConverters;
using CaldaRen.DelegateTypes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Reflection;

namespace SettingsData.Toolpathing
{
    /// <summary>
    /// Defines how a Road or Hole Drill/Mill operation is generated.
    /// </summary>
    [Serializable]
    [TypeDescriptionProvider(typeof(ToolpathingStrategyTypeDescriptionProvider))]
    public partial class ToolpathingStrategy : IDataErrorInfo, INotifyPropertyChanged, INotifyPropertyChanging, ISerializable
    {
        /// <summary>
        /// Prefixes put in front of member names when the tools and the nested parameter objects
        /// are written as separate SerializationInfo entries. A backtick cannot occur in a C#
        /// identifier, so these entries never collide with the plain field-named entries such as
        /// "hasPrePiercing". DeserializeParameterStore strips the same prefix to find the member
        /// again, so a prefix must not change once data has been saved with it.
        /// </summary>
        private const string mainToolPrefix = "`mainTool`";
        private const string prepiercingToolPrefix = "`prepiercingTool`";
        private const string leadinPrefix = "`leadin`";
        private const string leadoutPrefix = "`leadout`";
        private const string cleanupPrefix = "`cleanup`";

        /// <summary>
        /// Pre-piercing state. The tool is typed as object because its members are only ever
        /// reached through reflection by parameter name, and the changer number is kept in step
        /// with the tool's own tool number through PrepiercingTool_ToolNumberChanged.
        /// </summary>
        private bool _hasPrePiercing = false;
        private object prepiercingTool = null;
        private int prepiercingToolChangerNumber = 0;

        /// <summary>
        /// Parallel arrays filled by the PrepiercingTool setter: autoDelegates[i] is the forwarding
        /// handler attached to the current pre-piercing tool's event named eventNames[i]. They are
        /// kept so that exactly those handlers can be removed by name when the tool is replaced,
        /// and they are not serialized because they only describe live event wiring.
        /// </summary>
        [NonSerialized]
        private EventHandler[] autoDelegates = null;
        [NonSerialized]
        private string[] eventNames = null;

        private bool _toolpathOpenContours;

        [OptionalField]
        private bool autoPlaceBridges = false;

        [OptionalField]
        private double bridgesInterval;

        [OptionalField]
        private Bridge bridgeSettings = null;

        /// <summary>
        /// Forwarding handlers for the nested lead-in, lead-out, cleanup and bridge objects. Each
        /// is created on the first set of its property and then reused, so the delegate added to
        /// the old object is the same instance that is removed from it when the object is replaced.
        /// </summary>
        [NonSerialized]
        private PropertyChangingEventHandler _leadin_PropertyChanging;
        [NonSerialized]
        private PropertyChangedEventHandler _leadin_PropertyChanged;
        [NonSerialized]
        private PropertyChangingEventHandler _leadout_PropertyChanging;
        [NonSerialized]
        private PropertyChangedEventHandler _leadout_PropertyChanged;
        [NonSerialized]
        private PropertyChangingEventHandler cleanupParams_PropertyChanging;
        [NonSerialized]
        private PropertyChangedEventHandler cleanupParams_PropertyChanged;
        [NonSerialized]
        private PropertyChangingEventHandler bridgeSettings_PropertyChanging;
        [NonSerialized]
        private PropertyChangedEventHandler bridgeSettings_PropertyChanged;

        /// <summary>
        /// Where a depth is measured from. The integer values are written to serialization data,
        /// and they also index DepthRelativeLocationDescriptions and DepthRelativeLocationRegexes,
        /// so reordering the members would change both saved files and those lookups.
        /// </summary>
        public enum DepthRelativeLocation : int { FromBottom = 0, FromSurface, AboveBottom }

        /// <summary>
        /// Seeds ramping angle, starting depth reference and prefill strategy before
        /// deserialization fills the object. Data that lacks these members therefore still ends up
        /// with a 45 degree ramp, depths measured from the surface and an empty prefill name.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing_ToolpathingStrategy(StreamingContext context)
        {
            rampingAngle = 45;
            startingDepthReference = DepthRelativeLocation.FromSurface;
            prefillStrategy = string.Empty;
        }

        /// <summary>
        /// Repairs the object once loading has finished. A missing lead-out, cleanup or bridge
        /// object is replaced with a fresh default through its property setter, which also hooks
        /// that object's change events. When the ramping upgrade flag is false, lead-in lengths are
        /// recomputed once and the flag is set so later loads skip that step. The prototype
        /// constructor also calls this method directly.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized_ToolpathingStrategy(StreamingContext context)
        {
            if (_leadout == null) { Leadout = new LeadoutParameters(); }
            if (cleanupParams == null) { this.CleanupPassParameters
                                            = new CleanupPassParameters(); }
            if (bridgeSettings == null) { BridgesSettings = new Bridge(); }
            if (!rampingAngleUpgradeFlag) {
                rampingAngleUpgradeFlag = true;
                ResetLeadinLengths();
            }
            // Downstream code such as IDataErrorInfo uses the prefill strategy as a name to look
            // up, so a null read from data is normalised to an empty string here.
            if (prefillStrategy == null) { prefillStrategy = string.Empty; }
        }

        [OptionalField]
        private bool textToolPathing;

        [OptionalField]
        private bool drillPointToolPathing;

        [OptionalField]
        private bool centrelineEngraving;

        [OptionalField]
        private bool inlay;
        [OptionalField]
        private double inlayChamferRadius;
        [OptionalField]
        private double inlayOverlap;

        [OptionalField]
        private DepthRelativeLocation depthReference;
        [OptionalField]
        private DepthRelativeLocation prepiercingDepthReference;

        [OptionalField]
        private string layerName;
        [OptionalField]
        private string materialName;
        [OptionalField]
        private double? materialThickness;

        [OptionalField]
        private bool isReconstructed;

        /// <summary>
        /// Gets or sets whether this layer strategy is associated with a template or deserialised from file.
        /// </summary>
        [Browsable(false)]
        public bool IsReconstructed
        {
            get { return isReconstructed; }
            set { isReconstructed = value; }
        }

        /// <summary>
        /// Worksheet thickness at the last ResetMaterialDepth call. The next call shifts
        /// bottom-relative tool depths by the difference from this value, then stores the new
        /// thickness here.
        /// </summary>
        [OptionalField]
        private double lastMaterialThickness;

        /// <summary>
        /// Main tool depth remembered while no tool holds it. StopRecordingToolDepths copies the
        /// outgoing tool's Depth into it, and StartRecordingToolDepths pushes it into a newly
        /// assigned tool unless forceRawRead is set. ResetMaterialDepth also shifts it directly
        /// when the tool type has no Depth property.
        /// </summary>
        [OptionalField]
        private double lastCuttingDepth;
        /// <summary>
        /// Pre-piercing counterpart of lastCuttingDepth, maintained the same way by
        /// StopRecordingPrepiercingDepths, StartRecordingPrepiercingDepths and ResetMaterialDepth.
        /// </summary>
        [OptionalField]
        private double lastPrePiercingDepth;

        [Browsable(false)]
        public double LastPrePiercingDepth
        {
            get { return lastPrePiercingDepth; }
            set { lastPrePiercingDepth = value; }
        }

        [Browsable(false)]
        public double LastCuttingDepth
        {
            get { return lastCuttingDepth; }
            set { lastCuttingDepth = value; }
        }

        [Browsable(false)]
        public double LastMaterialThickness
        {
            get { return lastMaterialThickness; }
            set { lastMaterialThickness = value; }
        }

        [OptionalField]
        private RampingOptions rampingOption;

        [TypeConverter(typeof(RampingOptionConverter))]
        [Browsable(true)]
        [Category("5. Multiple-Pass Settings")]
        [Description("")]
        [DisplayName("(b i) Ramping Settings")]
        public RampingOptions RampingOption
        {
            [DebuggerStepThrough]
            get { return rampingOption; }
            set
            {
                // A Changing handler that sets Cancel stops the change before any notification is
                // raised. Otherwise the order is PropertyChanging, store, PropertyChanged, then
                // RampingOptionChanged. The PropertyChanged for "RampingOption" reaches
                // DeepPropertyModifiedWatcher, which recomputes the lead-in length for the new
                // option.
                if (OnRampingOptionChanging(value)) { return; }
                OnPropertyChanging("RampingOption");
                rampingOption = value;
                OnPropertyChanged("RampingOption");
                OnRampingOptionChanged();
            }
        }

        [OptionalField]
        private double startingDepthRelative;

        [OptionalField]
        private bool threadMilling;

        /// <summary>
        /// Default measurement reference and ramp angle for newly built objects; OnDeserializing
        /// seeds the same two values for loaded ones.
        /// </summary>
        [OptionalField]
        private DepthRelativeLocation startingDepthReference = DepthRelativeLocation.FromSurface;

        [OptionalField]
        private double rampingAngle = 45;

        /// <summary>
        /// True for newly built objects. When it is false after loading, OnDeserialized recomputes
        /// lead-in lengths once and then sets it, so the recalculation does not repeat on later
        /// loads.
        /// </summary>
        [OptionalField]
        private bool rampingAngleUpgradeFlag = true;

        [Browsable(false)]
        public bool ThreadMilling
        {
            get { return threadMilling; }
            set
            {
                // Writes straight to the field without change events, then pushes the flag into
                // the lead-in and lead-out objects when they exist so they follow the same mode.
                // DeepPropertyModifiedWatcher only runs its thread-parameter syncing while this
                // flag is true.
                threadMilling = value;
                if (Leadin != null) { Leadin.IsForThreadMilling = value; }
                if (Leadout != null) { Leadout.IsForThreadMilling = value; }
            }
        }

        /// <summary>
        /// Exposes the starting depth to the property grid through a wrapper built around this
        /// object on every read. The setter discards whatever it is given; the wrapper is
        /// constructed with this object, so the values it shows come from here.
        /// </summary>
        [TypeConverter(typeof(ToolpathingStrategyTypeDescriptionProvider.StartingDepthConverter))]
        [Description(@"Starting depth of the first pass or peck. The distance below the surface that the primary toolpath starts. Negative values are permitted, but have the opposite effect.")]
        [Category("5. Multiple-Pass Settings")]
        [Browsable(true)]
        [DefaultValue(2)]
        [DisplayName("(h) Starting Depth")]
        public ToolpathingStrategyTypeDescriptionProvider.StartingDepthWrapperClass StartingDepthWrapper { get { return new ToolpathingStrategyTypeDescriptionProvider.StartingDepthWrapperClass(this); } set { /* do nothing */ } }

        [Browsable(false)]
        public double StartingDepthAbsolute
        {
            get
            {
                // Converts the stored relative depth to a depth below the surface using the
                // current reference. For example, FromBottom with a relative value of -3 on an
                // 18-thick worksheet reads as 15.
                return ToAbsoluteStartingDepth(StartingDepthReference, StartingDepthRelative);
            }
            set
            {
                // NaN and infinite values are ignored. A finite value is first clamped to the main
                // tool's Depth and then stored as a relative value through StartingDepthRelative,
                // which clamps again, raises its events and recomputes the lead-in lengths.
                if (Double.IsNaN(value)) { return; }
                if (Double.IsInfinity(value)) { return; }
                double newDepthAbsolute = StrategyStartingDepthAbsolute(value);
                StartingDepthRelative = ToRelativeStartingDepth(startingDepthReference, newDepthAbsolute);
            }
        }

        /// <summary>
        /// Limits an absolute starting depth to the main tool's Depth parameter, read through
        /// reflection. With a tool depth of 10, a request of 12 becomes 10 while 8 is kept. Without
        /// a main tool, or when its type has no Depth property, the value is returned unchanged.
        /// The property value is cast directly to double.
        /// </summary>
        private double StrategyStartingDepthAbsolute(double newDepthAbsolute)
        {
            double depthAbsolute = newDepthAbsolute;
            if (MainTool != null)
            {
                PropertyInfo depthInfo = MainTool.GetType().GetProperty(ToolParameter.Depth.Name);
                if (depthInfo != null)
                {
                    double thickness = (double)depthInfo.GetValue(MainTool, null);
                    if (thickness < newDepthAbsolute) { depthAbsolute = thickness; }
                }
            }
            return depthAbsolute;
        }

        /// <summary>
        /// Inverse of ToAbsoluteStartingDepth for the same reference. On a worksheet 18 thick, an
        /// absolute depth of 15 becomes -3 FromBottom, 3 AboveBottom and 15 FromSurface. A value
        /// outside the enum falls through to the surface case.
        /// </summary>
        private static double ToRelativeStartingDepth(DepthRelativeLocation partReferencePoint, double newDepthAbsolute)
        {
            double depthRelative;
            switch (partReferencePoint)
            {
                case DepthRelativeLocation.FromBottom:
                    depthRelative = newDepthAbsolute - Globals.WorkSheetThickness;
                    break;
                case DepthRelativeLocation.AboveBottom:
                    depthRelative = Globals.WorkSheetThickness - newDepthAbsolute;
                    break;
                default:
                case DepthRelativeLocation.FromSurface:
                    depthRelative = newDepthAbsolute;
                    break;
            }
            return depthRelative;
        }

        /// <summary>
        /// Turns a relative depth into a depth below the surface using Globals.WorkSheetThickness.
        /// With thickness 18, a relative -3 FromBottom gives 15 and a relative 3 AboveBottom also
        /// gives 15, while FromSurface passes the value through. Unknown reference values are
        /// treated as FromSurface.
        /// </summary>
        private static double ToAbsoluteStartingDepth(DepthRelativeLocation reference, double relativeDepth)
        {
            switch (reference)
            {
                case DepthRelativeLocation.FromBottom:
                    return Globals.WorkSheetThickness + relativeDepth;
                case DepthRelativeLocation.AboveBottom:
                    return Globals.WorkSheetThickness - relativeDepth;
                default:
                case DepthRelativeLocation.FromSurface:
                    return relativeDepth;
            }
        }

        [OptionalField]
        private string prefillStrategy = string.Empty;

        [Browsable(false)]
        public int PrepiercingToolChangerNumber
        {
            [DebuggerStepThrough]
            get { return prepiercingToolChangerNumber; }
            set
            {
                // Only a different value that no Changing handler cancels is stored. Here the
                // custom Changed event fires before PropertyChanged.
                // PrepiercingTool_ToolNumberChanged routes the pre-piercing tool's own tool number
                // through this setter.
                if (value != prepiercingToolChangerNumber && !OnPrePiercingToolChangerNumberChanging(value)) { OnPropertyChanging("PrepiercingToolChangerNumber"); prepiercingToolChangerNumber = value; OnPrePiercingToolChangerNumberChanged(); OnPropertyChanged("PrepiercingToolChangerNumber"); }
            }
        }

        /// <summary>
        /// Plain accessors with no change events. ResetMaterialDepth reads both references to
        /// decide whether tool depths move with the material thickness, and EqualStrategies
        /// compares DepthReference.
        /// </summary>
        [TypeConverter(typeof(DepthReferenceConverter))]
        [Browsable(false)]
        public DepthRelativeLocation DepthReference { get { return depthReference; } set { depthReference = value; } }

        [Browsable(false)]
        [TypeConverter(typeof(DepthReferenceConverter))]
        public DepthRelativeLocation PrepiercingDepthReference { get { return prepiercingDepthReference; } set { prepiercingDepthReference = value; } }

        [TypeConverter(typeof(DepthReferenceConverter))]
        [Browsable(false)]
        public DepthRelativeLocation StartingDepthReference
        {
            get { return startingDepthReference; }
            set
            {
                // A Changing handler can veto the switch before anything is raised or stored.
                if (OnStartingDepthReferenceChanging(value)) { return; }
                OnPropertyChanging("StartingDepthReference");
                // The absolute depth is read under the old reference before the field changes, and
                // the relative value is then recomputed for the new reference, so the cut starts
                // at the same place. On an 18-thick worksheet, FromSurface 5 switched to
                // FromBottom becomes -13, which is still 5 below the surface. The relative field
                // is written directly, so no StartingDepthRelative events fire and no clamp to the
                // tool depth runs.
                double absoluteDepth = StartingDepthAbsolute;
                startingDepthReference = value;
                switch (value)
                {
                    case DepthRelativeLocation.FromBottom:
                        startingDepthRelative = absoluteDepth - Globals.WorkSheetThickness;
                        break;
                    case DepthRelativeLocation.AboveBottom:
                        startingDepthRelative = Globals.WorkSheetThickness - absoluteDepth;
                        break;
                    default:
                    case DepthRelativeLocation.FromSurface:
                        startingDepthRelative = absoluteDepth;
                        break;
                }
                OnPropertyChanged("StartingDepthReference");
                OnStartingDepthReferenceChanged();
            }
        }

        [DefaultValue("")]
        [Category("4. Pre-Fill")]
        [Browsable(true)]
        [TypeConverter(typeof(PrefillStrategyConverter))]
        [Description("Choose which strategy to use to fill the hole to be thread milled.")]
        [DisplayName("(b) Prefill Strategy")]
        public string PrefillStrategy
        {
            [DebuggerStepThrough]
            get { return prefillStrategy; }
            set
            {
                // Null is stored as an empty string so the field is never null. Changing handlers
                // see the normalised value and can cancel the change.
                string newValue = value == null ? string.Empty : value;
                if (OnPrefillStrategyChanging(newValue)) { return; }
                OnPropertyChanging("PrefillStrategy");
                prefillStrategy = newValue;
                OnPropertyChanged("PrefillStrategy");
                OnPrefillStrategyChanged();
            }
        }

        [Browsable(false)]
        public bool DrillPointToolPathing { get { return drillPointToolPathing; } set { drillPointToolPathing = value; } }

        [Browsable(false)]
        public bool TextToolPathing { get { return textToolPathing; } set { textToolPathing = value; } }

        [Browsable(false)]
        public bool CentreLineEngraving { get { return centrelineEngraving; } set { centrelineEngraving = value; } }

        [Browsable(false)]
        public string LayerName { get { return layerName; } set { layerName = value; } }
        [Browsable(false)]
        public string MaterialName { get { return materialName; } set { materialName = value; } }
        [Browsable(false)]
        public double? MaterialThickness { get { return materialThickness; } set { materialThickness = value; } }

        /// <summary>
        /// Reads the main tool's CutWidth through ToolParameter.GetPropertyValue. Any result that
        /// is not a double, such as null, gives 0.0.
        /// </summary>
        public double GetCutWidth()
        {
            object value = ToolParameter.GetPropertyValue(MainTool, ToolParameter.CutWidth.Name, typeof(double));
            return value is double ? (double)value : 0.0;
        }

        /// <summary>
        /// Same as GetCutWidth but for the pre-piercing tool.
        /// </summary>
        public double GetPrepiercingCutWidth()
        {
            object value = ToolParameter.GetPropertyValue(PrepiercingTool, ToolParameter.CutWidth.Name, typeof(double));
            return value is double ? (double)value : 0.0;
        }

        [TypeConverter(typeof(YesNoConverter))]
        [Category("4. Pre-Piercing")]
        [DefaultValue(false)]
        [DisplayName("(a) Perform Pre-Piercing?")]
        [Browsable(true)]
        public bool HasPrePiercing
        {
            [DebuggerStepThrough]
            get { return _hasPrePiercing; }
            set
            {
                // Nothing is raised when the value does not change. The Changing event is a plain
                // EventHandler and cannot veto the change, and the custom Changed event fires
                // before PropertyChanged.
                if (value != _hasPrePiercing)
                {
                    OnHasPrePiercingChanging();
                    OnPropertyChanging("HasPrePiercing");
                    _hasPrePiercing = value;
                    OnHasPrePiercingChanged();
                    OnPropertyChanged("HasPrePiercing");
                }
            }
        }

        public object PrepiercingTool
        {
            get
            {
                // Tools loaded from data are rebuilt lazily here. forceRawRead is saved and set to
                // true so that assigning the rebuilt tools does not push the recorded depths over
                // values restored from data, and it is restored afterwards.
                // RunDeserializationLogic clears needsDeserialization first, so the tool reads
                // inside it do not come back here.
                if (needsDeserialization)
                {
                    bool store = forceRawRead; forceRawRead = true;
                    RunDeserializationLogic();
                    forceRawRead = store;
                }
                return prepiercingTool;
            }
            set
            {
                // Assigning the same instance again does nothing; the comparison is by reference
                // because the field is typed object.
                if (value != prepiercingTool)
                {
                    OnPropertyChanging("PrepiercingTool");
                    // Saves the outgoing tool's depth into lastPrePiercingDepth and unhooks its
                    // ToolNumberChanged handler before the tool is replaced.
                    StopRecordingPrepiercingDepths();
                    if (prepiercingTool != null)
                    {
                        // Removes each forwarding handler from the old tool by event name, using
                        // the parallel arrays filled when that tool was assigned.
                        for (int i = 0; i < autoDelegates.Length; i++)
                        {
                            prepiercingTool.GetType().GetEvent(eventNames[i]).RemoveEventHandler(prepiercingTool, autoDelegates[i]);
                        }
                    }
                    prepiercingTool = value;
                    if (prepiercingTool != null)
                    {
                        List<EventHandler> newDelegates = new List<EventHandler>();
                        List<string> names = new List<string>();
                        // Every public event whose name ends in "Changed" and whose handler type
                        // is exactly EventHandler is forwarded. Substring drops the seven
                        // characters of "Changed", so an event named DepthChanged is re-raised as
                        // a PropertyChanged named "PrepiercingTool" plus NestedPropertySeparator
                        // plus "Depth". DeepPropertyModifiedWatcher matches that name to record
                        // lastPrePiercingDepth.
                        foreach (EventInfo ei in prepiercingTool.GetType().GetEvents())
                        {
                            if (ei.Name.EndsWith("Changed") && ei.EventHandlerType == typeof(EventHandler))
                            {
                                names.Add(ei.Name);
                                EventHandler del = OnNestedPropertiesChangedEventHandler("PrepiercingTool", ei.Name.Substring(0, ei.Name.Length - 7));
                                newDelegates.Add(del);
                                ei.AddEventHandler(prepiercingTool, del);
                            }
                        }
                        autoDelegates = newDelegates.ToArray();
                        eventNames = names.ToArray();
                    }
                    // Pushes lastPrePiercingDepth into the new tool's Depth unless forceRawRead is
                    // set, and hooks the tool's ToolNumberChanged so the changer number follows
                    // it.
                    StartRecordingPrepiercingDepths();
                    OnPropertyChanged("PrepiercingTool");
                }
            }
        }

        [DisplayName("(b) Offset Direction")]
        [Category("2. Open Path Toolpathing")]
        [Browsable(true)]
        public ToolpathOffset OpenContourOffset
        {
            [DebuggerStepThrough]
            get { return _openContourOffset; }
            [DebuggerStepThrough]
            set { _openContourOffset = value; }
        }
        private ToolpathOffset _openContourOffset = ToolpathOffset.Centre;

        [TypeConverter(typeof(YesNoConverter))]
        [DisplayName("(a) Apply toolpath to open contours?")]
        [Browsable(true)]
        [Category("2. Open Path Toolpathing")]
        public bool ToolpathOpenContours
        {
            [DebuggerStepThrough]
            get { return _toolpathOpenContours; }
            set
            {
                // Both the custom events and the property events are raised even when the value
                // does not change, and the Changing event cannot veto.
                OnToolpathOpenContoursChanging();
                OnPropertyChanging("ToolpathOpenContours");
                _toolpathOpenContours = value;
                OnToolpathOpenContoursChanged();
                OnPropertyChanged("ToolpathOpenContours");
            }
        }

        [Browsable(false)]
        public CleanupPassParameters CleanupPassParameters
        {
            [DebuggerStepThrough]
            get { return cleanupParams; }
            set
            {
                // There is no equality check here. The forwarding handlers are created once,
                // removed from the old object and added to the new one, together with
                // HasCleanupPassChanged, which is re-raised as this object's HasCleanupChanged.
                // Removing a delegate that is not subscribed has no effect, so assigning the same
                // instance again leaves exactly one subscription, and assigning null only
                // detaches.
                OnPropertyChanging("CleanupPassParameters");
                if (cleanupParams_PropertyChanged == null) { cleanupParams_PropertyChanged = OnNestedPropertiesChangedEventHandler("CleanupPassParameters"); }
                if (cleanupParams_PropertyChanging == null) { cleanupParams_PropertyChanging = OnNestedPropertiesChangingEventHandler("CleanupPassParameters"); }
                if (cleanupParams != null) { cleanupParams.PropertyChanged -= cleanupParams_PropertyChanged; cleanupParams.PropertyChanging -= cleanupParams_PropertyChanging; cleanupParams.HasCleanupPassChanged -= cleanupParams_HasCleanupPassChanged; }
                cleanupParams = value;
                if (cleanupParams != null) { cleanupParams.PropertyChanged += cleanupParams_PropertyChanged; cleanupParams.PropertyChanging += cleanupParams_PropertyChanging; cleanupParams.HasCleanupPassChanged += cleanupParams_HasCleanupPassChanged; }
                OnPropertyChanged("CleanupPassParameters");
            }
        }

        /// <summary>
        /// Created with every object. Each constructor then routes it, or a replacement, through
        /// the CleanupPassParameters setter so its change events are forwarded.
        /// </summary>
        [OptionalField]
        private CleanupPassParameters cleanupParams = new CleanupPassParameters();

        [Browsable(false)]
        public LeadinParameters Leadin
        {
            [DebuggerStepThrough]
            get { return _leadin; }
            set
            {
                // The casts to object force a reference comparison, even if LeadinParameters
                // defines its own equality operator. Lead-in type changes are re-raised as this
                // object's LeadinTypeChanged, with this object as the sender.
                if ((object)value != (object)_leadin)
                {
                    OnPropertyChanging("Leadin");
                    if (_leadin_PropertyChanged == null) { _leadin_PropertyChanged = OnNestedPropertiesChangedEventHandler("Leadin"); }
                    if (_leadin_PropertyChanging == null) { _leadin_PropertyChanging = OnNestedPropertiesChangingEventHandler("Leadin"); }
                    if (_leadin != null) { _leadin.PropertyChanged -= _leadin_PropertyChanged; _leadin.PropertyChanging -= _leadin_PropertyChanging; _leadin.LeadinTypeChanged -= _leadin_LeadinTypeChanged; }
                    _leadin = value;
                    if (_leadin != null) { _leadin.PropertyChanged += _leadin_PropertyChanged; _leadin.PropertyChanging += _leadin_PropertyChanging; _leadin.LeadinTypeChanged += _leadin_LeadinTypeChanged; }
                    OnPropertyChanged("Leadin");
                }
            }
        }

        private LeadinParameters _leadin;

        [Browsable(false)]
        public LeadoutParameters Leadout
        {
            [DebuggerStepThrough]
            get { return _leadout; }
            set
            {
                // Same wiring as Leadin; lead-out type changes are re-raised as
                // LeadoutTypeChanged.
                if ((object)value != (object)_leadout)
                {
                    OnPropertyChanging("Leadout");
                    if (_leadout_PropertyChanged == null) { _leadout_PropertyChanged = OnNestedPropertiesChangedEventHandler("Leadout"); }
                    if (_leadout_PropertyChanging == null) { _leadout_PropertyChanging = OnNestedPropertiesChangingEventHandler("Leadout"); }
                    if (_leadout != null) { _leadout.PropertyChanged -= _leadout_PropertyChanged; _leadout.PropertyChanging -= _leadout_PropertyChanging; _leadout.LeadoutTypeChanged -= _leadout_LeadoutTypeChanged; }
                    _leadout = value;
                    if (_leadout != null) { _leadout.PropertyChanged += _leadout_PropertyChanged; _leadout.PropertyChanging += _leadout_PropertyChanging; _leadout.LeadoutTypeChanged += _leadout_LeadoutTypeChanged; }
                    OnPropertyChanged("Leadout");
                }
            }
        }

        [OptionalField]
        private LeadoutParameters _leadout;

        [Browsable(false)]
        public int MainToolChangerNumber
        {
            [DebuggerStepThrough]
            get { return mainToolChangerNumber; }
            set
            {
                // As with the pre-piercing number, only a different value that no Changing handler
                // cancels is stored. MainTool_ToolNumberChanged routes the main tool's own tool
                // number through this setter.
                if (value != mainToolChangerNumber && !OnToolChangerNumberChanging(value))
                {
                    OnPropertyChanging("MainToolChangerNumber");
                    mainToolChangerNumber = value;
                    OnToolChangerNumberChanged();
                    OnPropertyChanged("MainToolChangerNumber");
                }
            }
        }

        /// <summary>
        /// Parallel arrays for the main tool, playing the same role that autoDelegates and
        /// eventNames play for the pre-piercing tool.
        /// </summary>
        [NonSerialized]
        private EventHandler[] mainDelegates = null;
        [NonSerialized]
        private string[] mainEvents = null;

        private object mainTool;

        [Browsable(true)]
        public object MainTool
        {
            get
            {
                // Lazy rebuild of tools loaded from data, the same as in the PrepiercingTool
                // getter.
                if (needsDeserialization)
                {
                    bool store = forceRawRead; forceRawRead = true;
                    RunDeserializationLogic();
                    forceRawRead = store;
                }
                return mainTool;
            }
            set
            {
                // Unlike PrepiercingTool, this setter runs even when the same instance is assigned
                // again, so the depth recording and the event hooks are redone on every set.
                OnPropertyChanging("MainTool");
                StopRecordingToolDepths();
                if (mainTool != null)
                {
                    for (int i = 0; i < mainDelegates.Length; i++)
                    {
                        mainTool.GetType().GetEvent(mainEvents[i]).RemoveEventHandler(mainTool, mainDelegates[i]);
                    }
                }
                mainTool = value;
                if (mainTool != null)
                {
                    List<EventHandler> newDelegates = new List<EventHandler>();
                    List<string> names = new List<string>();
                    // Forwards the tool's "...Changed" events as nested property names, as the
                    // PrepiercingTool setter does. This is how changes to the main tool's Depth,
                    // NumberOfPasses and thread parameters reach DeepPropertyModifiedWatcher.
                    foreach (EventInfo ei in mainTool.GetType().GetEvents())
                    {
                        if (ei.Name.EndsWith("Changed") && ei.EventHandlerType == typeof(EventHandler))
                        {
                            names.Add(ei.Name);
                            EventHandler del = OnNestedPropertiesChangedEventHandler("MainTool", ei.Name.Substring(0, ei.Name.Length - 7));
                            newDelegates.Add(del);
                            ei.AddEventHandler(mainTool, del);
                        }
                    }
                    mainDelegates = newDelegates.ToArray();
                    mainEvents = names.ToArray();
                    // Any tool type that has an IsDrillingTool property turns the cleanup pass
                    // off, whatever that property's value is.
                    if (mainTool.GetType().GetProperty(ToolParameter.IsDrillingTool.Name) != null && cleanupParams != null)
                    {
                        cleanupParams.HasCleanupPass = false;
                    }
                }
                // Pushes lastCuttingDepth into the tool unless forceRawRead is set, hooks
                // ToolNumberChanged, and marks the bridges as 2D when the tool type has no Depth
                // property.
                StartRecordingToolDepths();
                OnPropertyChanged("MainTool");
            }
        }

        [OptionalField]
        private int mainToolChangerNumber = 0;

        [Browsable(false)]
        public bool RampingAngleUpgradeFlag { get { return rampingAngleUpgradeFlag; } }

        [DefaultValue(2)]
        [Category("5. Multiple-Pass Settings")]
        [Description("\"Ramp Down From Pass To Pass\" ramps at the specified angle until it meets the height of the following pass. \"Continuous Ramping\" ramps at the specified angle for the whole depth of the toolpath. It overrides the \"Number of Passes\" parameter. \"Separate Passes\" lifts the cutter after each pass.")]
        [DisplayName("(b ii) Ramping Angle")]
        [Browsable(true)]
        [TypeConverter(typeof(TwoDigitConverter))]
        public double RampingAngle
        {
            [DebuggerStepThrough]
            get { return rampingAngle; }
            set
            {
                // NaN is ignored. Changing handlers see the value before clamping and may cancel.
                // The stored value is clamped to between 0.01 and 89.99, so 95 becomes 89.99, -5
                // becomes 0.01, and infinities clamp the same way.
                if (Double.IsNaN(value)) { return; }
                if (OnRampingAngleChanging(value)) { return; }
                OnPropertyChanging("RampingAngle");
                rampingAngle = Math.Max(0.01, Math.Min(89.99, value));
                OnPropertyChanged("RampingAngle");
                // The bridge angle follows as the whole-degree floor, at least 1: 89.99 gives 89
                // and 0.5 gives 1. bridgeSettings must already exist, which is why every
                // constructor assigns BridgesSettings before RampingAngle.
                bridgeSettings.Angle = Math.Max(1, (int)Math.Floor(rampingAngle));
                OnRampingAngleChanged();
            }
        }

        [Browsable(false)]
        public double StartingDepthRelative
        {
            [DebuggerStepThrough]
            get { return startingDepthRelative; }
            set
            {
                // NaN and infinite values are ignored. The value is taken to an absolute depth,
                // clamped to the main tool depth and converted back. For example, with an 18-thick
                // worksheet, FromBottom, a tool depth of 10 and a value of -3, the absolute depth
                // 15 is clamped to 10 and stored as -8. Changing handlers see -8. Lead-in lengths
                // are recomputed last because the ramp length depends on the starting depth.
                if (Double.IsNaN(value)) { return; }
                if (Double.IsInfinity(value)) { return; }
                // From which reference location are we measuring the depth?
                double absoluteDepth = ToAbsoluteStartingDepth(startingDepthReference, value);
                // Make sure we record the correct starting depth, if depth is limited by material.
                absoluteDepth = StrategyStartingDepthAbsolute(absoluteDepth);
                double relativeDepth = ToRelativeStartingDepth(startingDepthReference, absoluteDepth);
                if (OnStartingDepthRelativeChanging(relativeDepth)) { return; }
                OnPropertyChanging("StartingDepthRelative");
                startingDepthRelative = relativeDepth;
                OnPropertyChanged("StartingDepthRelative");
                OnStartingDepthRelativeChanged();
                ResetLeadinLengths();
            }
        }

        /// <summary>
        /// Inlay values raise PropertyChanging and PropertyChanged on every set, with no equality
        /// check and no range check.
        /// </summary>
        [TypeConverter(typeof(ConvertToUnits))]
        [Browsable(true)]
        [Category("7. Inlay")]
        [DisplayName("(b) Inlay Radius")]
        [Description("The smallest angle to be used for corners. If the value is less than the tool radius, the tool radius will be used instead.")]
        public double InlayChamferRadius { [DebuggerStepThrough] get { return inlayChamferRadius; } set { OnPropertyChanging("InlayChamferRadius"); inlayChamferRadius = value; OnPropertyChanged("InlayChamferRadius"); } }

        [TypeConverter(typeof(ConvertToUnits))]
        [Browsable(true)]
        [Category("7. Inlay")]
        [DisplayName("(c) Gap")]
        public double InlayOverlap { [DebuggerStepThrough] get { return inlayOverlap; } set { OnPropertyChanging("InlayOverlap"); inlayOverlap = value; OnPropertyChanged("InlayOverlap"); } }

        [TypeConverter(typeof(YesNoConverter))]
        [Category("7. Inlay")]
        [DefaultValue(false)]
        [DisplayName("(a) Toolpath for Inlay?")]
        [Browsable(true)]
        public bool HasInlay
        {
            [DebuggerStepThrough]
            get { return inlay; }
            set
            {
                // Property notifications use the name "Inlay", not "HasInlay", so listeners must
                // match that name. PropertyChanging is raised before the custom Changing event,
                // the reverse of HasPrePiercing, and both events fire even when the value does not
                // change.
                OnPropertyChanging("Inlay");
                OnHasInlayChanging();
                inlay = value;
                OnPropertyChanged("Inlay");
                OnHasInlayChanged();
            }
        }

        [TypeConverter(typeof(YesNoConverter))]
        [Category("6. Miscellaneous Settings")]
        [DefaultValue(false)]
        [DisplayName("(a) Place Bridges at Regular Intervals?")]
        [Browsable(true)]
        public bool AutoPlaceBridges
        {
            [DebuggerStepThrough]
            get
            {
                return autoPlaceBridges;
            }

            set
            {
                // Same ordering as HasInlay, under the name "AutoPlaceBridges"; the events fire
                // even when the value does not change.
                OnPropertyChanging("AutoPlaceBridges");
                OnHasAutoBridgesChanging();
                autoPlaceBridges = value;
                OnPropertyChanged("AutoPlaceBridges");
                OnHasAutoBridgesChanged();
            }
        }

        [Description("The distance from the start of one bridge to the start of the next")]
        [TypeConverter(typeof(ConvertToUnits))]
        [Category("6. Miscellaneous Settings")]
        [Browsable(true)]
        [DisplayName("(b) Bridge Repeat Distance")]
        public double BridgesInterval { [DebuggerStepThrough] get { return bridgesInterval; } set { OnPropertyChanging("BridgesInterval"); bridgesInterval = value; OnPropertyChanged("BridgesInterval"); } }

        [Browsable(true)]
        [Description("")]
        [Category("6. Miscellaneous Settings")]
        [DisplayName("(c) Bridge Settings")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [ReadOnly(true)]
        public Bridge BridgesSettings
        {
            [DebuggerStepThrough]
            get { return bridgeSettings; }
            set
            {
                // Same wiring pattern as CleanupPassParameters, with bridge type changes re-raised
                // as BridgeTypeChanged. The ReadOnly attribute only affects designers such as a
                // property grid; code still replaces the object through this setter.
                OnPropertyChanging("BridgesSettings");
                if (bridgeSettings_PropertyChanged == null) { bridgeSettings_PropertyChanged = OnNestedPropertiesChangedEventHandler("BridgesSettings"); }
                if (bridgeSettings_PropertyChanging == null) { bridgeSettings_PropertyChanging = OnNestedPropertiesChangingEventHandler("BridgesSettings"); }
                if (bridgeSettings != null) { bridgeSettings.PropertyChanged -= bridgeSettings_PropertyChanged; bridgeSettings.PropertyChanging -= bridgeSettings_PropertyChanging; bridgeSettings.BridgeTypeChanged -= bridgeSettings_BridgeTypeChanged; }
                bridgeSettings = value;
                if (bridgeSettings != null) { bridgeSettings.PropertyChanged += bridgeSettings_PropertyChanged; bridgeSettings.PropertyChanging += bridgeSettings_PropertyChanging; bridgeSettings.BridgeTypeChanged += bridgeSettings_BridgeTypeChanged; }
                OnPropertyChanged("BridgesSettings");
            }
        }

        #region Constructors

        [DebuggerStepThrough]
        public ToolpathingStrategy()
        {
            // The bridge object goes through its setter so its events are forwarded, and it must
            // exist before anything sets RampingAngle.
            BridgesSettings = new Bridge();
            // Passes the field-initialised cleanup object through its own setter only to attach
            // the forwarding handlers.
            this.CleanupPassParameters = cleanupParams;
            if (Globals.GetWorkSheetMaterial() != null)
            {
                // Records the current worksheet thickness as the baseline that ResetMaterialDepth
                // compares against.
                LastMaterialThickness = Globals.GetWorkSheetMaterial().Thickness;
            }
            ResetLeadinLengths();
            // The watcher is attached last in every constructor, so the assignments made while
            // building the object do not trigger lead-in or thread-parameter recalculation.
            PropertyChanged += DeepPropertyModifiedWatcher;
        }

        public ToolpathingStrategy(ToolpathingStrategy other)
        {
            // Values are copied through the setters, so setter rules such as clamping apply.
            // Because the watcher is attached only at the end, none of these assignments recompute
            // lead-ins or thread parameters. Reading other.MainTool or other.PrepiercingTool can
            // trigger the other object's lazy tool rebuild.
            if (other == null) { throw new ArgumentNullException("other"); }
            LayerName = other.LayerName;
            MaterialName = other.MaterialName;
            MaterialThickness = other.MaterialThickness;
            HasPrePiercing = other.HasPrePiercing;
            OpenContourOffset = other.OpenContourOffset;
            ToolpathOpenContours = other.ToolpathOpenContours;
            TextToolPathing = other.TextToolPathing;
            DrillPointToolPathing = other.DrillPointToolPathing;
            CentreLineEngraving = other.CentreLineEngraving;
            ThreadMilling = other.ThreadMilling;
            PrefillStrategy = other.PrefillStrategy;
            // While forceRawRead is set, the recording helpers neither read depths from nor push
            // depths into the tools. The duplicated tools therefore keep their own Depth, rather
            // than receiving this new object's recorded depths, which are still zero.
            forceRawRead = true;
            if (other.MainTool != null) { MainTool = ToolTypeBuilder.Duplicate(other.MainTool); }
            MainToolChangerNumber = other.MainToolChangerNumber;
            if (other.PrepiercingTool != null) { PrepiercingTool = ToolTypeBuilder.Duplicate(other.PrepiercingTool); }
            forceRawRead = false;
            PrepiercingToolChangerNumber = other.PrepiercingToolChangerNumber;
            if (other.Leadin != null) { Leadin = new LeadinParameters(other.Leadin); }
            if (other.Leadout != null) { Leadout = new LeadoutParameters(other.Leadout); }
            if (other.CleanupPassParameters != null) { this.CleanupPassParameters = new CleanupPassParameters(other.cleanupParams); }
            HasInlay = other.HasInlay;
            InlayChamferRadius = other.InlayChamferRadius;
            InlayOverlap = other.InlayOverlap;
            AutoPlaceBridges = other.AutoPlaceBridges;
            BridgesInterval = other.BridgesInterval;
            // The bridge object must be assigned before RampingAngle, because that setter writes
            // the bridge angle.
            if (other.BridgesSettings != null) { BridgesSettings = new Bridge(other.BridgesSettings); }
            else { BridgesSettings = new Bridge(); }
            RampingOption = other.RampingOption;
            // A ramping angle of exactly 0 is treated as unset and replaced with 45; any other
            // value goes through the setter's clamp.
            if (other.RampingAngle == 0) { RampingAngle = 45; }
            else { RampingAngle = other.RampingAngle; }
            // The upgrade flag is copied directly, so a copy does not repeat or skip the one-time
            // lead-in recalculation on its own.
            rampingAngleUpgradeFlag = other.rampingAngleUpgradeFlag;
            DepthReference = other.DepthReference;
            PrepiercingDepthReference = other.PrepiercingDepthReference;
            IsReconstructed = other.IsReconstructed;
            LastMaterialThickness = other.LastMaterialThickness;
            // The starting depth fields are copied raw, which bypasses reference conversion,
            // clamping to the tool depth and lead-in recalculation.
            startingDepthReference = other.startingDepthReference;
            startingDepthRelative = other.startingDepthRelative;
            PropertyChanged += DeepPropertyModifiedWatcher;
        }

        /// <summary>
        /// Builds from a prototype object. The tools are rebuilt by RecreateTool from their stored
        /// parameter lists and the current tool changer, so either tool can end up null when its
        /// tool number is no longer there or its parameters no longer fit the tool type.
        /// </summary>
        public ToolpathingStrategy(ToolpathingStrategy_Proto other)
        {
            if (other == null) { throw new ArgumentNullException("other"); }
            LayerName = other.LayerName;
            MaterialName = other.MaterialName;
            MaterialThickness = other.MaterialThickness;
            HasPrePiercing = other.HasPrePiercing;
            OpenContourOffset = other.OpenContourOffset;
            ToolpathOpenContours = other.ToolpathOpenContours;
            TextToolPathing = other.TextToolPathing;
            DrillPointToolPathing = other.DrillPointToolPathing;
            CentreLineEngraving = other.CentreLineEngraving;
            ThreadMilling = other.ThreadMilling;
            PrefillStrategy = other.PrefillStrategy;
            forceRawRead = true;
            if (other.MainTool_Proto != null) { MainTool = RecreateTool(other.MainTool_Proto, false); }
            MainToolChangerNumber = other.MainToolChangerNumber;
            if (other.PrepiercingTool_Proto != null) { PrepiercingTool = RecreateTool(other.PrepiercingTool_Proto, true); }
            forceRawRead = false;
            PrepiercingToolChangerNumber = other.PrepiercingToolChangerNumber;
            if (other.Leadin != null) { Leadin = new LeadinParameters(other.Leadin); }
            if (other.Leadout != null) { Leadout = new LeadoutParameters(other.Leadout); }
            if (other.CleanupPassParameters != null) { this.CleanupPassParameters = new CleanupPassParameters(other.CleanupPassParameters); }
            HasInlay = other.HasInlay;
            InlayChamferRadius = other.InlayChamferRadius;
            InlayOverlap = other.InlayOverlap;
            AutoPlaceBridges = other.AutoPlaceBridges;
            BridgesInterval = other.BridgesInterval;
            if (other.BridgesSettings != null) { BridgesSettings = new Bridge(other.BridgesSettings); }
            else { BridgesSettings = new Bridge(); }
            // The bridge object was assigned above, so this setter can write the bridge angle.
            RampingAngle = other.RampingAngle;
            RampingOption = other.RampingOption;
            rampingAngleUpgradeFlag = other.RampingAngleUpgradeFlag;
            DepthReference = (DepthRelativeLocation)other.DepthReference;
            PrepiercingDepthReference = (DepthRelativeLocation)other.PrepiercingDepthReference;
            IsReconstructed = other.IsReconstructed;
            LastMaterialThickness = other.LastMaterialThickness;
            LastPrePiercingDepth = other.LastPrePiercingDepth;
            LastCuttingDepth = other.LastCuttingDepth;
            startingDepthRelative = other.StartingDepthRelative;
            startingDepthReference = (DepthRelativeLocation)other.StartingDepthReference;
            // Runs the post-load repairs directly: it fills a missing lead-out, cleanup or bridge
            // object and performs the ramping upgrade if the prototype's flag was false.
            OnDeserialized_ToolpathingStrategy(default(StreamingContext));
            PropertyChanged += DeepPropertyModifiedWatcher;
        }

        /// <summary>
        /// Chains to the default constructor for the bridge and cleanup wiring and the worksheet
        /// thickness, then builds both tools from the given defaults.
        /// </summary>
        public ToolpathingStrategy(ToolDefaults defaults)
            : this()
        {
            if (defaults == null) { throw new ArgumentNullException("defaults"); }
            HasPrePiercing = false;
            OpenContourOffset = ToolpathOffset.Centre;
            ToolpathOpenContours = true;
            forceRawRead = true;
            MainTool = ToolTypeBuilder.GenerateTool(defaults, false);
            // A missing main tool, or one whose type has no Depth property, marks the bridges as
            // 2D.
            PropertyInfo depthInfo = mainTool == null ? null : mainTool.GetType().GetProperty(ToolParameter.Depth.Name);
            BridgesSettings.Is2D = depthInfo == null;
            PrepiercingTool = ToolTypeBuilder.GenerateTool(defaults, true);
            forceRawRead = false;
            bool found = false;
            int toolNumber = -1;
            // Looks for the parameter named "ToolNumber" whose NormalDefaults entry at the same
            // index is a boxed int, and the first match wins. Both changer numbers are set through
            // their fields, so no changer-number events fire.
            for (int i = 0; i < defaults.Parameters.Count; i++)
            {
                if (defaults.Parameters[i].Name == "ToolNumber" && defaults.NormalDefaults[i] != null && defaults.NormalDefaults[i].GetType() == typeof(int))
                {
                    found = true;
                    toolNumber = (int)defaults.NormalDefaults[i];
                    break;
                }
            }
            if (found)
            {
                mainToolChangerNumber = toolNumber;
                prepiercingToolChangerNumber = toolNumber;
            }
            else
            {
                // Thrown after both tools have already been assigned, so a caller that catches it
                // is left holding a half-built object.
                throw new InvalidOperationException("The tool defaults do not define a tool number.");
            }
            Leadin = new LeadinParameters();
            Leadout = new LeadoutParameters();
            // Replaces the bridge object once more, again marked 2D when the main tool has no
            // Depth. The following RampingAngle set then gives the bridge an angle of 45.
            BridgesSettings = new Bridge { Is2D = depthInfo == null };
            RampingAngle = 45;
            PropertyChanged += DeepPropertyModifiedWatcher;
        }

        #endregion

        /// <summary>
        /// Handles this object's own PropertyChanged, which every constructor subscribes to. The
        /// checks run in order and each matching branch returns, so one notification triggers at
        /// most one reaction. A change to the main tool's Depth records the new depth, clamps the
        /// starting depth to it and recomputes the lead-in. The value from GetPropertyValue is
        /// unboxed straight to double.
        /// </summary>
        private void DeepPropertyModifiedWatcher(object sender, PropertyChangedEventArgs e)
        {
            string mainToolNested = "MainTool" + NestedPropertySeparator;
            if (e.PropertyName == mainToolNested + ToolParameter.Depth.Name)
            {
                lastCuttingDepth = (double)ToolParameter.GetPropertyValue(mainTool, ToolParameter.Depth.Name, typeof(double));
                ResetMainToolDepthReferences();
                ResetLeadinLengths();
                return;
            }
            // A change to the pre-piercing tool's depth is only recorded, for the recording
            // helpers and ResetMaterialDepth.
            if (e.PropertyName == "PrepiercingTool" + NestedPropertySeparator + ToolParameter.Depth.Name)
            {
                lastPrePiercingDepth = (double)ToolParameter.GetPropertyValue(prepiercingTool, ToolParameter.Depth.Name, typeof(double));
                return;
            }
            // The ramping option, the ramping angle and the main tool's number of passes all feed
            // into the ramp length, so each triggers a lead-in recalculation.
            if (e.PropertyName == "RampingOption" || e.PropertyName == "RampingAngle" || e.PropertyName == mainToolNested + ToolParameter.NumberOfPasses.Name)
            {
                ResetLeadinLengths();
                return;
            }
            // Thread parameters are only kept in step while ThreadMilling is on. The calculations
            // write the tool's non-public fields named ProtectedSaveprefix plus the parameter
            // name, bypassing the tool's property setters. A derived value therefore does not come
            // back through a Changed event that setter might raise and start the opposite
            // calculation.
            if (ThreadMilling)
            {
                // A change to the taper angle, start depth, finish depth or cut-in depth at the
                // top recomputes the cut-in depth at the bottom.
                if (e.PropertyName == mainToolNested + ToolParameter.ThreadTaperAngle.Name || e.PropertyName == mainToolNested + ToolParameter.StartDepth.Name || e.PropertyName == mainToolNested + ToolParameter.FinishDepth.Name || e.PropertyName == mainToolNested + ToolParameter.ThreadCutInDepthAtTop.Name)
                {
                    CalculateThreadCutInDepthAtBottomFromThreadTaperAngle();
                    return;
                }
                // Editing the bottom cut-in depth directly recomputes the taper angle instead.
                if (e.PropertyName == mainToolNested + ToolParameter.ThreadCutInDepthAtBottom.Name)
                {
                    CalculateThreadTaperAngleFromThreadCutInDepthAtBottom();
                    return;
                }
                // A change to the thread hand, inside or outside milling, or the reverse direction
                // recomputes the top-to-bottom flag.
                if (e.PropertyName == mainToolNested + ToolParameter.HasRightHandThread.Name || e.PropertyName == mainToolNested + ToolParameter.CutOutsideMill.Name || e.PropertyName == mainToolNested + ToolParameter.ReverseDirection.Name)
                {
                    CalculateUpDownFromCutDirection();
                    return;
                }
                // Changing the top-to-bottom flag recomputes the reverse direction.
                if (e.PropertyName == mainToolNested + ToolParameter.TopToBottom.Name)
                {
                    CalculateCutDirectionFromUpDown();
                }
            }
        }

        #region Events

        /// <summary>
        /// Backing delegates for the custom events. They are NonSerialized, so subscribers are
        /// never written with the object and are empty after loading.
        /// </summary>
        [NonSerialized]
        private EventHandler hasPrePiercingChanging;
        [NonSerialized]
        private EventHandler hasPrePiercingChanged;
        [NonSerialized]
        private EventHandler hasInlayChanging;
        [NonSerialized]
        private EventHandler hasInlayChanged;
        [NonSerialized]
        private EventHandler hasAutoBridgesChanging;
        [NonSerialized]
        private EventHandler hasAutoBridgesChanged;
        [NonSerialized]
        private EventHandler<ValueChangingEventArgs<RampingOptions>> rampingOptionChanging;
        [NonSerialized]
        private EventHandler rampingOptionChanged;
        [NonSerialized]
        private EventHandler<ValueChangingEventArgs<double>> rampingAngleChanging;
        [NonSerialized]
        private EventHandler rampingAngleChanged;
        [NonSerialized]
        private EventHandler<ValueChangingEventArgs<double>> startingDepthRelativeChanging;
        [NonSerialized]
        private EventHandler startingDepthRelativeChanged;
        [NonSerialized]
        private EventHandler<ValueChangingEventArgs<DepthRelativeLocation>> startingDepthReferenceChanging;
        [NonSerialized]
        private EventHandler startingDepthReferenceChanged;
        [NonSerialized]
        private EventHandler toolpathOpenContoursChanging;
        [NonSerialized]
        private EventHandler toolpathOpenContoursChanged;
        [NonSerialized]
        private EventHandler<ValueChangingEventArgs<int>> toolChangerNumberChanging;
        [NonSerialized]
        private EventHandler<ValueChangingEventArgs<int>> prePiercingToolChangerNumberChanging;
        [NonSerialized]
        private EventHandler toolChangerNumberChanged;
        [NonSerialized]
        private EventHandler prePiercingToolChangerNumberChanged;
        [NonSerialized]
        private EventHandler leadinTypeChanged;
        [NonSerialized]
        private EventHandler leadoutTypeChanged;
        [NonSerialized]
        private EventHandler hasCleanupChanged;
        [NonSerialized]
        private EventHandler bridgeTypeChanged;
        [NonSerialized]
        private EventHandler<ValueChangingEventArgs<string>> prefillStrategyChanging;
        [NonSerialized]
        private EventHandler prefillStrategyChanged;

        /// <summary>
        /// The events are exposed through explicit add and remove accessors over the fields above.
        /// Events carrying ValueChangingEventArgs can veto a change; plain EventHandler events only
        /// announce it.
        /// </summary>
        [Browsable(false)]
        public event EventHandler HasPrePiercingChanging
        {
            [DebuggerStepThrough]
            add { hasPrePiercingChanging += value; }
            [DebuggerStepThrough]
            remove { hasPrePiercingChanging -= value; }
        }

        [Browsable(false)]
        public event EventHandler HasPrePiercingChanged
        {
            [DebuggerStepThrough]
            add { hasPrePiercingChanged += value; }
            [DebuggerStepThrough]
            remove { hasPrePiercingChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler HasInlayChanging
        {
            [DebuggerStepThrough]
            add { hasInlayChanging += value; }
            [DebuggerStepThrough]
            remove { hasInlayChanging -= value; }
        }

        [Browsable(false)]
        public event EventHandler HasInlayChanged
        {
            [DebuggerStepThrough]
            add { hasInlayChanged += value; }
            [DebuggerStepThrough]
            remove { hasInlayChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler HasAutoBridgesChanging
        {
            [DebuggerStepThrough]
            add { hasAutoBridgesChanging += value; }
            [DebuggerStepThrough]
            remove { hasAutoBridgesChanging -= value; }
        }

        [Browsable(false)]
        public event EventHandler HasAutoBridgesChanged
        {
            [DebuggerStepThrough]
            add { hasAutoBridgesChanged += value; }
            [DebuggerStepThrough]
            remove { hasAutoBridgesChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler<ValueChangingEventArgs<RampingOptions>> RampingOptionChanging
        {
            [DebuggerStepThrough]
            add { rampingOptionChanging += value; }
            [DebuggerStepThrough]
            remove { rampingOptionChanging -= value; }
        }

        [Browsable(false)]
        public event EventHandler RampingOptionChanged
        {
            [DebuggerStepThrough]
            add { rampingOptionChanged += value; }
            [DebuggerStepThrough]
            remove { rampingOptionChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler<ValueChangingEventArgs<double>> RampingAngleChanging
        {
            [DebuggerStepThrough]
            add { rampingAngleChanging += value; }
            [DebuggerStepThrough]
            remove { rampingAngleChanging -= value; }
        }

        [Browsable(false)]
        public event EventHandler RampingAngleChanged
        {
            [DebuggerStepThrough]
            add { rampingAngleChanged += value; }
            [DebuggerStepThrough]
            remove { rampingAngleChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler<ValueChangingEventArgs<double>> StartingDepthRelativeChanging
        {
            [DebuggerStepThrough]
            add { startingDepthRelativeChanging += value; }
            [DebuggerStepThrough]
            remove { startingDepthRelativeChanging -= value; }
        }

        [Browsable(false)]
        public event EventHandler StartingDepthRelativeChanged
        {
            [DebuggerStepThrough]
            add { startingDepthRelativeChanged += value; }
            [DebuggerStepThrough]
            remove { startingDepthRelativeChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler<ValueChangingEventArgs<DepthRelativeLocation>> StartingDepthReferenceChanging
        {
            [DebuggerStepThrough]
            add { startingDepthReferenceChanging += value; }
            [DebuggerStepThrough]
            remove { startingDepthReferenceChanging -= value; }
        }

        [Browsable(false)]
        public event EventHandler StartingDepthReferenceChanged
        {
            [DebuggerStepThrough]
            add { startingDepthReferenceChanged += value; }
            [DebuggerStepThrough]
            remove { startingDepthReferenceChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler ToolpathOpenContoursChanging
        {
            [DebuggerStepThrough]
            add { toolpathOpenContoursChanging += value; }
            [DebuggerStepThrough]
            remove { toolpathOpenContoursChanging -= value; }
        }

        [Browsable(false)]
        public event EventHandler ToolpathOpenContoursChanged
        {
            [DebuggerStepThrough]
            add { toolpathOpenContoursChanged += value; }
            [DebuggerStepThrough]
            remove { toolpathOpenContoursChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler<ValueChangingEventArgs<int>> ToolChangerNumberChanging
        {
            [DebuggerStepThrough]
            add { toolChangerNumberChanging += value; }
            [DebuggerStepThrough]
            remove { toolChangerNumberChanging -= value; }
        }

        [Browsable(false)]
        public event EventHandler<ValueChangingEventArgs<int>> PrePiercingToolChangerNumberChanging
        {
            [DebuggerStepThrough]
            add { prePiercingToolChangerNumberChanging += value; }
            [DebuggerStepThrough]
            remove { prePiercingToolChangerNumberChanging -= value; }
        }

        [Browsable(false)]
        public event EventHandler ToolChangerNumberChanged
        {
            [DebuggerStepThrough]
            add { toolChangerNumberChanged += value; }
            [DebuggerStepThrough]
            remove { toolChangerNumberChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler PrePiercingToolChangerNumberChanged
        {
            [DebuggerStepThrough]
            add { prePiercingToolChangerNumberChanged += value; }
            [DebuggerStepThrough]
            remove { prePiercingToolChangerNumberChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler LeadinTypeChanged
        {
            [DebuggerStepThrough]
            add { leadinTypeChanged += value; }
            [DebuggerStepThrough]
            remove { leadinTypeChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler LeadoutTypeChanged
        {
            [DebuggerStepThrough]
            add { leadoutTypeChanged += value; }
            [DebuggerStepThrough]
            remove { leadoutTypeChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler HasCleanupChanged
        {
            [DebuggerStepThrough]
            add { hasCleanupChanged += value; }
            [DebuggerStepThrough]
            remove { hasCleanupChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler BridgeTypeChanged
        {
            [DebuggerStepThrough]
            add { bridgeTypeChanged += value; }
            [DebuggerStepThrough]
            remove { bridgeTypeChanged -= value; }
        }

        /// <summary>
        /// These prefill events are private, so only code inside this class can subscribe to them.
        /// </summary>
        private event EventHandler<ValueChangingEventArgs<string>> PrefillStrategyChanging
        {
            [DebuggerStepThrough]
            add { prefillStrategyChanging += value; }
            [DebuggerStepThrough]
            remove { prefillStrategyChanging -= value; }
        }

        private event EventHandler PrefillStrategyChanged
        {
            [DebuggerStepThrough]
            add { prefillStrategyChanged += value; }
            [DebuggerStepThrough]
            remove { prefillStrategyChanged -= value; }
        }

        private void OnPrefillStrategyChanged()
        {
            if (prefillStrategyChanged != null) { prefillStrategyChanged(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Every subscriber receives the same args object, and the value of Cancel after all
        /// handlers have run decides whether the caller aborts. With no subscribers the change
        /// always goes ahead.
        /// </summary>
        private bool OnPrefillStrategyChanging(string value)
        {
            if (prefillStrategyChanging != null)
            {
                ValueChangingEventArgs<string> args = new ValueChangingEventArgs<string>();
                args.Value = value;
                prefillStrategyChanging(this, args);
                return args.Cancel;
            }
            return false;
        }

        private void OnHasPrePiercingChanged()
        {
            if (hasPrePiercingChanged != null) { hasPrePiercingChanged(this, EventArgs.Empty); }
        }

        private void OnHasPrePiercingChanging()
        {
            if (hasPrePiercingChanging != null) { hasPrePiercingChanging(this, EventArgs.Empty); }
        }

        private void OnHasInlayChanged()
        {
            if (hasInlayChanged != null) { hasInlayChanged(this, EventArgs.Empty); }
        }

        private void OnHasInlayChanging()
        {
            if (hasInlayChanging != null) { hasInlayChanging(this, EventArgs.Empty); }
        }

        private void OnHasAutoBridgesChanged()
        {
            if (hasAutoBridgesChanged != null) { hasAutoBridgesChanged(this, EventArgs.Empty); }
        }

        private void OnHasAutoBridgesChanging()
        {
            if (hasAutoBridgesChanging != null) { hasAutoBridgesChanging(this, EventArgs.Empty); }
        }

        private void OnRampingOptionChanged()
        {
            if (rampingOptionChanged != null) { rampingOptionChanged(this, EventArgs.Empty); }
        }

        private bool OnRampingOptionChanging(RampingOptions value)
        {
            if (rampingOptionChanging != null)
            {
                ValueChangingEventArgs<RampingOptions> args = new ValueChangingEventArgs<RampingOptions>();
                args.Value = value;
                rampingOptionChanging(this, args);
                return args.Cancel;
            }
            return false;
        }

        private void OnRampingAngleChanged()
        {
            if (rampingAngleChanged != null) { rampingAngleChanged(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Handlers receive the requested angle before the setter's 0.01 to 89.99 clamp is applied.
        /// </summary>
        private bool OnRampingAngleChanging(double value)
        {
            if (rampingAngleChanging != null)
            {
                ValueChangingEventArgs<double> args = new ValueChangingEventArgs<double>();
                args.Value = value;
                rampingAngleChanging(this, args);
                return args.Cancel;
            }
            return false;
        }

        private void OnStartingDepthRelativeChanged()
        {
            if (startingDepthRelativeChanged != null) { startingDepthRelativeChanged(this, EventArgs.Empty); }
        }

        private bool OnStartingDepthRelativeChanging(double value)
        {
            if (startingDepthRelativeChanging != null)
            {
                ValueChangingEventArgs<double> args = new ValueChangingEventArgs<double>();
                args.Value = value;
                startingDepthRelativeChanging(this, args);
                return args.Cancel;
            }
            return false;
        }

        private void OnStartingDepthReferenceChanged()
        {
            if (startingDepthReferenceChanged != null) { startingDepthReferenceChanged(this, EventArgs.Empty); }
        }

        private bool OnStartingDepthReferenceChanging(DepthRelativeLocation value)
        {
            if (startingDepthReferenceChanging != null)
            {
                ValueChangingEventArgs<DepthRelativeLocation> args = new ValueChangingEventArgs<DepthRelativeLocation>();
                args.Value = value;
                startingDepthReferenceChanging(this, args);
                return args.Cancel;
            }
            return false;
        }

        private void OnToolpathOpenContoursChanged()
        {
            if (toolpathOpenContoursChanged != null) { toolpathOpenContoursChanged(this, EventArgs.Empty); }
        }

        private void OnToolpathOpenContoursChanging()
        {
            if (toolpathOpenContoursChanging != null) { toolpathOpenContoursChanging(this, EventArgs.Empty); }
        }

        private void OnToolChangerNumberChanged()
        {
            if (toolChangerNumberChanged != null) { toolChangerNumberChanged(this, EventArgs.Empty); }
        }

        private bool OnToolChangerNumberChanging(int value)
        {
            if (toolChangerNumberChanging != null)
            {
                ValueChangingEventArgs<int> args = new ValueChangingEventArgs<int>();
                args.Value = value;
                toolChangerNumberChanging(this, args);
                return args.Cancel;
            }
            return false;
        }

        private void OnPrePiercingToolChangerNumberChanged()
        {
            if (prePiercingToolChangerNumberChanged != null) { prePiercingToolChangerNumberChanged(this, EventArgs.Empty); }
        }

        private bool OnPrePiercingToolChangerNumberChanging(int value)
        {
            if (prePiercingToolChangerNumberChanging != null)
            {
                ValueChangingEventArgs<int> args = new ValueChangingEventArgs<int>();
                args.Value = value;
                prePiercingToolChangerNumberChanging(this, args);
                return args.Cancel;
            }
            return false;
        }

        /// <summary>
        /// Re-raises the nested object's event with this strategy as the sender, so subscribers do
        /// not need to track the nested instance as it is replaced.
        /// </summary>
        private void _leadin_LeadinTypeChanged(object sender, EventArgs e)
        {
            if (leadinTypeChanged != null) { leadinTypeChanged(this, EventArgs.Empty); }
        }

        private void _leadout_LeadoutTypeChanged(object sender, EventArgs e)
        {
            if (leadoutTypeChanged != null) { leadoutTypeChanged(this, EventArgs.Empty); }
        }

        private void cleanupParams_HasCleanupPassChanged(object sender, EventArgs e)
        {
            if (hasCleanupChanged != null) { hasCleanupChanged(this, EventArgs.Empty); }
        }

        private void bridgeSettings_BridgeTypeChanged(object sender, EventArgs e)
        {
            if (bridgeTypeChanged != null) { bridgeTypeChanged(this, EventArgs.Empty); }
        }

        #endregion

        /// <summary>
        /// Hooks the main tool's event named ToolParameter.ToolNumber.Name plus "Changed" when its
        /// type has one; tool types without it are skipped. Callers check mainTool for null before
        /// calling.
        /// </summary>
        private void AttachChangeNotifications()
        {
            EventInfo toolNumberEvent = mainTool.GetType().GetEvent(ToolParameter.ToolNumber.Name + "Changed");
            if (toolNumberEvent != null)
            {
                toolNumberEvent.AddEventHandler(mainTool, new EventHandler(MainTool_ToolNumberChanged));
            }
        }

        /// <summary>
        /// A new delegate over the same target and method compares equal to the one added, so the
        /// removal finds and removes the earlier subscription.
        /// </summary>
        private void DetachChangeNotification()
        {
            EventInfo toolNumberEvent = mainTool.GetType().GetEvent(ToolParameter.ToolNumber.Name + "Changed");
            if (toolNumberEvent != null)
            {
                toolNumberEvent.RemoveEventHandler(mainTool, new EventHandler(MainTool_ToolNumberChanged));
            }
        }

        /// <summary>
        /// Copies the tool's number into MainToolChangerNumber through the property, so the
        /// equality and veto checks still apply. The property value is unboxed straight to int.
        /// </summary>
        private void MainTool_ToolNumberChanged(object sender, EventArgs e)
        {
            PropertyInfo toolNumberInfo = mainTool.GetType().GetProperty(ToolParameter.ToolNumber.Name);
            MainToolChangerNumber = (int)toolNumberInfo.GetValue(mainTool, null);
        }

        private void AttachPrepiercingChangeNotifications()
        {
            EventInfo toolNumberEvent = prepiercingTool.GetType().GetEvent(ToolParameter.ToolNumber.Name + "Changed");
            if (toolNumberEvent != null)
            {
                toolNumberEvent.AddEventHandler(prepiercingTool, new EventHandler(PrepiercingTool_ToolNumberChanged));
            }
        }

        private void DetachPrepiercingNotification()
        {
            EventInfo toolNumberEvent = prepiercingTool.GetType().GetEvent(ToolParameter.ToolNumber.Name + "Changed");
            if (toolNumberEvent != null)
            {
                toolNumberEvent.RemoveEventHandler(prepiercingTool, new EventHandler(PrepiercingTool_ToolNumberChanged));
            }
        }

        private void PrepiercingTool_ToolNumberChanged(object sender, EventArgs e)
        {
            PropertyInfo toolNumberInfo = prepiercingTool.GetType().GetProperty(ToolParameter.ToolNumber.Name);
            PrepiercingToolChangerNumber = (int)toolNumberInfo.GetValue(prepiercingTool, null);
        }

        /// <summary>
        /// The next read of MainTool or PrepiercingTool rebuilds both tools from the tool changer
        /// and from the SerializationInfo kept by the serialization constructor.
        /// </summary>
        public void ResetTools() { needsDeserialization = true; }

        /// <summary>
        /// Call this function after updating the worksheet thickness.
        /// </summary>
        public void ResetMaterialDepth(double depth)
        {
            // An unchanged thickness does nothing at all.
            if (depth != lastMaterialThickness)
            {
                double delta = depth - lastMaterialThickness;
                // Only depths measured from the bottom, or above it, move with the material, so
                // they keep their distance from the underside. For example, if the thickness goes
                // from 18 to 20, delta is 2 and a main tool depth of 17 becomes 19.
                if (depthReference != DepthRelativeLocation.FromSurface)
                {
                    double newCuttingDepth = double.NaN;
                    PropertyInfo cuttingDepthInfo = MainTool != null ? MainTool.GetType().GetProperty(ToolParameter.Depth.Name) : null;
                    // A tool type without Depth shifts lastCuttingDepth instead, and that shifted
                    // value drives the pass count below.
                    if (cuttingDepthInfo != null)
                    {
                        newCuttingDepth = (double)cuttingDepthInfo.GetValue(MainTool, null) + delta;
                        cuttingDepthInfo.SetValue(MainTool, newCuttingDepth, null);
                    }
                    else { lastCuttingDepth += delta; newCuttingDepth = lastCuttingDepth; }
                    if (MainTool != null)
                    {
                        // Adjust number of passes if it needs it.
                        double maxDepthPerPass = 0;
                        PropertyInfo maxPassInfo = MainTool.GetType().GetProperty(ToolParameter.MaxDepthPerPass.Name);
                        if (maxPassInfo != null)
                        {
                            maxDepthPerPass = (double)maxPassInfo.GetValue(MainTool, null);
                        }
                        if (maxDepthPerPass > 0)
                        {
                            // The pass count is the new depth divided by the maximum depth per
                            // pass, rounded up, with a minimum of 1: 19 / 6 = 3.17 gives 4. The
                            // count is left alone when MaxDepthPerPass is missing or not positive.
                            int numberOfPasses = (int)Math.Ceiling(newCuttingDepth / maxDepthPerPass);
                            if (numberOfPasses < 1) { numberOfPasses = 1; }
                            PropertyInfo numOfPassInfo = MainTool.GetType().GetProperty(ToolParameter.NumberOfPasses.Name);
                            if (numOfPassInfo != null)
                            {
                                numOfPassInfo.SetValue(MainTool, numberOfPasses, null);
                            }
                        }
                    }
                    ResetLeadinLengths();
                }

                // The same adjustment for the pre-piercing tool, driven by its own depth
                // reference.
                if (prepiercingDepthReference != DepthRelativeLocation.FromSurface)
                {
                    double newPrepiercingDepth = double.NaN;
                    PropertyInfo cuttingDepthInfo = PrepiercingTool != null ? PrepiercingTool.GetType().GetProperty(ToolParameter.Depth.Name) : null;
                    if (cuttingDepthInfo != null)
                    {
                        newPrepiercingDepth = (double)cuttingDepthInfo.GetValue(PrepiercingTool, null) + delta;
                        cuttingDepthInfo.SetValue(PrepiercingTool, newPrepiercingDepth, null);
                    }
                    else { lastPrePiercingDepth += delta; newPrepiercingDepth = lastPrePiercingDepth; }
                    if (PrepiercingTool != null)
                    {
                        // Adjust number of passes if it needs it.
                        double maxDepthPerPass = 0;
                        PropertyInfo maxPassInfo = PrepiercingTool.GetType().GetProperty(ToolParameter.MaxDepthPerPass.Name);
                        if (maxPassInfo != null)
                        {
                            maxDepthPerPass = (double)maxPassInfo.GetValue(PrepiercingTool, null);
                        }
                        if (maxDepthPerPass > 0)
                        {
                            int numberOfPasses = (int)Math.Ceiling(newPrepiercingDepth / maxDepthPerPass);
                            if (numberOfPasses < 1) { numberOfPasses = 1; }
                            PropertyInfo numOfPassInfo = PrepiercingTool.GetType().GetProperty(ToolParameter.NumberOfPasses.Name);
                            if (numOfPassInfo != null)
                            {
                                numOfPassInfo.SetValue(PrepiercingTool, numberOfPasses, null);
                            }
                        }
                    }
                }
                // The new thickness becomes the baseline, and the starting depth is then clamped
                // to the main tool's possibly smaller depth.
                lastMaterialThickness = depth;
                ResetMainToolDepthReferences();
            }
        }

        /// <summary>
        /// Sets the lead-in ramp length to vertical drop / tan(ramping angle) and fits it into a
        /// half circle. It returns without change when there is no lead-in or main tool, or when
        /// the tool gives no Depth or NumberOfPasses.
        /// </summary>
        public void ResetLeadinLengths()
        {
            if (Leadin == null || MainTool == null) { return; }
            object material = ToolParameter.GetPropertyValue(MainTool, ToolParameter.Depth.Name, typeof(double));
            if (material == null) { return; }
            double materialThickness = (double)material;
            object number = ToolParameter.GetPropertyValue(MainTool, ToolParameter.NumberOfPasses.Name, typeof(int));
            if (number == null) { return; }
            int numberOfPasses = (int)number;
            double relevantMaterialThickness;
            // The drop depends on the option: SeparatePasses ramps through the full depth,
            // RampDownFromPassToPass through one pass below the starting depth plus the starting
            // depth, and CompleteSpiral through the starting depth alone. Any other option leaves
            // the lead-in untouched.
            switch (rampingOption)
            {
                case RampingOptions.SeparatePasses:
                    relevantMaterialThickness = materialThickness;
                    break;
                case RampingOptions.RampDownFromPassToPass:
                    // For example, depth 10, starting depth 2 and 4 passes give (10 - 2) / 4 + 2 =
                    // 4.
                    relevantMaterialThickness = (materialThickness - StartingDepthAbsolute) / numberOfPasses + StartingDepthAbsolute;
                    break;
                case RampingOptions.CompleteSpiral:
                    // With no positive starting depth there is nothing to ramp through, so the
                    // lead-in is zeroed.
                    if (StartingDepthAbsolute <= 0)
                    {
                        Leadin.Length = 0;
                        Leadin.ArcAngle = 0;
                        return;
                    }
                    relevantMaterialThickness = StartingDepthAbsolute;
                    break;
                default:
                    return;
            }
            if (relevantMaterialThickness < 0)
            {
                Leadin.Length = 0;
                Leadin.ArcAngle = 0;
                return;
            }
            // At 45 degrees tan is 1, so a drop of 4 gives a length of 4; at 30 degrees the same
            // drop gives about 6.93.
            double lastArcLength = relevantMaterialThickness / Math.Tan(rampingAngle / 180 * Math.PI);
            Leadin.Length = lastArcLength;
            // The ramp follows up to a half circle of the current radius. With radius 2 the half
            // circle is 6.283, so a length of 4 gives an arc angle of about 114.6 degrees. A
            // length of 10 is longer than that, so the angle becomes 180 and the radius grows to
            // 10 / pi, about 3.183.
            double circleArcLength = Leadin.Radius * Math.PI;
            if (lastArcLength <= circleArcLength)
            {
                Leadin.ArcAngle = 180 * lastArcLength / circleArcLength;
            }
            else
            {
                Leadin.ArcAngle = 180;
                Leadin.Radius = lastArcLength / Math.PI;
            }
        }

        /// <summary>
        /// Derives the bottom cut-in depth from the taper angle. Any parameter the tool lacks falls
        /// back to a start and finish depth of 1 and a taper and top cut-in of 0. For example,
        /// start 0, finish 10, taper 2 degrees and top 1 give an offset of 10 x tan 2 degrees =
        /// 0.349 and a bottom of 0.651. Equal start and finish depths copy the top value.
        /// </summary>
        private void CalculateThreadCutInDepthAtBottomFromThreadTaperAngle()
        {
            double startDepth = 1;
            PropertyInfo startDepthInfo = MainTool.GetType().GetProperty(ToolParameter.StartDepth.Name);
            if (startDepthInfo != null)
            {
                object value = startDepthInfo.GetValue(MainTool, null);
                if (value is double) { startDepth = (double)value; }
            }
            double finishDepth = 1;
            PropertyInfo finishDepthInfo = MainTool.GetType().GetProperty(ToolParameter.FinishDepth.Name);
            if (finishDepthInfo != null)
            {
                object value = finishDepthInfo.GetValue(MainTool, null);
                if (value is double) { finishDepth = (double)value; }
            }
            double taperAngle = 0;
            PropertyInfo taperAngleInfo = MainTool.GetType().GetProperty(ToolParameter.ThreadTaperAngle.Name);
            if (taperAngleInfo != null)
            {
                object value = taperAngleInfo.GetValue(MainTool, null);
                if (value is double) { taperAngle = (double)value; }
            }
            double cutInDepthAtTop = 0;
            PropertyInfo cutInDepthAtTopInfo = MainTool.GetType().GetProperty(ToolParameter.ThreadCutInDepthAtTop.Name);
            if (cutInDepthAtTopInfo != null)
            {
                object value = cutInDepthAtTopInfo.GetValue(MainTool, null);
                if (value is double) { cutInDepthAtTop = (double)value; }
            }
            double cutInDepthAtBottom;
            if (startDepth == finishDepth)
            {
                cutInDepthAtBottom = cutInDepthAtTop;
            }
            else
            {
                double diameter = finishDepth - startDepth;
                double offset = diameter * Math.Tan(taperAngle / 180 * Math.PI);
                cutInDepthAtBottom = cutInDepthAtTop - offset;
            }
            // The result is written to the non-public backing field rather than the property, as
            // DeepPropertyModifiedWatcher requires.
            FieldInfo atBottomInfo = MainTool.GetType().GetField(ProtectedSaveprefix + ToolParameter.ThreadCutInDepthAtBottom.Name, BindingFlags.NonPublic | BindingFlags.Instance);
            if (atBottomInfo != null)
            {
                atBottomInfo.SetValue(MainTool, cutInDepthAtBottom);
            }
        }

        /// <summary>
        /// Inverse of CalculateThreadCutInDepthAtBottomFromThreadTaperAngle. With start 0, finish
        /// 10, top 1 and bottom 0.651, atan2(0.349, 10) gives back about 2 degrees. Equal start and
        /// finish depths give 0, and the result is written to the taper angle's non-public field.
        /// </summary>
        private void CalculateThreadTaperAngleFromThreadCutInDepthAtBottom()
        {
            double startDepth = 1;
            PropertyInfo startDepthInfo = MainTool.GetType().GetProperty(ToolParameter.StartDepth.Name);
            if (startDepthInfo != null)
            {
                object value = startDepthInfo.GetValue(MainTool, null);
                if (value is double) { startDepth = (double)value; }
            }
            double finishDepth = 1;
            PropertyInfo finishDepthInfo = MainTool.GetType().GetProperty(ToolParameter.FinishDepth.Name);
            if (finishDepthInfo != null)
            {
                object value = finishDepthInfo.GetValue(MainTool, null);
                if (value is double) { finishDepth = (double)value; }
            }
            double cutInDepthAtTop = 0;
            PropertyInfo cutInDepthAtTopInfo = MainTool.GetType().GetProperty(ToolParameter.ThreadCutInDepthAtTop.Name);
            if (cutInDepthAtTopInfo != null)
            {
                object value = cutInDepthAtTopInfo.GetValue(MainTool, null);
                if (value is double) { cutInDepthAtTop = (double)value; }
            }
            double cutInDepthAtBottom = 0;
            PropertyInfo cutInDepthAtBottomInfo = MainTool.GetType().GetProperty(ToolParameter.ThreadCutInDepthAtBottom.Name);
            if (cutInDepthAtBottomInfo != null)
            {
                object value = cutInDepthAtBottomInfo.GetValue(MainTool, null);
                if (value is double) { cutInDepthAtBottom = (double)value; }
            }
            double taperAngle;
            if (startDepth == finishDepth)
            {
                taperAngle = 0;
            }
            else
            {
                double diameter = finishDepth - startDepth;
                double verticalDistance = cutInDepthAtTop - cutInDepthAtBottom;
                taperAngle = 180 / Math.PI * Math.Atan2(verticalDistance,
                                                        diameter);
            }
            FieldInfo atBottomInfo = MainTool.GetType().GetField(ProtectedSaveprefix + ToolParameter.ThreadTaperAngle.Name, BindingFlags.NonPublic | BindingFlags.Instance);
            if (atBottomInfo != null)
            {
                atBottomInfo.SetValue(MainTool, taperAngle);
            }
        }

        /// <summary>
        /// Derives the top-to-bottom flag from the thread hand, the reverse direction and the
        /// inside or outside choice. Any flag the tool lacks counts as true, and inside is the
        /// negation of CutOutsideMill. The expression equals the exclusive-or of the three, so
        /// flipping any one input flips the result: right hand, not reversed and inside gives
        /// false.
        /// </summary>
        private void CalculateUpDownFromCutDirection()
        {
            bool tops360 = true;
            PropertyInfo topsInfo = MainTool.GetType().GetProperty(ToolParameter.HasRightHandThread.Name);
            if (topsInfo != null)
            {
                object tops = topsInfo.GetValue(MainTool, null);
                if (tops is bool) { tops360 = (bool)tops; }
            }
            bool reversed = true;
            PropertyInfo reversedInfo = MainTool.GetType().GetProperty(ToolParameter.ReverseDirection.Name);
            if (reversedInfo != null)
            {
                object revs = reversedInfo.GetValue(MainTool, null);
                if (revs is bool) { reversed = (bool)revs; }
            }
            bool inside = true;
            PropertyInfo insideInfo = MainTool.GetType().GetProperty(ToolParameter.CutOutsideMill.Name);
            if (insideInfo != null)
            {
                object ist = insideInfo.GetValue(MainTool, null);
                if (ist is bool) { inside = !(bool)ist; }
            }
            bool isTopDown = !((tops360 != reversed) == inside);
            FieldInfo updownInfo = MainTool.GetType().GetField(ProtectedSaveprefix + ToolParameter.TopToBottom.Name, BindingFlags.NonPublic | BindingFlags.Instance);
            if (updownInfo != null)
            {
                updownInfo.SetValue(MainTool, isTopDown);
            }
        }

        /// <summary>
        /// Inverse of CalculateUpDownFromCutDirection. The result is the exclusive-or of the thread
        /// hand, the negated CutOutsideMill and TopToBottom, written to the reverse direction
        /// field. Feeding this result back into the forward calculation returns the same
        /// TopToBottom value.
        /// </summary>
        private void CalculateCutDirectionFromUpDown()
        {
            bool tops360 = true;
            PropertyInfo topsInfo = MainTool.GetType().GetProperty(ToolParameter.HasRightHandThread.Name);
            if (topsInfo != null)
            {
                object tops = topsInfo.GetValue(MainTool, null);
                if (tops is bool) { tops360 = (bool)tops; }
            }
            bool reversed = true;
            PropertyInfo reversedInfo = MainTool.GetType().GetProperty(ToolParameter.CutOutsideMill.Name);
            if (reversedInfo != null)
            {
                object revs = reversedInfo.GetValue(MainTool, null);
                if (revs is bool) { reversed = !(bool)revs; }
            }
            bool inside = true;
            PropertyInfo insideInfo = MainTool.GetType().GetProperty(ToolParameter.TopToBottom.Name);
            if (insideInfo != null)
            {
                object ist = insideInfo.GetValue(MainTool, null);
                if (ist is bool) { inside = (bool)ist; }
            }
            bool isTopDown = !((tops360 != reversed) == inside);
            FieldInfo updownInfo = MainTool.GetType().GetField(ProtectedSaveprefix + ToolParameter.ReverseDirection.Name, BindingFlags.NonPublic | BindingFlags.Instance);
            if (updownInfo != null)
            {
                updownInfo.SetValue(MainTool, isTopDown);
            }
        }

        /// <summary>
        /// Pulls the starting depth up to the main tool's Depth when it lies deeper. The assignment
        /// goes through the StartingDepthAbsolute setter, so change events fire and lead-in lengths
        /// are recomputed.
        /// </summary>
        private void ResetMainToolDepthReferences()
        {
            if (MainTool != null)
            {
                PropertyInfo depthInfo = MainTool.GetType().GetProperty(ToolParameter.Depth.Name);
                if (depthInfo != null)
                {
                    double thickness = (double)ToolParameter.GetPropertyValue(MainTool,ToolParameter.Depth.Name,typeof(double));
                    if (StartingDepthAbsolute > thickness)
                    {
                        StartingDepthAbsolute = thickness;
                    }
                }
            }
        }

        /// <summary>
        /// Called after a main tool is assigned; it assumes the matching Stop call ran for the
        /// previous tool.
        /// </summary>
        private void StartRecordingToolDepths()
        {
            if (mainTool != null)
            {
                PropertyInfo depthInfo = mainTool.GetType().GetProperty(ToolParameter.Depth.Name);
                if (!forceRawRead)
                {
                    if (depthInfo != null)
                    {
                        depthInfo.SetValue(mainTool, lastCuttingDepth, null);
                    }
                }
                AttachChangeNotifications();
                if (BridgesSettings == null)
                {
                    BridgesSettings = new Bridge();
                }
                BridgesSettings.Is2D = depthInfo == null;
            }
        }

        /// <summary>
        /// Called before the main tool is replaced. It saves the outgoing tool's depth unless
        /// forceRawRead is set, and removes the ToolNumberChanged hook.
        /// </summary>
        private void StopRecordingToolDepths()
        {
            if (mainTool != null)
            {
                if (!forceRawRead)
                {
                    PropertyInfo depthInfo = mainTool.GetType().GetProperty(ToolParameter.Depth.Name);
                    if (depthInfo != null)
                    {
                        lastCuttingDepth = (double)depthInfo.GetValue(mainTool, null);
                    }
                }
                DetachChangeNotification();
            }
        }

        /// <summary>
        /// Pre-piercing counterpart of StartRecordingToolDepths; it does not touch the bridge
        /// settings.
        /// </summary>
        private void StartRecordingPrepiercingDepths()
        {
            if (prepiercingTool != null)
            {
                if (!forceRawRead)
                {
                    PropertyInfo depthInfo = prepiercingTool.GetType().GetProperty(ToolParameter.Depth.Name);
                    if (depthInfo != null)
                    {
                        depthInfo.SetValue(prepiercingTool, lastPrePiercingDepth, null);
                    }
                }
                AttachPrepiercingChangeNotifications();
            }
        }

        /// <summary>
        /// Pre-piercing counterpart of StopRecordingToolDepths.
        /// </summary>
        private void StopRecordingPrepiercingDepths()
        {
            if (prepiercingTool != null)
            {
                if (!forceRawRead)
                {
                    PropertyInfo depthInfo = prepiercingTool.GetType().GetProperty(ToolParameter.Depth.Name);
                    if (depthInfo != null)
                    {
                        lastPrePiercingDepth = (double)depthInfo.GetValue(prepiercingTool, null);
                    }
                }
                DetachPrepiercingNotification();
            }
        }

        /// <summary>
        /// Recreates a new tool by looking up the preselected tool in the Tool Changer.
        /// </summary>
        /// <param name="list">The list of parameters to reapply to the tool type found.</param>
        /// <param name="isPrepiercing">Whether a tool should be found from pre-piercing or normal part list.</param>
        /// <returns>The reconstructed tool, or null if the tool no longer exists.</returns>
        public static object RecreateTool(List<ToolInfo_2_0> list, bool isPrepiercing)
        {
            IDictionary<int, SettingsData.Toolpathing.ToolChangerType> toolChanger = ToolChangerType.GetToolChanger();
            bool found = false;
            int toolNumber = -1;
            string toolName = string.Empty;
            object result = null;
            // Scans every stored parameter. A tool name that fails the string cast is ignored, but
            // a tool number that fails the int cast makes the whole method return null. With
            // several tool number entries, the last one wins.
            foreach (ToolInfo_2_0 tp in list)
            {
                if (tp.ParamName == ToolParameter.ToolName.Name)
                {
                    try
                    {
                        toolName = (string)tp.ParamValue;
                        continue;
                    }
                    catch (InvalidCastException)
                    {
                        continue;
                    }
                }
                if (tp.ParamName == ToolParameter.ToolNumber.Name)
                {
                    try
                    {
                        toolNumber = (int)(tp.ParamValue);
                        found = true;
                    }
                    catch (InvalidCastException)
                    {
                        return null;
                    }
                }
            }
            if (found)
            {
                result = null;
                // The tool from the changer entry is filled with every stored parameter through
                // its public setters, and the first parameter with no matching property type
                // discards the tool.
                if (toolChanger.ContainsKey(toolNumber))
                {
                    result = toolChanger[toolNumber].GetTool(isPrepiercing);
                    if (result != null)
                    {
                        Type toolType = result.GetType();
                        foreach (ToolInfo_2_0 reapply in list)
                        {
                            PropertyInfo pi = toolType.GetProperty(reapply.ParamName);
                            if (pi == null || pi.PropertyType != reapply.ParamType)
                            {
                                // The tool type changed since this data was serialised.
                                result = null;
                                break;
                            }
                            pi.SetValue(result, reapply.ParamValue, null);
                        }
                    }
                }
                // Each missing tool number is recorded once, with its stored name, and only while
                // missing tools are being listed.
                if (result == null && Globals.ListMissingTools && !Globals.MissingTools.ContainsKey(toolNumber))
                {
                    // The tool doesn't exist at all (or isn't the same type anymore)
                    Globals.MissingTools.Add(toolNumber, toolName);
                }
                return result;
            }
            else
            {
                return null;
            }
        }

        #region ISerializable Members

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Tools still waiting to be rebuilt are written back as the raw prefixed entries they
            // were loaded with, so saving before any tool has been read keeps the data intact.
            if (needsDeserialization)
            {
                foreach (SerializationEntry item in serializedData)
                {
                    if (item.Name.StartsWith(mainToolPrefix) || item.Name.StartsWith(prepiercingToolPrefix))
                    {
                        info.AddValue(item.Name, item.Value);
                    }
                }
            }
            {
                if (info == null) { throw new ArgumentNullException("info"); }
                // Nested lead-in, lead-out and cleanup objects are written as one prefixed entry
                // per public property, read through each property's getter.
                info.AddValue("hasPrePiercing", _hasPrePiercing);
                if (_leadin != null)
                {
                    foreach (PropertyInfo pi in _leadin.GetType().GetProperties())
                    {
                        info.AddValue(leadinPrefix + pi.Name, pi.GetGetMethod().Invoke(_leadin, new object[0]));
                    }
                }
                if (_leadout != null)
                {
                    foreach (PropertyInfo pi in _leadout.GetType().GetProperties())
                    {
                        info.AddValue(leadoutPrefix + pi.Name, pi.GetGetMethod().Invoke(_leadout, new object[0]));
                    }
                }

                info.AddValue("_openContourOffset", _openContourOffset);
                info.AddValue("_toolpathOpenContours", _toolpathOpenContours);
                info.AddValue("autoPlaceBridges", autoPlaceBridges);
                info.AddValue("bridgeSettings", bridgeSettings);
                info.AddValue("bridgesInterval", bridgesInterval);
                info.AddValue("centrelineEngraving", centrelineEngraving);
                info.AddValue("lastMaterialThickness", lastMaterialThickness);
                info.AddValue("lastCuttingDepth", lastCuttingDepth);
                info.AddValue("lastPrePiercingDepth", lastPrePiercingDepth);
                info.AddValue("layerName", layerName);
                info.AddValue("materialName",materialName);
                info.AddValue("materialThickness", materialThickness);
                if (cleanupParams != null)
                {
                    foreach (PropertyInfo pi in cleanupParams.GetType().GetProperties())
                    {
                        info.AddValue(cleanupPrefix + pi.Name, pi.GetGetMethod().Invoke(cleanupParams, new object[0]));
                    }
                }
                // Enum values are stored as int and read back with GetInt32 in the serialization
                // constructor.
                info.AddValue("depthReference", (int)depthReference);
                info.AddValue("drillPointToolPathing", drillPointToolPathing);
                info.AddValue("inlay", inlay);
                info.AddValue("inlayChamferRadius", inlayChamferRadius);
                info.AddValue("inlayOverlap", inlayOverlap);
                // Tools are written property by property only after they have been rebuilt;
                // otherwise the raw entries copied above stand in for them.
                if (mainTool != null && !needsDeserialization)
                {
                    foreach (PropertyInfo pi in mainTool.GetType().GetProperties())
                    {
                        info.AddValue(mainToolPrefix + pi.Name, pi.GetGetMethod().Invoke(mainTool, new object[0]));
                    }
                }
                info.AddValue("mainToolChangerNumber", mainToolChangerNumber);
                if (prepiercingTool != null && !needsDeserialization)
                {
                    foreach (PropertyInfo pi in prepiercingTool.GetType().GetProperties())
                    {
                        info.AddValue(prepiercingToolPrefix + pi.Name, pi.GetGetMethod().Invoke(prepiercingTool, new object[0]));
                    }
                }
                info.AddValue("prepiercingDepthReference", (int)prepiercingDepthReference);
                info.AddValue("prepiercingToolChangerNumber", prepiercingToolChangerNumber);
                info.AddValue("textToolPathing", textToolPathing);
                info.AddValue("rampingOption", (int)rampingOption);
                info.AddValue("rampingAngle", rampingAngle);
                info.AddValue("rampingAngleUpgradeFlag", rampingAngleUpgradeFlag);
                info.AddValue("startingDepthRelative", startingDepthRelative);
                info.AddValue("startingDepthReference", (int)startingDepthReference);
                info.AddValue("threadMilling", threadMilling);
                info.AddValue("prefillStrategy", prefillStrategy);
            }
        }

        /// <summary>
        /// When true, the depth recording helpers neither copy depths out of a tool nor push
        /// recorded depths into one. It is set while tools are copied, generated or rebuilt, so
        /// they keep the depths they arrive with.
        /// </summary>
        [NonSerialized]
        private bool forceRawRead;
        /// <summary>
        /// SerializationInfo kept from the serialization constructor, so tools can be rebuilt from
        /// it later.
        /// </summary>
        private SerializationInfo serializedData = null;
        /// <summary>
        /// Set once loading finishes, and by ResetTools, to make the next tool read rebuild both
        /// tools.
        /// </summary>
        private bool needsDeserialization = false;

        /// <summary>
        /// The nested parameter objects are created through their setters first, so their events
        /// are hooked before their members are filled from prefixed entries further down.
        /// </summary>
        public ToolpathingStrategy(SerializationInfo info, StreamingContext context)
        {
            this.CleanupPassParameters = new CleanupPassParameters();
            Leadin = new LeadinParameters();
            Leadout = new LeadoutParameters();

            // These three values and the two changer numbers are read without a try, so data
            // lacking them fails to load. Every other value falls back to a default when absent.
            _hasPrePiercing = info.GetBoolean("hasPrePiercing");
            _openContourOffset = (ToolpathOffset)(info.GetValue("_openContourOffset", typeof(ToolpathOffset)));
            _toolpathOpenContours = info.GetBoolean("_toolpathOpenContours");
            try { autoPlaceBridges = info.GetBoolean("autoPlaceBridges"); }
            catch (SerializationException) { }
            try
            {
                BridgesSettings = (Bridge)info.GetValue("bridgeSettings", typeof(Bridge));
                if (BridgesSettings == null) { BridgesSettings = new Bridge(); }
            }
            catch (SerializationException) { if (BridgesSettings == null) { BridgesSettings = new Bridge(); } }
            try { bridgesInterval = info.GetDouble("bridgesInterval"); }
            catch (SerializationException) { }
            try { centrelineEngraving = info.GetBoolean("centrelineEngraving"); }
            catch (SerializationException) { }
            try { lastMaterialThickness = info.GetDouble("lastMaterialThickness"); }
            catch (SerializationException)
            {
                if (Globals.GetWorkSheetMaterial() != null)
                { lastMaterialThickness = Globals.GetWorkSheetMaterial().Thickness; }
            }
            // A missing or null name becomes "(none)".
            try { layerName = info.GetString("layerName"); }
            catch (SerializationException) { }
            finally { if (layerName == null) { layerName = "(none)"; } }
            try { materialName = info.GetString("materialName"); }
            catch (SerializationException) { }
            finally { if (materialName == null) { materialName = "(none)"; } }
            // Any failure leaves the nullable thickness null, and the finally block turns that
            // into 0.
            try { materialThickness = info.GetDouble("materialThickness"); }
            catch (ArgumentNullException) { }
            catch (SerializationException) { }
            finally { if (materialThickness == null) { materialThickness = 0; } }
            try { drillPointToolPathing = info.GetBoolean("drillPointToolPathing"); }
            catch (SerializationException) { }
            try { inlay = info.GetBoolean("inlay"); }
            catch (SerializationException) { }
            try { inlayChamferRadius = info.GetDouble("inlayChamferRadius"); }
            catch (SerializationException) { }
            try { inlayOverlap = info.GetDouble("inlayOverlap"); }
            catch (SerializationException) { }
            mainToolChangerNumber = info.GetInt32("mainToolChangerNumber");
            prepiercingToolChangerNumber = info.GetInt32("prepiercingToolChangerNumber");
            try { textToolPathing = info.GetBoolean("textToolPathing"); }
            catch (SerializationException) { }
            try { threadMilling = info.GetBoolean("threadMilling"); }
            catch (SerializationException) { }
            try { prefillStrategy = info.GetString("prefillStrategy"); }
            catch (SerializationException) { prefillStrategy = string.Empty; }
            // Kept for RunDeserializationLogic, which rebuilds the tools from the prefixed tool
            // entries.
            serializedData = info;
            try { depthReference = (DepthRelativeLocation)info.GetInt32("depthReference"); }
            catch (SerializationException) { }
            try { prepiercingDepthReference = (DepthRelativeLocation)info.GetInt32("prepiercingDepthReference"); }
            catch (SerializationException) { }
            try { startingDepthReference = (DepthRelativeLocation)info.GetInt32("startingDepthReference"); }
            catch (SerializationException) { startingDepthReference = DepthRelativeLocation.FromSurface; }

            // Entries are applied in order until the first unknown or unconvertible member; the
            // members after it keep the defaults of the freshly created objects.
            DeserializeParameterStore(leadinPrefix, _leadin, info);
            DeserializeParameterStore(leadoutPrefix, _leadout, info);
            DeserializeParameterStore(cleanupPrefix, cleanupParams, info);

            // When absent, the cutting depth falls back to the main tool's Depth if one is
            // available, otherwise to the worksheet thickness; the pre-piercing depth below
            // follows the same rule.
            try { lastCuttingDepth = info.GetDouble("lastCuttingDepth"); }
            catch (SerializationException)
            {
                if (MainTool != null)
                {
                    PropertyInfo depthInfo;
                    if ((depthInfo = MainTool.GetType().GetProperty(ToolParameter.Depth.Name)) != null)
                    { lastCuttingDepth = (double)depthInfo.GetValue(MainTool, null); }
                    else
                    { lastCuttingDepth = Globals.WorkSheetThickness; }
                }
                else
                { lastCuttingDepth = Globals.WorkSheetThickness; }
            }
            try { lastPrePiercingDepth = info.GetDouble("lastPrePiercingDepth"); }
            catch (SerializationException)
            {
                if (PrepiercingTool != null)
                {
                    PropertyInfo depthInfo;
                    if ((depthInfo = PrepiercingTool.GetType().GetProperty(ToolParameter.Depth.Name)) != null)
                    { lastPrePiercingDepth = (double)depthInfo.GetValue(PrepiercingTool, null); }
                    else
                    { lastPrePiercingDepth = Globals.WorkSheetThickness; }
                }
                else
                { lastPrePiercingDepth = Globals.WorkSheetThickness; }
            }

            try { rampingOption = (RampingOptions)info.GetInt32("rampingOption"); }
            catch (SerializationException) { }
            try { rampingAngle = info.GetDouble("rampingAngle"); }
            catch (SerializationException) { rampingAngle = 45; }
            // From here the first read of MainTool or PrepiercingTool rebuilds the tools.
            needsDeserialization = true;
            try { rampingAngleUpgradeFlag = info.GetBoolean("rampingAngleUpgradeFlag"); }
            catch (SerializationException) { }
            try { startingDepthRelative = info.GetDouble("startingDepthRelative"); }
            catch (SerializationException) { }

            PropertyChanged += DeepPropertyModifiedWatcher;
        }

        /// <summary>
        /// Clears the flag first so that reading MainTool inside this method does not come back
        /// here. Each tool is generated from the changer's defaults for its stored number and then
        /// overwritten with the saved entries; if those entries do not fit, the tool is dropped. A
        /// main tool that ends up null is listed as missing, while a pre-piercing tool is listed
        /// only when pre-piercing is enabled.
        /// </summary>
        private void RunDeserializationLogic()
        {
            needsDeserialization = false;
            IDictionary<int, ToolChangerType> toolChanger = ToolChangerType.GetToolChanger();
            if (toolChanger.ContainsKey(mainToolChangerNumber))
            {
                MainTool = ToolTypeBuilder.GenerateTool(toolChanger[mainToolChangerNumber].ToolDefaults, false);
                if (!DeserializeParameterStore(mainToolPrefix, mainTool, serializedData))
                {
                    MainTool = null;
                }
                StartRecordingToolDepths();
            }
            if (MainTool == null && Globals.ListMissingTools && !Globals.MissingTools.ContainsKey(mainToolChangerNumber))
            {
                object toolName = null;
                try
                {
                    if (serializedData != null)
                    {
                        toolName = serializedData.GetValue(mainToolPrefix + ToolParameter.ToolName.Name, typeof(string));
                    }
                }
                catch (SerializationException) { }
                Globals.MissingTools.Add(mainToolChangerNumber, toolName);
            }
            if (toolChanger.ContainsKey(prepiercingToolChangerNumber))
            {
                PrepiercingTool = ToolTypeBuilder.GenerateTool(toolChanger[prepiercingToolChangerNumber].ToolDefaults, true);
                if (!DeserializeParameterStore(prepiercingToolPrefix, prepiercingTool, serializedData))
                {
                    PrepiercingTool = null;
                }
                StartRecordingPrepiercingDepths();
            }
            if (HasPrePiercing && PrepiercingTool == null && Globals.ListMissingTools && !Globals.MissingTools.ContainsKey(prepiercingToolChangerNumber))
            {
                object toolName = null;
                try
                {
                    if (serializedData != null)
                    {
                        toolName = serializedData.GetValue(prepiercingToolPrefix + ToolParameter.ToolName.Name, typeof(string));
                    }
                }
                catch (SerializationException) { }
                Globals.MissingTools.Add(prepiercingToolChangerNumber, toolName);
            }
        }

        /// <summary>
        /// Applies every entry that starts with the prefix to the target. The non-public field
        /// named ProtectedSaveprefix plus the member name is used when it exists, bypassing the
        /// property setter; otherwise the public property setter is used. For example,
        /// "`leadin`Radius" targets Radius. It returns false for a null target or at the first
        /// member that is missing or cannot be converted, keeping the entries already applied.
        /// </summary>
        private bool DeserializeParameterStore(string prefix, object target, SerializationInfo info)
        {
            if (target == null) { return false; }
            Type targetType = target.GetType();
            foreach (SerializationEntry entry in info)
            {
                if (!entry.Name.StartsWith(prefix)) { continue; }
                string memberName = entry.Name.Substring(prefix.Length);
                FieldInfo field = targetType.GetField(ProtectedSaveprefix + memberName, BindingFlags.Instance | BindingFlags.NonPublic);
                object value;
                if (field == null)
                {
                    PropertyInfo property = targetType.GetProperty(memberName);
                    if (property == null) { return false; }
                    if (!TryConvertEntry(entry, property.PropertyType, out value)) { return false; }
                    property.GetSetMethod().Invoke(target, new object[] { value });
                }
                else
                {
                    if (!TryConvertEntry(entry, field.FieldType, out value)) { return false; }
                    field.SetValue(target, value);
                }
            }
            return true;
        }

        /// <summary>
        /// An entry whose stored type matches the member is used as is. Otherwise the member type's
        /// converter must accept the value's type; a string "3" going into an int member becomes 3.
        /// A null value is accepted only for reference types, and a NotSupportedException from the
        /// converter counts as failure.
        /// </summary>
        private static bool TryConvertEntry(SerializationEntry entry, Type memberType, out object value)
        {
            value = null;
            if (memberType == entry.ObjectType)
            {
                value = entry.Value;
                return true;
            }
            if (!TypeDescriptor.GetConverter(memberType).CanConvertFrom(entry.Value == null ? entry.ObjectType : entry.Value.GetType()))
            {
                if (memberType.IsValueType || entry.Value != null) { return false; }
            }
            try
            {
                if (entry.Value == null)
                {
                    if (memberType.IsValueType) { return false; }
                    value = null;
                }
                else
                {
                    value = TypeDescriptor.GetConverter(memberType).ConvertFrom(entry.Value);
                }
            }
            catch (NotSupportedException)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region PropertyChanged Members

        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;
        [NonSerialized]
        private PropertyChangingEventHandler propertyChanging;

        public event PropertyChangedEventHandler PropertyChanged
        {
            [DebuggerStepThrough]
            add { propertyChanged += value; }
            [DebuggerStepThrough]
            remove { propertyChanged -= value; }
        }

        public event PropertyChangingEventHandler PropertyChanging
        {
            [DebuggerStepThrough]
            add { propertyChanging += value; }
            [DebuggerStepThrough]
            remove { propertyChanging -= value; }
        }

        /// <summary>
        /// Raises PropertyChanged. This also drives DeepPropertyModifiedWatcher, because every
        /// constructor subscribes it to this object's own event.
        /// </summary>
        protected internal void OnPropertyChanged(string propertyName)
        {
            if (propertyChanged != null) { propertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
        }

        /// <summary>
        /// Builds names such as "Leadin" plus NestedPropertySeparator plus "Radius" from the nested
        /// object's own event.
        /// </summary>
        protected PropertyChangedEventHandler OnNestedPropertiesChangedEventHandler(string propertyName)
        {
            return (sender, e) => OnPropertyChanged(propertyName + NestedPropertySeparator + e.PropertyName);
        }

        /// <summary>
        /// For tool events, which carry no property name, the nested name is fixed when the handler
        /// is created.
        /// </summary>
        protected EventHandler OnNestedPropertiesChangedEventHandler(string propertyName, string nestedPropertyName)
        {
            return (sender, e) => OnPropertyChanged(propertyName + NestedPropertySeparator + nestedPropertyName);
        }

        public void OnPropertyChanging(string propertyName)
        {
            if (propertyChanging != null) { propertyChanging(this, new PropertyChangingEventArgs(propertyName)); }
        }

        protected PropertyChangingEventHandler OnNestedPropertiesChangingEventHandler(string propertyName)
        {
            return (sender, e) => OnPropertyChanging(propertyName + NestedPropertySeparator + e.PropertyName);
        }

        #endregion

        /// <summary>
        /// Gets a value indicating whether two settings objects are structurally equivalent.
        /// </summary>
        /// <param name="tps1">The first toolpathing strategy settings to compare.</param>
        /// <param name="tps2">The second toolpathing strategy settings to compare.</param>
        /// <returns>True if these two settings are structurally equivalent; otherwise, False.</returns>
        public static bool EqualStrategies(ToolpathingStrategy tps1, ToolpathingStrategy tps2)
        {
            if (tps1 == null || tps2 == null) { return false; }
            if (!ToolTypeBuilder.EqualTools(tps1.MainTool, tps2.MainTool)) { return false; }
            // When both strategies toolpath text, they count as equal as soon as their main tools
            // match, and nothing else is compared.
            if (tps1.TextToolPathing)
            {
                if (tps2.TextToolPathing) { return true; }
                else { return false; }
            }
            else
            {
                if (tps2.TextToolPathing) { return false; }
            }
            if (tps1.ThreadMilling != tps2.ThreadMilling) { return false; }
            // Pre-piercing is compared only when neither strategy is thread milling.
            if (!tps1.ThreadMilling)
            {
                if (tps1.HasPrePiercing)
                {
                    if (!(tps2.HasPrePiercing && ToolTypeBuilder.EqualTools(tps1.PrepiercingTool, tps2.PrepiercingTool))) { return false; }
                }
                else
                {
                    if (tps2.HasPrePiercing) { return false; }
                }
            }
            if (tps1.Leadin == null)
            {
                if (tps2.Leadin != null) { return false; }
            }
            else
            {
                if (!tps1.Leadin.Equals(tps2.Leadin)) { return false; }
            }
            if (tps1.Leadout == null)
            {
                if (tps2.Leadout != null) { return false; }
            }
            else
            {
                if (!tps1.Leadout.Equals(tps2.Leadout)) { return false; }
            }
            // The open contour offset, bridge details and inlay values are compared only when the
            // feature they belong to is enabled in both strategies.
            if (tps1.ToolpathOpenContours)
            {
                if (!tps2.ToolpathOpenContours) { return false; }
                if (tps1.OpenContourOffset != tps2.OpenContourOffset) { return false; }
            }
            else
            {
                if (tps2.ToolpathOpenContours) { return false; }
            }
            if (tps1.AutoPlaceBridges)
            {
                if (!tps2.AutoPlaceBridges) { return false; }
                if (tps1.BridgesInterval != tps2.BridgesInterval) { return false; }
                if (tps1.BridgesSettings == null)
                {
                    if (tps2.BridgesSettings != null) { return false; }
                }
                else
                {
                    if (!tps1.BridgesSettings.EqualsIgnorePosition(tps2.BridgesSettings)) { return false; }
                }
            }
            else
            {
                if (tps2.AutoPlaceBridges) { return false; }
            }
            if (tps1.CentreLineEngraving != tps2.CentreLineEngraving) { return false; }
            if (!String.Equals(tps1.LayerName, tps2.LayerName, StringComparison.InvariantCulture)) { return false; }
            if (!String.Equals(tps1.MaterialName, tps2.MaterialName, StringComparison.InvariantCulture)) { return false; }
            if (tps1.MaterialThickness != tps2.MaterialThickness) { return false; }
            if (tps1.CleanupPassParameters == null)
            {
                if (tps2.CleanupPassParameters != null) { return false; }
            }
            else
            {
                if (!tps1.CleanupPassParameters.Equals(tps2.CleanupPassParameters)) { return false; }
            }
            // Different depth references are tolerated only when the main tool, and the
            // pre-piercing tool when it is used, have no Depth property, because only then does
            // the reference have no effect.
            if (tps1.DepthReference != tps2.DepthReference)
            {
                if (tps2.MainTool == null) { return false; }
                if (tps1.MainTool.GetType().GetProperty(ToolParameter.Depth.Name) != null) { return false; }
                if (tps1.HasPrePiercing)
                {
                    if (tps1.PrepiercingTool == null) { return false; }
                    if (tps1.PrepiercingTool.GetType().GetProperty(ToolParameter.Depth.Name) != null) { return false; }
                }
            }
            if (tps1.DrillPointToolPathing != tps2.DrillPointToolPathing) { return false; }
            if (tps1.HasInlay)
            {
                if (!tps2.HasInlay) { return false; }
                if (tps1.InlayChamferRadius != tps2.InlayChamferRadius) { return false; }
                if (tps1.InlayOverlap != tps2.InlayOverlap) { return false; }
            }
            else
            {
                if (tps2.HasInlay) { return false; }
            }
            // Ramping is compared only for tools with a Depth property. The doubles are compared
            // exactly, so values that differ by rounding count as different.
            if (tps1.MainTool != null && tps1.MainTool.GetType().GetProperty(ToolParameter.Depth.Name) != null)
            {
                if (tps1.RampingOption != tps2.RampingOption) { return false; }
                if (tps1.RampingAngle != tps2.RampingAngle) { return false; }
                if (tps1.StartingDepthAbsolute != tps2.StartingDepthAbsolute) { return false; }
            }
            return true;
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// The object-level error is the prefill strategy message, so it is non-empty only while
        /// that rule fails.
        /// </summary>
        string IDataErrorInfo.Error { get { return ((IDataErrorInfo)this)["PrefillStrategy"]; } }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                switch (columnName)
                {
                    case "PrefillStrategy":
                        // A thread-milled hole that is pre-pierced must name a known fill template
                        // or "Custom"; with either feature off, any value passes.
                        if (ThreadMilling && HasPrePiercing && !PrefillStrategyConverter.GetStandards().Contains(prefillStrategy) && prefillStrategy != "Custom")
                        {
                            return "When pre-piercing, a pre-filling strategy must be specified to avoid material ejection.";
                        }
                        return string.Empty;
                    default:
                        return string.Empty;
                }
            }
        }

        #endregion

        /// <summary>
        /// Pairs the i-th entry of RampingOptionDescriptions with the enum value whose integer is
        /// i, so the order of that array must follow the enum's numeric order.
        /// </summary>
        internal sealed class RampingOptionConverter : DescriptiveEnumConverter<RampingOptions>
        {
            private Dictionary<RampingOptions, string> descriptions;

            public RampingOptionConverter()
            {
                descriptions = new Dictionary<RampingOptions, string>();
                for (int i = 0; i < RampingOptionDescriptions.Length; i++)
                {
                    descriptions.Add((RampingOptions)i, RampingOptionDescriptions[i]);
                }
            }

            public override Dictionary<RampingOptions, string> GetCustomisedDescriptionCollection(ITypeDescriptorContext context)
            {
                return descriptions;
            }
        }

        /// <summary>
        /// Pairs descriptions with depth references by index in the same way, matching the explicit
        /// enum values 0 to 2.
        /// </summary>
        internal sealed class DepthReferenceConverter : DescriptiveEnumConverter<DepthRelativeLocation>
        {
            private Dictionary<DepthRelativeLocation, string> descriptions;

            public DepthReferenceConverter()
            {
                descriptions = new Dictionary<DepthRelativeLocation, string>();
                for (int i = 0; i < DepthRelativeLocationDescriptions.Length; i++)
                {
                    descriptions.Add((DepthRelativeLocation)i, DepthRelativeLocationDescriptions[i]);
                }
            }

            public override Dictionary<DepthRelativeLocation, string> GetCustomisedDescriptionCollection(ITypeDescriptorContext context)
            {
                return descriptions;
            }
        }

        /// <summary>
        /// Standard values are exclusive, so a property grid offers only the listed names, while
        /// the actual conversions are handed to the string converter.
        /// </summary>
        internal sealed class PrefillStrategyConverter : TypeConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Loads the master templates on every call, so each list is fresh but costs a load.
            /// "Custom" always comes first, followed by the fill template names when there are any.
            /// </summary>
            public static List<string> GetStandards()
            {
                List<string> list = new List<string>();
                list.Add("Custom");
                AllTemplates templates = AllTemplates.LoadMasterTemplates();
                if (templates.FillsTemplates != null && templates.FillsTemplates.Templates != null)
                {
                    list.AddRange(templates.FillsTemplates.Templates.Keys);
                }
                return list;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new TypeConverter.StandardValuesCollection(GetStandards());
            }

            /// <summary>
            /// Non-strings are invalid; otherwise the value must be one of the names in a freshly
            /// loaded list.
            /// </summary>
            public override bool IsValid(ITypeDescriptorContext context, object value)
            {
                string str = value as string;
                if (str == null) { return false; }
                return GetStandards().Contains(str);
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                return TypeDescriptor.GetConverter(typeof(string)).CanConvertFrom(context, sourceType);
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                return TypeDescriptor.GetConverter(typeof(string)).CanConvertTo(context, destinationType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                return TypeDescriptor.GetConverter(typeof(string)).ConvertFrom(context, culture, value);
            }

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                return TypeDescriptor.GetConverter(typeof(string)).ConvertTo(context, culture, value, destinationType);
            }

            public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
            {
                return TypeDescriptor.GetConverter(typeof(string)).CreateInstance(context, propertyValues);
            }

            public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
            {
                return TypeDescriptor.GetConverter(typeof(string)).GetCreateInstanceSupported(context);
            }

            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                return TypeDescriptor.GetConverter(typeof(string)).GetProperties(context, value, attributes);
            }

            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return TypeDescriptor.GetConverter(typeof(string)).GetPropertiesSupported(context);
            }
        }

        #region Static helper fields not serialised to this class

        /// <summary>
        /// These arrays are indexed by the integer value of the enums.
        /// </summary>
        public static string[] DepthRelativeLocationDescriptions = new string[] { "Relative to Material Underside", "Below Surface", "Relative to Material Above Underside" };
        public static Regex[] DepthRelativeLocationRegexes;
        public static string[] RampingOptionDescriptions = new string[] { "Ramp Down From Pass To Pass", "Continuous Ramping", "Separate Passes" };

        /// <summary>
        /// Each regex is stored at the index of its enum value. No RegexOptions are given, so
        /// matching is case-sensitive, and the patterns are not anchored, so a text such as "above
        /// bottom" matches both the FromBottom and the AboveBottom patterns.
        /// </summary>
        static ToolpathingStrategy()
        {
            DepthRelativeLocationRegexes = new Regex[DepthRelativeLocationDescriptions.Length];
            DepthRelativeLocationRegexes[(int)DepthRelativeLocation.FromBottom] = new Regex(@"bottom|underside|under");
            DepthRelativeLocationRegexes[(int)DepthRelativeLocation.FromSurface] = new Regex(@"absolute|surface|freeze|saved");
            DepthRelativeLocationRegexes[(int)DepthRelativeLocation.AboveBottom] = new Regex(@"top|above");
        }

        #endregion
    }
}
