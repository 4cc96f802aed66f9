/*
 * Holds one toolpathing strategy: the main and pre-piercing tool objects with their changer
 * numbers, the lead-in, lead-out and cleanup-pass parameter objects, and the open-contour, inlay
 * and mode flags. Changes are announced through PropertyChanging and PropertyChanged and through a
 * set of specific Changing and Changed events. The tools are untyped objects, so their setters use
 * reflection in two ways: they forward every plain EventHandler event whose name ends in "Changed"
 * as "MainTool.X" or "PrepiercingTool.X", and they hook a "Tool NumberChanging" event so that the
 * tool's number drives the matching changer-number property. Nested parameter objects are watched
 * through stored forwarding handlers, which each setter moves from the old object to the new one.
 * The tool getters first call DeserializeTools when needsDeserialization is set, so tools are
 * built on first read after loading or after ResetTools.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Reflection;
using System.Diagnostics;
using CaldaRen.DelegateTypes;

namespace SettingsData.Toolpathing
{
    [TypeDescriptionProvider(
        typeof(ToolpathingStrategyTypeDescriptionProvider))]
    [Serializable]
    public partial class ToolpathingStrategy : ISerializable, INotifyPropertyChanged, INotifyPropertyChanging
    {
        #region Class Members

        #region Fields

        bool _hasPrePiercing;
        /// <summary>
        /// Untyped tool object; this class reaches its members only through reflection, both for
        /// event wiring and for serialization.
        /// </summary>
        object prepiercingTool;
        /// <summary>
        /// Changer slot number of the pre-piercing tool; DeserializeTools uses it as the key into
        /// the tool-changer map when it rebuilds the tool.
        /// </summary>
        int prepiercingToolChangerNumber;
        /// <summary>
        /// Handlers attached to the tool's "...Changed" events, kept parallel to the names array
        /// (same length and index order) so the setter can remove each one from the same event when
        /// the tool is replaced.
        /// </summary>
        [NonSerialized]
        EventHandler[] prepiercingToolPropertyChangedEventHandlers;
        [NonSerialized]
        string[] prepiercingToolPropertyChangedEventHandlerNames;
        /// <summary>
        /// Created once and then reused for every later tool, so the exact delegate attached to the
        /// old tool can be removed from it.
        /// </summary>
        [NonSerialized]
        EventHandler prepiercingToolNumberChangingEventHandler;

        bool _toolpathOpenContours;
        LeadinParameters _leadin;
        [OptionalField]
        LeadoutParameters _leadout;

        /// <summary>
        /// Forwarding handlers for the nested parameter objects are created on the first assignment
        /// and kept, because removal with -= needs the same delegate instance; they are
        /// NonSerialized, so after loading they are rebuilt on the first assignment.
        /// </summary>
        [NonSerialized]
        PropertyChangingEventHandler leadinPropertyChangingEventHandler;
        [NonSerialized]
        PropertyChangedEventHandler leadinPropertyChangedEventHandler;
        [NonSerialized]
        PropertyChangingEventHandler leadoutPropertyChangingEventHandler;
        [NonSerialized]
        PropertyChangedEventHandler leadoutPropertyChangedEventHandler;
        [NonSerialized]
        PropertyChangingEventHandler cleanupParamsPropertyChangingEventHandler;
        [NonSerialized]
        PropertyChangedEventHandler cleanupParamsPropertyChangedEventHandler;
        /// <summary>
        /// Starts as Centre; the deserialization constructor overwrites it with the stored value.
        /// </summary>
        ToolpathOffset _openContourOffset = ToolpathOffset.Centre;

        /// <summary>
        /// OptionalField allows older data to lack these entries; the deserialization constructor
        /// reads each one inside try/catch and leaves false or 0 when the entry is missing.
        /// </summary>
        [OptionalField]
        bool textToolPathing;
        [OptionalField]
        bool drillPointToolPathing;
        [OptionalField]
        bool centrelineEngraving;
        [OptionalField]
        bool inlay;
        [OptionalField]
        double inlayChamferRadius;
        [OptionalField]
        double inlayOverlap;

        /// <summary>
        /// Kept from the deserialization constructor: DeserializeTools reads the prefixed tool
        /// entries from it, and GetObjectData writes it back unchanged while needsDeserialization
        /// is set.
        /// </summary>
        SerializationInfo serializedData;
        /// <summary>
        /// Set by the deserialization constructor and by ResetTools; DeserializeTools clears it
        /// first, so the rebuild runs only once per setting.
        /// </summary>
        bool needsDeserialization;

        #endregion

        #region Fields

        #region ToolPathing

        /// <summary>
        /// This flag and the next two write their fields directly and raise neither
        /// PropertyChanging nor PropertyChanged, so bound views are not told when they change.
        /// </summary>
        [Browsable(false)]
        public bool DrillPointToolPathing
        {
            get
            {
                return drillPointToolPathing;
            }
            set
            {
                drillPointToolPathing = value;
            }
        }

        [Browsable(false)]
        public bool TextToolPathing
        {
            get
            {
                return textToolPathing;
            }
            set
            {
                textToolPathing = value;
            }
        }

        [Browsable(false)]
        public bool CentreLineEngraving
        {
            get
            {
                return centrelineEngraving;
            }
            set
            {
                centrelineEngraving = value;
            }
        }


        #endregion

        /// <summary>
        /// Prefixes put in front of serialized entry names to mark which object a property belongs
        /// to: a main-tool property P is stored as "`mainTool`P", and DeserializeFromPrefix strips
        /// the prefix to find P again, so changing a prefix stops older data from matching.
        /// </summary>
        const string mainToolPrefix = "`mainTool`";
        object mainTool;
        int mainToolChangerNumber;
        [NonSerialized]
        EventHandler[] mainToolPropertyChangedEventHandlers;
        [NonSerialized]
        string[] mainToolPropertyChangedEventHandlerNames;
        [NonSerialized]
        EventHandler mainToolNumberChangingEventHandler;

        const string prepiercingToolPrefix = "`prepiercingTool`";
        const string leadinPrefix = "`leadin`";
        const string leadoutPrefix = "`leadout`";
        const string cleanupPrefix = "`cleanup`";

        #endregion

        /// <summary>
        /// The field initializer assigns this instance directly, not through the
        /// CleanupPassParameters setter, so no nested forwarding handlers are attached to it until
        /// the property is set.
        /// </summary>
        [OptionalField]
        CleanupPassParameters cleanupParams = new CleanupPassParameters();

        #region Change Events

        /// <summary>
        /// Backing delegates for the specific events below; NonSerialized keeps subscribers out of
        /// the serialized data.
        /// </summary>
        [NonSerialized]
        private EventHandler _hasPrePiercingChanging;
        [NonSerialized]
        private EventHandler _hasPrePiercingChanged;
        [NonSerialized]
        private EventHandler _hasInlayChanging;
        [NonSerialized]
        private EventHandler _hasInlayChanged;
        [NonSerialized]
        private EventHandler _toolpathOpenContoursChanging;
        [NonSerialized]
        private EventHandler _toolpathOpenContoursChanged;
        /// <summary>
        /// Changing events for the changer numbers carry ValueChangingEventArgs&lt;int&gt;, so a
        /// subscriber can read the proposed number and set Cancel to veto it.
        /// </summary>
        [NonSerialized]
        private EventHandler<ValueChangingEventArgs<int>> _toolChangerNumberChanging;
        [NonSerialized]
        private EventHandler<ValueChangingEventArgs<int>> _prePiercingToolChangerNumberChanging;
        [NonSerialized]
        private EventHandler _toolChangerNumberChanged;
        [NonSerialized]
        private EventHandler _prePiercingToolChangerNumberChanged;
        [NonSerialized]
        private EventHandler _leadinTypeChanged;
        [NonSerialized]
        private EventHandler _leadoutTypeChanged;
        [NonSerialized]
        private EventHandler _hasCleanupChanged;

        #endregion

        #endregion

        #region Properties

        #region InlayCutting

        /// <summary>
        /// This setter has no same-value check, so assigning the current value still raises every
        /// event; the generic PropertyChanging fires before HasInlayChanging.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        [Category("7. Inlay")]
        [DisplayName("(a) Toolpath for Inlay?")]
        [TypeConverter(typeof(CaldaRen.CustomTypeConverters.YesNoConverter))]
        public bool HasInlay
        {
            get
            {
                return inlay;
            }
            set
            {
                OnPropertyChanging("HasInlay");
                OnHasInlayChanging();

                inlay = value;

                OnPropertyChanged("HasInlay");
                OnHasInlayChanged();
            }
        }

        /// <summary>
        /// The value is stored as given; this setter applies no tool-radius substitution.
        /// </summary>
        [DisplayName("(b) Inlay Radius")]
        [Description("The smallest angle to be used for corners. If the value is less than the tool radius, the tool radius will be used instead.")]
        [TypeConverter(typeof(CaldaRen.CustomTypeConverters.ThreeDigitConverter))]
        [Browsable(true)]
        [Category("7. Inlay")]
        public double InlayChamferRadius
        {
            get { return inlayChamferRadius; }
            set
            {
                OnPropertyChanging("InlayChamferRadius");
                inlayChamferRadius = value;
                OnPropertyChanged("InlayChamferRadius");
            }
        }

        [Category("7. Inlay")]
        [TypeConverter(typeof(CaldaRen.CustomTypeConverters.ThreeDigitConverter))]
        [Browsable(true)]
        [DisplayName("(c) Gap")]
        public double InlayOverlap
        {
            get { return inlayOverlap; }
            set
            {
                OnPropertyChanging("InlayOverlap");

                inlayOverlap = value;

                OnPropertyChanged("InlayOverlap");
            }
        }

        #endregion

        #region Piercing

        [Browsable(false)]
        public int PrepiercingToolChangerNumber
        {
            [DebuggerStepThrough]
            get { return prepiercingToolChangerNumber; }
            set
            {
                // An equal value returns before any event, which also ends the chain when the
                // tool's own number event passes back the current number.
                if (value == prepiercingToolChangerNumber)
                {
                    return;
                }

                // If a subscriber sets Cancel, the number stays unchanged and no property events
                // are raised.
                if (OnPrePiercingToolChangerNumberChanging(value))
                {
                    return;
                }

                OnPropertyChanging("PrepiercingToolChangerNumber");

                prepiercingToolChangerNumber = value;

                OnPrePiercingToolChangerNumberChanged();
                OnPropertyChanged("PrepiercingToolChangerNumber");
            }
        }

        [TypeConverter(typeof(CaldaRen.CustomTypeConverters.YesNoConverter))]
        [DisplayName("(a) Perform Pre-Piercing?")]
        [DefaultValue(false)]
        [Browsable(true)]
        [Category("4. Pre-Piercing")]
        public bool HasPrePiercing
        {
            [DebuggerStepThrough]
            get { return _hasPrePiercing; }
            set
            {
                if (value == _hasPrePiercing)
                {
                    return;
                }

                // Here the specific HasPrePiercingChanging fires before the generic
                // PropertyChanging, the reverse of the order HasInlay uses.
                OnHasPrePiercingChanging();

                OnPropertyChanging("HasPrePiercing");

                _hasPrePiercing = value;

                OnHasPrePiercingChanged();
                OnPropertyChanged("HasPrePiercing");
            }
        }

        public Object PrepiercingTool
        {
            get
            {
                // Reading the tool rebuilds both tools if they are still pending after loading;
                // DeserializeTools clears the flag before it calls the setters, so this does not
                // recurse.
                if (needsDeserialization)
                {
                    DeserializeTools();
                }

                return prepiercingTool;
            }
            set
            {
                // Comparison is by reference on object: the same instance is a no-op, while an
                // equal copy counts as a new tool and is rewired.
                if (value == prepiercingTool)
                {
                    return;
                }

                OnPropertyChanging("PrepiercingTool");

                #region Check for previous tool and clean it up

                if (prepiercingTool != null)
                {
                    // The number-changing event is looked up by name on the tool's runtime type; a
                    // type without it, or a null cached handler, is skipped.
                    EventInfo numberEvt = prepiercingTool.GetType().GetEvent("Tool NumberChanging");
                    if (numberEvt != null && prepiercingToolNumberChangingEventHandler != null)
                    {
                        numberEvt.RemoveEventHandler(prepiercingTool, prepiercingToolNumberChangingEventHandler);
                    }

                    // The arrays were filled when this tool was assigned through the setter, so
                    // each index names the event whose handler is stored at that index.
                    for (int i = 0; i < prepiercingToolPropertyChangedEventHandlers.Length; i++)
                    {
                        prepiercingTool.GetType().GetEvent(
                            prepiercingToolPropertyChangedEventHandlerNames[i]).
                            RemoveEventHandler(prepiercingTool,
                                               prepiercingToolPropertyChangedEventHandlers[i]);
                    }
                }
                #endregion

                prepiercingTool = value;

                #region Check for new tool and setup event handlers

                if (prepiercingTool != null)
                {
                    List<EventHandler> handlers;
                    List<string> eventHandlerNames;

                    handlers = new List<EventHandler>();
                    eventHandlerNames = new List<string>();

                    // Only events named with a "Changed" suffix and of the plain EventHandler type
                    // are forwarded; all others are ignored.
                    foreach (EventInfo evt in prepiercingTool.GetType().GetEvents())
                    {
                        if (!evt.Name.EndsWith("Changed") || evt.EventHandlerType != typeof(EventHandler))
                        {
                            continue;
                        }

                        // Example: a tool event "DepthChanged" (length 12) keeps its first 5
                        // characters, "Depth", so it is republished as PropertyChanged with
                        // "PrepiercingTool.Depth".
                        eventHandlerNames.Add(evt.Name);

                        // The Changed has to be cut off at the end of the name
                        // so we can translate it to HasPrePiercingChanged

                        EventHandler evtHandler = OnNestedPropertiesChangedEventHandler(
                                "PrepiercingTool", evt.Name.Substring(0, evt.Name.Length - 7));
                        handlers.Add(evtHandler);

                        evt.AddEventHandler(prepiercingTool, evtHandler);
                    }



                    // Both arrays are stored after the loop so they stay the same length and order
                    // for the next removal.
                    prepiercingToolPropertyChangedEventHandlers = handlers.ToArray();
                    prepiercingToolPropertyChangedEventHandlerNames = eventHandlerNames.ToArray();
                }

                #endregion

                // Hooks the number-changing event on the new tool before PropertyChanged is
                // raised.
                OnPrePiercingToolChanged();
                OnPropertyChanged("PrepiercingTool");

            }
        }

        #endregion

        #region Open Contours

        /// <summary>
        /// Both accessors are plain, so changing the offset raises no change events.
        /// </summary>
        [Category("2. Open Path Toolpathing")]
        [DisplayName("(b) Offset Direction")]
        [Browsable(true)]
        public ToolpathOffset OpenContourOffset
        {
            [DebuggerStepThrough]
            get { return _openContourOffset; }
            [DebuggerStepThrough]
            set { _openContourOffset = value; }
        }


        [Category("2. Open Path Toolpathing")]
        [DisplayName("(a) Apply toolpath to open contours?")]
        [Browsable(true)]
        [TypeConverter(typeof(CaldaRen.CustomTypeConverters.YesNoConverter))]
        public bool ToolpathOpenContours
        {
            [DebuggerStepThrough]
            get { return _toolpathOpenContours; }
            set
            {
                // There is no same-value check, so every assignment raises
                // ToolpathOpenContoursChanging and then PropertyChanging.
                OnToolpathOpenContoursChanging();

                OnPropertyChanging("ToolpathOpenContours");

                _toolpathOpenContours = value;

                OnToolpathOpenContoursChanged();

                OnPropertyChanged("ToolpathOpenContours");
            }
        }

        #endregion

        [Browsable(false)]
        public CleanupPassParameters CleanupPassParameters
        {
            [DebuggerStepThrough]
            get { return cleanupParams; }
            // Unlike Leadin and Leadout, there is no same-instance check, so reassigning the
            // current object still runs every step below.
            set
            {
                OnPropertyChanging("CleanupPassParameters");

                #region initialize event handlers as needed

                // The handlers are built once per strategy and reused, so the delegate added to
                // one object can later be removed from it with -=.
                if (this.cleanupParamsPropertyChangedEventHandler == null)
                {
                    this.cleanupParamsPropertyChangedEventHandler =
                    OnNestedPropertiesChangedEventHandler("CleanupPassParameters");
                }

                if (this.cleanupParamsPropertyChangingEventHandler == null)
                {
                    this.cleanupParamsPropertyChangingEventHandler =
                        OnNestedPropertiesChangingEventHandler("CleanupPassParameters");
                }

                #endregion

                #region remove event handler from old
                if (cleanupParams != null)
                {
                    cleanupParams.PropertyChanged -= this.cleanupParamsPropertyChangedEventHandler;
                    cleanupParams.PropertyChanging -= this.cleanupParamsPropertyChangingEventHandler;
                }
                #endregion

                cleanupParams = value;

                #region set the event handler on the new
                if (cleanupParams != null)
                {
                    cleanupParams.PropertyChanged += this.cleanupParamsPropertyChangedEventHandler;
                    cleanupParams.PropertyChanging += this.cleanupParamsPropertyChangingEventHandler;
                }
                #endregion

                // HasCleanupPassChanged on the new object is forwarded to this strategy's
                // HasCleanupChanged event.
                if (cleanupParams != null)
                {
                    AddHasCleanupChangedEventHandler();
                }

                OnPropertyChanged("CleanupPassParameters");
            }
        }

        [Browsable(false)]
        public LeadinParameters Leadin
        {
            [DebuggerStepThrough]
            get { return _leadin; }
            set
            {
                // Only the same instance returns early; a different object with equal values is
                // still rewired and announced.
                if (value == _leadin) return;

                OnPropertyChanging("Leadin");

                #region initialize event handlers as needed

                // Inner changes reach listeners as "Leadin." plus the inner property name, for
                // example "Leadin.Length" for an inner "Length".
                if (this.leadinPropertyChangedEventHandler == null)
                {
                    this.leadinPropertyChangedEventHandler =
                    OnNestedPropertiesChangedEventHandler("Leadin");
                }

                if (this.leadinPropertyChangingEventHandler == null)
                {
                    this.leadinPropertyChangingEventHandler =
                        OnNestedPropertiesChangingEventHandler("Leadin");
                }

                #endregion

                #region remove event handler from old
                if (_leadin != null)
                {
                    _leadin.PropertyChanged -= this.leadinPropertyChangedEventHandler;
                    _leadin.PropertyChanging -= this.leadinPropertyChangingEventHandler;
                }
                #endregion

                _leadin = value;

                #region set the event handler on the new
                if (_leadin != null)
                {
                    _leadin.PropertyChanged += this.leadinPropertyChangedEventHandler;
                    _leadin.PropertyChanging += this.leadinPropertyChangingEventHandler;
                }
                #endregion

                // Like cleanup, this attaches a fresh lambda each time; a null value attaches
                // nothing.
                if (_leadin != null)
                {
                    AddLeadinTypeChangedEventHandler();
                }

                OnPropertyChanged("Leadin");
            }
        }

        [Browsable(false)]
        public LeadoutParameters Leadout
        {
            [DebuggerStepThrough]
            get { return _leadout; }
            set
            {
                // Same pattern as Leadin: the same instance returns early, and handlers move from
                // the old object to the new one.
                if (value == _leadout) return;

                OnPropertyChanging("Leadout");

                #region initialize event handlers as needed

                if (this.leadoutPropertyChangedEventHandler == null)
                {
                    this.leadoutPropertyChangedEventHandler =
                    OnNestedPropertiesChangedEventHandler("Leadout");
                }

                if (this.leadoutPropertyChangingEventHandler == null)
                {
                    this.leadoutPropertyChangingEventHandler =
                        OnNestedPropertiesChangingEventHandler("Leadout");
                }

                #endregion

                #region remove event handler from old
                if (_leadout != null)
                {
                    _leadout.PropertyChanged -= this.leadoutPropertyChangedEventHandler;
                    _leadout.PropertyChanging -= this.leadoutPropertyChangingEventHandler;
                }
                #endregion

                _leadout = value;

                #region set the event handler on the new
                if (_leadout != null)
                {
                    _leadout.PropertyChanged += this.leadoutPropertyChangedEventHandler;
                    _leadout.PropertyChanging += this.leadoutPropertyChangingEventHandler;
                }
                #endregion

                if (_leadout != null)
                {
                    AddLeadoutTypeChangedEventHandler();
                }

                OnPropertyChanged("Leadout");
            }
        }

        [Browsable(false)]
        public int MainToolChangerNumber
        {
            [DebuggerStepThrough]
            get { return mainToolChangerNumber; }
            set
            {
                if (value == mainToolChangerNumber)
                {
                    return;
                }

                // A veto from a ToolChangerNumberChanging subscriber leaves the number unchanged
                // and raises no property events.
                if (OnToolChangerNumberChanging(value)) return;

                OnPropertyChanging("MainToolChangerNumber");

                mainToolChangerNumber = value;

                OnToolChangerNumberChanged();
                OnPropertyChanged("MainToolChangerNumber");
            }
        }

        [Browsable(true)]
        public Object MainTool
        {
            get
            {
                if (needsDeserialization)
                {
                    DeserializeTools();
                }

                return mainTool;
            }
            set
            {
                // Unlike PrepiercingTool, there is no same-value check, so reassigning the current
                // tool removes and re-adds all its handlers and raises the events again.
                OnPropertyChanging("MainTool");

                #region Check for previous tool and clean it up

                if (mainTool != null)
                {
                    EventInfo numberEvt = mainTool.GetType().GetEvent("Tool NumberChanging");
                    if (numberEvt != null && mainToolNumberChangingEventHandler != null)
                    {
                        numberEvt.RemoveEventHandler(mainTool, mainToolNumberChangingEventHandler);
                    }

                    // Removal relies on the names and handlers arrays recorded when this tool was
                    // assigned; index i in one matches index i in the other.
                    for (int i = 0; i < mainToolPropertyChangedEventHandlers.Length; i++)
                    {
                        mainTool.GetType().GetEvent(
                            mainToolPropertyChangedEventHandlerNames[i]).
                            RemoveEventHandler(mainTool,
                                               mainToolPropertyChangedEventHandlers[i]);
                    }
                }
                #endregion

                mainTool = value;

                #region Check for new tool and setup event handlers

                if (mainTool != null)
                {
                    List<EventHandler> handlers;
                    List<string> eventHandlerNames;

                    handlers = new List<EventHandler>();
                    eventHandlerNames = new List<string>();

                    foreach (EventInfo evt in mainTool.GetType().GetEvents())
                    {
                        // The filter and the forwarding names follow the pre-piercing setter; here
                        // the nested names are prefixed with "MainTool.".
                        if (!evt.Name.EndsWith("Changed") || evt.EventHandlerType != typeof(EventHandler))
                        {
                            continue;
                        }

                        eventHandlerNames.Add(evt.Name);

                        // The Changed has to be cut off at the end of the name
                        // so we can translate it to HasPrePiercingChanged

                        EventHandler evtHandler = OnNestedPropertiesChangedEventHandler(
                                "MainTool", evt.Name.Substring(0, evt.Name.Length - 7));
                        handlers.Add(evtHandler);

                        evt.AddEventHandler(mainTool, evtHandler);
                    }

                    mainToolPropertyChangedEventHandlers = handlers.ToArray();
                    mainToolPropertyChangedEventHandlerNames = eventHandlerNames.ToArray();

                    // Drilling tools don't support cleanups... so...
                    if (mainTool.GetType().GetProperty(ToolParameter.IsDrillingTool.Name) != null)
                    {
                        // Only the presence of the drilling-tool property on the tool type is
                        // tested, not its value, and the cleanup pass is turned off whenever a
                        // cleanup object exists.
                        if (cleanupParams != null)
                        {
                            cleanupParams.HasCleanupPass = false;
                        }
                    }
                }

                #endregion

                OnMainToolChanged();
                OnPropertyChanged("MainTool");
            }
        }

        /// <summary>
        /// These custom accessors only forward to the NonSerialized backing delegates, so
        /// subscribers are not carried into serialized data.
        /// </summary>
        [Browsable(false)]
        public event EventHandler HasPrePiercingChanging
        {
            [DebuggerStepThrough]
            add { _hasPrePiercingChanging += value; }
            [DebuggerStepThrough]
            remove { _hasPrePiercingChanging -= value; }
        }

        [Browsable(false)]
        public event EventHandler HasPrePiercingChanged
        {
            [DebuggerStepThrough]
            add { _hasPrePiercingChanged += value; }
            [DebuggerStepThrough]
            remove { _hasPrePiercingChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler HasInlayChanging
        {
            [DebuggerStepThrough]
            add { _hasInlayChanging += value; }
            [DebuggerStepThrough]
            remove { _hasInlayChanging -= value; }
        }

        [Browsable(false)]
        public event EventHandler HasInlayChanged
        {
            [DebuggerStepThrough]
            add { _hasInlayChanged += value; }
            [DebuggerStepThrough]
            remove { _hasInlayChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler ToolpathOpenContoursChanging
        {
            [DebuggerStepThrough]
            add { _toolpathOpenContoursChanging += value; }
            [DebuggerStepThrough]
            remove { _toolpathOpenContoursChanging -= value; }
        }

        [Browsable(false)]
        public event EventHandler ToolpathOpenContoursChanged
        {
            [DebuggerStepThrough]
            add { _toolpathOpenContoursChanged += value; }
            [DebuggerStepThrough]
            remove { _toolpathOpenContoursChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler<ValueChangingEventArgs<int>> ToolChangerNumberChanging
        {
            [DebuggerStepThrough]
            add { _toolChangerNumberChanging += value; }
            [DebuggerStepThrough]
            remove { _toolChangerNumberChanging -= value; }
        }

        [Browsable(false)]
        public event EventHandler<ValueChangingEventArgs<int>> PrePiercingToolChangerNumberChanging
        {
            [DebuggerStepThrough]
            add { _prePiercingToolChangerNumberChanging += value; }
            [DebuggerStepThrough]
            remove { _prePiercingToolChangerNumberChanging -= value; }
        }

        [Browsable(false)]
        public event EventHandler ToolChangerNumberChanged
        {
            [DebuggerStepThrough]
            add { _toolChangerNumberChanged += value; }
            [DebuggerStepThrough]
            remove { _toolChangerNumberChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler PrePiercingToolChangerNumberChanged
        {
            [DebuggerStepThrough]
            add { _prePiercingToolChangerNumberChanged += value; }
            [DebuggerStepThrough]
            remove { _prePiercingToolChangerNumberChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler LeadinTypeChanged
        {
            [DebuggerStepThrough]
            add { _leadinTypeChanged += value; }
            [DebuggerStepThrough]
            remove { _leadinTypeChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler LeadoutTypeChanged
        {
            [DebuggerStepThrough]
            add { _leadoutTypeChanged += value; }
            [DebuggerStepThrough]
            remove { _leadoutTypeChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler HasCleanupChanged
        {
            [DebuggerStepThrough]
            add { _hasCleanupChanged += value; }
            [DebuggerStepThrough]
            remove { _hasCleanupChanged -= value; }
        }

        #endregion

        #region On Event Methods

        /// <summary>
        /// Each raiser checks for subscribers first, because an event with no subscribers holds a
        /// null delegate, and then raises with EventArgs.Empty.
        /// </summary>
        private void OnHasPrePiercingChanged()
        {
            if (_hasPrePiercingChanged != null)
            {
                _hasPrePiercingChanged(this, EventArgs.Empty);
            }
        }

        private void OnHasPrePiercingChanging()
        {
            if (_hasPrePiercingChanging != null)
            {
                _hasPrePiercingChanging(this, EventArgs.Empty);
            }
        }

        private void OnHasInlayChanged()
        {
            if (_hasInlayChanged != null)
            {
                _hasInlayChanged(this, EventArgs.Empty);
            }
        }

        private void OnHasInlayChanging()
        {
            if (_hasInlayChanging != null)
            {
                _hasInlayChanging(this, EventArgs.Empty);
            }
        }

        private void OnToolpathOpenContoursChanged()
        {
            if (_toolpathOpenContoursChanged != null)
            {
                _toolpathOpenContoursChanged(this, EventArgs.Empty);
            }
        }

        private void OnToolpathOpenContoursChanging()
        {
            if (_toolpathOpenContoursChanging != null)
            {
                _toolpathOpenContoursChanging(this, EventArgs.Empty);
            }
        }

	    private void OnToolChangerNumberChanged()
        {
            if (_toolChangerNumberChanged != null)
            {
                _toolChangerNumberChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Returns true when a subscriber set Cancel and false when there are no subscribers. With
        /// several subscribers they share one args object, so each one sees the Cancel value the
        /// others left, and the final value decides.
        /// </summary>
        private bool OnToolChangerNumberChanging(int value)
        {
            if (_toolChangerNumberChanging != null)
            {
                ValueChangingEventArgs<int> args = new ValueChangingEventArgs<int>();
                args.Value = value;
                _toolChangerNumberChanging(this, args);
                return args.Cancel;
            }
            return false;
        }

        /// <summary>
        /// Links the tool's own number event to MainToolChangerNumber; called on every assignment,
        /// after the setter has detached the handler from the previous tool.
        /// </summary>
        private void OnMainToolChanged()
        {
            if (mainTool != null)
            {
                AddMainToolChangerNumberChangingEventHandler();
            }
        }

        /// <summary>
        /// Counterpart of OnMainToolChanged: links the pre-piercing tool's number event to
        /// PrepiercingToolChangerNumber.
        /// </summary>
        private void OnPrePiercingToolChanged()
        {
            if (prepiercingTool != null)
            {
                AddPrePiercingToolChangerNumberChangingEventHandler();
            }
        }

        private void OnPrePiercingToolChangerNumberChanged()
        {
            if (_prePiercingToolChangerNumberChanged != null)
            {
                _prePiercingToolChangerNumberChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same veto pattern as OnToolChangerNumberChanging, but for the pre-piercing changer
        /// number.
        /// </summary>
        private bool OnPrePiercingToolChangerNumberChanging(int value)
        {
            if (_prePiercingToolChangerNumberChanging != null)
            {
                ValueChangingEventArgs<int> args = new ValueChangingEventArgs<int>();
                args.Value = value;
                _prePiercingToolChangerNumberChanging(this, args);
                return args.Cancel;
            }
            return false;
        }

        private void OnLeadinTypeChanged()
        {
            if (_leadinTypeChanged != null)
            {
                _leadinTypeChanged(this, EventArgs.Empty);
            }
        }

        private void OnLeadoutTypeChanged()
        {
            if (_leadoutTypeChanged != null)
            {
                _leadoutTypeChanged(this, EventArgs.Empty);
            }
        }

        private void OnHasCleanupChanged()
        {
            if (_hasCleanupChanged != null)
            {
                _hasCleanupChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Event Handler Helper Methods

        /// <summary>
        /// If the tool type has no "Tool NumberChanging" event, nothing is attached and the cached
        /// handler stays as it was.
        /// </summary>
        private void AddMainToolChangerNumberChangingEventHandler()
        {
            EventInfo evt;
            Delegate d;
            EventHandler eventHandler = mainToolNumberChangingEventHandler;

            evt = mainTool.GetType().GetEvent("Tool NumberChanging");
            if (evt == null) return;

            // The lambda is built only when none is cached, so the MainTool setter can later
            // remove this same instance from the old tool.
            if (eventHandler == null)
            {
                eventHandler = new EventHandler((object sender, EventArgs e) =>
                                                    {
                                                        // The event is typed as EventHandler, but its args
                                                        // must be ValueChangingEventArgs<int>, otherwise it
                                                        // throws. Example: args.Value 5 while the number is
                                                        // 3 goes through MainToolChangerNumber, which may
                                                        // still be vetoed; a value equal to the current
                                                        // number changes nothing.
                                                        ValueChangingEventArgs<int> args = e as ValueChangingEventArgs<int>;
                                                        if
                                                            (args == null)
                                                        {
                                                            throw new InvalidOperationException(
                                                                "Event Type mismatch");
                                                        }

                                                        MainToolChangerNumber
                                                            = args.Value;
                                                    });
            }

            mainToolNumberChangingEventHandler = eventHandler;
            d = eventHandler;
            evt.AddEventHandler(mainTool, d);

        }

        /// <summary>
        /// Mirrors AddMainToolChangerNumberChangingEventHandler for the pre-piercing tool, routing
        /// the number into PrepiercingToolChangerNumber.
        /// </summary>
        private void AddPrePiercingToolChangerNumberChangingEventHandler()
        {
            EventInfo evt;
            Delegate d;
            EventHandler eventHandler = prepiercingToolNumberChangingEventHandler;

            evt = prepiercingTool.GetType().GetEvent("Tool NumberChanging");
            if (evt == null) return;

            if (eventHandler == null)
            {
                eventHandler = new EventHandler((object sender, EventArgs e) =>
                                                    {
                                                        ValueChangingEventArgs<int> args = e as ValueChangingEventArgs<int>;
                                                        if
                                                            (args == null)
                                                        {
                                                            throw new InvalidOperationException(
                                                                "Event Type mismatch");
                                                        }

                                                        PrepiercingToolChangerNumber
                                                            = args.Value;
                                                    });
            }

            prepiercingToolNumberChangingEventHandler = eventHandler;
            d = eventHandler;
            evt.AddEventHandler(prepiercingTool, d);

        }

        /// <summary>
        /// Subscribes to whatever object _leadin holds when called, so it must run after the field
        /// is set and only when _leadin is not null.
        /// </summary>
        private void AddLeadinTypeChangedEventHandler()
        {
            _leadin.LeadinTypeChanged += new EventHandler((object sender, EventArgs e) => { OnLeadinTypeChanged(); });
        }

        private void AddLeadoutTypeChangedEventHandler()
        {
            _leadout.LeadoutTypeChanged += new EventHandler((object sender, EventArgs e) => { OnLeadoutTypeChanged(); });
        }

        /// <summary>
        /// Forwards the cleanup object's HasCleanupPassChanged to this strategy; cleanupParams must
        /// not be null when this is called.
        /// </summary>
        private void AddHasCleanupChangedEventHandler()
        {
            cleanupParams.HasCleanupPassChanged += new EventHandler((object sender, EventArgs e) => { OnHasCleanupChanged();});
        }

        #endregion

        /// <summary>
        /// The next read of MainTool or PrepiercingTool rebuilds both tools from serializedData,
        /// which only the deserialization constructor sets.
        /// </summary>
        public void ResetTools()
        {
            needsDeserialization = true;
        }

    }
}
