/*
 * Holds the settings for a nesting run and its rail cut, shown in a property grid through display
 * attributes and custom converters. Numeric setters reject NaN (and some reject infinities) and
 * clamp the rest into range; a few setters also raise PropertyChanged so listeners can react. The
 * class is binary-serializable: OnDeserializing seeds defaults before the stored fields are read,
 * and OnDeserialized then moves old data to the part-clearance setting. Nested converters fill the
 * grid's dropdowns: leadin directions with short labels, template names read under a shared lock,
 * and layer names taken from the edited object's strategy.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Design;
using SettingsData.Toolpathing;
using System.Runtime.Serialization;
using CaldaRen;
using System.Reflection;
using CaldaRen.CustomTypeConverters;
using CaldaRen.UITypeEditing;
using SettingsData;

namespace QuataTia {
	/// <summary>
	/// DefaultProperty makes the grid select RotateBeforeNesting first. The custom
	/// TypeDescriptionProvider supplies the property descriptors the grid works with.
	/// </summary>
	[ DefaultProperty("RotateBeforeNesting"), Serializable, TypeDescriptionProvider(typeof(NestingStrategyTypeDescriptionProvider)) ]
	public class SearchStrategy {
		/// <summary>
		/// New instances get their starting values from the field initializers in the Serialized
		/// Data region, not from this constructor.
		/// </summary>
		public SearchStrategy() {
		}

		/// <summary>
		/// Copies each setting one field at a time. AvailableLayers gets a new list, so adding or
		/// removing layers on one copy does not change the other. Event subscribers are not copied,
		/// so the new instance starts with no listeners.
		/// </summary>
		public SearchStrategy(SearchStrategy other) {
			isAtp = other.isAtp;
			AvailableLayers = other.AvailableLayers == null ? null : new List<string>(other.AvailableLayers);
			byTemplateOrLayer = other.byTemplateOrLayer;
			defaultRotationIncrement = other.defaultRotationIncrement;
			depthReference = other.depthReference;
			hasRailCut = other.hasRailCut;
			hasRailCutPathClearanceUpgrade = other.hasRailCutPathClearanceUpgrade;
			m_accuracy = other.m_accuracy;
			m_autoAddSheets = other.m_autoAddSheets;
			m_degSteps = other.m_degSteps;
			m_edgeMargin = other.m_edgeMargin;
			m_fitToBottom = other.m_fitToBottom;
			m_gap = other.m_gap;
			m_gridPatternDetailed = other.m_gridPatternDetailed;
			m_leadinResetDirection = other.m_leadinResetDirection;
			m_multiSheetNesting = other.m_multiSheetNesting;
			m_rotateBeforeNesting = other.m_rotateBeforeNesting;
			m_useRemnantsFirst = other.m_useRemnantsFirst;
			minRemnantWidth = other.minRemnantWidth;
			overcutDistance = other.overcutDistance;
			railCutDirection = other.railCutDirection;
			railCutLayerName = other.railCutLayerName;
			railCutPartClearance = other.railCutPartClearance;
			railCutToolpathingStrategyName = other.railCutToolpathingStrategyName;
		}

		/// <summary>
		/// The accessors store subscribers in a NonSerialized backing field, so listeners are never
		/// written out with the settings.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged {
			[ DebuggerStepThrough ]
			add {
				propertyChangedHandler += value;
			}
			[ DebuggerStepThrough ]
			remove {
				propertyChangedHandler -= value;
			}
		}

		/// <summary>
		/// This list is not serialized, so it is null after loading until something assigns it.
		/// NestingStrategyLayerNameConverter reads it to fill the Layer dropdown.
		/// </summary>
		[ NonSerialized ]
		public List<string> AvailableLayers;

		#region Public Properties

		[ TypeConverter(typeof(SettingsData.Toolpathing.ToolpathingStrategy.DepthReferenceConverter)), Browsable(false) ]
		public SettingsData.Toolpathing.ToolpathingStrategy.DepthRelativeLocation DepthReference {
			get {
				return depthReference;
			}
			set {
				depthReference = value;
			}
		}

		[ Browsable(false) ]
		public bool IsAtp {
			get {
				return isAtp;
			}
			set {
				isAtp = value;
			}
		}

		[ DisplayName("(a) Gap") , Description("The minimum gap between nested items.") , Browsable(true) , TypeConverter(typeof(ConvertToUnits)) , Category("1. General") ]
		public double Gap {
			get {
				return m_gap;
			}
			set {
				// NaN and +∞ are ignored and the old gap stays. Any other value is clamped to at
				// least 0.1, so 0 or -∞ becomes 0.1.
				if (double.IsNaN(value) || double.IsPositiveInfinity(value)) {
					return;
				}
				m_gap = Math.Max(value, 0.1);
			}
		}

		[ DisplayName("(b) Edge Margin") , DefaultValue(1.0) , Description("Minimum allowed distance from the part to the (pre-toolpathing) edge of the material.") , Browsable(true) , TypeConverter(typeof(ConvertToUnits)) , Category("1. General") ]
		public double EdgeMargin {
			get {
				return m_edgeMargin;
			}
			set {
				// Same guard as Gap, but the floor is 0, so -2 becomes 0.
				if (double.IsNaN(value) || double.IsPositiveInfinity(value)) {
					return;
				}
				m_edgeMargin = Math.Max(value, 0.0);
			}
		}

		[ DisplayName("(c) Rotate To Minimum Box") , DefaultValue(true) , Description("Choose whether to pre-rotate a shape to the smallest rectangle") , Browsable(true) , TypeConverter(typeof(YesNoConverter)), Category("1. General") ]
		public bool RotateBeforeNesting {
			get {
				return m_rotateBeforeNesting;
			}
			set {
				m_rotateBeforeNesting = value;
			}
		}

		[ DisplayName("(e) Nest Over Multiple Sheets") , DefaultValue(true), Browsable(true) , TypeConverter(typeof(YesNoConverter)), Category("1. General") ]
		public bool MultiSheetNesting {
			get {
				return m_multiSheetNesting;
			}
			set {
				m_multiSheetNesting = value;
				// Listeners are notified so they can react when multi-sheet nesting is switched on
				// or off.
				OnPropertyChanged("MultiSheetNesting");
			}
		}

		[DisplayName("(f) Automatically add sheets?"), Browsable(true)]
		[DefaultValue(true)]
		[Category("1. General")]
		[TypeConverter(typeof(YesNoConverter))]
		public bool AutoAddSheets {
			get {
				return m_autoAddSheets;
			}
			set {
				m_autoAddSheets = value;
			}
		}

		[Browsable(true)]
		[Category("1. General")]
		[TypeConverter(typeof(YesNoConverter))]
		[DefaultValue(true)]
		[DisplayName("(g) Use Remnants First?")]
		public bool UseRemnantsFirst { get { return m_useRemnantsFirst ; } set { m_useRemnantsFirst = value; }  }

		[ DisplayName("(h) Reset Leadins and leadouts to direction:") , DefaultValue(ArtToolPath.LeadinResetDirs.None) , TypeConverter(typeof(LeadinResetDirsConverter)), Category("1. General") , Description("Select the direction in which you would like to reset the leadins."), Browsable(true) ]
		public ArtToolPath.LeadinResetDirs LeadinResetDirection {
			get {
				return m_leadinResetDirection;
			}
			set {
				m_leadinResetDirection = value;
			}
		}

		[ DisplayName("(i) Fit Horizontally") , DefaultValue(false) , Description("This may be prefered if you want the orientation of the shapes to match the orientation of the sheet") , Browsable(true) , TypeConverter(typeof(YesNoConverter)), Category("1. General") ]
		public bool FitToBottom {
			get {
				return m_fitToBottom;
			}
			set {
				m_fitToBottom = value;
			}
		}

		[DisplayName("(i) Default Rotation Increment"),Description("Choose default rotation increment for this Nest. (0 degrees = No Rotation)"),DefaultValue(1),Browsable(true),Category("1. General")]
		public double DefaultRotationIncrement {
			get {
				return defaultRotationIncrement;
			}
			set {
				// Only NaN is rejected. Other values, including infinities, are clamped to 0..360:
				// 450 becomes 360 and -5 becomes 0.
				if (double.IsNaN(value)) {
					return;
				}
				defaultRotationIncrement = Math.Min(Math.Max(value, 0), 360);
			}
		}

		/// <summary>
		/// The Minimum, Maximum and Increment attributes set the track bar's range. The setter
		/// below enforces the same 1..40 range, so values typed or loaded in other ways stay inside
		/// it too.
		/// </summary>
		[Minimum(1)]
		[Maximum(40)]
		[Increment(1)]
		[String("Intensive|Accurate|Normal|Quick|Fast|Fastest")]
		[Description("Decreasing this value may improve the result, but will cause the calculation to last longer")]
		[DefaultValue(20)]
		[Browsable(true)]
		[DisplayName("(a) Accuracy")]
		[Editor(typeof(TrackBarTypeEditor), typeof(UITypeEditor))]
		[Category("2. Speed/Accuracy Tradeoff Settings")]
		public double Accuracy
		{
			get
			{
				return m_accuracy;
			}
			set
			{
				if (double.IsNaN(value))
				{
					return;
				}
				// Clamps to 1..40: 0.5 becomes 1 and 55 becomes 40.
				m_accuracy = Math.Min(Math.Max(value, 1), 40);
			}
		}

		[ DisplayName("(b) Try to nest in gaps") , DefaultValue(true) , Description("Setting this true may lead to a 'tighter' nest.") , Browsable(true) , TypeConverter(typeof(YesNoConverter)), Category("2. Speed/Accuracy Tradeoff Settings") ]
		public bool GridPatternDetailed {
			get {
				return m_gridPatternDetailed;
			}
			set {
				m_gridPatternDetailed = value;
			}
		}

		[ DisplayName("(a) Use a Rail-Cut?") , DefaultValue(true) , Description("This will cut off the current sheet and add the remnant to the material library") , Browsable(true) , TypeConverter(typeof(YesNoConverter)), Category("3. Rail-Cut") ]
		public bool HasRailCut {
			get {
				return hasRailCut;
			}
			set {
				hasRailCut = value;
				// Listeners are notified so they can react when the rail cut is switched on or
				// off.
				OnPropertyChanged("HasRailCut");
			}
		}

		[ DisplayName("(b) RailCut Direction") , DefaultValue(RailCutDirection.Vertical) , Description("Choose between vertical, horizontal, 'T' or 'L'-shaped finishing cut.") , Browsable(true) , TypeConverter(typeof(DescriptionAttributeEnumConverter<RailCutDirection>)), Category("3. Rail-Cut") ]
		public RailCutDirection RailCutDirection {
			get {
				return railCutDirection;
			}
			set {
				railCutDirection = value;
			}
		}

		[ DisplayName("(c) Minimum Remaining Width") , TypeConverter(typeof(ConvertToUnits)) , Description("Specify the minimum desired width for any remnant. This takes into account the width of the cutting tool. If L-Cut or T-cut are selected, this may become either a vertical or horizontal cut if one arm is too thin.") , Category("3. Rail-Cut") ]
		public double MinRemnantWidth {
			get {
				return minRemnantWidth;
			}
			set {
				// NaN and +∞ are ignored. Negative widths are clamped to 0.
				if (double.IsNaN(value) || double.IsPositiveInfinity(value)) {
					return;
				}
				minRemnantWidth = Math.Max(value, 0);
			}
		}

		[ DisplayName("(d) Railcut Overcut Distance") , TypeConverter(typeof(ConvertToUnits)) , DefaultValue(0.0) , Description("Specify the distance that the railcut should extend beyond the material. Negative values are allowed.") , Category("3. Rail-Cut") ]
		public double OvercutDistance {
			get {
				return overcutDistance;
			}
			set {
				// Both infinities and NaN are ignored. Negative finite values are kept, so the cut
				// can stop short of the material.
				if (double.IsInfinity(value) || double.IsNaN(value)) {
					return;
				}
				overcutDistance = value;
			}
		}

		[ DisplayName("(e) Part Clearance") , TypeConverter(typeof(ConvertToUnits)) , DefaultValue(0.0) , Description("Specify the minimum clearance required between the edge of the shapes and the side of the railcut tool.") , Category("3. Rail-Cut") ]
		public double PartClearance {
			get {
				return railCutPartClearance;
			}
			set {
				// Negative clearances are stored as 0, so -0.5 becomes 0. Other values are stored
				// unchanged.
				if (value < 0) {
					railCutPartClearance = 0;
				}
				else {
					railCutPartClearance = value;
				}
			}
		}

		[ DisplayName("(f) Choose Toolpathing Method") , Description("Choose whether you want to select the toolpathing strategy by template or by layer.") , Category("3. Rail-Cut") ]	
		public SettingsData.ToolpathByOptions ByTemplateOrLayer {
			get {
				return byTemplateOrLayer;
			}
			set {
				byTemplateOrLayer = value;
				// Listeners are notified so they can react when the choice between template and
				// layer changes.
				OnPropertyChanged("ByTemplateOrLayer");
			}
		}

		/// <summary>
		/// The DefaultValue string matches the field initializer and the value seeded in
		/// OnDeserializing, so the grid treats an untouched value as the default.
		/// </summary>
		[DisplayName("(g) Cutting Strategy"), Description("Choose the Centreline or Offset Toolpathing strategy you want to use for the Rail Cut.  Offset strategies will be cut as Centreline cut."), DefaultValue("<centreline default>"), TypeConverter(typeof(NestingStrategyNameConverter)), Category("3. Rail-Cut") ]
		public string RailCutToolpathingStrategyName {
			get {
				return railCutToolpathingStrategyName;
			}
			set {
				railCutToolpathingStrategyName = value;
			}
		}

		[ DisplayName("(g) Layer") , Description("Choose the Layer you want to use for the Rail Cut toolpath.") , Category("3. Rail-Cut") , TypeConverter(typeof(NestingStrategyLayerNameConverter)) ]
		public string RailCutLayerName {
			get {
				return railCutLayerName;
			}
			set {
				railCutLayerName = value;
			}
		}

		/// <summary>
		/// GetFields() with no binding flags returns only public fields. Of the fields declared
		/// here, that is just AvailableLayers. The result is the base ToString text followed by one
		/// "name = value" line for each such field that is not null.
		/// </summary>
		public override string ToString() {
			string text = base.ToString();
			Type type = typeof(SearchStrategy);
			System.Reflection.FieldInfo[] fields = type.GetFields();
			foreach (System.Reflection.FieldInfo fieldInfo in fields) {
				object value = fieldInfo.GetValue(this);
				if (null != value) {
					text = text + "\n" + fieldInfo.Name + " = " + value.ToString();
				}
			}
			return text;
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Shows each leadin reset direction as a short label, with None shown as "(none)". Both
		/// conversion directions use the two lookup tables built in the static constructor.
		/// </summary>
		private sealed class LeadinResetDirsConverter : EnumConverter {
			public LeadinResetDirsConverter() : base(typeof(ArtToolPath.LeadinResetDirs)) { }

			private static Dictionary<string, ArtToolPath.LeadinResetDirs> LeadinResetDirsStrings;

			private static Dictionary<ArtToolPath.LeadinResetDirs, string> LeadinResetDirsValues;

			/// <summary>
			/// The value-to-label table is filled first and then inverted into the label-to-value
			/// table. The labels are all different, so adding them to the inverted table cannot
			/// throw on a duplicate key.
			/// </summary>
			static LeadinResetDirsConverter() {
				LeadinResetDirsValues = new Dictionary<ArtToolPath.LeadinResetDirs, string>();
				LeadinResetDirsValues.Add(ArtToolPath.LeadinResetDirs.None, "(none)");
				LeadinResetDirsValues.Add(ArtToolPath.LeadinResetDirs.E, "E");
				LeadinResetDirsValues.Add(ArtToolPath.LeadinResetDirs.N, "N");
				LeadinResetDirsValues.Add(ArtToolPath.LeadinResetDirs.NE, "NE");
				LeadinResetDirsValues.Add(ArtToolPath.LeadinResetDirs.NW, "NW");
				LeadinResetDirsValues.Add(ArtToolPath.LeadinResetDirs.S, "S");
				LeadinResetDirsValues.Add(ArtToolPath.LeadinResetDirs.SE, "SE");
				LeadinResetDirsValues.Add(ArtToolPath.LeadinResetDirs.SW, "SW");
				LeadinResetDirsValues.Add(ArtToolPath.LeadinResetDirs.W, "W");
				LeadinResetDirsStrings = new Dictionary<string, ArtToolPath.LeadinResetDirs>();
				foreach (KeyValuePair<ArtToolPath.LeadinResetDirs, string> pair in LeadinResetDirsValues) {
					LeadinResetDirsStrings.Add(pair.Value, pair.Key);
				}
			}

			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
				if (sourceType == typeof(string)) {
					return true;
				} else {
					return base.CanConvertFrom(context, sourceType);
				}
			}

			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
				if (destinationType == typeof(string)) {
					return true;
				} else {
					return base.CanConvertTo(context, destinationType);
				}
			}

			/// <summary>
			/// A label from the table maps straight to its direction. Any other string, or a value
			/// that is not a string, goes to EnumConverter, which parses enum member names.
			/// </summary>
			public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo ci, object value) {
				string svalue = value as string;
				if (svalue != null) {
					if (LeadinResetDirsStrings.ContainsKey(svalue)) {
						return LeadinResetDirsStrings[svalue];
					}
				}
				return base.ConvertFrom(context, ci, value);
			}

			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo ci, object value, Type targetType) {
				if (targetType == typeof(string)) {
					// The cast expects value to be a LeadinResetDirs. A direction without a label
					// falls back to the base conversion.
					ArtToolPath.LeadinResetDirs lrvalue = (ArtToolPath.LeadinResetDirs)value;
					if (LeadinResetDirsValues.ContainsKey(lrvalue)) {
						return LeadinResetDirsValues[lrvalue];
					}
				}
				return base.ConvertTo(context, ci, value, targetType);
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
				return base.GetStandardValues(context);
			}

			/// <summary>
			/// Exclusive standard values mean the grid offers only the listed directions, with no
			/// free text.
			/// </summary>
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
				return true;
			}

			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
				return true;
			}
		}

		private sealed class NestingStrategyNameConverter : StringConverter {
			/// <summary>
			/// Returns the names that appear in both the centreline and the toolpathing template
			/// sets. The sets are read while holding the shared template lock. The Monitor.Enter
			/// overload with ref lockTakenAll lets the finally block release the lock only if it
			/// was actually taken.
			/// </summary>
			public HashSet<string> GetIntersectionNames() {
				object syncRoot = null;
				SettingsData.AllTemplates db = SettingsData.AllTemplates.LoadMasterTemplates();
				HashSet<string> knownNames;
				bool lockTakenAll = false;
				try {
					syncRoot = SettingsData.AllTemplates.TemplatesLockObject;
					System.Threading.Monitor.Enter(syncRoot, ref lockTakenAll);
					knownNames = new HashSet<string>(db.CentrelineTemplates.Templates.Keys);
					knownNames.IntersectWith(db.ToolpathingTemplates.Templates.Keys);
				}
				finally {
					if (lockTakenAll) {
						System.Threading.Monitor.Exit(syncRoot);
					}
				}
				return knownNames;
			}

			/// <summary>
			/// Builds the dropdown in this order: the centreline default, the centreline names, the
			/// offset default, then the toolpathing names. A name found in both sets gets " (cl)"
			/// or " (tp)" added, so a template "A" in both sets shows as "A (cl)" and "A (tp)" and
			/// the two entries stay distinct.
			/// </summary>
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
				List<string> values = new List<string>();
				values.Add("<centreline default>");
				SettingsData.AllTemplates db = SettingsData.AllTemplates.LoadMasterTemplates();
				// GetIntersectionNames takes and releases the lock itself before this method takes
				// the lock again below, so the two reads are not done under one single hold of the
				// lock.
				var intersection = GetIntersectionNames();
				object syncRoot = null;
				bool lockTakenAll = false;
				try {
					System.Threading.Monitor.Enter(syncRoot = SettingsData.AllTemplates.TemplatesLockObject, ref lockTakenAll);
					// Either template set or its Templates map may be null. The sections are then
					// skipped, but both default entries are still listed.
					if (null != db.CentrelineTemplates && null != db.CentrelineTemplates.Templates) {
						foreach(var name in db.CentrelineTemplates.Templates.Keys) {
							if (intersection.Contains(name)) {
								values.Add(name + " (cl)");
							}
							else {
								values.Add(name);
							}
						}
					}
					values.Add("<offset default>");
					if (null != db.ToolpathingTemplates && null != db.ToolpathingTemplates.Templates) {
						foreach (var name in db.ToolpathingTemplates.Templates.Keys) {
							if (intersection.Contains(name)) {
								values.Add(name + " (tp)");
							}
							else {
								values.Add(name);
							}
						}
					}
				}
				finally {
					if (lockTakenAll) {
						System.Threading.Monitor.Exit(syncRoot);
					}
				}
				return new StandardValuesCollection(values);
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
				return true;
			}

			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
				return true;
			}
		}

		private sealed class NestingStrategyLayerNameConverter : StringConverter {
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
				List<string> values = new List<string>();
				// Expects the grid's edited object to be a SettingsObject. The layers come from
				// that object's Strategy, and the list is empty when there is no instance or
				// AvailableLayers is null.
				if (null != context.Instance) {
					SettingsObject so = (SettingsObject)context.Instance;
					if (null != so.Strategy.AvailableLayers) {
						values.AddRange(so.Strategy.AvailableLayers);
					}
				}
				return new StandardValuesCollection(values);
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
				return true;
			}

			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
				return true;
			}
		}



		/// <summary>
		/// MemberwiseClone makes a shallow copy. Unlike the copy constructor, the clone shares the
		/// same AvailableLayers list and keeps the same event subscribers.
		/// </summary>
		public SearchStrategy Clone() {
			return (SearchStrategy)this.MemberwiseClone();
		}

		/// <summary>
		/// Writes the backing fields directly, so the property setters' clamps and PropertyChanged
		/// notifications are skipped. For example, a gap of 0 stays 0 here, while the Gap setter
		/// would make it 0.1.
		/// </summary>
		public void SetInternalFields(RailCutDirection direction, double gap, double minimumRemnantWidth, double partClearance, double overcutDist
			, ToolpathByOptions options, string railcutStrategyName, string railcutLayer) {
			railCutDirection = direction;
			m_gap = gap;
			minRemnantWidth = minimumRemnantWidth;
			railCutPartClearance = partClearance;
			overcutDistance = overcutDist;
			byTemplateOrLayer = options;
			railCutToolpathingStrategyName = railcutStrategyName;
			railCutLayerName = railcutLayer;
		}

		/// <summary>
		/// Runs before stored fields are read. Field initializers do not run during
		/// deserialization, so an optional field missing from an older stream keeps the value set
		/// here. Fields not set here, such as hasRailCut, EdgeMargin and the upgrade flag, default
		/// to false or 0 when they are missing. Note that the gap is seeded with 0.1, while new
		/// instances start at 1.
		/// </summary>
		[OnDeserializing]
		void OnDeserializing(StreamingContext context) {
			m_accuracy = 20;
			m_gridPatternDetailed = true;
			m_gap = 0.1;
			m_multiSheetNesting = true;
			m_useRemnantsFirst = true;
			railCutToolpathingStrategyName = "<centreline default>";
			railCutLayerName = string.Empty;
			defaultRotationIncrement = 1;
		}

		/// <summary>
		/// Runs after all stored fields are read. Data saved without the upgrade flag gets its part
		/// clearance copied from the edge margin, which the rail cut used before PartClearance
		/// existed. A new strategy starts with the flag set, and setting it here stops the copy on
		/// later loads. Example: an old stream with edge margin 2 and no flag loads with
		/// PartClearance 2.
		/// </summary>
		[OnDeserialized]
		void OnDeserialization(StreamingContext context) {
			if (false == hasRailCutPathClearanceUpgrade) {
				// Convert from  EdgeMargin clearance semantics for the rail cut to new PartClearance semantics
				railCutPartClearance = m_edgeMargin;
				hasRailCutPathClearanceUpgrade = true;
			}
		}
		#endregion Public Methods

		#region Serialized Data

		/// <summary>
		/// OptionalField lets streams that lack a field still load. The initializers below apply
		/// only to instances built with a constructor.
		/// </summary>
		[ OptionalField ]
		private int m_degSteps = 1;

		[ OptionalField ]
		private double m_gap = 1;

		[ OptionalField ]
		private double m_edgeMargin = 1;

		[ OptionalField ]
		private bool m_rotateBeforeNesting = true;

		[ OptionalField ]
		private bool m_multiSheetNesting = true;

		[ OptionalField ]
		private bool m_autoAddSheets = true;

		[ OptionalField ]
		private bool m_useRemnantsFirst = true;

		[ OptionalField ]
		private double defaultRotationIncrement = 1;

		[ OptionalField ]
		private double m_accuracy = 20;

		[ OptionalField ]
		private bool m_gridPatternDetailed = true;

		[ OptionalField ]
		private SettingsData.Toolpathing.ToolpathingStrategy.DepthRelativeLocation depthReference;

		[ OptionalField ]
		private ArtToolPath.LeadinResetDirs m_leadinResetDirection;

		[ OptionalField ]
		private bool m_fitToBottom;

		[ OptionalField ]
		private bool hasRailCut = true;

		[ OptionalField ]
		private SettingsData.RailCutDirection railCutDirection;

		[ OptionalField ]
		private double minRemnantWidth;

		[ OptionalField ]
		private double overcutDistance;

		[ OptionalField ]
		private ToolpathByOptions byTemplateOrLayer;

		[ OptionalField ]
		private string railCutToolpathingStrategyName = "<centreline default>";

		[ OptionalField ]
		private string railCutLayerName = string.Empty;

		/// <summary>
		/// Starts true for new instances. OnDeserializing does not seed it, so a stream without
		/// this field loads it as false, and OnDeserialized then copies EdgeMargin into the part
		/// clearance.
		/// </summary>
		[ OptionalField ]
		private bool hasRailCutPathClearanceUpgrade = true;

		[ OptionalField ]
		private double railCutPartClearance;
		#endregion Serialized Data

		#region Non-serialized Data

		/// <summary>
		/// Not serialized, so a loaded instance has no subscribers, and OnPropertyChanged does
		/// nothing until a listener is added.
		/// </summary>
		[ NonSerialized ]
		private PropertyChangedEventHandler propertyChangedHandler;

		/// <summary>
		/// Not serialized, so IsAtp reads false after loading until it is set again.
		/// </summary>
		[ NonSerialized ]
		private bool isAtp;
		#endregion Non-serialized Data

		#region Events

		/// <summary>
		/// Does nothing when there are no subscribers. Otherwise each handler receives this
		/// instance and the name of the property that changed.
		/// </summary>
		protected internal void OnPropertyChanged(string propertyName) {
			if (null != propertyChangedHandler) {
				propertyChangedHandler.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
