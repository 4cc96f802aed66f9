/*
 * Describes one configurable tool setting (its text, output code, value type, default value,
 * numeric bounds, category and place in a tool's sequence) and predefines a fixed set of such
 * settings as static instances configured in the static constructor. Most property setters store
 * the value and then raise ParameterChanged. The numeric default and bound setters also clamp or
 * adjust related fields, so a default lands inside the range that is current when it is assigned.
 * Equality compares public property values by reflection, and the copy constructor copies private
 * fields by reflection. Two static helpers read properties of an arbitrary tool object by
 * reflection: one converts a named property to a requested type, and one builds code-plus-value
 * strings for properties tagged with a given sequence location.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.Serialization;

namespace SettingsData.Toolpathing
{
	/// <summary>
	/// Binary serialization does not run field initializers, so when an older stream lacks an
	/// [OptionalField] member, that field is left at false, 0 or null rather than at the value it
	/// is given below, except for the four bounds, which OnDeserializingRestoreBounds restores.
	/// </summary>
	[Serializable(), TypeDescriptionProvider(typeof(ToolParameterTypeDescriptionProvider))]
	public class ToolParameter
	{
		/// <summary>
		/// The initializers on these optional fields give a freshly constructed parameter
		/// IsPrepiercingOption true, CategoryNumber 1, NumDigits "Two" and the widest possible
		/// bounds; every other field starts at false, 0 or null.
		/// </summary>
		[OptionalField()]
		private bool _isPrepiercingOption = true;
		/// <summary>
		/// The double bounds start at the two infinities, so the clamp in the DefaultD setter
		/// leaves any value unchanged until MinimumD or MaximumD narrows the range.
		/// </summary>
		[OptionalField()]
		private double _maximumD = double.PositiveInfinity;
		/// <summary>
		/// The integer bounds start at the full Int32 range, so DefaultI accepts every int until
		/// MinimumI or MaximumI is set.
		/// </summary>
		[OptionalField()]
		private int _maximumI = Int32.MaxValue;
		[OptionalField()]
		private double _minimumD = double.NegativeInfinity;
		[OptionalField()]
		private int _minimumI = Int32.MinValue;
		[OptionalField()]
		private int _categoryNumber = 1;
		/// <summary>
		/// NumDigitsConverter offers only "Two" and "Three" in a property grid, but the NumDigits
		/// setter accepts any string when called from code.
		/// </summary>
		[OptionalField()]
		private string _numdigits = "Two";

		/// <summary>
		/// Like most setters here, this one stores the value and then raises ParameterChanged with
		/// no check for an unchanged value, so assigning the same text again still notifies every
		/// subscriber.
		/// </summary>
		public string Name
		{
			[DebuggerStepThrough]
			get
			{
				return _name;
			}
			set
			{
				_name = value;
				OnParameterChanged();
			}
		}
		public string Description
		{
			[DebuggerStepThrough]
			get
			{
				return _description;
			}
			set
			{
				_description = value;
				OnParameterChanged();
			}
		}
		[Browsable(true)]
		public string Category
		{
			[DebuggerStepThrough]
			get
			{
				return _category;
			}
			set
			{
				_category = value;
				OnParameterChanged();
			}
		}
		/// <summary>
		/// SequenceNumber is skipped by Equals and is not unique among the predefined parameters:
		/// 3, 6 and 16 each belong to two of them, so it cannot serve as a key.
		/// </summary>
		[DisplayName("Sequence Number")]
		public int SequenceNumber
		{
			[DebuggerStepThrough]
			get
			{
				return _sequenceNumber;
			}
			set
			{
				_sequenceNumber = value;
				OnParameterChanged();
			}
		}
		[DisplayName("Can be used in Pre-Piercing")]
		public bool IsPrepiercingOption
		{
			[DebuggerStepThrough]
			get
			{
				return _isPrepiercingOption;
			}
			set
			{
				_isPrepiercingOption = value;
				// Only switching the option off touches PrepiercingOnly, clearing its field
				// directly so one ParameterChanged covers both changes. The PrepiercingOnly setter
				// never checks this flag, so the order of assignment decides the final pair;
				// PrepierceOffset sets this flag true before setting PrepiercingOnly true.
				if (value == false)
				{
					_prepiercingOnly = false;
				}
				OnParameterChanged();
			}
		}
		/// <summary>
		/// Predefined parameters leave Code null (ToolName, LeadingOffset) or set it to an empty
		/// string (Depth), and Equals treats those two states as different.
		/// </summary>
		public string Code
		{
			[DebuggerStepThrough]
			get
			{
				return _code;
			}
			set
			{
				_code = value;
				OnParameterChanged();
			}
		}
		[DisplayName("Parameter Type")]
		public ParameterTypes ParameterType
		{
			[DebuggerStepThrough]
			get
			{
				return _parameterType;
			}
			set
			{
				_parameterType = value;
				OnParameterChanged();
			}
		}
		/// <summary>
		/// DefaultB, DefaultS, DefaultD and DefaultI share the display name "Default Value" but
		/// live in separate fields, so setting one leaves the others untouched and all four take
		/// part in Equals.
		/// </summary>
		[DisplayName("Default Value")]
		public bool DefaultB
		{
			[DebuggerStepThrough]
			get
			{
				return _defaultB;
			}
			set
			{
				_defaultB = value;
				OnParameterChanged();
			}
		}
		[DisplayName("Default Value")]
		public string DefaultS
		{
			[DebuggerStepThrough]
			get
			{
				return _defaultS;
			}
			set
			{
				_defaultS = value;
				OnParameterChanged();
			}
		}
		[DisplayName("Default Value")]
		public double DefaultD
		{
			[DebuggerStepThrough]
			get
			{
				return _defaultD;
			}
			set
			{
				// A NaN assignment is dropped and the old default is kept, yet ParameterChanged is
				// still raised below.
				if (!(double.IsNaN(value)))
				{
					// The value is clamped into the bounds current at this moment: with MinimumD
					// 0.01 and MaximumD infinity, 0.005 becomes 0.01 and 0.1 stays 0.1. Later
					// changes to MinimumD or MaximumD never revisit this field, so the order in
					// which a default and its bounds are assigned matters.
					_defaultD = Math.Min(_maximumD, Math.Max(_minimumD, value));
				}
				OnParameterChanged();
			}
		}
		[DisplayName("Default Value")]
		public int DefaultI
		{
			[DebuggerStepThrough]
			get
			{
				return _defaultI;
			}
			set
			{
				// Same clamp as DefaultD but with no NaN case: with MinimumI 1 and MaximumI
				// Int32.MaxValue, assigning 0 or Int32.MinValue stores 1.
				_defaultI = Math.Min(_maximumI, Math.Max(_minimumI, value));
				OnParameterChanged();
			}
		}
		[DisplayName("Maximum Value")]
		public double MaximumD
		{
			[DebuggerStepThrough]
			get
			{
				return _maximumD;
			}
			set
			{
				// NaN is ignored for the bound as well, but the notification below still fires.
				if (!(double.IsNaN(value)))
				{
					_maximumD = value;
					// A new maximum below the current minimum drags the minimum down with it,
					// keeping MinimumD no greater than MaximumD: with a minimum of 5, assigning 2
					// leaves both bounds at 2, and DefaultD keeps whatever it held.
					if (_maximumD < _minimumD)
					{
						_minimumD = value;
					}
				}
				OnParameterChanged();
			}
		}
		[DisplayName("Minimum Value")]
		public double MinimumD
		{
			[DebuggerStepThrough]
			get
			{
				return _minimumD;
			}
			set
			{
				if (!(double.IsNaN(value)))
				{
					_minimumD = value;
					// This mirrors MaximumD: a minimum above the current maximum pushes the
					// maximum up, so with a maximum of 180, assigning 200 leaves both bounds at
					// 200.
					if (_maximumD < _minimumD)
					{
						_maximumD = value;
					}
				}
				OnParameterChanged();
			}
		}
		[DisplayName("Maximum Value")]
		public int MaximumI
		{
			[DebuggerStepThrough]
			get
			{
				return _maximumI;
			}
			set
			{
				_maximumI = value;
				// Lowering the maximum below the minimum pulls the minimum down to the same value;
				// DefaultI is not clamped again.
				if (_maximumI < _minimumI)
				{
					_minimumI = value;
				}
				OnParameterChanged();
			}
		}
		[DisplayName("Minimum Value")]
		public int MinimumI
		{
			[DebuggerStepThrough]
			get
			{
				return _minimumI;
			}
			set
			{
				_minimumI = value;
				// Raising the minimum above the maximum raises the maximum to match, so MinimumI
				// 10 with MaximumI 5 leaves both at 10.
				if (_maximumI < _minimumI)
				{
					_maximumI = value;
				}
				OnParameterChanged();
			}
		}
		/// <summary>
		/// Setting this raises ParameterChanged but never changes IsPrepiercingOption; only the
		/// IsPrepiercingOption setter links the two.
		/// </summary>
		[DisplayName("Pre-Piercing Only")]
		[Description("Set this true if you only want this parameter to appear on the pre-piercing tool.")]
		public bool PrepiercingOnly
		{
			[DebuggerStepThrough]
			get
			{
				return _prepiercingOnly;
			}
			set
			{
				_prepiercingOnly = value;
				OnParameterChanged();
			}
		}
		/// <summary>
		/// Unlike most properties, SequenceLocation changes without raising ParameterChanged.
		/// SharedSettingOnly, DisplayName and NumDigits behave the same way, so subscribers are not
		/// told about changes to these four.
		/// </summary>
		[DisplayName("Sequence Location")]
		public SequenceLocations SequenceLocation
		{
			[DebuggerStepThrough]
			get
			{
				return _sequenceLocation;
			}
			[DebuggerStepThrough]
			set
			{
				_sequenceLocation = value;
			}
		}
		[Description("This setting will only appear on the Tools and Settings (Tool Defaults) page. It will not appear in the Toolpathing dialog box.")]
		[DisplayName("Shared Setting")]
		public bool SharedSettingOnly
		{
			[DebuggerStepThrough]
			get
			{
				return _sharedSettingOnly;
			}
			[DebuggerStepThrough]
			set
			{
				_sharedSettingOnly = value;
			}
		}

		/// <summary>
		/// Raises ParameterChanged with this instance as sender and EventArgs.Empty. It does
		/// nothing while no handler is attached, which holds for the predefined parameters while
		/// the static constructor configures them and for any instance just deserialized.
		/// </summary>
		private void OnParameterChanged()
		{
			if (_parameterChanged != null)
			{
				_parameterChanged(this, EventArgs.Empty);
			}
		}
		[OnDeserializing()]
		private void OnDeserializingRestoreBounds(StreamingContext context)
		{
			_maximumD = double.PositiveInfinity;
			_maximumI = Int32.MaxValue;
			_minimumD = double.NegativeInfinity;
			_minimumI = Int32.MinValue;
		}
		/// <summary>
		/// Subscribers are held in a private delegate field, which the copy constructor copies like
		/// any other field, so a copy starts with the same handlers as its source.
		/// </summary>
		public event EventHandler ParameterChanged
		{
			[DebuggerStepThrough]
			add
			{
				_parameterChanged += value;
			}
			[DebuggerStepThrough]
			remove
			{
				_parameterChanged -= value;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		public override bool Equals(object obj)
		{
			// Null and any object that is not a ToolParameter compare unequal; everything else
			// goes to the typed overload.
			ToolParameter other = obj as ToolParameter;
			if (other == null)
			{
				return false;
			}
			return Equals(other);
		}
		/// <summary>
		/// Reads and compares every public property of the class through reflection, so a property
		/// added to the class takes part in equality with no change here.
		/// </summary>
		public bool Equals(ToolParameter other)
		{
			if (other == null)
			{
				return false;
			}
			foreach (System.Reflection.PropertyInfo pi in typeof(ToolParameter).GetProperties())
			{
				// The exclusions are matched by name, so renaming SequenceNumber or NumDigits
				// would bring it into the comparison. Two parameters that differ only in those two
				// values are equal.
				if (pi.Name != "SequenceNumber" && pi.Name != "NumDigits")
				{
					object value1 = pi.GetValue(this, null);
					object value2 = pi.GetValue(other, null);
					// Null matches only null; otherwise the left value's own Equals decides, so
					// strings compare by content, boxed numbers and enums by value, and two
					// infinite bounds compare equal.
					if (value1 == null)
					{
						if (value2 != null)
						{
							return false;
						}
					}
					else if (!(value1.Equals(value2)))
					{
						return false;
					}
				}
			}
			return true;
		}
		[DisplayName("Display Name")]
		public string DisplayName
		{
			[DebuggerStepThrough]
			get
			{
				return _displayName;
			}
			[DebuggerStepThrough]
			set
			{
				_displayName = value;
			}
		}
		/// <summary>
		/// CanHaveDefault is stored independently of the Default values, and setting it false does
		/// not clear them. NumberOfPasses, ExactStart, PrinterText and IsDrillingTool are defined
		/// with it false.
		/// </summary>
		[DisplayName("Can Have a Default Value")]
		public bool CanHaveDefault
		{
			[DebuggerStepThrough]
			get
			{
				return _canHaveDefault;
			}
			set
			{
				_canHaveDefault = value;
				OnParameterChanged();
			}
		}
		/// <summary>
		/// Nothing links CategoryNumber to Category. The static constructor sets both, pairing
		/// CategoryCuttingSettings with 1, CategoryMultiplePassSettings with 5 and
		/// CategoryMiscellaneousSettings with 6.
		/// </summary>
		[Browsable(true)]
		[DisplayName("Category Number")]
		public int CategoryNumber
		{
			[DebuggerStepThrough]
			get
			{
				return _categoryNumber;
			}
			set
			{
				_categoryNumber = value;
				OnParameterChanged();
			}
		}
		[TypeConverter(typeof(NumDigitsConverter))]
		[DisplayName("Number of Digits")]
		public string NumDigits
		{
			[DebuggerStepThrough]
			get
			{
				return _numdigits;
			}
			[DebuggerStepThrough]
			set
			{
				_numdigits = value;
			}
		}

		private string _name;
		private string _description;
		[OptionalField()]
		private string _category;
		[OptionalField()]
		private int _sequenceNumber;
		private string _code;
		private ParameterTypes _parameterType;
		[OptionalField()]
		private bool _canHaveDefault;
		[OptionalField()]
		private string _displayName;
		[OptionalField()]
		private bool _defaultB;
		[OptionalField()]
		private SequenceLocations _sequenceLocation;
		[OptionalField()]
		private bool _prepiercingOnly;
		[OptionalField()]
		private string _defaultS;
		[OptionalField()]
		private double _defaultD;
		[OptionalField()]
		private int _defaultI;
		[OptionalField()]
		private bool _sharedSettingOnly;
		/// <summary>
		/// Handlers are not written by serialization, so a deserialized parameter starts with none
		/// and must be subscribed to again.
		/// </summary>
		[NonSerialized()]
		private EventHandler _parameterChanged;

		/// <summary>
		/// Exclusive standard values make a property grid show a fixed drop-down of "Two" and
		/// "Three" instead of a free text box; the list is built anew on each request.
		/// </summary>
		private class NumDigitsConverter : TypeConverter
		{
			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}

			public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
			{
				List<string> values = new List<string>();
				values.Add("Two");
				values.Add("Three");

				return new StandardValuesCollection(values);
			}
		}

		/// <summary>
		/// Predefined parameters shared across the program. These fields are public and writable,
		/// so assigning one replaces the shared instance for all later readers, and any property
		/// change on an instance is seen by everyone holding it. Each one is configured in the
		/// static constructor below.
		/// </summary>
		public static ToolParameter ToolName = new ToolParameter();
		public static ToolParameter ToolNumber = new ToolParameter();
		public static ToolParameter CutWidth = new ToolParameter();
		public static ToolParameter XYFeedRate = new ToolParameter();
		public static ToolParameter ArcVolts = new ToolParameter();
		public static ToolParameter PierceDelay = new ToolParameter();
		public static ToolParameter PierceHeight = new ToolParameter();
		public static ToolParameter Dwell = new ToolParameter();
		public static ToolParameter HasLeadin = new ToolParameter();
		public static ToolParameter HasLeadout = new ToolParameter();
		public static ToolParameter MaxCornerLength = new ToolParameter();
		public static ToolParameter SharpCorners = new ToolParameter();
		public static ToolParameter MaxZFeedRate = new ToolParameter();
		public static ToolParameter ZFeedRate = new ToolParameter();
		public static ToolParameter NumberOfPasses = new ToolParameter();
		public static ToolParameter Depth = new ToolParameter();
		public static ToolParameter RampLeadin = new ToolParameter();
		public static ToolParameter ContinuousSpiral = new ToolParameter();
		public static ToolParameter Overburn = new ToolParameter();
		public static ToolParameter ReverseDirection = new ToolParameter();
		public static ToolParameter IsDrillingTool = new ToolParameter();
		public static ToolParameter RedrawHeight = new ToolParameter();
		public static ToolParameter PrepierceOffset = new ToolParameter();
		public static ToolParameter SpindleSpeed = new ToolParameter();
		public static ToolParameter XOffset = new ToolParameter();
		public static ToolParameter YOffset = new ToolParameter();
		public static ToolParameter ZOffset = new ToolParameter();
		public static ToolParameter ExactStart = new ToolParameter();
		public static ToolParameter PrinterText = new ToolParameter();
		public static ToolParameter ExtraSpaces = new ToolParameter();
		public static ToolParameter TextWidthRatio = new ToolParameter();
		public static ToolParameter VCut = new ToolParameter();
		public static ToolParameter LeadingOffset = new ToolParameter();
		public static ToolParameter TrailingOffset = new ToolParameter();
		public static ToolParameter MinimumCornerAngle = new ToolParameter();
		/// <summary>
		/// Seed values copied into DefaultD of MaxZFeedRate, PierceHeight, XYFeedRate, ZFeedRate
		/// and SpindleSpeed when the static constructor runs. Static field initializers run before
		/// its body, so these hold 100 there, and later changes to them do not reach the stored
		/// defaults.
		/// </summary>
		public static double DefaultMaxZFeedRate = 100;
		public static double DefaultPierceHeight = 100;
		public static double DefaultXYFeedRate = 100;
		public static double DefaultZFeedRate = 100;
		public static double DefaultSpindleSpeed = 100;

		#region Defaults
			/// <summary>
			/// Configures the predefined parameters through the public setters, so clamping and
			/// bound adjustment apply in the order written and ParameterChanged fires with no
			/// subscribers. A property that a block does not assign keeps the instance default:
			/// CanHaveDefault stays false for ToolName, ToolNumber, ArcVolts, HasLeadin and
			/// HasLeadout, and Code stays null for ToolName, CutWidth and XYFeedRate.
			/// </summary>
			static ToolParameter()
			{
				ArcVolts.Category = Strings.CategoryCuttingSettings;
				ArcVolts.CategoryNumber = 1;
				ArcVolts.Code = "V";
				ArcVolts.Description = "";
				ArcVolts.IsPrepiercingOption = true;
				// ArcVolts sets a lower bound but no default, so DefaultD stays at 0, inside the
				// range.
				ArcVolts.MinimumD = 0;
				ArcVolts.Name = Strings.ParameterArcVolts;
				ArcVolts.ParameterType = ParameterTypes.FloatingPoint;
				ArcVolts.SequenceLocation = SequenceLocations.StartCut;
				ArcVolts.SequenceNumber = 5;
				ArcVolts.NumDigits = "Two";

				ContinuousSpiral.CanHaveDefault = true;
				ContinuousSpiral.Category = Strings.CategoryMultiplePassSettings;
				ContinuousSpiral.CategoryNumber = 5;
				ContinuousSpiral.Code = "";
				ContinuousSpiral.Description = "";
				ContinuousSpiral.DefaultB = true;
				ContinuousSpiral.DisplayName = null;
				ContinuousSpiral.IsPrepiercingOption = false;
				ContinuousSpiral.Name = Strings.ParameterContinuousSpiral;
				ContinuousSpiral.ParameterType = ParameterTypes.Boolean;
				ContinuousSpiral.SequenceLocation = SequenceLocations.None;
				ContinuousSpiral.SequenceNumber = 10;

				CutWidth.CanHaveDefault = true;
				CutWidth.Category = Strings.CategoryCuttingSettings;
				CutWidth.CategoryNumber = 1;
				// CutWidth's default is assigned while both bounds are still infinite, so 0.100 is
				// stored as it is; the MinimumD of 0.01 set afterwards lies below it, so the pair
				// stays consistent.
				CutWidth.DefaultD = 0.100;
				CutWidth.Description = "";
				CutWidth.IsPrepiercingOption = false;
				CutWidth.MinimumD = 0.01;
				CutWidth.Name = Strings.ParameterCutWidth;
				CutWidth.ParameterType = ParameterTypes.FloatingPoint;
				CutWidth.SequenceLocation = SequenceLocations.None;
				CutWidth.SequenceNumber = 3;
				CutWidth.NumDigits = "Three";

				Depth.CanHaveDefault = true;
				Depth.Category = Strings.CategoryCuttingSettings;
				Depth.CategoryNumber = 1;
				Depth.Code = "";
				Depth.Description = "";
				Depth.DisplayName = null;
				Depth.IsPrepiercingOption = true;
				Depth.MinimumD = 0;
				Depth.MaximumD = double.PositiveInfinity;
				Depth.Name = Strings.ParameterDepth;
				Depth.ParameterType = ParameterTypes.FloatingPoint;
				Depth.SequenceLocation = SequenceLocations.None;
				Depth.SequenceNumber = 11;
				Depth.NumDigits = "Three";

				Dwell.CanHaveDefault = true;
				Dwell.Category = Strings.CategoryCuttingSettings;
				// Dwell and PierceDelay share Code "P", SequenceLocation StartCut and
				// SequenceNumber 6, so nothing keyed on those three alone can tell them apart.
				Dwell.Code = "P";
				Dwell.CategoryNumber = 1;
				Dwell.DefaultD = 0;
				Dwell.Description = "";
				Dwell.IsPrepiercingOption = true;
				Dwell.MinimumD = 0;
				Dwell.Name = Strings.ParameterDwell;
				Dwell.ParameterType = ParameterTypes.FloatingPoint;
				Dwell.SequenceLocation = SequenceLocations.StartCut;
				Dwell.SequenceNumber = 6;
				Dwell.NumDigits = "Two";

				ExactStart.CanHaveDefault = false;
				ExactStart.Category = Strings.CategoryMiscellaneousSettings;
				ExactStart.CategoryNumber = 6;
				ExactStart.Code = "";
				ExactStart.Description = "Required for pattern tools such as printer heads. Removes the warm-up distance.";
				ExactStart.IsPrepiercingOption = false;
				ExactStart.Name = "Precise Start Timing";
				ExactStart.ParameterType = ParameterTypes.None;
				ExactStart.PrepiercingOnly = false;
				ExactStart.SequenceLocation = SequenceLocations.None;
				ExactStart.SequenceNumber = 23;
				ExactStart.SharedSettingOnly = true;

				ExtraSpaces.CanHaveDefault = true;
				ExtraSpaces.Category = Strings.CategoryCuttingSettings;
				ExtraSpaces.CategoryNumber = 1;
				ExtraSpaces.Code = "";
				ExtraSpaces.DefaultD = 0;
				ExtraSpaces.Description = "Adjustment value for print-head tools";
				ExtraSpaces.DisplayName = "";
				ExtraSpaces.IsPrepiercingOption = false;
				ExtraSpaces.MaximumD = double.PositiveInfinity;
				// ExtraSpaces states the initial infinite bounds explicitly, so negative values
				// are accepted; SpindleSpeed and the three offsets do the same.
				ExtraSpaces.MinimumD = double.NegativeInfinity;
				ExtraSpaces.Name = "Add Extra Spaces";
				ExtraSpaces.NumDigits = "Two";
				ExtraSpaces.ParameterType = ParameterTypes.FloatingPoint;
				ExtraSpaces.PrepiercingOnly = false;
				ExtraSpaces.SequenceLocation = SequenceLocations.None;
				ExtraSpaces.SequenceNumber = 25;
				ExtraSpaces.SharedSettingOnly = false;

				HasLeadin.Category = Strings.CategoryCuttingSettings;
				HasLeadin.CategoryNumber = 1;
				HasLeadin.Description = "";
				HasLeadin.IsPrepiercingOption = false;
				HasLeadin.Name = Strings.ParameterHasLeadin;
				HasLeadin.ParameterType = ParameterTypes.None;
				HasLeadin.SequenceLocation = SequenceLocations.None;
				HasLeadin.SequenceNumber = 50;

				HasLeadout.Category = Strings.CategoryCuttingSettings;
				HasLeadout.CategoryNumber = 1;
				HasLeadout.Description = "";
				HasLeadout.IsPrepiercingOption = false;
				HasLeadout.Name = Strings.ParameterHasLeadout;
				HasLeadout.ParameterType = ParameterTypes.None;
				HasLeadout.SequenceLocation = SequenceLocations.None;
				HasLeadout.SequenceNumber = 51;

				IsDrillingTool.CanHaveDefault = false;
				IsDrillingTool.Category = Strings.CategoryCuttingSettings;
				IsDrillingTool.CategoryNumber = 1;
				IsDrillingTool.Code = "";
				IsDrillingTool.Description = "Including this option causes the tool to act as a drill. It will not be displayed to the user. This option is incompatible with the inclusion of a number of other Parameters.";
				IsDrillingTool.DisplayName = null;
				IsDrillingTool.IsPrepiercingOption = true;
				IsDrillingTool.Name = Strings.ParameterIsDrillingTool;
				IsDrillingTool.ParameterType = ParameterTypes.None;
				IsDrillingTool.SequenceLocation = SequenceLocations.None;
				IsDrillingTool.SequenceNumber = 18;

				LeadingOffset.CanHaveDefault = true;
				LeadingOffset.Category = Strings.CategoryCuttingSettings;
				LeadingOffset.CategoryNumber = 1;
				LeadingOffset.Code = null;
				LeadingOffset.DefaultD = 1D;
				LeadingOffset.Description = "The distance between the pivot point of the knife and its leading edge";
				LeadingOffset.IsPrepiercingOption = true;
				LeadingOffset.MaximumD = double.PositiveInfinity;
				LeadingOffset.MinimumD = 0D;
				LeadingOffset.Name = "Leading Offset";
				LeadingOffset.NumDigits = "Three";
				LeadingOffset.ParameterType = ParameterTypes.FloatingPoint;
				LeadingOffset.PrepiercingOnly = false;
				LeadingOffset.SequenceLocation = SequenceLocations.None;
				LeadingOffset.SequenceNumber = 60;
				LeadingOffset.SharedSettingOnly = false;

				MaxCornerLength.CanHaveDefault = true;
				MaxCornerLength.Category = Strings.CategoryCuttingSettings;
				MaxCornerLength.CategoryNumber = 1;
				// The default of 2 is assigned while the bounds are still infinite, and MinimumD 1
				// set afterwards lies below it, so no clamping happens either way.
				MaxCornerLength.DefaultD = 2;
				MaxCornerLength.Description = "Allow the sharp corners to extend a distance equal to this multiple of the cut width";
				MaxCornerLength.IsPrepiercingOption = false;
				MaxCornerLength.MinimumD = 1;
				MaxCornerLength.Name = Strings.ParameterMaxSharpCornerLength;
				MaxCornerLength.ParameterType = ParameterTypes.FloatingPoint;
				MaxCornerLength.SequenceLocation = SequenceLocations.None;
				MaxCornerLength.SequenceNumber = 3;
				MaxCornerLength.SharedSettingOnly = true;

				SharpCorners.CanHaveDefault = true;
				SharpCorners.Category = Strings.CategoryCuttingSettings;
				SharpCorners.CategoryNumber = 1;
				SharpCorners.DefaultB = true;
				SharpCorners.Description = "";
				SharpCorners.IsPrepiercingOption = false;
				SharpCorners.Name = Strings.ParameterHasSharpCorners;
				SharpCorners.ParameterType = ParameterTypes.Boolean;
				SharpCorners.SequenceLocation = SequenceLocations.None;
				SharpCorners.SequenceNumber = 9;

				MaxZFeedRate.CanHaveDefault = true;
				MaxZFeedRate.Category = Strings.CategoryCuttingSettings;
				MaxZFeedRate.CategoryNumber = 1;
				MaxZFeedRate.Code = "";
				MaxZFeedRate.DefaultD = DefaultMaxZFeedRate;
				MaxZFeedRate.Description = "";
				MaxZFeedRate.DisplayName = null;
				MaxZFeedRate.IsPrepiercingOption = true;
				MaxZFeedRate.MinimumD = 0;
				MaxZFeedRate.Name = Strings.ParameterMaximumZFeedRate;
				MaxZFeedRate.ParameterType = ParameterTypes.FloatingPoint;
				MaxZFeedRate.SequenceLocation = SequenceLocations.None;
				MaxZFeedRate.SequenceNumber = 16;
				MaxZFeedRate.SharedSettingOnly = true;
				MaxZFeedRate.NumDigits = "Two";

				MinimumCornerAngle.CanHaveDefault = true;
				MinimumCornerAngle.Category = Strings.CategoryCuttingSettings;
				MinimumCornerAngle.CategoryNumber = 1;
				MinimumCornerAngle.Code = null;
				// Traced through the setters: DefaultD 5 is stored unclamped, MaximumD 180 leaves
				// the minimum at negative infinity, and MinimumD 0 is below 180. Neither bound
				// adjustment triggers, so the final range is 0 to 180 with default 5.
				MinimumCornerAngle.DefaultD = 5D;
				MinimumCornerAngle.Description = "Minimum size (degrees) inner corner in the path to cause the knife to lift";
				MinimumCornerAngle.IsPrepiercingOption = false;
				MinimumCornerAngle.MaximumD = 180D;
				MinimumCornerAngle.MinimumD = 0D;
				MinimumCornerAngle.Name = "Minimum Corner Angle";
				MinimumCornerAngle.NumDigits = "Three";
				MinimumCornerAngle.ParameterType = ParameterTypes.FloatingPoint;
				MinimumCornerAngle.PrepiercingOnly = false;
				MinimumCornerAngle.SequenceLocation = SequenceLocations.None;
				MinimumCornerAngle.SequenceNumber = 62;
				MinimumCornerAngle.SharedSettingOnly = false;

				NumberOfPasses.CanHaveDefault = false;
				NumberOfPasses.Category = Strings.CategoryMultiplePassSettings;
				NumberOfPasses.CategoryNumber = 5;
				NumberOfPasses.Code = "";
				NumberOfPasses.Description = "";
				NumberOfPasses.DisplayName = null;
				NumberOfPasses.IsPrepiercingOption = true;
				// NumberOfPasses gets a lower bound of 1 but DefaultI is never assigned, so it
				// keeps 0, because bounds never clamp an existing default again; CanHaveDefault is
				// false for this parameter.
				NumberOfPasses.MinimumI = 1;
				NumberOfPasses.Name = Strings.ParameterNumberOfPasses;
				NumberOfPasses.ParameterType = ParameterTypes.Integer;
				NumberOfPasses.SequenceLocation = SequenceLocations.None;
				NumberOfPasses.SequenceNumber = 12;

				Overburn.CanHaveDefault = true;
				Overburn.Category = Strings.CategoryCuttingSettings;
				Overburn.CategoryNumber = 1;
				Overburn.Code = "";
				Overburn.DefaultD = 0;
				Overburn.Description = "Positive values are overburn, negative values are underburn";
				Overburn.DisplayName = null;
				Overburn.IsPrepiercingOption = false;
				Overburn.Name = Strings.ParameterOverburnUnderburn;
				Overburn.ParameterType = ParameterTypes.FloatingPoint;
				Overburn.SequenceLocation = SequenceLocations.None;
				Overburn.SequenceNumber = 14;
				Overburn.NumDigits = "Three";

				PierceDelay.CanHaveDefault = true;
				PierceDelay.Category = Strings.CategoryCuttingSettings;
				PierceDelay.CategoryNumber = 1;
				PierceDelay.Code = "P";
				PierceDelay.DefaultD = 0;
				PierceDelay.Description = "";
				PierceDelay.IsPrepiercingOption = true;
				PierceDelay.MinimumD = 0;
				PierceDelay.Name = Strings.ParameterPierceDelay;
				PierceDelay.ParameterType = ParameterTypes.FloatingPoint;
				PierceDelay.SequenceLocation = SequenceLocations.StartCut;
				PierceDelay.SequenceNumber = 6;
				PierceDelay.NumDigits = "Two";

				PierceHeight.CanHaveDefault = true;
				PierceHeight.Category = Strings.CategoryCuttingSettings;
				PierceHeight.CategoryNumber = 1;
				PierceHeight.Code = "H";
				PierceHeight.DefaultD = DefaultPierceHeight;
				PierceHeight.Description = "";
				PierceHeight.IsPrepiercingOption = true;
				PierceHeight.Name = Strings.ParameterPierceHeight;
				PierceHeight.ParameterType = ParameterTypes.FloatingPoint;
				PierceHeight.SequenceLocation = SequenceLocations.StartCut;
				PierceHeight.SequenceNumber = 7;
				PierceHeight.NumDigits = "Three";

				PrepierceOffset.CanHaveDefault = true;
				PrepierceOffset.Category = Strings.CategoryCuttingSettings;
				PrepierceOffset.CategoryNumber = 1;
				PrepierceOffset.Code = "";
				PrepierceOffset.DefaultD = 0;
				PrepierceOffset.Description = "The distance between the pre-piercing point and the start of the main-tool cut. This is ignored when a smaller drill is used to pre-pierce for a larger drill.";
				PrepierceOffset.DisplayName = null;
				PrepierceOffset.IsPrepiercingOption = true;
				PrepierceOffset.MaximumD = double.PositiveInfinity;
				PrepierceOffset.MinimumD = 0;
				PrepierceOffset.Name = Strings.ParameterPrePiercingOffset;
				PrepierceOffset.NumDigits = "Three";
				PrepierceOffset.ParameterType = ParameterTypes.FloatingPoint;
				// IsPrepiercingOption was set true earlier in this block; setting it false after
				// this line would clear PrepiercingOnly again.
				PrepierceOffset.PrepiercingOnly = true;
				PrepierceOffset.SequenceLocation = SequenceLocations.None;
				PrepierceOffset.SequenceNumber = 19;

				PrinterText.CanHaveDefault = false;
				PrinterText.Category = Strings.CategoryMiscellaneousSettings;
				PrinterText.CategoryNumber = 6;
				PrinterText.Code = "M101 ";
				PrinterText.Description = "Required Field for Text-printing Print Heads";
				PrinterText.IsPrepiercingOption = false;
				PrinterText.Name = "Printer Text";
				PrinterText.ParameterType = ParameterTypes.Text;
				PrinterText.SequenceLocation = SequenceLocations.StartCut;
				PrinterText.SequenceNumber = 24;
				PrinterText.SharedSettingOnly = true;

				RampLeadin.CanHaveDefault = true;
				RampLeadin.Category = Strings.CategoryCuttingSettings;
				RampLeadin.CategoryNumber = 1;
				RampLeadin.Code = "";
				RampLeadin.DefaultB = true;
				RampLeadin.Description = "";
				RampLeadin.DisplayName = null;
				RampLeadin.IsPrepiercingOption = false;
				RampLeadin.Name = Strings.ParameterRampLeadin;
				RampLeadin.ParameterType = ParameterTypes.Boolean;
				RampLeadin.SequenceLocation = SequenceLocations.None;
				RampLeadin.SequenceNumber = 13;

				RedrawHeight.CanHaveDefault = true;
				RedrawHeight.Category = Strings.CategoryMultiplePassSettings;
				RedrawHeight.CategoryNumber = 5;
				RedrawHeight.Code = "";
				RedrawHeight.DefaultD = 0;
				RedrawHeight.Description = "The height the tool will lift after one cut.";
				RedrawHeight.DisplayName = null;
				RedrawHeight.IsPrepiercingOption = true;
				RedrawHeight.MaximumD = double.PositiveInfinity;
				RedrawHeight.MinimumD = 0;
				RedrawHeight.Name = Strings.ParameterRedrawLiftHeight;
				RedrawHeight.ParameterType = ParameterTypes.FloatingPoint;
				RedrawHeight.SequenceLocation = SequenceLocations.None;
				RedrawHeight.SequenceNumber = 21;
				RedrawHeight.NumDigits = "Three";

				ReverseDirection.CanHaveDefault = true;
				ReverseDirection.Category = Strings.CategoryCuttingSettings;
				ReverseDirection.CategoryNumber = 1;
				ReverseDirection.Code = "";
				ReverseDirection.DefaultB = true;
				ReverseDirection.Description = "";
				ReverseDirection.DisplayName = null;
				ReverseDirection.IsPrepiercingOption = false;
				ReverseDirection.Name = Strings.ParameterConventionalClimb;
				ReverseDirection.ParameterType = ParameterTypes.Boolean;
				ReverseDirection.SequenceLocation = SequenceLocations.None;
				ReverseDirection.SequenceNumber = 16;

				SpindleSpeed.CanHaveDefault = true;
				SpindleSpeed.Category = Strings.CategoryCuttingSettings;
				SpindleSpeed.CategoryNumber = 1;
				SpindleSpeed.Code = "S";
				SpindleSpeed.DefaultD = DefaultSpindleSpeed;
				SpindleSpeed.Description = "";
				// SpindleSpeed is the only predefined parameter placed at SequenceLocation
				// AfterToolChanged, and one of the few given a DisplayName.
				SpindleSpeed.DisplayName = "Spindle Speed";
				SpindleSpeed.IsPrepiercingOption = true;
				SpindleSpeed.MaximumD = double.PositiveInfinity;
				SpindleSpeed.MinimumD = double.NegativeInfinity;
				SpindleSpeed.Name = Strings.ParameterSpindleSpeed;
				SpindleSpeed.NumDigits = "Two";
				SpindleSpeed.ParameterType = ParameterTypes.FloatingPoint;
				SpindleSpeed.PrepiercingOnly = false;
				SpindleSpeed.SequenceLocation = SequenceLocations.AfterToolChanged;
				SpindleSpeed.SequenceNumber = 20;
				SpindleSpeed.SharedSettingOnly = false;

				TextWidthRatio.CanHaveDefault = true;
				TextWidthRatio.Category = Strings.CategoryCuttingSettings;
				TextWidthRatio.CategoryNumber = 1;
				TextWidthRatio.DefaultD = 0.5;
				TextWidthRatio.Description = "Ratio of width to height of a capital letter";
				TextWidthRatio.DisplayName = "Text Width/Height Ratio";
				TextWidthRatio.IsPrepiercingOption = true;
				TextWidthRatio.MaximumD = double.PositiveInfinity;
				TextWidthRatio.MinimumD = 0;
				TextWidthRatio.Name = "Text Height/Width Ratio";
				TextWidthRatio.ParameterType = ParameterTypes.FloatingPoint;
				TextWidthRatio.PrepiercingOnly = false;
				TextWidthRatio.SequenceLocation = SequenceLocations.None;
				TextWidthRatio.SequenceNumber = 26;
				TextWidthRatio.SharedSettingOnly = false;

				ToolName.Category = Strings.CategoryCuttingSettings;
				ToolName.CategoryNumber = 1;
				ToolName.IsPrepiercingOption = true;
				ToolName.Name = Strings.ParameterToolName;
				ToolName.ParameterType = ParameterTypes.Text;
				ToolName.SequenceLocation = SequenceLocations.None;
				ToolName.SequenceNumber = 1;

				ToolNumber.Category = Strings.CategoryCuttingSettings;
				ToolNumber.CategoryNumber = 1;
				ToolNumber.Code = "T";
				ToolNumber.IsPrepiercingOption = true;
				ToolNumber.Name = Strings.ParameterToolNumber;
				ToolNumber.ParameterType = ParameterTypes.Integer;
				// ToolNumber is the only predefined parameter at SequenceLocation NewTool. Its
				// integer bounds and default are never set, so they stay at the full Int32 range
				// and 0.
				ToolNumber.SequenceLocation = SequenceLocations.NewTool;
				ToolNumber.SequenceNumber = 2;

				TrailingOffset.CanHaveDefault = true;
				TrailingOffset.Category = Strings.CategoryCuttingSettings;
				TrailingOffset.CategoryNumber = 1;
				TrailingOffset.Code = null;
				TrailingOffset.DefaultD = 1D;
				TrailingOffset.Description = "The distance between the pivot point of the knife and its trailing edge";
				TrailingOffset.IsPrepiercingOption = true;
				TrailingOffset.MaximumD = double.PositiveInfinity;
				TrailingOffset.MinimumD = 0D;
				TrailingOffset.Name = "Trailing Offset";
				TrailingOffset.NumDigits = "Three";
				TrailingOffset.ParameterType = ParameterTypes.FloatingPoint;
				TrailingOffset.PrepiercingOnly = false;
				TrailingOffset.SequenceLocation = SequenceLocations.None;
				TrailingOffset.SequenceNumber = 61;
				TrailingOffset.SharedSettingOnly = false;

				VCut.CanHaveDefault = true;
				VCut.Category = Strings.CategoryCuttingSettings;
				VCut.CategoryNumber = 1;
				VCut.Code = null;
				VCut.DefaultB = true;
				VCut.Description = "Makes the cutter re-trace the cut in the opposite direction";
				VCut.DisplayName = "Perform V-Cut?";
				VCut.IsPrepiercingOption = false;
				VCut.Name = "V-Cut";
				VCut.ParameterType = ParameterTypes.Boolean;
				VCut.PrepiercingOnly = false;
				VCut.SequenceLocation = SequenceLocations.None;
				// VCut uses SequenceNumber 0, the lowest among the predefined values.
				VCut.SequenceNumber = 0;
				VCut.SharedSettingOnly = false;

				XOffset.CanHaveDefault = true;
				XOffset.Category = Strings.CategoryMiscellaneousSettings;
				XOffset.CategoryNumber = 6;
				XOffset.Code = "";
				XOffset.DefaultD = 0;
				XOffset.Description = "";
				XOffset.IsPrepiercingOption = true;
				XOffset.MaximumD = double.PositiveInfinity;
				XOffset.MinimumD = double.NegativeInfinity;
				XOffset.Name = "X Offset";
				XOffset.NumDigits = "Three";
				XOffset.ParameterType = ParameterTypes.FloatingPoint;
				XOffset.PrepiercingOnly = false;
				XOffset.SequenceLocation = SequenceLocations.None;
				XOffset.SequenceNumber = 27;
				XOffset.SharedSettingOnly = true;

				XYFeedRate.CanHaveDefault = true;
				XYFeedRate.Category = Strings.CategoryCuttingSettings;
				XYFeedRate.CategoryNumber = 1;
				XYFeedRate.DefaultD = DefaultXYFeedRate;
				XYFeedRate.Description = "";
				XYFeedRate.IsPrepiercingOption = false;
				XYFeedRate.MinimumD = 0;
				XYFeedRate.Name = Strings.ParameterXYFeedRate;
				XYFeedRate.ParameterType = ParameterTypes.FloatingPoint;
				XYFeedRate.SequenceLocation = SequenceLocations.None;
				XYFeedRate.SequenceNumber = 4;
				XYFeedRate.NumDigits = "Two";

				YOffset.CanHaveDefault = true;
				YOffset.Category = Strings.CategoryMiscellaneousSettings;
				YOffset.CategoryNumber = 6;
				YOffset.Code = "";
				YOffset.DefaultD = 0;
				YOffset.Description = "";
				YOffset.IsPrepiercingOption = true;
				YOffset.MaximumD = double.PositiveInfinity;
				YOffset.MinimumD = double.NegativeInfinity;
				YOffset.Name = "Y Offset";
				YOffset.NumDigits = "Three";
				YOffset.ParameterType = ParameterTypes.FloatingPoint;
				YOffset.PrepiercingOnly = false;
				YOffset.SequenceLocation = SequenceLocations.None;
				YOffset.SequenceNumber = 28;
				YOffset.SharedSettingOnly = true;

				ZFeedRate.CanHaveDefault = true;
				ZFeedRate.Category = Strings.CategoryCuttingSettings;
				ZFeedRate.CategoryNumber = 1;
				ZFeedRate.Code = "";
				ZFeedRate.DefaultD = DefaultZFeedRate;
				ZFeedRate.Description = "";
				ZFeedRate.DisplayName = null;
				ZFeedRate.IsPrepiercingOption = true;
				ZFeedRate.MinimumD = 0;
				ZFeedRate.Name = Strings.ParameterZFeedRate;
				ZFeedRate.ParameterType = ParameterTypes.FloatingPoint;
				ZFeedRate.SequenceLocation = SequenceLocations.None;
				ZFeedRate.SequenceNumber = 15;
				ZFeedRate.NumDigits = "Two";

				ZOffset.CanHaveDefault = true;
				ZOffset.Category = Strings.CategoryMiscellaneousSettings;
				ZOffset.CategoryNumber = 6;
				ZOffset.Code = "";
				ZOffset.DefaultD = 0;
				ZOffset.Description = "";
				ZOffset.IsPrepiercingOption = true;
				ZOffset.MaximumD = double.PositiveInfinity;
				ZOffset.MinimumD = double.NegativeInfinity;
				ZOffset.Name = "Z Offset";
				ZOffset.NumDigits = "Three";
				ZOffset.ParameterType = ParameterTypes.FloatingPoint;
				ZOffset.PrepiercingOnly = false;
				ZOffset.SequenceLocation = SequenceLocations.None;
				ZOffset.SequenceNumber = 29;
				ZOffset.SharedSettingOnly = true;
			}
		#endregion

		/// <summary>
		/// Produces a parameter with only the field initializer values set and no handlers; callers
		/// fill in the rest through the setters.
		/// </summary>
		public ToolParameter()
		{
		}
		/// <summary>
		/// Copies every private instance field declared on ToolParameter straight from other by
		/// reflection, bypassing the setters. No clamping or ParameterChanged happens, and values
		/// are copied as they are, including the private event delegate. Fields declared in a
		/// derived class are not copied, because of DeclaredOnly.
		/// </summary>
		public ToolParameter(ToolParameter other)
		{
			if (other == null)
			{
				throw new ArgumentNullException("other");
			}
			foreach (System.Reflection.FieldInfo fi in typeof(ToolParameter).GetFields(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
			{
				fi.SetValue(this, fi.GetValue(other));
			}
		}
		/// <summary>
		/// Reads a public property of any object by name and returns it as desiredType. When the
		/// value's runtime type is assignable to desiredType, the value itself is returned;
		/// otherwise the value's TypeDescriptor converter is used. For example, an int 5 requested
		/// as string comes back through the Int32 converter, while the same 5 requested as object
		/// is returned unchanged.
		/// </summary>
		public static object GetPropertyValue(object tool, string propertyName, Type desiredType)
		{
			try
			{
				// GetProperty throws AmbiguousMatchException when several public properties share
				// the name; that, like every other exception here, ends in the empty catch.
				System.Reflection.PropertyInfo pi = tool.GetType().GetProperty(propertyName);
				if (pi != null)
				{
					// A property without a public getter makes GetGetMethod return null, and an
					// indexed property rejects the empty argument array; both throw and are caught
					// below.
					object o = pi.GetGetMethod().Invoke(tool, new object[] { });
					if (o != null)
					{
						if (desiredType.IsAssignableFrom(o.GetType()))
						{
							return o;
						}
						if (TypeDescriptor.GetConverter(o).CanConvertTo(desiredType))
						{
							return TypeDescriptor.GetConverter(o).ConvertTo(o, desiredType);
						}
					}
				}
			}
			catch
			{
			}
			// Reached when the property is missing, the value is null, no conversion applies, or
			// any exception occurs in reflection, the getter or the converter (a null tool or
			// desiredType included). A null result alone does not tell these cases apart.
			return null;
		}
		/// <summary>
		/// Lazily yields one string for each public property of tool's runtime type whose first
		/// SequenceLocationAttribute matches sequenceLocation and that also carries a
		/// CodeAttribute. Because this is an iterator, nothing runs until enumeration: a null tool
		/// or a throwing getter surfaces at the first MoveNext rather than at the call, and each
		/// enumeration repeats the reflection.
		/// </summary>
		public static IEnumerable<string> GetToolParameters(object tool, SequenceLocations sequenceLocation)
		{
			// Output order follows GetProperties, which does not promise declaration order.
			foreach (System.Reflection.PropertyInfo pr in tool.GetType().GetProperties())
			{
				// Only attributes declared directly on the property count, since inherit is false,
				// and only the first attribute of each kind is read.
				SequenceLocationAttribute[] sequenceLocations = (SequenceLocationAttribute[])pr.GetCustomAttributes(typeof(SequenceLocationAttribute), false);
				CodeAttribute[] codes = (CodeAttribute[])pr.GetCustomAttributes(typeof(CodeAttribute), false);

				if (sequenceLocations.Length > 0 && sequenceLocations[0].Location == sequenceLocation)
				{
					// A matching property without a CodeAttribute produces nothing, so a location
					// tag alone does not lead to output.
					if (codes.Length > 0)
					{
						// The code prefix is joined directly to the value's default text form. For
						// example, a code of "V" and a value of 120.5 produce "V120.5", formatted
						// under the invariant culture. A null value yields the code alone.
						yield return string.Format(CultureInfo.InvariantCulture, "{0}{1}", codes[0].Value, pr.GetGetMethod().Invoke(tool, new object[] { }));
					}
				}
			}
		}
	}
}
