/*
 * Reshapes how an EngravingStrategy appears in a property grid. A custom type descriptor filters,
 * flattens and reorders the strategy's properties, pulling the tool's and the cleanup parameters'
 * properties up into the strategy's own list. Depth and starting depth are shown as expandable
 * wrapper objects. Their converters translate between the absolute depth stored on the tool or
 * strategy and a depth relative to a chosen location, typed as a number followed by a location
 * suffix. Relative values are mapped through Globals.WorkSheetThickness and the strategy's
 * reference location, and changing the depth can recompute the tool's number of passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using SettingsData.Toolpathing;
using System.Globalization;
using CaldaRen;

namespace SettingsData.Engraving
{
	/// <summary>
	/// Hands out a descriptor that wraps the parent provider's descriptor for the given instance. A
	/// null instance yields a descriptor with a null strategy, which GetProperties checks for
	/// before it uses the strategy.
	/// </summary>
	public class EngravingStrategyTypeDescriptionProvider : TypeDescriptionProvider
	{
		/// <summary>
		/// Fetched once at construction, so it is whichever provider was registered for
		/// EngravingStrategy at that moment. Its descriptor supplies the base property list that
		/// EngravingStrategyTypeDescriptor then filters.
		/// </summary>
		private TypeDescriptionProvider parentProvider;
		public EngravingStrategyTypeDescriptionProvider()
			: base()
		{
			parentProvider = TypeDescriptor.GetProvider(typeof(EngravingStrategy));
		}

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			// The cast throws for a non-null instance that is not an EngravingStrategy; a null
			// instance passes through as a null strategy.
			return new EngravingStrategyTypeDescriptor(parentProvider.GetTypeDescriptor(objectType, instance), (EngravingStrategy)instance);
		}

		/// <summary>
		/// Expandable view of the strategy's starting depth. It holds no values of its own and
		/// reads and writes straight through to the strategy, so edits to its sub-properties take
		/// effect at once.
		/// </summary>
		[TypeConverter(typeof(StartingDepthConverter))]
		public class StartingDepthWrapperClass
		{
			private EngravingStrategy engravingStrategy;

			public StartingDepthWrapperClass(EngravingStrategy strategy)
			{
				engravingStrategy = strategy;
			}

			[TypeConverter(typeof(ConvertToUnits))] //We have to use type converters instead of an instance of a custom descriptor because we can only get an instance of the custom descriptor if we're currently using a supported type.  At design time I'm pretty sure we're not using a supported type, so we'd never get the descriptor and use the type converter associated with that type.
			public Double RelativeDepth
			{
				get { return engravingStrategy.StartingDepthRelative; }
				set { engravingStrategy.StartingDepthRelative = value; }
			}

			private Double GetStartingDepthAbsolute()
			{
				return engravingStrategy.StartingDepthAbsolute;
			}

			private void SetStartingDepthAbsolute(Double depth)
			{
				engravingStrategy.StartingDepthAbsolute = depth;
			}

			[TypeConverter(typeof(ToolpathingStrategy.DepthReferenceConverter))]
			public ToolpathingStrategy.DepthRelativeLocation RelativeLocation
			{
				get { return engravingStrategy.StartingDepthReference; }
				set { engravingStrategy.StartingDepthReference = value; }
			}

			/// <summary>
			/// Produces the number, the unit postfix, then the location in parentheses with a
			/// leading space. Returns an empty string when built without a strategy.
			/// </summary>
			public override string ToString()
			{
				if (engravingStrategy == null) { return String.Empty; }
				return String.Format("{0}{1} {2}", Units.GetNumberString(RelativeDepth, null),
					Units.UnitPostfix, DepthConverter.FormatLocation(RelativeLocation));
			}
		}

		/// <summary>
		/// Turns starting-depth text typed in the grid into the strategy's StartingDepthRelative
		/// and StartingDepthReference. It writes into the strategy taken from context.Instance and
		/// returns that strategy's own wrapper, not a new object. Because it derives from
		/// ExpandableObjectConverter, the grid can also list the wrapper's public properties.
		/// </summary>
		internal sealed class StartingDepthConverter : ExpandableObjectConverter //Is applied to StartingDepthWrapperClass
		{
			private EngravingStrategy engravingStrategy;

			public StartingDepthConverter(EngravingStrategy strategy)
			{
				engravingStrategy = strategy;
			}

			// TypeConverterAttribute makes its converter through this constructor.
			public StartingDepthConverter()
			{
			}

			/// <summary>
			/// String input is accepted unconditionally, so that typed text with a location suffix
			/// reaches ConvertFrom; other source types follow the double converter.
			/// </summary>
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string))
				{
					return true;
				}

				return TypeDescriptor.GetConverter(typeof(Double)).CanConvertFrom(context, sourceType);
			}

			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(string))
				{
					return true;
				}

				return TypeDescriptor.GetConverter(typeof(Double)).CanConvertTo(context, destinationType);
			}

			public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
			{
				// context.Instance must be the EngravingStrategy being edited, because this
				// conversion changes it.
				EngravingStrategy strategy = (EngravingStrategy)context.Instance;
				// Plain numbers take the short path: only the relative depth changes and the
				// reference location is kept.
				if (TypeDescriptor.GetConverter(typeof(Double)).IsValid(context, value))
				{
					Double depth = 0;
					bool isNumber = true;
					// A parse failure that wraps a FormatException marks the input as non-numeric,
					// so it falls through to the text path below. Any other failure is rethrown.
					try
					{
						depth = (Double)TypeDescriptor.GetConverter(typeof(Double)).ConvertFrom(context, culture, value);
					}
					catch (Exception ex)
					{
						if ((ex.InnerException != null) && (ex.InnerException is FormatException))
						{
							//If the user types 'test', it's going to be converted to a settings converter, and will throw an exception with another exception with a format exception if couldn't couldn't work.
							isNumber = false;
						}
						else
						{
							throw;
						}
					}

					if (isNumber)
					{
						// NaN and infinities are rejected here rather than stored.
						if (!DepthConverter.IsFiniteNumber(depth))
						{
							throw new FormatException("Value is not a number.");
						}
						strategy.StartingDepthRelative = depth;
						return strategy.StartingDepthWrapper;
					}
				}

				// On the text path the value must be a string. Units.FromUnitString reads the
				// depth from the whole trimmed text, and the location suffix is found separately
				// below.
				string text = ((string)value).Trim();
				Double relativeDepth = Units.FromUnitString(text);

				// With parentheses, the suffix starts at the last '(', so any earlier parentheses
				// stay with the number part.
				int openIndex = text.LastIndexOf('(');
				if (openIndex >= 0)
				{
					string locationText = text.Substring(openIndex).Trim();

					ToolpathingStrategy.DepthRelativeLocation location;
					try { location = ParseLocation(locationText); }
					catch (ArgumentException)
					{
						throw;
					}

					// The reference is assigned only when it differs from the current one.
					if (strategy.StartingDepthReference != location) { strategy.StartingDepthReference = location; }
				}
				else
				{
					// Without parentheses, the scan skips digits, whitespace and '.' to find the
					// first other character. For "1.5 abc" it stops at index 4, and "abc" becomes
					// the location text. If no such character exists, the reference stays
					// unchanged.
					int index = 0;
					for (; index < text.Length; index++)
					{
						if (!Char.IsWhiteSpace(text[index]) && //Stop at the start of the units reference.  Ignore formatting.
							!Char.IsDigit(text[index]) &&
							(text[index] != '.')) { break; }
					}
					if (index < text.Length)
					{
						string locationText = text.Substring(index).Trim();
						ToolpathingStrategy.DepthRelativeLocation location;
						try { location = ParseLocation(locationText); }
						catch (ArgumentException)
						{
							throw;
						}

						if (strategy.StartingDepthReference != location) { strategy.StartingDepthReference = location; }
					}
				}
				// Both text branches end here: the relative depth is written after any change of
				// location, and the strategy's wrapper is returned.
				strategy.StartingDepthRelative = relativeDepth;
				return strategy.StartingDepthWrapper;
			}

			public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
			{
				// The string form is the raw relative depth followed by the parenthesised
				// location, without the unit postfix that the wrapper's ToString adds. Other
				// targets go to the double converter with the original value.
				if (destinationType == typeof(string))
				{
					EngravingStrategy strategy = (EngravingStrategy)context.Instance;
					return strategy.StartingDepthRelative.ToString() + DepthConverter.FormatLocation(strategy.StartingDepthReference);
				}

				return TypeDescriptor.GetConverter(typeof(Double)).ConvertTo(context, culture, value, destinationType);
			}

			/// <summary>
			/// Instance creation and its support query are delegated to the double converter.
			/// </summary>
			public override Object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
			{
				return TypeDescriptor.GetConverter(typeof(Double)).CreateInstance(context, propertyValues);
			}

			public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
			{
				return TypeDescriptor.GetConverter(typeof(Double)).GetCreateInstanceSupported(context);
			}

			/// <summary>
			/// Returning true lets the grid expand the wrapper into its sub-properties.
			/// </summary>
			public override bool GetPropertiesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return false;
			}

			/// <summary>
			/// Accepts a finite number, or a string whose longest leading finite-number prefix is
			/// followed by text that matches one of the three handled locations. A value the double
			/// converter accepts directly is judged only on being finite.
			/// </summary>
			public override bool IsValid(ITypeDescriptorContext context, Object value)
			{
				string text = null;
				if (TypeDescriptor.GetConverter(typeof(Double)).IsValid(context, value))
				{
					return IsFiniteNumber(value);
				}
				else
				{
					text = value as string;
				}

				if (text != null)
				{
					// Tries the longest prefix first, so "12abc" splits as "12" and "abc", not "1"
					// and "2abc". The first prefix that parses decides the result; shorter
					// prefixes are never tried after it.
					for (int length = text.Length; length > 0; length--)
					{
						string numberText = text.Substring(0, length).Trim();
						if (IsFiniteNumber(numberText))
						{
							string locationText = text.Substring(length).Trim();

							ToolpathingStrategy.DepthRelativeLocation location;
							try { location = ParseLocation(locationText); }
							catch (ArgumentException)
							{
								return false;
							}

							// Locations outside the three listed cases are rejected even when a
							// pattern matched them.
							switch (location)
							{
								case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
								case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
								case ToolpathingStrategy.DepthRelativeLocation.AboveBottom:
									return true;

								default:
									return false;
							}
						}
					}
				}
				return false;
			}

			/// <summary>
			/// Accepts a double, or anything the double converter can convert. A conversion error
			/// gives false, as do NaN and either infinity.
			/// </summary>
			public static bool IsFiniteNumber(object value)
			{
				Double number;
				if (value is double)
				{
					number = (double)value;
				}
				else
				{
					try
					{
						number = (double)TypeDescriptor.GetConverter(typeof(double)).ConvertFrom(value);
					}
					catch (Exception)
					{
						return false;
					}
				}
				return (!Double.IsInfinity(number) && !Double.IsNaN(number));
			}

			/// <summary>
			/// Upper-cases the text, then returns the enum value whose index equals the position of
			/// the first matching regex. DepthRelativeLocationRegexes must therefore stay in the
			/// same order as the DepthRelativeLocation values. Throws ArgumentException when no
			/// pattern matches.
			/// </summary>
			public static ToolpathingStrategy.DepthRelativeLocation ParseLocation(string text)
			{
				text = text.ToUpper();
				for (int index = 0; index < ToolpathingStrategy.DepthRelativeLocationRegexes.Length; index++)
				{
					if (ToolpathingStrategy.DepthRelativeLocationRegexes[index].IsMatch(text))
					{
						return (ToolpathingStrategy.DepthRelativeLocation)index;
					}
				}
				throw new ArgumentException("Value \"" + text + "\" is not a valid measurement unit.", "Unit");
			}

			/// <summary>
			/// Builds " (description)" with a leading space, indexed by the enum value, so
			/// DepthRelativeLocationDescriptions must follow the enum order too.
			/// </summary>
			public static string FormatLocation(ToolpathingStrategy.DepthRelativeLocation location)
			{
				return " (" + ToolpathingStrategy.DepthRelativeLocationDescriptions[(Int32)location] + ")";
			}
		}

		/// <summary>
		/// Expandable view of the tool's Depth relative to the chosen location, plus read-only pass
		/// figures derived from the tool's maximum depth per pass and its number of passes.
		/// DepthPropertyDescriptor.GetValue builds a new wrapper on each call, so cached values
		/// here last for one read.
		/// </summary>
		[TypeConverter(typeof(DepthConverter))]
		private class DepthWrapperClass
		{
			private EngravingStrategy instance;
			/// <summary>
			/// Stays 0 when the tool has no max-depth-per-pass property, which turns off the pass
			/// recalculation in the Depth setter.
			/// </summary>
			private double maxDepthPerPass;
			/// <summary>
			/// Lazily cached result of looking up the tool's number-of-passes property; null means
			/// the lookup has not run yet.
			/// </summary>
			private bool? hasNumerOfPassesParameter;

			public DepthWrapperClass(EngravingStrategy strategy)
			{
				instance = strategy;
				// Reflection lookup by parameter name. The value is read once here, so this
				// wrapper does not see later changes to the tool's limit.
				PropertyInfo maxDepthProp = strategy.Tool.GetType().GetProperty(ToolParameter.MaxDepthPerPass.Name);
				if (maxDepthProp != null)
				{
					maxDepthPerPass = (double)maxDepthProp.GetValue(strategy.Tool, null);
				}
			}

			[TypeConverter(typeof(ConvertToUnits))]
			public double RelativeDepth
			{
				// Converts the absolute tool depth to the selected reference. With a sheet
				// thickness of 0.75 and a depth of 0.5, FromBottom gives -0.25, AboveBottom gives
				// 0.25 and FromSurface gives 0.5.
				get
				{
					switch (instance.DepthReference)
					{
						case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
							return Depth - Globals.WorkSheetThickness;
						case ToolpathingStrategy.DepthRelativeLocation.AboveBottom:
							return Globals.WorkSheetThickness - Depth;
						case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
							return Depth;
						default:
							throw new InvalidOperationException("Unhandled DepthRelativeLocation.");
					}
				}

				// Inverse of the getter. With a 0.75 sheet, FromBottom -0.25 gives -0.25 + 0.75 =
				// 0.5, and AboveBottom 0.25 gives -0.25 + 0.75 = 0.5.
				set
				{
					double newVal;
					switch (instance.DepthReference)
					{
						case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
							newVal = value + Globals.WorkSheetThickness;
							break;
						case ToolpathingStrategy.DepthRelativeLocation.AboveBottom:
							newVal = -value + Globals.WorkSheetThickness;
							break;
						case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
							newVal = value;
							break;
						default:
							throw new InvalidOperationException("Unhandled DepthRelativeLocation.");
					}
					Depth = newVal;
				}
			}

			/// <summary>
			/// Absolute depth stored on the tool, read through ToolParameter.GetPropertyValue and
			/// written by reflection.
			/// </summary>
			private double Depth
			{
				get
				{
					double depth = (double)ToolParameter.GetPropertyValue(instance.Tool, ToolParameter.Depth.Name, typeof(double));
					return depth;
				}
				set
				{
					instance.Tool.GetType().GetProperty(ToolParameter.Depth.Name).SetValue(instance.Tool, value, null);
					// The change notification is raised before the pass count is recomputed below.
					instance.OnPropertyChanged(ToolParameter.Depth.Name);
					// The pass count is recomputed only when a positive max depth per pass is
					// known. The cut span is the new depth minus the absolute starting depth. With
					// a max of 0.1, a start of 0.05 and a depth of 0.5, the span is 0.45, giving
					// Ceiling(4.5) = 5 passes. Any span up to 0.1 gives one pass.
					if (maxDepthPerPass > 0)
					{
						if (maxDepthPerPass >= (value - instance.StartingDepthAbsolute))
						{
							NumberOfPasses = 1;
						}
						else
						{
							int passes = (int)Math.Ceiling((value - instance.StartingDepthAbsolute) / maxDepthPerPass);
							// Clamps the count to at least one pass.
							if (passes < 1)
							{
								passes = 1;
							}
							NumberOfPasses = passes;
						}
					}
				}
			}

			/// <summary>
			/// Falls back to one pass when the tool has no number-of-passes property; writes are
			/// then dropped.
			/// </summary>
			private int NumberOfPasses
			{
				get
				{
					if (!hasNumerOfPassesParameter.HasValue)
					{
						hasNumerOfPassesParameter = instance.Tool.GetType().GetProperty(ToolParameter.NumberOfPasses.Name) != null;
					}
					if (hasNumerOfPassesParameter.Value)
					{
						return (int)ToolParameter.GetPropertyValue(instance.Tool, ToolParameter.NumberOfPasses.Name, typeof(int));
					}
					return 1;
				}
				set
				{
					if (!hasNumerOfPassesParameter.HasValue)
					{
						hasNumerOfPassesParameter = instance.Tool.GetType().GetProperty(ToolParameter.NumberOfPasses.Name) != null;
					}
					if (hasNumerOfPassesParameter.Value)
					{
						instance.Tool.GetType().GetProperty(ToolParameter.NumberOfPasses.Name).SetValue(instance.Tool, value, null);
						instance.OnPropertyChanged(ToolParameter.Depth.Name);
					}
				}
			}

			[TypeConverter(typeof(ToolpathingStrategy.DepthReferenceConverter))]
			public ToolpathingStrategy.DepthRelativeLocation RelativeLocation
			{
				get
				{
					return instance.DepthReference;
				}
				set
				{
					instance.DepthReference = value;
				}
			}

			/// <summary>
			/// Read-only entries in the expanded view, recomputed on each read.
			/// </summary>
			[TypeConverter(typeof(ConvertToUnits))]
			[ReadOnly(true)]
			public double MaximumDepthPerPass
			{
				get { return maxDepthPerPass; }
			}

			[TypeConverter(typeof(ConvertToUnits))]
			[ReadOnly(true)]
			public double DepthOfFirstPass
			{
				// The first-pass depth is the absolute starting depth plus one pass's depth.
				// Continuing the example below, 0.05 + 0.086 = 0.136.
				get { return instance.StartingDepthAbsolute + ActualDepthPerPass; }
			}

			[TypeConverter(typeof(ConvertToUnits))]
			[ReadOnly(true)]
			public double ActualDepthPerPass
			{
				// When a cleanup pass is enabled, the cleanup thickness is taken off the total
				// depth; the span below the starting depth is then divided by the pass count.
				// Depth 0.5, cleanup 0.02, start 0.05 and five passes give (0.48 - 0.05) / 5 =
				// 0.086. A reduced depth of zero or less gives 0.
				get
				{
					double depth = Depth;
					if (instance.CleanupPassParameters != null)
					{
						if (instance.CleanupPassParameters.HasCleanupPass)
						{
							depth -= instance.CleanupPassParameters.CleanupPassThickness;
						}
					}
					if (depth <= 0)
					{
						return 0;
					}
					return (depth - instance.StartingDepthAbsolute) / NumberOfPasses;
				}
			}

			/// <summary>
			/// Same text layout as the starting-depth wrapper: relative depth, unit postfix and
			/// parenthesised location. Returns an empty string without a strategy.
			/// </summary>
			public override string ToString()
			{
				if (instance == null) { return String.Empty; }
				return String.Format("{0}{1} {2}", Units.GetNumberString(RelativeDepth, null),
					Units.UnitPostfix, DepthConverter.FormatLocation(RelativeLocation));
			}
		}

		/// <summary>
		/// Outer converter for the Depth row. It converts between the absolute depth the tool
		/// stores and the relative value the user sees and types, using the strategy's
		/// DepthReference and the sheet thickness. Unlike StartingDepthConverter, it returns a
		/// double rather than a wrapper, and on the numeric path a null strategy skips the
		/// conversion.
		/// </summary>
		private sealed class DepthConverter : ExpandableObjectConverter //Is applied to Depth off of DepthWrapper.
		{
			private EngravingStrategy engravingStrategy;

			public DepthConverter(EngravingStrategy strategy)
			{
				engravingStrategy = strategy;
			}

			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string))
				{
					return true;
				}

				return TypeDescriptor.GetConverter(typeof(Double)).CanConvertFrom(context, sourceType);
			}

			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(string))
				{
					return true;
				}

				return TypeDescriptor.GetConverter(typeof(Double)).CanConvertTo(context, destinationType);
			}

			public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
			{
				// Numeric input is treated as relative to the current reference. With a 0.75
				// sheet, -0.25 under FromBottom becomes 0.5, and 0.25 under AboveBottom also
				// becomes 0.5.
				if (TypeDescriptor.GetConverter(typeof(Double)).IsValid(context, value))
				{
					Double depth = 0;
					bool isNumber = true;
					try
					{
						depth = (Double)TypeDescriptor.GetConverter(typeof(Double)).ConvertFrom(context, culture, value);
					}
					catch (Exception ex)
					{
						if ((ex.InnerException != null) && (ex.InnerException is FormatException))
						{
							//If the user types 'test', it's going to be converted to a settings converter, and will throw an exception with another exception with a format exception if couldn't couldn't work.
							isNumber = false;
						}
						else
						{
							throw;
						}
					}

					if (isNumber)
					{
						if (!IsFiniteNumber(depth))
						{
							throw new FormatException("Value is not a number.");
						}
						if (engravingStrategy == null) { return depth; }
						switch (engravingStrategy.DepthReference)
						{
							case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
								return depth + Globals.WorkSheetThickness;
							case ToolpathingStrategy.DepthRelativeLocation.AboveBottom:
								return -depth + Globals.WorkSheetThickness;
							case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
								return depth;
							default:
								throw new InvalidOperationException("Unhandled DepthRelativeLocation.");
						}
					}
				}

				// On the text path, Units.FromUnitString takes the depth from the full text. The
				// location starts at the last '(' or, failing that, at the end of the longest
				// numeric prefix.
				string text = (string)value;
				Double relativeDepth = Units.FromUnitString(text);

				int openIndex = text.LastIndexOf('(');
				if (openIndex < 0)
				{
					// Same longest-prefix split as IsValid when no parentheses are present.
					for (openIndex = text.Length; openIndex > 0 && !IsFiniteNumber(text.Substring(0, openIndex).Trim()); openIndex--) { }
				}
				// If no prefix parses, the index ends at 0 and the whole text is matched against
				// the location patterns.
				string locationText = text.Substring(openIndex).Trim();

				ToolpathingStrategy.DepthRelativeLocation location;
				try { location = ParseLocation(locationText); }
				catch (ArgumentException)
				{
					throw;
				}

				// A typed location replaces the strategy's reference, and the same location then
				// drives the conversion to an absolute depth below.
				if (engravingStrategy.DepthReference != location) { engravingStrategy.DepthReference = location; }

				switch (location)
				{
					case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
						return relativeDepth + Globals.WorkSheetThickness;

					case ToolpathingStrategy.DepthRelativeLocation.AboveBottom:
						return -relativeDepth + Globals.WorkSheetThickness;

					case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
						return relativeDepth;

					default:
						throw new ArgumentException("Value \"" + value.ToString() + "\" is not a valid measurement unit.", "Unit");
				}
			}

			/// <summary>
			/// Renders an absolute depth as relative text. A wrapper uses its own ToString, and
			/// with no strategy the raw value is labelled as measured from the surface. With a 0.75
			/// sheet and a value of 0.5, FromBottom gives -0.25 and AboveBottom gives 0.25.
			/// </summary>
			public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
			{
				if (destinationType == typeof(string))
				{
					DepthWrapperClass wrapper = value as DepthWrapperClass;
					if (wrapper != null) { return wrapper.ToString(); }
					if (engravingStrategy == null) { return value.ToString() + FormatLocation(ToolpathingStrategy.DepthRelativeLocation.FromSurface); }
					switch (engravingStrategy.DepthReference)
					{
						case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
							return ((Double)value - Globals.WorkSheetThickness).ToString() + FormatLocation(ToolpathingStrategy.DepthRelativeLocation.FromBottom);
						case ToolpathingStrategy.DepthRelativeLocation.AboveBottom:
							return ((-(Double)value) + Globals.WorkSheetThickness).ToString() + FormatLocation(ToolpathingStrategy.DepthRelativeLocation.FromBottom); //Confusing, but it's real - if going DOWN, and are depthReferenceAboveBottom, then the way to 'get back' up is depthReferenceFromBottom.
						case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
							return value.ToString() + FormatLocation(ToolpathingStrategy.DepthRelativeLocation.FromSurface);
						default:
							throw new InvalidOperationException("Unhandled DepthRelativeLocation.");
					}
				}

				return TypeDescriptor.GetConverter(typeof(Double)).ConvertTo(context, culture, value, destinationType);
			}

			public override Object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
			{
				return TypeDescriptor.GetConverter(typeof(Double)).CreateInstance(context, propertyValues);
			}

			public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
			{
				return TypeDescriptor.GetConverter(typeof(Double)).GetCreateInstanceSupported(context);
			}

			public override bool GetPropertiesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return false;
			}

			/// <summary>
			/// Same acceptance rules as StartingDepthConverter.IsValid, except that this class's
			/// ParseLocation does not upper-case the text before matching.
			/// </summary>
			public override bool IsValid(ITypeDescriptorContext context, Object value)
			{
				string text = null;
				if (TypeDescriptor.GetConverter(typeof(Double)).IsValid(context, value))
				{
					return IsFiniteNumber(value);
				}
				else
				{
					text = value as string;
				}

				if (text != null)
				{
					for (int length = text.Length; length > 0; length--)
					{
						string numberText = text.Substring(0, length).Trim();
						if (IsFiniteNumber(numberText))
						{
							string locationText = text.Substring(length).Trim();

							ToolpathingStrategy.DepthRelativeLocation location;
							try { location = ParseLocation(locationText); }
							catch (ArgumentException)
							{
								return false;
							}

							switch (location)
							{
								case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
								case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
								case ToolpathingStrategy.DepthRelativeLocation.AboveBottom:
									return true;

								default:
									return false;
							}
						}
					}
				}
				return false;
			}

			/// <summary>
			/// Same finiteness test as in StartingDepthConverter: doubles and convertible values
			/// pass unless they are NaN or infinite.
			/// </summary>
			public static bool IsFiniteNumber(object value)
			{
				Double number;
				if (value is double)
				{
					number = (double)value;
				}
				else
				{
					try
					{
						number = (double)TypeDescriptor.GetConverter(typeof(double)).ConvertFrom(value);
					}
					catch (Exception)
					{
						return false;
					}
				}
				return (!Double.IsInfinity(number) && !Double.IsNaN(number));
			}

			/// <summary>
			/// Matches the text as given, without upper-casing. The regex order must still follow
			/// the enum order, because the match index is cast to the enum.
			/// </summary>
			public static ToolpathingStrategy.DepthRelativeLocation ParseLocation(string text)
			{
				for (int index = 0; index < ToolpathingStrategy.DepthRelativeLocationRegexes.Length; index++)
				{
					if (ToolpathingStrategy.DepthRelativeLocationRegexes[index].IsMatch(text))
					{
						return (ToolpathingStrategy.DepthRelativeLocation)index;
					}
				}
				throw new ArgumentException("Value \"" + text + "\" is not a valid measurement unit.", "Unit");
			}

			/// <summary>
			/// Same " (description)" suffix, with a leading space, as the starting-depth converter.
			/// </summary>
			public static string FormatLocation(ToolpathingStrategy.DepthRelativeLocation location)
			{
				return " (" + ToolpathingStrategy.DepthRelativeLocationDescriptions[(Int32)location] + ")";
			}
		}

		/// <summary>
		/// Presents the strategy's starting depth as a StartingDepthWrapperClass, whatever
		/// component is passed in. SetValue writes back only double values, as the absolute
		/// starting depth; other values are ignored, since StartingDepthConverter has already
		/// written into the strategy. Read-only state, reset and serialization follow the wrapped
		/// descriptor.
		/// </summary>
		private sealed class StartingDepthPropertyDescriptor : PropertyDescriptor
		{
			private EngravingStrategy strategy;
			private PropertyDescriptor baseDescriptor;

			public StartingDepthPropertyDescriptor(EngravingStrategy engravingStrategy, PropertyDescriptor descriptor)
				: base(descriptor)
			{
				strategy = engravingStrategy;
				baseDescriptor = descriptor;
			}

			public override Boolean IsReadOnly
			{
				get { return baseDescriptor.IsReadOnly; }
			}

			public override Type PropertyType
			{
				get { return typeof(StartingDepthWrapperClass); }
			}

			public override object GetValue(object component)
			{
				return strategy.StartingDepthWrapper;
			}

			public override void SetValue(object component, object value)
			{
				if (!(value is double)) { return; }
				strategy.StartingDepthAbsolute = (Double)value;
			}

			public override bool CanResetValue(object component)
			{
				return baseDescriptor.CanResetValue(component);
			}

			public override Type ComponentType
			{
				get { return baseDescriptor.ComponentType; }
			}

			public override void ResetValue(object component)
			{
				baseDescriptor.ResetValue(component);
			}

			public override Boolean ShouldSerializeValue(object component)
			{
				return baseDescriptor.ShouldSerializeValue(component);
			}
		}

		/// <summary>
		/// Wraps the parent descriptor for one strategy, which may be null when no instance was
		/// given; only the property list is customised.
		/// </summary>
		private sealed class EngravingStrategyTypeDescriptor : CustomTypeDescriptor
		{
			private EngravingStrategy strategy;

			public EngravingStrategyTypeDescriptor(ICustomTypeDescriptor parent, EngravingStrategy engravingStrategy)
				: base(parent)
			{
				if (parent == null) { throw new ArgumentNullException("parent"); }
				strategy = engravingStrategy;
			}

			public override PropertyDescriptorCollection GetProperties()
			{
				return GetProperties(null);
			}

			/// <summary>
			/// Walks the parent's properties in order, dropping, replacing or deferring some by
			/// name and engraving type. Deferred groups are appended after the loop in a fixed
			/// order. First come the cleanup feed-rate multiplier and, if enabled, the other
			/// cleanup properties, both only when the tool has a number-of-passes property. Then
			/// come Depth and, with an inlay, the lead-in and lead-out flags, only when the tool is
			/// not a drilling tool.
			/// </summary>
			public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
			{
				PropertyDescriptor property; //Loop variable defined out here for simple debugging.

				List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
				PropertyDescriptorCollection feedRateProperties = new PropertyDescriptorCollection(null);
				PropertyDescriptorCollection cleanupProperties = new PropertyDescriptorCollection(null);
				PropertyDescriptor depthProperty = null;
				PropertyDescriptorCollection leadProperties = new PropertyDescriptorCollection(null);

				// Cleanup properties are shown only when the strategy has a cleanup pass and is
				// not a diamond cut.
				bool showCleanupPass = (strategy != null) && (strategy.CleanupPassParameters != null) && (strategy.CleanupPassParameters.HasCleanupPass);

				if (strategy != null && strategy.EngravingType == EngravingType.DiamondCut)
				{
					showCleanupPass = false;
				}

				bool showLeads = (strategy != null) && (strategy.HasInlay);

				foreach (PropertyDescriptor descriptor in base.GetProperties(attributes))
				{
					property = descriptor;
					switch (property.Name)
					{
						case "PriorityOrder":
						case "PassNumber":
						case "NumberOfPasses":

							break; //Hide this.
						case "SurfacezRapidDistance":

							if (strategy != null && strategy.EngravingType == EngravingType.DiamondCut) { properties.Add(property); }
							break;

						case "Tool":

							// The tool's own properties are flattened into this list through
							// NestedFieldPropertyDescriptor, so the grid edits the tool in place.
							// A few are skipped, and Depth is replaced by the relative-depth
							// descriptor.
							if (strategy != null)
							{
								object tool = property.GetValue(strategy);
								if (tool != null)
								{
									foreach (PropertyDescriptor toolProperty in TypeDescriptor.GetProvider(tool).GetTypeDescriptor(tool).GetProperties(attributes))
									{
										if (toolProperty.Name == ToolParameter.RampLeadin.Name ||
											toolProperty.Name == ToolParameter.Overburn.Name) { continue; }
										else if (toolProperty.Name == ToolParameter.ToolNumber.Name)
										{
											NestedFieldPropertyDescriptor toolNumberProperty = new NestedFieldPropertyDescriptor(property.PropertyType, property.GetValue(strategy), toolProperty);
											toolNumberProperty.OuterTypeConverter = new ToolNumberConverter(); //This will allow the drop-down menu to be hidden without changing the engraving strategy.
											properties.Add(toolNumberProperty);
											continue;
										}
										else if (toolProperty.Name == ToolParameter.Depth.Name)
										{
											properties.Add(new DepthPropertyDescriptor(strategy, toolProperty));
											continue;
										}
										else if (toolProperty.Name == ToolParameter.HasLeadin.Name ||
											toolProperty.Name == ToolParameter.HasLeadout.Name) { continue; }
										else if (toolProperty.Name == ToolParameter.SharpCorners.Name &&
											strategy.EngravingType == EngravingType.DiamondCut) { continue; }
										else if (toolProperty.Name == ToolParameter.MaxCornerLength.Name &&
											strategy.EngravingType == EngravingType.DiamondCut) { continue; }
										else if (toolProperty.Name == ToolParameter.ContinuousSpiral.Name) { continue; }

										properties.Add(new NestedFieldPropertyDescriptor(property.PropertyType, property.GetValue(strategy), toolProperty));
									}
								}
							}
							break;

						case "PerformOnSingleZPlane":

							if (strategy != null && strategy.EngravingPattern.ToString() == "Local_XY_Plane") { properties.Add(property); }
							break;

						case "RampedEngraving":
							if (strategy != null && strategy.HasRamping) { properties.Add(property); }
							break;

						case "CleanupParameters":

							// && binds tighter than ||, so this breaks both for diamond cuts and
							// for a null strategy.
							if (strategy != null && strategy.EngravingType == EngravingType.DiamondCut ||
								strategy == null) { break; }

							object cleanupParameters = property.GetValue(strategy);
							if (cleanupParameters != null)
							{
								foreach (PropertyDescriptor cleanupProperty in TypeDescriptor.GetProvider(cleanupParameters).GetTypeDescriptor(cleanupParameters).GetProperties(attributes))
								{
									switch (cleanupProperty.Name)
									{
										case "CleanupPassThickness":

											break; //This is hidden elsewhere (after the number of passes).

										case "CleanupPassXYFeedRateMultiplyer":

											// The feed-rate multiplier is held back so it can be
											// appended after the loop.
											feedRateProperties.Add(new NestedFieldPropertyDescriptor(property.PropertyType, property.GetValue(strategy), cleanupProperty));
											break;

										default:

											cleanupProperties.Add(new NestedFieldPropertyDescriptor(property.PropertyType, property.GetValue(strategy), cleanupProperty));
											break;
									}
								}
							}
							break;

						case "Depth":

							if (strategy != null && strategy.EngravingType == EngravingType.DiamondCut) { break; }

							// Held back so that Depth can be appended near the end of the list.
							depthProperty = property;
							break;

						case "HasLeadin":
						case "HasLeadout":

							// Also deferred; these are added later only when the strategy has an
							// inlay.
							leadProperties.Add(property);
							break;

						case "InitialzRapidDistance":

							if (strategy != null && strategy.EngravingType == EngravingType.DiamondCut) { break; }

							properties.Add(property);
							break;

						case "ToolPathingStrategyEmbeddablePropertyCollection":
							if (strategy != null && strategy.EngravingType == EngravingType.DiamondCut)
							{
								// For diamond cuts, the collection is shown only if it carries a
								// CustomAttribute, and then with that attribute's description and
								// display name.
								CustomAttribute customAttribute = (CustomAttribute)property.Attributes[typeof(CustomAttribute)];
								// If there is a description attribute, create a new propertydescriptor that has custom description.
								if (customAttribute != null)
								{
									// Add our new decorated propertydescriptor to the target collection.
									properties.Add(new CustomDescriptionPropertyDescriptor(property, customAttribute.Description, customAttribute.DisplayName));
								}
								break;
							}

							properties.Add(property);
							break;

						case "ToolIndexGroupNumber":
							// Shown only for tools that have a Depth property.
							if (strategy != null && strategy.Tool != null &&
								strategy.Tool.GetType().GetProperty(ToolParameter.Depth.Name) != null)
								properties.Add(property);
							break;

						default:

							properties.Add(property);
							break;
					}
				}

				if (strategy != null)
				{
					if (strategy.Tool.GetType().GetProperty(ToolParameter.NumberOfPasses.Name) != null)
					{
						foreach (PropertyDescriptor feedRateProperty in feedRateProperties) { properties.Add(feedRateProperty); }

						if (showCleanupPass)
						{
							foreach (PropertyDescriptor cleanupProperty in cleanupProperties) { properties.Add(cleanupProperty); }
						}
					}
					if (strategy.Tool.GetType().GetProperty(ToolParameter.IsDrillingTool.Name) == null &&
						depthProperty != null)
					{
						properties.Add(depthProperty);
						if (showLeads)
						{
							foreach (PropertyDescriptor leadProperty in leadProperties) { properties.Add(leadProperty); }
						}
					}
				}

				return new PropertyDescriptorCollection(properties.ToArray());
			}
		}

		/// <summary>
		/// Descriptor for the tool's Depth. Its value is a fresh DepthWrapperClass, and its outer
		/// converter is a DepthConverter bound to the strategy; writes go through the base
		/// descriptor to the tool.
		/// </summary>
		private sealed class DepthPropertyDescriptor : NestedFieldPropertyDescriptor
		{
			private EngravingStrategy strategy;

			public DepthPropertyDescriptor(EngravingStrategy engravingStrategy, PropertyDescriptor descriptor)
				: base(typeof(Double), engravingStrategy.Tool, descriptor)
			{
				strategy = engravingStrategy;
				OuterTypeConverter = new EngravingStrategyTypeDescriptionProvider.DepthConverter(engravingStrategy);
			}

			public override Boolean IsReadOnly
			{
				get { return base.IsReadOnly; }
			}

			public override Type PropertyType
			{
				get { return typeof(DepthWrapperClass); }
			}

			/// <summary>
			/// A new wrapper is built on each read, so MaximumDepthPerPass is read from the tool
			/// again whenever the grid asks.
			/// </summary>
			public override object GetValue(object component)
			{
				return new DepthWrapperClass(strategy);
			}

			public override void SetValue(object component, object value)
			{
				base.SetValue(component, value);
			}
		}
	}
}
