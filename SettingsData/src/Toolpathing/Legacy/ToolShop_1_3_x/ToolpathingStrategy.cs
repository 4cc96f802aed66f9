using System;
using System.Linq;
using System.Reflection;
using SettingsData.Toolpathing.Legacy.ToolShop_1_3_x;
using System.ComponentModel;
using SettingsData.Toolpathing;
using CaldaRen.CustomTypeConverters;

namespace SettingsData.Toolpathing.Legacy.ToolShop_1_3_x
{
    /// <summary>
    /// This is the class for a specific cutting strategy. Don't confuse with a tool. A cutting
    /// strategy is a collection of settings for cutting and a link to a real, physical tool.
    /// </summary>
    [
        TypeDescriptionProvider(typeof(ToolpathingStrategyTypeDescriptionProvider)),
        TypeConverter(typeof(ToolpathingStrategyConverter)),
        DefaultProperty("(a) Tool Name")
    ]
    public class ToolpathingStrategy
    {
        private int toolNumber;
        /// <summary>
        /// Holds half the cut width. CutWidth is derived from it and has no field of its own.
        /// </summary>
        private double gap;
        private int xyfeedRate;
        private PlasmaParameters plasmaParameters;
        private FlameParameters flameParameters;
        private DrillParameters drillParameters;
        private RouterParameters routerParameters;
        private string toolName;
        private string prePiercingToolName;

        // Open path properties
        private bool toolpathOpenContours;
        
        //Prepiercing
        private bool hasPrePiercing;
        /// <summary>
        /// A value of 0 means no pre-piercing tool number has been loaded from a template.
        /// </summary>
        private int prePiercingToolNumber = 0;
        private double? prePiercingPierceHeight;
        private double? prePiercingDwell;

        private double? current;
        private double? depth;
        private int? zfeedRate;
        private int? maxZFeedRate;
        private int? spindleSpeed;

        /// <summary>
        /// Defaults used when a strategy is built new. The copy constructor overwrites all of them
        /// from the source strategy.
        /// </summary>
        private bool continuousSpiral = true;
        private double prepiercingDepth;
        private double overburn;
        private LeadinType leadoutType;
        private bool rampLeadin = false;
        private int? maxXYFeedRate;
        private ToolpathOffset openContourOffset = ToolpathOffset.Centre;
        private int numberOfPasses = 1;
        /// <summary>
        /// This matches the 0.1 floor that LeadinLength enforces, so a new strategy already holds
        /// the smallest allowed lead-in.
        /// </summary>
        private double leadinLength = 0.1;
        private double travellingHeight = 100;
        private LeadinType leadinType = SettingsData.Toolpathing.LeadinType.Straight;
        private double leadoutLength = 0.1;
        private bool sharpCorners = true;
        private double maxCornerLength = 2;

        public ToolpathingStrategy()
        {
        }

        /// <summary>
        /// Builds an independent copy of another strategy. A null argument throws
        /// ArgumentNullException.
        /// </summary>
        public ToolpathingStrategy(ToolpathingStrategy other)
        {
            if (other == null)
                throw new ArgumentNullException("other");

            // ToolName is copied first and through its setter. A new instance can have no event
            // handlers yet, so this never loads a template, and the later copies win anyway.
            // Events are not copied, so the new strategy starts with no subscribers.
            this.ToolName = other.ToolName;

            this.continuousSpiral = other.continuousSpiral;
            this.current = other.current;
            this.depth = other.depth;

            // Parameter objects are rebuilt through their own copy constructors, so editing the
            // copy does not change the source. A null in the source stays null.
            if (other.DrillParameters != null)
                DrillParameters = new DrillParameters(other.DrillParameters);
            if (other.FlameParameters != null)
                FlameParameters = new FlameParameters(other.FlameParameters);

            // Gap carries the cut width; CutWidth has no field of its own and needs no separate
            // copy.
            this.Gap = other.Gap;
            // Setters that raise events, such as HasPrePiercing, PrePiercingToolName and
            // ToolpathOpenContours, are safe to call here because no handler can be attached yet.
            this.HasPrePiercing = other.HasPrePiercing;
            this.leadinLength = other.leadinLength;
            this.leadinType = other.leadinType;
            this.leadoutLength = other.leadoutLength;
            this.leadoutType = other.leadoutType;
            this.maxCornerLength = other.maxCornerLength;
            this.maxXYFeedRate = other.maxXYFeedRate;
            this.maxZFeedRate = other.maxZFeedRate;
            this.numberOfPasses = other.numberOfPasses;
            this.OpenContourOffset = other.OpenContourOffset;
            this.overburn = other.overburn;
            if (other.PlasmaParameters != null)
                PlasmaParameters = new PlasmaParameters(other.PlasmaParameters);
            this.prepiercingDepth = other.prepiercingDepth;
            this.PrePiercingDwell = other.PrePiercingDwell;
            this.PrePiercingPierceHeight = other.PrePiercingPierceHeight;
            this.PrePiercingToolName = other.PrePiercingToolName;
            this.PrePiercingToolNumber = other.PrePiercingToolNumber;
            this.rampLeadin = other.rampLeadin;
            if (other.RouterParameters != null)
                RouterParameters = new RouterParameters(other.RouterParameters);
            this.sharpCorners = other.sharpCorners;
            this.spindleSpeed = other.spindleSpeed;
            this.ToolNumber = other.ToolNumber;
            this.ToolpathOpenContours = other.ToolpathOpenContours;
            this.travellingHeight = other.travellingHeight;
            this.XYFeedRate = other.XYFeedRate;
            this.zfeedRate = other.zfeedRate;
        }

        /// <summary>
        /// This is the maximum length of a corner. Note that a corner is considered as a jump of 30 degrees
        /// or more (a heuristic). This takes the start and end points that meet up at that corner, and determines
        /// the distance between them.
        /// </summary>
        [TypeConverter(typeof(ConvertToUnits))]
        public double MaxCornerLength
        {
            get { return maxCornerLength; }
            set { maxCornerLength = value; }
        }

        /// <summary>
        /// Indicates whether the toolpath should change direction sharply (like a Ballet dancer's pirouette) around corners or round itself out - <see cref="MaxCornerLength"/>
        /// </summary>
        public bool SharpCorners
        {
            get { return sharpCorners; }
            set { sharpCorners = value; }
        }

        /// <summary>
        /// The maximum XY feed rate while not cutting (travelling speed). Optional.
        /// </summary>
        [
            TypeConverter(typeof(ConvertToUnits)),
            Category("1. Cutting Settings"),
            DisplayName("(h) Travelling Speed"),
            Description("Maximum XY Feed Rate while not cutting - Optional Setting. Leave blank if not needed")
        ]
        public int? MaxXYFeedRate
        {
            get { return maxXYFeedRate; }
            set { maxXYFeedRate = value; }
        }

        /// <summary>
        /// Indicates if the lead-in will begin sharply, or ramp in at start.
        /// </summary>
        [Browsable(false)]
        public bool RampLeadin
        {
            get { return rampLeadin; }
            set { rampLeadin = value; }
        }

        /// <summary>
        /// Indicates the shape of the lead-out.
        /// </summary>
        [Browsable(false)]
        public LeadinType LeadoutType
        {
            get { return leadoutType; }
            set { leadoutType = value; }
        }

        /// <summary>
        /// Indicates the shape of the lead-in.
        /// </summary>
        [Browsable(false)]
        public LeadinType LeadinType
        {
            get { return leadinType; }
            set { leadinType = value; }
        }

        /// <summary>
        /// Indicates the length of the lead-out (distance from cut to end points). This is for SVGWizard original slip-off lead-outs.
        /// </summary>
        [Browsable(false)]
        public double LeadoutLength
        {
            get { return leadoutLength; }
            set { leadoutLength = value; }
        }

        /// <summary>
        /// The length of the toolpath overcut.
        /// </summary>
        [Browsable(false)]
        public double Overburn
        {
            get { return overburn; }
            set { overburn = value; }
        }

        /// <summary>
        /// Indicates if the toolpath for circular contours will created as a continuous spiral that was, in theory, used to get better quality holes in sheet metal in the past.
        /// </summary>
        [Browsable(false)]
        public bool ContinuousSpiral
        {
            get { return continuousSpiral; }
            set { continuousSpiral = value; }
        }

        /// <summary>
        /// The height that the cutting tool sits and translates at during a toolpath when not cutting - travelling.
        /// </summary>
        [Browsable(false)]
        public double TravellingHeight
        {
            get { return travellingHeight; }
            set { travellingHeight = value; }
        }

        /// <summary>
        /// The depth behind the material that the prepiercing point is placed - if cutting at angles, you may want to make sure the piercing point is off the material
        /// </summary>
        [Browsable(false)]
        public double PrepiercingDepth
        {
            get { return prepiercingDepth; }
            set { prepiercingDepth = value; }
        }

        /// <summary>
        /// The length of the lead-in line.
        /// </summary>
        [
            Browsable(true),
            TypeConverter(typeof(ConvertToUnits)),
            Category("3. Lead-in"),
            DisplayName("(a) Lead-in Length"),
            Description("The length of the lead-in line.")
        ]
        public double LeadinLength
        {
            get { return leadinLength; }
            // Lengths below 0.1, including 0 and negatives, are raised to 0.1. For example, 0.02
            // becomes 0.1, so a lead-in can never be zero length.
            set { leadinLength = Math.Max(value, 0.1); }
        }

        /// <summary>
        /// The number of passes that the tool will perform on the material. If any material is cut through
        /// before all the passes are done, more passes will not be done.
        /// </summary>
        [Browsable(false)]
        public int NumberOfPasses
        {
            get { return numberOfPasses; }
            set { numberOfPasses = value; }
        }

        /// <summary>
        /// On an instance where we have a contour that is linear (has a start and end point), we can 
        /// translate the point to run along the left or right of the line, as opposed to the middle,
        /// where we would normally run the tool on with a normal contour.
        /// </summary>
        /// <seealso cref="ToolpathOpenContours"/>
        [
            DisplayName("(b) Offset Direction"),
            Browsable(true),
            Category("2. Open Path Toolpathing")
        ]
        public ToolpathOffset OpenContourOffset
        {
            get { return openContourOffset; }
            set { openContourOffset = value; }
        }

        /// <summary>
        /// If a contour has not start or end points, we can open it up and toolpath it, from one open point 
        /// to the other. Note that this setting is different than toolpathing a line - a straight line that
        /// has a start and end point, will be cut in a straight line, whereas an open contour will include
        /// all the other (currently supported) elements within that contour.
        /// </summary>
        /// <seealso cref="OpenContourOffset"/>
        [
            DisplayName("(a) Apply toolpath to open contours?"),
            Browsable(true),
            Category("2. Open Path Toolpathing")
        ]
        public bool ToolpathOpenContours
        {
            get { return toolpathOpenContours; }
            set
            {
                // The changing event fires before the field is written, so handlers still read the
                // old value. It fires on every assignment, even if the value is the same.
                if (OnToolpathOpenContoursChanging != null)
                    OnToolpathOpenContoursChanging(this, EventArgs.Empty);

                toolpathOpenContours = value;

                if (OnToolpathOpenContoursChanged != null)
                    OnToolpathOpenContoursChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Something for future use. This is the spindle speed (RPM) uses by the toolchanger - in units
        /// that the machine understands.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Spindle Speed")]
        [Category("Tool Parameters")]
        public int? SpindleSpeed
        {
            get { return spindleSpeed; }
            // Null is kept and means the value is not set. Negative values are stored as 0.
            set { spindleSpeed = (value.HasValue ? Math.Max(value.Value, 0) : (int?)null); }
        }

        /// <summary>
        /// Something for future use. This is the current (amperage) used by the toolchanger - in units
        /// that the machine understands.
        /// </summary>
        [Browsable(false)]
        [Category("Tool Parameters")]
        [DisplayName("Current")]
        public double? Current
        {
            get { return current; }
            // Null is kept and means the value is not set. Negative values are stored as 0.
            set { current = (value.HasValue ? Math.Max(value.Value, 0) : (double?)null); }
        }

        /// <summary>
        /// At some point, notching had to be implemented, and notches consist of a Z-movement
        /// off the plank. This is the speed that the notches are done.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Max ZFeedRate")]
        [Category("Tool Parameters")]
        public int? MaxZFeedRate
        {
            get { return maxZFeedRate; }
            set { maxZFeedRate = (value.HasValue ? Math.Max(value.Value, 0) : (int?)null); } 
        }

        /// <summary>
        /// At some point, notching had to be implemented, and notches consist of a Z-movement
        /// off the plank. This is the speed at the beginning of the notch.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Z FeedRate")]
        [Category("Tool Parameters")]
        public int? ZFeedRate
        {
            get { return zfeedRate; }
            set { zfeedRate = (value.HasValue ? Math.Max(value.Value, 0) : (int?)null); } 
        }

        /// <summary>
        /// At some point, notching had to be implemented, and notches consist of a Z-movement
        /// off the plank. This is the depth that the notch is applied on top of the plank
        /// before the toolpaths are done. Note that this depends on where the zero-point
        /// of the Z-axis is set when the machine is calibrated.
        /// </summary>
        [Browsable(false)]
        [DisplayName("Depth")]
        [Category("Tool Parameters")]
        public double? Depth
        {
            get { return depth; }
            set { depth = (value.HasValue ? Math.Max(value.Value, 0) : (double?)null); } 
        }

        /// <summary>
        /// This is the delay between when the tool has begun to start the cut, and where the
        /// cut has actually moved the head and torch , to get a clean edge that isn't blighted by
        /// dross.
        /// </summary>
        /// <seealso cref="PrePiercingPierceHeight"/>
        /// <seealso cref="PrePiercingToolName"/>
        /// <seealso cref="HasPrePiercing"/>
        /// <seealso cref="PrePiercingToolNumber"/>
        /// <remarks>Cut at a piercing hole position is read from the drawing.</remarks>
        [
            Browsable(true),
            Category("4. Pre-Piercing"),
            DisplayName("(e) Pierce Delay"),
            TypeConverter(typeof(TwoDigitConverter))
        ]
        public double? PrePiercingDwell
        {
            get { return prePiercingDwell; }
            // Null is kept and means no delay is set. A negative delay is stored as 0.
            set { prePiercingDwell = (value.HasValue ? Math.Max(value.Value, 0) : (double?)null); }
        }

        /// <summary>
        /// This is the height of the tool when it pierces the hole at the begining of the toolpath.
        /// </summary>
        /// <seealso cref="PrePiercingDwell"/>
        /// <seealso cref="PrePiercingToolName"/>
        /// <seealso cref="HasPrePiercing"/>
        /// <seealso cref="PrePiercingToolNumber"/>
        /// <remarks>Cut at a piercing hole position is read from the drawing.</remarks>
        [
            Browsable(true),
            DisplayName("(d) Pierce Height"),
            TypeConverter(typeof(ConvertToUnits)),
            Category("4. Pre-Piercing")
        ]
        public double? PrePiercingPierceHeight
        {
            get { return prePiercingPierceHeight; }
            // Null is kept and means no height is set. A negative height is stored as 0.
            set { prePiercingPierceHeight = (value.HasValue ? Math.Max(value.Value, 0) : (double?)null); }            
        }

        /// <summary>
        /// This is the number of the tool in the toolchanger that is used to pierce the hole before the toolpath is done.
        /// This property is determined by what you specify in the related 'prepiercing toolname'.
        /// </summary>
        /// <seealso cref="PrePiercingDwell"/>
        /// <seealso cref="PrePiercingPierceHeight"/>
        /// <seealso cref="HasPrePiercing"/>
        /// <seealso cref="PrePiercingToolNumber"/>
        /// <remarks>Cut at a piercing hole position is read from the drawing.</remarks>
        [
            Browsable(true),
            ReadOnly(true),
            DisplayName("(c) Tool Number"),
            Category("4. Pre-Piercing")
        ]
        public int PrePiercingToolNumber
        {
            // This is read-only in the property grid. It is filled from the template loaded when
            // PrePiercingToolName changes.
            get { return prePiercingToolNumber; }
            set { prePiercingToolNumber = value; }
        }

        /// <summary>
        /// Indicates whether the toolpath performs a prepiercing step at the start of a toolpath (a hole is drilled
        /// starting the toolpathing).
        /// </summary>
        /// <seealso cref="PrePiercingDwell"/>
        /// <seealso cref="PrePiercingPierceHeight"/>
        /// <seealso cref="PrePiercingToolName"/>
        /// <seealso cref="PrePiercingToolNumber"/>
        /// <remarks>Cut at a piercing hole position is read from the drawing.</remarks>
        [
            Browsable(true),
            DisplayName("(a) Perform Pre-Piercing?"),
            Category("4. Pre-Piercing")
        ]
        public bool HasPrePiercing
        {
            get { return hasPrePiercing; }
            set
            {
                // The changing event fires before the field is written, so handlers still read the
                // old value. It fires on every assignment, even if the value is the same.
                if (OnHasPrePiercingChanging != null)
                    OnHasPrePiercingChanging(this, EventArgs.Empty);

                hasPrePiercing = value;

                if (OnHasPrePiercingChanged != null)
                    OnHasPrePiercingChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This is the name of the tool used to pierce the hole before the toolpath is done. It is related
        /// to a toolchange operation, in which we need to know the number of the tool in the toolchanger.
        /// </summary>
        /// <seealso cref="PrePiercingDwell"/>
        /// <seealso cref="PrePiercingPierceHeight"/>
        /// <seealso cref="HasPrePiercing"/>
        /// <seealso cref="PrePiercingToolNumber"/>
        /// <remarks>Cut at a piercing hole position is read from the drawing.</remarks>
        [
            Browsable(true),
            DisplayName("(b) Tool Name"),
            TypeConverter(typeof(ToolNameConverter)),
            Category("4. Pre-Piercing")
        ]
        public string PrePiercingToolName
        {
            get { return prePiercingToolName; }
            set
            {
                // As with ToolName, the new name is stored before the changing event, so a handler
                // can look it up and fill TemplateSettings.
                prePiercingToolName = value;

                PrePiercingToolNameChangingEventArgs args =
                  new PrePiercingToolNameChangingEventArgs();
                args.NewName = value;

                if (OnPrePiercingToolNameChanging != null)
                    OnPrePiercingToolNameChanging(this, args);

                // The template values are written to the backing fields, not through the setters.
                // Their clamps and events are skipped, which relies on the template's own setters
                // having clamped them already. Only these three values are taken; the pre-piercing
                // flag itself is left alone.
                if (args.TemplateSettings != null)
                {
                    this.prePiercingDwell = args.TemplateSettings.prePiercingDwell;
                    this.prePiercingPierceHeight = args.TemplateSettings.prePiercingPierceHeight;
                    this.prePiercingToolNumber = args.TemplateSettings.prePiercingToolNumber;
                }

                // This fires after the template values are applied, whether or not a template was
                // found.
                if (OnPrePiercingToolNameChanged != null)
                    OnPrePiercingToolNameChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// An event that occurs when a toolpathing strategy is applied to a toolpath and the PrepiercingField is applied.
        /// </summary>
        [Browsable(false)]
        public event EventHandler OnHasPrePiercingChanging;

        /// <summary>
        /// An event that occurs when a toolpathing strategy is applied to a toolpath and the PrepiercingField is applied.
        /// </summary>
        [Browsable(false)]
        public event EventHandler OnHasPrePiercingChanged;

        /// <summary>
        /// An event that occurs when a toolpathing strategy is applied to a toolpath and the OpenContours field is applied.
        /// </summary>
        [Browsable(false)]
        public event EventHandler OnToolpathOpenContoursChanging;


        /// <summary>
        /// An event that occurs when a toolpathing strategy is applied to a toolpath and the OpenContours field is applied.
        /// </summary>
        [Browsable(false)]
        public event EventHandler OnToolpathOpenContoursChanged;

        /// <summary>
        /// An event that occurs when the prepiercing toolname field is changing.
        /// </summary>
        [Browsable(false)]
        public event EventHandler<PrePiercingToolNameChangingEventArgs> OnPrePiercingToolNameChanging;

        /// <summary>
        /// An event that occurs when the prepiercing toolname changes (after OnPrePiercingToolNameChanging is done).
        /// </summary>
        [Browsable(false)]
        public event EventHandler OnPrePiercingToolNameChanged;

        /// <summary>
        /// An event that occurs when the tool name of a toolpathing strategy is applied to a toolpath.
        /// </summary>
        [Browsable(false)]
        public event EventHandler<ToolNameChangingEventArgs> OnToolNameChanging;

        /// <summary>
        /// An event that occurs when the tool name of a toolpathing strategy is changed.
        /// </summary>
        [Browsable(false)]
        public event EventHandler OnToolNameChanged;

        /// <summary>
        /// This is the tool number of this tool in the toolchanger.
        /// </summary>
        /// <seealso cref="ToolName"/>
        /// <seealso cref="CutWidth"/>
        /// <seealso cref="XYFeedRate"/>
        [
            Category("1. Cutting Settings"),
            Description("This is the tool number of this tool in the toolchanger."),
            ReadOnly(true),
            DisplayName("(b) Tool Changer Number"),
        ]
        public int ToolNumber
        {
            // This is read-only in the property grid. It is filled from the template loaded when
            // ToolName changes.
            get { return toolNumber; }
            set { toolNumber = value; }
        }

        /// <summary>
        /// Value to indicate the gap from the toolpath to the nearest material to be cut. This is
        /// half the width value (CutWidth)
        /// </summary>
        [Browsable(false)]
        public double Gap
        {
            get { return gap; }
            // Negative gaps are stored as 0, which also makes CutWidth 0.
            set { gap = Math.Max(value, 0.0); }
        }

        /// <summary>
        /// This is width of the path cut by the tool. This setting can be changed,
        /// for example, if a tool has worn down and no longer cuts with the same diameter.
        /// </summary>
        /// <seealso cref="ToolName"/>
        /// <seealso cref="ToolNumber"/>
        /// <seealso cref="XYFeedRate"/>
        [
            Category("1. Cutting Settings"),
            Description("This is width of the path cut by the tool. This setting can be changed, for example, if a tool has worn down and no longer cuts with the same diameter."),
            TypeConverter(typeof(ConvertToUnits)),
            DisplayName("(c) Cut Width")
        ]
        public double CutWidth
        {
            // The reported width is always twice the stored gap. Setting 3.0 stores 1.5 and reads
            // back 3.0, and a negative width is stored as a gap of 0.
            get { return gap * 2.0; }
            set { gap = Math.Max(value / 2.0, 0.0); }
        }

        /// <summary>
        /// This is the lateral tool speed to be used on this toolpath.
        /// </summary>
        /// <seealso cref="ToolName"/>
        /// <seealso cref="CutWidth"/>
        /// <seealso cref="ToolNumber"/>
        [
            Category("1. Cutting Settings"),
            Description("This is the lateral tool speed to be used on this toolpath."),
            TypeConverter(typeof(ConvertToUnits)),
            DisplayName("(d) XY Feed Rate")
        ]
        public int XYFeedRate
        {
            get { return xyfeedRate; }
            // Negative feed rates are stored as 0.
            set { xyfeedRate = Math.Max(value, 0); }
        }

        /// <summary>
        /// The plasma cutting parameters.
        /// </summary>
        [Browsable(true)]
        public PlasmaParameters PlasmaParameters
        {
            get { return plasmaParameters; }
            set { plasmaParameters = value; }
        }

        /// <summary>
        /// The flame cutting parameters.
        /// </summary>
        [Browsable(true)]
        public FlameParameters FlameParameters
        {
            get { return flameParameters; }
            set { flameParameters = value; }
        }

        /// <summary>
        /// The drilling parameters.
        /// </summary>
        [Browsable(true)]
        public DrillParameters DrillParameters
        {
            get { return drillParameters; }
            set { drillParameters = value; }
        }

        /// <summary>
        /// The router parameters.
        /// </summary>
        [Browsable(false)]
        public RouterParameters RouterParameters
        {
            get { return routerParameters; }
            set { routerParameters = value; }
        }

        /// <summary>
        /// This is the name of a tool in the toolchanger.
        /// </summary>
        /// <seealso cref="CutWidth"/>
        /// <seealso cref="XYFeedRate"/>
        /// <seealso cref="ToolNumber"/>
        [
            Browsable(true),
            Category("1. Cutting Settings"),
            DisplayName("(a) Tool Name"),
            Description("This is the name of a tool in the toolchanger."),
            TypeConverter(typeof(ToolNameConverter))
        ]
        public string ToolName
        {
            get { return toolName; }
            set
            {
                // The name is stored before OnToolNameChanging is raised, so handlers that read
                // ToolName already see the new name. The event is raised on every assignment, even
                // when the name is unchanged or null.
                this.toolName = value; 
                
                ToolNameChangingEventArgs args =
                  new ToolNameChangingEventArgs();
                args.NewName = value;

                if (OnToolNameChanging != null)
                    OnToolNameChanging(this, args);

                // A handler loads a template by setting TemplateSettings. If no handler sets it,
                // only the name changes and every other setting keeps its current value.
                if (args.TemplateSettings != null)
                {
                    // Template values go through the public setters, so the same clamps apply as
                    // for user edits. XYFeedRate is floored at 0, LeadinLength at 0.1, and
                    // CutWidth is halved into gap, so a template CutWidth of 3.0 stores a gap of
                    // 1.5.
                    XYFeedRate = args.TemplateSettings.XYFeedRate;
                    CutWidth = args.TemplateSettings.CutWidth;
                    ToolNumber = args.TemplateSettings.ToolNumber;
                    LeadinLength = args.TemplateSettings.LeadinLength;
                    // The four parameter objects are assigned as they are, with no new instance
                    // made, unlike in the copy constructor. A null in the template clears the
                    // value here. Lead-out, corner, pre-piercing and open-contour settings are
                    // never loaded from the tool template.
                    this.PlasmaParameters = args.TemplateSettings.PlasmaParameters;
                    this.FlameParameters = args.TemplateSettings.FlameParameters;
                    this.DrillParameters = args.TemplateSettings.DrillParameters;
                    this.RouterParameters = args.TemplateSettings.RouterParameters;
                }

                // OnToolNameChanged fires after any template values are in place, so handlers see
                // the finished state.
                if (OnToolNameChanged != null)
                    OnToolNameChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Shows a strategy as an expandable node in the property grid, with a one-line summary as its
    /// text.
    /// </summary>
    public class ToolpathingStrategyConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(ToolpathingStrategy))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        } // CanConvertTo

        public override object ConvertTo
            (ITypeDescriptorContext context, System.Globalization.CultureInfo culture,
            object value, Type destinationType)
        {
            // Builds the one-line summary shown in the property grid, for example "Tool #3 -
            // CutWidth: 1.5 - XYFeedRate: 2000". CutWidth is printed as the raw double, not
            // through ConvertToUnits. Any other destination or value type is passed to the base
            // converter.
            if (destinationType == typeof(string) && typeof(ToolpathingStrategy).IsInstanceOfType(value))
            {
                ToolpathingStrategy strategy = (ToolpathingStrategy)value;
                return "Tool #" + strategy.ToolNumber + " - CutWidth: " + strategy.CutWidth + " - XYFeedRate: " + strategy.XYFeedRate;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }// ConvertTo
    }
}
