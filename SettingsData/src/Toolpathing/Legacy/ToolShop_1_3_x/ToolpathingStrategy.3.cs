/*
 * Holds one cutting tool's toolpathing settings and controls how they appear in a property grid.
 * The type description provider wraps the default descriptor for ToolpathingStrategy. Its
 * GetProperties hides the pre-piercing and open-path groups until their toggle properties read
 * true, and it flattens the plasma, flame, drill and router parameter objects into top-level
 * NestedFieldPropertyDescriptor entries. ToolpathingStrategy raises events around its toggle and
 * tool-name setters; on a name change a handler may supply template settings through the event
 * args, and the setter copies them in. A copy constructor clones a strategy, and
 * ReadToolpathingSettingsFromDB fills one from a tool library row according to the row's tool
 * type.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using CaldaRen;
using CaldaRen.CustomTypeConverters;
using System.Xml.Serialization;
using System.Drawing.Design;
using SettingsData.Toolpathing.Legacy.ToolShop_1_3_x;


namespace SettingsData.Toolpathing.Legacy.ToolShop_1_3_x
{
	#region Custom Property Grid Display Provider Class
	/// <summary>
	/// Attached to ToolpathingStrategy through its TypeDescriptionProvider attribute, so
	/// TypeDescriptor lookups on a strategy go through the filtering descriptor below.
	/// </summary>
	public class ToolpathingStrategyTypeDescriptionProvider : TypeDescriptionProvider
	{
		private TypeDescriptionProvider _baseProvider;

		public ToolpathingStrategyTypeDescriptionProvider()
		{
			// Captures the provider TypeDescriptor reports for ToolpathingStrategy, so
			// GetTypeDescriptor can wrap its descriptor instead of building property lists from
			// scratch.
			_baseProvider = TypeDescriptor.GetProvider(typeof(ToolpathingStrategy));
		}
		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			// A null instance casts to null and is accepted; GetProperties then reads no values,
			// so both hidden groups stay hidden and the nested parameter groups are left out
			// entirely. An instance of another type throws InvalidCastException here.
			return new ToolpathingStrategyTypeDescriptor(_baseProvider.GetTypeDescriptor(objectType, instance), (ToolpathingStrategy)instance);
		}

		/// <summary>
		/// Remembers the strategy being shown, because which properties it exposes depends on that
		/// object's current toggle and parameter values.
		/// </summary>
		private class ToolpathingStrategyTypeDescriptor : CustomTypeDescriptor
		{
			private ToolpathingStrategy _instance;

			public ToolpathingStrategyTypeDescriptor(ICustomTypeDescriptor descriptor, ToolpathingStrategy instance)
				: base(descriptor)
			{
				if (descriptor == null)
				{
					throw new ArgumentNullException("descriptor");
				}
				_instance = instance;
			}

			public override PropertyDescriptorCollection GetProperties()
			{
				// Routes the parameterless overload through the filtering overload, so both return
				// the same filtered list.
				return GetProperties(null);
			}

			/// <summary>
			/// Builds the visible list in one pass and appends the held-back groups at the end.
			/// Example: with HasPrePiercing false and ToolpathOpenContours true, the result
			/// contains the pre-piercing toggle, the open-path toggle and Offset Direction, but not
			/// Pierce Height, Pierce Delay or the pre-piercing tool name and number.
			/// </summary>
			public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
			{
				PropertyDescriptorCollection all = new PropertyDescriptorCollection(null);


				// Pre-piercing and open-path properties other than their toggles wait here until
				// the toggle values are known after the loop.
				PropertyDescriptorCollection prePiercingOthers = new PropertyDescriptorCollection(null);
				PropertyDescriptorCollection toolpathOpenContoursOthers = new PropertyDescriptorCollection(null);

				bool hasPrePiercing = false;
				bool toolpathOpenContours = false;


				foreach (PropertyDescriptor descriptor in base.GetProperties(attributes))
				{

					// Matches on a substring of the category, so the numbered prefix in "4.
					// Pre-Piercing" does not affect grouping; the same holds for the name test
					// below.
					if (descriptor.Category.Contains("Pre-Piercing"))
					{
						if (descriptor.Name.Contains("HasPrePiercing"))
						{
							if (_instance != null)
							{
								// Reads the live toggle value; the toggle itself is always added
								// so the user can switch the group on.
								hasPrePiercing = (bool)descriptor.GetValue(_instance);
							}

							all.Add(descriptor);
						}
						else
						{
							prePiercingOthers.Add(descriptor);
						}
						continue;
					}
					else if (descriptor.Category.Contains("Open Path Toolpathing"))
					{
						if (descriptor.Name.Contains("ToolpathOpenContours"))
						{
							if (_instance != null)
							{
								toolpathOpenContours = (bool)descriptor.GetValue(_instance);
							}

							all.Add(descriptor);
						}
						else
						{
							toolpathOpenContoursOthers.Add(descriptor);
						}

						continue;
					}
					else if (descriptor.Name == "PlasmaParameters" ||
						descriptor.Name == "RouterParameters" ||
						descriptor.Name == "FlameParameters" ||
						descriptor.Name == "DrillParameters" ||
						descriptor.Name == "LeadinParameters")
					{
						// The declared property type is passed to each nested wrapper, while the
						// nested properties themselves come from the runtime object's own
						// descriptor.
						Type subType = descriptor.PropertyType;
						if (_instance != null)
						{
							// When the strategy or its parameter object is null, nothing is added
							// for this property, so the grid shows no such group rather than an
							// empty one.
							object subInstance = descriptor.GetValue(_instance);
							if (subInstance != null)
							{
								var subProvider = TypeDescriptor.GetProvider(subInstance);
								var subDescriptor = subProvider.GetTypeDescriptor(subInstance);
								// Each nested property is wrapped with the parameter object as its
								// owner, so its fields appear directly in the grid in place of one
								// expandable entry.
								foreach (PropertyDescriptor nestedDescriptor in subDescriptor.GetProperties(attributes))
								{
									all.Add(new NestedFieldPropertyDescriptor(subType, descriptor.GetValue(_instance), nestedDescriptor));
								}
							}
						}



					}
					else
					{
						// All other properties pass through unchanged, in the order the base
						// descriptor gives them.
						all.Add(descriptor);
					}
				}

				// if has pre-piercing enabled, reveal all the attributes
				if (hasPrePiercing)
				{
					foreach (PropertyDescriptor item in prePiercingOthers)
					{
						all.Add(item);
					}
				}
				// Open-path settings such as Offset Direction are appended only while open
				// contours are toolpathed.
				if (toolpathOpenContours)
				{
					foreach (PropertyDescriptor item in toolpathOpenContoursOthers)
					{
						all.Add(item);
					}
				}

				return all;
			}
		}

	}

	#endregion

	/// <summary>
	/// The ToolName setter fills NewName before raising OnToolNameChanging; a handler that sets
	/// TemplateSettings makes the setter copy cutting settings from that strategy.
	/// </summary>
	public class ToolNameChangingEventArgs : EventArgs
	{
		ToolpathingStrategy templateSettings;
		string newName;

		public ToolpathingStrategy TemplateSettings
		{
			get { return templateSettings; }
			set { templateSettings = value; }
		}
		public string NewName
		{
			get { return newName; }
			set { newName = value; }
		}

	}

	/// <summary>
	/// Used the same way for PrePiercingToolName, but only the pre-piercing dwell, pierce height
	/// and tool number are copied from TemplateSettings.
	/// </summary>
	public class PrePiercingToolNameChangingEventArgs : EventArgs
	{

		ToolpathingStrategy templateSettings;
		string newName;

		public ToolpathingStrategy TemplateSettings
		{
			get { return templateSettings; }
			set { templateSettings = value; }
		}
		public string NewName
		{
			get { return newName; }
			set { newName = value; }
		}
	}

	[TypeConverter(typeof(ToolpathingStrategyConverter))]
	[TypeDescriptionProvider(typeof(ToolpathingStrategyTypeDescriptionProvider))]
	[DefaultProperty("(a) Tool Name")]
	public class ToolpathingStrategy
	{
		#region Fields
		int _ToolNumber;
		double _Gap;
		int _XYFeedRate;
		/// <summary>
		/// The field defaults give a new strategy a centred open-path offset, one pass and lead-in
		/// and lead-out lengths of 0.1; 0.1 is also the minimum the LeadinLength setter enforces.
		/// </summary>
		ToolpathOffset _openContourOffset = ToolpathOffset.Centre;
		int _numberOfPasses = 1;
		double _leadinLength = 0.1;
		double _travellingHeight = 100;
		bool _continuousSpiral = true;
		double _leadoutLength = 0.1;
		LeadinType _leadinType = LeadinType.Straight;




		/// <summary>
		/// These stay null until assigned; ReadToolpathingSettingsFromDB creates at most one of
		/// them, according to the row's tool type.
		/// </summary>
		PlasmaParameters _PlasmaParameters;
		FlameParameters _FlameParameters;
		DrillParameters _DrillParameters;
		RouterParameters _RouterParameters;

		private string toolName;

		// pre-piercing tool
		private string _prePiercingToolName;
		private bool _hasPrePiercing;		// execute pre-piercing?
		private int _prePiercingToolNumber;

		// pre-piercing speed overrides: set to null to mean none
		private double? _prePiercingDwell;		// pierce/stop at pierce height for this time
		private double? _prePiercingPierceHeight;     // how high to pierce at?

		/// <summary>
		/// These nullable overrides keep null as "no value"; their setters clamp any negative
		/// number to 0.
		/// </summary>
		private double? _depth;
		private int? _ZFeedRate;
		private int? _maxZFeedRate;
		private int? _spindleSpeed;

		//variables to determine sharpness of 90 degree corners
		private bool _sharpCorners = true;
		private double _maxCornerLength = 2.0;

		private double? _current;

		private bool _toolpathOpenContours;

		private double _prepiercingDepth;

		private double _overburn;

		private LeadinType _leadoutType;

		private bool _rampLeadin;
		private int? _maxXYFeed;


		#endregion
		#region Public Properties


		///<summary>
		///This setting determines the the length of corners in the toolpath that will have sharp corners instead of rounded corners.
		///</summary>
		public double MaxCornerLength
		{
			get
			{
				return _maxCornerLength;
			}
			set
			{
				_maxCornerLength = value;
			}
		}

		///<summary>
		///This setting determines whether or not this tool will a toolpath sharp 90-degree corners or rounded corners.
		///</summary>
		public bool SharpCorners
		{
			get
			{
				return _sharpCorners;
			}
			set
			{
				_sharpCorners = value;
			}
		}

		///<summary>
		///This setting is the maximum speed that the tool is allowed to travel while not toolpathing.
		///</summary>
		[Category("1. Cutting Settings")]
		[Description("Maximum XY Feed Rate while not cutting - Optional Setting. Leave blank if not needed")]
		[DisplayName("(h) Travelling Speed")]
		public int? MaxXYFeedRate
		{
			get
			{
				return _maxXYFeed;
			}
			set
			{
				_maxXYFeed = value;
			}
		}

		///<summary>
		///This setting specifies whether or not the leadin of the tool will ramp up to the correct position (true) or
		///stops at the starting position (false).  A value of false will typically be used for plasma and flame cutting
		///while a value of true will typically be used for router toolpathing.
		///</summary>
		[Browsable(false)]
		public bool RampLeadin
		{
			get
			{
				return _rampLeadin;
			}
			set
			{
				_rampLeadin = value;
			}
		}


		///<summary>
		///This setting defines whether or not the tool has a spiral or straight lead-out.
		///</summary>
		[Browsable(false)]
		public LeadinType LeadoutType
		{
			get
			{
				return _leadoutType;
			}
			set
			{
				_leadoutType = value;
			}
		}

		///<summary>
		///This setting defines whether or not the tool has a spiral or straight lead-in.
		///</summary>
		[Browsable(false)]
		public LeadinType LeadinType
		{
			get
			{
				return _leadinType;
			}
			set
			{
				_leadinType = value;
			}
		}

		///<summary>
		///This setting is the length of the lead-out spiral.
		///</summary>
		[Browsable(false)]
		public double LeadoutLength
		{
			get
			{
				return _leadoutLength;
			}
			set
			{
				_leadoutLength = value;
			}
		}

		///<summary>
		///This setting is the amount of overburn at the end of a toolpath.
		///</summary>
		[Browsable(false)]
		public double Overburn
		{
			get
			{
				return _overburn;
			}
			set
			{
				_overburn = value;
			}
		}

		///<summary>
		///This setting determines whether or not we want a certain tool toolpathed in continuous path or not.
		///</summary>
		[Browsable(false)]
		public bool ContinuousSpiral
		{
			get
			{
				return _continuousSpiral;
			}
			set
			{
				_continuousSpiral = value;
			}
		}

		///<summary>
		///This setting determines the height at which the tool travels when it is not toolpathing.
		///</summary>
		[Browsable(false)]
		public double TravellingHeight
		{
			get
			{
				return _travellingHeight;
			}
			set
			{
				_travellingHeight = value;
			}
		}

		///<summary>
		///This setting is the height that the tool piece travels and pierces at.
		///</summary>
		[Browsable(false)]
		public double PrepiercingDepth
		{
			get
			{
				return _prepiercingDepth;
			}
			set
			{
				_prepiercingDepth = value;
			}
		}

		///<summary>
		///This setting is the length of the lead-in spiral.
		///</summary>
		[Category("3. Lead-in")]
		[DisplayName("(a) Lead-in Length")]
		[TypeConverter(typeof(ThreeDigitConverter))]
		[Browsable(true)]
		[Description("The length of the lead-in line.")]
		public double LeadinLength
		{
			get
			{
				return _leadinLength;
			}
			set
			{
				// Values below 0.1 are raised to 0.1, e.g. 0.05 or -1 becomes 0.1, while 0.25 is
				// kept.
				if (value < 0.1)
				{
					_leadinLength = 0.1;
				}
				else
				{
					_leadinLength = value;
				}

			}
		}

		///<summary>
		///This setting determines the number of times the tool travels on any cutting pass.
		///</summary>
		[Browsable(false)]
		public int NumberOfPasses
		{
			get
			{
				return _numberOfPasses;
			}
			set
			{
				_numberOfPasses = value;
			}
		}


		[Browsable(true)]
		[DisplayName("(b) Offset Direction")]
		[Category("2. Open Path Toolpathing")]
		public ToolpathOffset OpenContourOffset
		{
			get
			{
				return _openContourOffset;
			}
			set
			{
				_openContourOffset = value;
			}
		}

		[DisplayName("(a) Apply toolpath to open contours?")]
		[Browsable(true)]
		[Category("2. Open Path Toolpathing")]
		public bool ToolpathOpenContours
		{
			get
			{
				return _toolpathOpenContours;
			}

			// OnToolpathOpenContoursChanging fires before the store, so handlers still read the
			// old value; OnToolpathOpenContoursChanged fires after. Both fire even when the value
			// is unchanged. This toggle decides whether the descriptor shows the open-path group.
			set
			{
				if (OnToolpathOpenContoursChanging != null)
				{
					OnToolpathOpenContoursChanging(this, EventArgs.Empty);
				}

				_toolpathOpenContours = value;

				if (OnToolpathOpenContoursChanged != null)
				{
					OnToolpathOpenContoursChanged(this, EventArgs.Empty);
				}
			}
		}


		#region Tooling Properties For All Toolpath Types

		#region Toolpathing Parameters Common To All Tools

		[DisplayName("Spindle Speed")]
		[Category("Tool Parameters")]
		[Browsable(false)]
		public int? SpindleSpeed
		{
			get { return _spindleSpeed; }
			// Null stays null; a negative speed such as -5 becomes 0.
			set { _spindleSpeed = value == null ? null : new int?(Math.Max(value.Value, 0)); }
		}

		[Browsable(false)]
		[DisplayName("Current")]
		[Category("Tool Parameters")]
		public double? Current
		{
			get { return _current; }
			set { _current = value == null ? null : new double?(Math.Max(value.Value, 0)); }
		}

		[Browsable(false)]
		[Category("Tool Parameters")]
		[DisplayName("Max ZFeedRate")]
		public int? MaxZFeedRate
		{
			get { return _maxZFeedRate; }
			set { _maxZFeedRate = value == null ? null : new int?(Math.Max(value.Value, 0)); }
		}


		[Category("Tool Parameters")]
		[DisplayName("Z FeedRate")]
		[Browsable(false)]
		public int? ZFeedRate
		{
			get { return _ZFeedRate; }
			set { _ZFeedRate = value == null ? null : new int?(Math.Max(value.Value, 0)); }
		}

		[DisplayName("Depth")]
		[Browsable(false)]
		[Category("Tool Parameters")]
		public double? Depth
		{
			get { return _depth; }
			set { _depth = value == null ? null : new double?(Math.Max(value.Value, 0)); }
		}

		#endregion


		#region Pre-Piercing Parameters
		///<summary>
		///The amount of time to delay after pre-piercing.
		///</summary>
		[TypeConverter(typeof(TwoDigitConverter))]
		[Browsable(true)]
		[DisplayName("(e) Pierce Delay")]
		[Category("4. Pre-Piercing")]
		public double? PrePiercingDwell
		{
			get { return _prePiercingDwell; }
			set { _prePiercingDwell = value == null ? null : new double?(Math.Max(value.Value, 0)); }
		}

		[Browsable(true)]
		[DisplayName("(d) Pierce Height")]
		[TypeConverter(typeof(ThreeDigitConverter))]
		[Category("4. Pre-Piercing")]
		public double? PrePiercingPierceHeight
		{
			get { return _prePiercingPierceHeight; }
			set { _prePiercingPierceHeight = value == null ? null : new double?(Math.Max(value.Value, 0)); }
		}

		///<summary>
		///Tool pre-emptively picked up and executed when pre-piercing.
		///</summary>
		[Category("4. Pre-Piercing")]
		[ReadOnly(true)]
		[Browsable(true)]
		[DisplayName("(c) Tool Number")]
		public int PrePiercingToolNumber
		{
			// Read-only in the grid, but code may still set it, and the PrePiercingToolName setter
			// overwrites it from a template.
			get { return _prePiercingToolNumber; }
			set { _prePiercingToolNumber = value; }
		}

		///<summary>
		///Execute a pre-piercing tool.
		///</summary>
		[DisplayName("(a) Perform Pre-Piercing?")]
		[Browsable(true)]
		[Category("4. Pre-Piercing")]
		public bool HasPrePiercing
		{
			get { return _hasPrePiercing; }

			// Same order as ToolpathOpenContours: the Changing event sees the old value and the
			// Changed event sees the new one. This toggle controls whether the grid shows the
			// pre-piercing group.
			set
			{
				if (OnHasPrePiercingChanging != null)
				{
					OnHasPrePiercingChanging(this, EventArgs.Empty);
				}

				_hasPrePiercing = value;

				if (OnHasPrePiercingChanged != null)
				{
					OnHasPrePiercingChanged(this, EventArgs.Empty);
				}
			}
		}


		[DisplayName("(b) Tool Name")]
		[Browsable(true)]
		[Category("4. Pre-Piercing")]
		[TypeConverter(typeof(ToolNameConverter))]
		public string PrePiercingToolName
		{
			get { return _prePiercingToolName; }
			// The name is stored before OnPrePiercingToolNameChanging fires, so handlers already
			// read the new name from the property as well as from NewName.
			set
			{
				_prePiercingToolName = value;

				PrePiercingToolNameChangingEventArgs e = new PrePiercingToolNameChangingEventArgs();
				e.NewName = value;

				if (OnPrePiercingToolNameChanging != null)
				{
					OnPrePiercingToolNameChanging(this, e);
				}

				if (e.TemplateSettings != null)
				{
					// Writes the backing fields directly, so copying from a template raises no
					// events. The values keep the non-negative clamping they received from the
					// template's own setters.
					_prePiercingDwell = e.TemplateSettings._prePiercingDwell;
					_prePiercingPierceHeight = e.TemplateSettings._prePiercingPierceHeight;
					_prePiercingToolNumber = e.TemplateSettings._prePiercingToolNumber;
				}

				if (OnPrePiercingToolNameChanged != null)
				{
					OnPrePiercingToolNameChanged(this, EventArgs.Empty);
				}

			}
		}
		#endregion

		#endregion
		#endregion
		#region EventHandlers
		[Browsable(false)]
		public event EventHandler OnHasPrePiercingChanging;
		[Browsable(false)]
		public event EventHandler OnHasPrePiercingChanged;
		[Browsable(false)]
		public event EventHandler OnToolpathOpenContoursChanging;
		[Browsable(false)]
		public event EventHandler OnToolpathOpenContoursChanged;
		[Browsable(false)]
		public event EventHandler<PrePiercingToolNameChangingEventArgs> OnPrePiercingToolNameChanging;
		[Browsable(false)]
		public event EventHandler OnPrePiercingToolNameChanged;
		[Browsable(false)]
		public event EventHandler<ToolNameChangingEventArgs> OnToolNameChanging;
		[Browsable(false)]
		public event EventHandler OnToolNameChanged;
		#endregion

		#region Properties
		[ReadOnly(true)]
		[Category("1. Cutting Settings")]
		[Description("This is the tool number of this tool in the toolchanger.")]
		[DisplayName("(b) Tool Changer Number")]
		public int ToolNumber
		{
			get { return _ToolNumber; }
			set { _ToolNumber = value; }
		}


		///<summary>
		///This is the perpendicular distance from the centre of the path cut by the tool to the edge of the tool.
		///</summary>
		[Browsable(false)]
		public double Gap
		{
			get { return _Gap; }
			// Gap is half the cut width and shares its field with CutWidth; negative values become
			// 0.
			set { _Gap = Math.Max(value, 0); }
		}







		///<summary>
		///Width of path cut by this tool.
		///</summary>
		[TypeConverter(typeof(ThreeDigitConverter))]
		[DisplayName("(c) Cut Width")]
		[Description("This is width of the path cut by the tool. This setting can " +
			"be changed, for example, if a tool has worn down and no longer cuts " +
			"with the same diameter.")]
		[Category("1. Cutting Settings")]
		public double CutWidth
		{
			// Derived from Gap: a Gap of 0.75 reads as a CutWidth of 1.5, and setting CutWidth to
			// 3.0 stores a Gap of 1.5. A negative width stores 0.
			get { return _Gap * 2.0; }
			set { _Gap = Math.Max(value / 2.0, 0); }
		}

		///<summary>
		///Track the XY feed rate used by this tool.
		///</summary>
		[Category("1. Cutting Settings")]
		[DisplayName("(d) XY Feed Rate")]
		[Description("This is the lateral tool speed to be used on this toolpath.")]
		public int XYFeedRate
		{
			get { return _XYFeedRate; }
			// Negative feed rates are clamped to 0.
			set { _XYFeedRate = Math.Max(value, 0); }
		}


		/// <summary>
		/// Assigning this property keeps the reference, so a strategy that takes its values from a
		/// template through ToolName shares the template's parameter objects. The copy constructor
		/// instead creates new ones.
		/// </summary>
		[Browsable(true)]
		public PlasmaParameters PlasmaParameters
		{
			get { return _PlasmaParameters; }
			set { _PlasmaParameters = value; }
		}



		[Browsable(true)]
		public FlameParameters FlameParameters
		{
			get { return _FlameParameters; }
			set { _FlameParameters = value; }
		}


		[Browsable(true)]
		public DrillParameters DrillParameters
		{
			get { return _DrillParameters; }
			set { _DrillParameters = value; }
		}

		[Browsable(false)]
		public RouterParameters RouterParameters
		{
			get { return _RouterParameters; }
			set { _RouterParameters = value; }
		}


		///<summary>
		///Tool name is a cross-reference of the bit used in this tool.
		///</summary>
		[Browsable(true)]
		[TypeConverter(typeof(ToolNameConverter))]
		[DisplayName("(a) Tool Name")]
		[Category("1. Cutting Settings")]
		[Description("This is the name of a tool in the toolchanger.")]
		public string ToolName
		{
			get
			{
				return toolName;
			}
			// Stores the name, then raises OnToolNameChanging so a handler can supply template
			// settings, and raises OnToolNameChanged last.
			set
			{
				toolName = value;

				ToolNameChangingEventArgs e = new ToolNameChangingEventArgs();
				e.NewName = value;

				if (OnToolNameChanging != null)
				{
					OnToolNameChanging(this, e);
				}

				if (e.TemplateSettings != null)
				{


					// Copies through the public setters, so the clamps apply again; LeadinLength,
					// for example, cannot drop below 0.1. A template whose FlameParameters is null
					// clears this strategy's FlameParameters, and the same goes for the other
					// three parameter objects.
					XYFeedRate = e.TemplateSettings.XYFeedRate;
					CutWidth = e.TemplateSettings.CutWidth;
					ToolNumber = e.TemplateSettings.ToolNumber;
					LeadinLength = e.TemplateSettings.LeadinLength;
					PlasmaParameters = e.TemplateSettings.PlasmaParameters;
					FlameParameters = e.TemplateSettings.FlameParameters;
					DrillParameters = e.TemplateSettings.DrillParameters;
					RouterParameters = e.TemplateSettings.RouterParameters;

				}

				if (OnToolNameChanged != null)
				{
					OnToolNameChanged(this, EventArgs.Empty);
				}

			}
		}
		#endregion

		#region Constructor
		public ToolpathingStrategy()
		{
		}

		/// <summary>
		/// Copies each setting from other. Some values go through property setters, but the new
		/// object has no subscribers yet, so no events fire and ToolName copies no template.
		/// Parameter objects are deep-copied through their copy constructors; a null one in other
		/// stays null here.
		/// </summary>
		public ToolpathingStrategy(ToolpathingStrategy other)
		{
			if (other == null)
			{
				throw new ArgumentNullException("other");
			}

			ToolName = other.ToolName;

			_continuousSpiral = other._continuousSpiral;
			_current = other._current;
			_depth = other._depth;
			if (other.DrillParameters != null)
			{
				DrillParameters = new DrillParameters(other.DrillParameters);
			}
			if (other.FlameParameters != null)
			{
				FlameParameters = new FlameParameters(other.FlameParameters);
			}
			Gap = other.Gap;
			HasPrePiercing = other.HasPrePiercing;
			_leadinLength = other._leadinLength;
			_leadinType = other._leadinType;
			_leadoutLength = other._leadoutLength;
			_leadoutType = other._leadoutType;
			_maxCornerLength = other._maxCornerLength;
			_maxXYFeed = other._maxXYFeed;
			_maxZFeedRate = other._maxZFeedRate;
			_numberOfPasses = other._numberOfPasses;
			OpenContourOffset = other.OpenContourOffset;
			_overburn = other._overburn;
			if (other.PlasmaParameters != null)
			{
				PlasmaParameters = new PlasmaParameters(other.PlasmaParameters);
			}
			_prepiercingDepth = other._prepiercingDepth;
			PrePiercingDwell = other.PrePiercingDwell;
			PrePiercingPierceHeight = other.PrePiercingPierceHeight;
			PrePiercingToolName = other.PrePiercingToolName;
			PrePiercingToolNumber = other.PrePiercingToolNumber;
			_rampLeadin = other._rampLeadin;
			if (other.RouterParameters != null)
			{
				RouterParameters = new RouterParameters(other.RouterParameters);
			}
			_sharpCorners = other._sharpCorners;
			_spindleSpeed = other._spindleSpeed;
			ToolNumber = other.ToolNumber;
			ToolpathOpenContours = other.ToolpathOpenContours;
			_travellingHeight = other._travellingHeight;
			XYFeedRate = other.XYFeedRate;
			_ZFeedRate = other.ZFeedRate;
		}
		#endregion

		#region GUI Transfer Methods

		/// <summary>
		/// Overwrites the name, cut width and feed rate from the row, clears all four parameter
		/// objects, then creates the one matching the row's tool type. Setting ToolName first can
		/// let an OnToolNameChanging handler copy template values. The row then overwrites cut
		/// width, feed rate and parameter objects, but a template's ToolNumber and LeadinLength
		/// remain.
		/// </summary>
		public static void ReadToolpathingSettingsFromDB(ToolpathingStrategy strategy, ToolShopDataSet.ToolLibraryRow row)
		{
			if (strategy == null)
			{
				throw new ArgumentNullException("strategy");
			}
			if (row == null)
			{
				throw new ArgumentNullException("row");
			}


			strategy.ToolName = row.Name;
			// The row width is a cut width, so a width of 2.0 stores a Gap of 1.0.
			strategy.CutWidth = row.Width;
			// The explicit int cast drops any fractional part of the stored feed rate.
			strategy.XYFeedRate = (int)row.Default_Feed;

			// Trimming and upper-casing make the match ignore case and surrounding spaces; "
			// Plasma Torch " becomes "PLASMA TORCH" and matches the plasma branch.
			string toolType = row.Type.Trim().ToUpperInvariant();

			// Clearing all four first means loading a row of a different type leaves no parameter
			// object from the strategy's previous tool.
			strategy.PlasmaParameters = null;
			strategy.FlameParameters = null;
			strategy.DrillParameters = null;
			strategy.RouterParameters = null;

			// Checked in order plasma, router, drill, flame, and the first match wins. Router and
			// drill types, and types matching none of the four, leave all parameter objects null.
			if (toolType.Contains("PLASMA"))
			{
				strategy.PlasmaParameters = new PlasmaParameters();
				strategy.PlasmaParameters.PierceDelay = row.Dwell;
				strategy.PlasmaParameters.PierceHeight = row.Pierce_Height;
				strategy.PlasmaParameters.Volts = row.AVC_Volts;
			}
			else if (toolType.Contains("ROUTER"))
			{
			}
			else if (toolType.Contains("DRILL"))
			{
			}
			else if (toolType.Contains("FLAME"))
			{
				// Flame tools take the row's dwell and pierce height but no voltage; plasma tools
				// also take AVC_Volts.
				strategy.FlameParameters = new FlameParameters();
				strategy.FlameParameters.PierceDelay = row.Dwell;
				strategy.FlameParameters.PierceHeight = row.Pierce_Height;
			}
		}
		#endregion
	}
}
