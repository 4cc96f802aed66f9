/*
 * Provides the property list that a property browser shows for a ToolpathingStrategy, built fresh
 * from the strategy's current modes and tools each time it is asked for. The default descriptors
 * come from the previously registered provider. CustomTypeDescriptor then hides rows that do not
 * apply and flattens the main tool, prepiercing tool, lead-in, lead-out and cleanup-pass objects
 * into the strategy's own list. It also swaps each tool Depth row for an expandable wrapper.
 * Building that list also writes to the strategy: it creates missing helper objects and switches
 * off settings the current mode cannot use. DepthConverter and DepthWrapperClass map a tool's
 * stored Depth to a value relative to a chosen reference using Globals.WorkSheetThickness.
 * StartingDepthConverter and StartingDepthWrapperClass do the same job for the starting depth
 * through the strategy's StartingDepth members.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using CaldaRen;
using System.Collections.Generic;

namespace SettingsData.Toolpathing
{
    /// <summary>
    /// GetTypeDescriptor returns a new CustomTypeDescriptor on every call, so the visible rows
    /// always follow the strategy's state at the moment the browser asks, not when the provider was
    /// made.
    /// </summary>
    public class ToolpathingStrategyTypeDescriptionProvider
        : TypeDescriptionProvider
    {
        /// <summary>
        /// Provider that was in place for ToolpathingStrategy when the constructor ran; it supplies
        /// the default descriptor that CustomTypeDescriptor filters and extends.
        /// </summary>
        private TypeDescriptionProvider _baseTypeDescriptionProvider;

        public ToolpathingStrategyTypeDescriptionProvider()
        {
            // Taken once and kept, so the default descriptor always comes from the provider that
            // existed at construction rather than from a fresh TypeDescriptor lookup on each call.
            _baseTypeDescriptionProvider = TypeDescriptor.GetProvider(typeof(ToolpathingStrategy));
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // The cast is direct, so a non-strategy instance throws InvalidCastException. A null
            // instance, as for a type-level query, yields a descriptor with a null strategy, for
            // which every mode flag in GetProperties is false.
            return new CustomTypeDescriptor(
                _baseTypeDescriptionProvider.GetTypeDescriptor(objectType, instance),
                (ToolpathingStrategy)instance);
        }

        /// <summary>
        /// Stands in for a tool's Depth row, on the prepiercing tool or the main tool. It is
        /// read-only and its value is an expandable DepthWrapperClass, whose child rows are where
        /// the depth, reference and pass figures are edited.
        /// </summary>
        private sealed class PrepiercingDepthPropertyDescriptor 
            : NestedFieldPropertyDescriptor
        {
            ToolpathingStrategy _strategy;
            bool _isPrepiercing;

            /// <summary>
            /// The nested component is PrepiercingTool or MainTool according to isPrepiercing. The
            /// same flag goes to the converter and to every wrapper made by GetValue, so all three
            /// read the same tool and the same depth reference.
            /// </summary>
            public PrepiercingDepthPropertyDescriptor(
                ToolpathingStrategy strategy, PropertyDescriptor descriptor, bool isPrepiercing)
                : base(typeof(double), (isPrepiercing ? strategy.PrepiercingTool : strategy.MainTool), descriptor)
            {
                _strategy = strategy;
                _isPrepiercing = isPrepiercing;

                //  Set the depth converter for this depth property
                OuterTypeConverter = new DepthConverter(strategy, isPrepiercing);
            }

            /// <summary>
            /// Always true: changes go through the wrapper's child properties, and SetValue below
            /// drops any value given to the row itself.
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            public override Type PropertyType
            {
                get
                {
                    return typeof(DepthWrapperClass);
                }
            }

            /// <summary>
            /// A new wrapper is built on every read, so the maximum depth per pass it copies from
            /// the tool in its constructor matches the tool at the time of the read.
            /// </summary>
            public override object GetValue(object component)
            {
                return new DepthWrapperClass(_strategy, _isPrepiercing);
            }

            public override void SetValue(object component, object value)
            {
                //  Don't set the value, it can only be set in the wrapper class (which is read-only anyway)
            }
        }

        /// <summary>
        /// Converts between text and the strategy's starting depth. Unlike DepthConverter, it finds
        /// the strategy through context.Instance, so it also works when TypeConverterAttribute
        /// builds it with no strategy. ConvertFrom, and ConvertTo for non-wrapper values, therefore
        /// need a context whose Instance is the ToolpathingStrategy itself.
        /// </summary>
        internal sealed class StartingDepthConverter : ExpandableObjectConverter
        {
            private ToolpathingStrategy _strategy;

            public StartingDepthConverter(ToolpathingStrategy strategy)
            {
                _strategy = strategy;
            }

            // TypeConverterAttribute makes its converter through this constructor.
            public StartingDepthConverter()
            {
            }

            /// <summary>
            /// Text is always accepted because ConvertFrom can parse a number followed by a
            /// reference; any other source type is accepted exactly when the double converter
            /// accepts it.
            /// </summary>
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                {
                    return true;
                }
                return TypeDescriptor.GetConverter(typeof(double)).CanConvertFrom(context, sourceType);
            }

            /// <summary>
            /// String is always a target because ConvertTo formats wrappers and the strategy's own
            /// values; other targets are left to the double converter.
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(string))
                {
                    return true;
                }
                return TypeDescriptor.GetConverter(typeof(double)).CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Returns the strategy's StartingDepthWrapper, not a number, after writing to the
            /// strategy. A conversion therefore changes StartingDepthRelative and, for text with a
            /// reference, StartingDepthReference as a side effect.
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                var strategy = (ToolpathingStrategy)context.Instance;

                // A plain number takes this short path and keeps the current reference; anything
                // the double converter rejects falls through to the number-plus-reference parser
                // below.
                if (TypeDescriptor.GetConverter(typeof(double)).IsValid(context, value))
                {
                    double number = 0.0;
                    bool isNumber = false;
                    // The double converter reports a parse failure as an exception whose
                    // InnerException is a FormatException. That case is swallowed so the value is
                    // parsed as text below, while any other failure is rethrown.
                    try
                    {
                        number = (double)TypeDescriptor.GetConverter(typeof(double)).ConvertFrom(context, culture, value);
                        isNumber = true;
                    }
                    catch (Exception ex)
                    {
                        if (!(ex.InnerException is FormatException))
                        {
                            throw;
                        }
                    }

                    if (isNumber)
                    {
                        // Infinity and NaN can be produced by the double converter but are refused
                        // here with a FormatException.
                        if (!IsValidDouble(number))
                        {
                            throw new FormatException("The value is not a valid number.");
                        }
                        // The number is passed through Units.toMM before it is stored, whereas the
                        // text path below stores the result of Units.FromUnitString as it is.
                        strategy.StartingDepthRelative = Units.toMM(number);
                        return strategy.StartingDepthWrapper;
                    }
                }

                //  Parse the text as a number followed by the depth reference
                string text = ((string)value).Trim();
                // Units.FromUnitString is given the whole trimmed text, reference part included;
                // the reference is then located separately below.
                double depth = Units.FromUnitString(text);
                // With a bracket, everything from the last '(' to the end is treated as the
                // reference. For example, in "2.5 (x)" the text "(x)" is matched against the
                // reference patterns.
                int bracketIndex = text.LastIndexOf('(');
                if (bracketIndex >= 0)
                {
                    var location = ParseDepthRelativeLocation(text.Substring(bracketIndex).Trim());
                    // The reference is assigned only when it differs, so the
                    // StartingDepthReference setter does not run for an unchanged value.
                    if (strategy.StartingDepthReference != location)
                    {
                        strategy.StartingDepthReference = location;
                    }
                }
                else
                {
                    // Without a bracket, the scan skips leading whitespace, digits and dots and
                    // treats the rest as the reference. For "3.5 abc" it stops at 'a' and parses
                    // "abc". A leading '-' or any other character stops the scan at index 0, so
                    // the whole text goes to ParseDepthRelativeLocation. Text made only of digits,
                    // dots and spaces leaves the reference unchanged.
                    int index = 0;
                    while (index < text.Length && (char.IsWhiteSpace(text[index]) || char.IsDigit(text[index]) || text[index] == '.'))
                    {
                        index++;
                    }
                    if (index < text.Length)
                    {
                        var location = ParseDepthRelativeLocation(text.Substring(index).Trim());
                        if (strategy.StartingDepthReference != location)
                        {
                            strategy.StartingDepthReference = location;
                        }
                    }
                }

                // Written last, after any reference change, so text whose reference part fails to
                // parse throws ArgumentException and leaves the starting depth as it was.
                strategy.StartingDepthRelative = depth;
                return strategy.StartingDepthWrapper;
            }

            /// <summary>
            /// A wrapper formats itself through its ToString. Any other value is ignored, and the
            /// text is built from the strategy in context.Instance: raw StartingDepthRelative with
            /// default formatting and no unit postfix, then the bracketed reference.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(string))
                {
                    var wrapper = value as StartingDepthWrapperClass;
                    if (wrapper != null)
                    {
                        return wrapper.ToString();
                    }

                    var strategy = (ToolpathingStrategy)context.Instance;
                    return strategy.StartingDepthRelative.ToString() + DepthConverter.DepthRelativeLocationToString(strategy.StartingDepthReference);
                }
                return TypeDescriptor.GetConverter(typeof(double)).ConvertTo(context, culture, value, destinationType);
            }

            /// <summary>
            /// Instance creation follows the double converter. GetPropertiesSupported returning
            /// true lets ExpandableObjectConverter list the wrapper's public properties as child
            /// rows.
            /// </summary>
            public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
            {
                return TypeDescriptor.GetConverter(typeof(double)).CreateInstance(context, propertyValues);
            }

            public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
            {
                return TypeDescriptor.GetConverter(typeof(double)).GetCreateInstanceSupported(context);
            }

            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// No list of standard values is offered, so the row is edited as free text or through
            /// its child rows.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return false;
            }

            /// <summary>
            /// Valid input is either a finite number, or text made of a finite number followed by a
            /// reference that ParseDepthRelativeLocation recognises as one of the three handled
            /// locations.
            /// </summary>
            public override bool IsValid(ITypeDescriptorContext context, object value)
            {
                if (TypeDescriptor.GetConverter(typeof(double)).IsValid(context, value))
                {
                    return IsValidDouble(value);
                }

                string text = value as string;
                if (text == null)
                {
                    return false;
                }

                // Prefixes are tried from longest to shortest, and the first one that trims to a
                // finite number decides the result; shorter prefixes are not tried after that. For
                // "4.0 X", "4.0 X" fails, then "4.0 " trims to "4.0", and "X" must then name a
                // reference, or the result is false.
                for (int length = text.Length; length > 0; length--)
                {
                    string numberText = text.Substring(0, length).Trim();
                    if (IsValidDouble(numberText))
                    {
                        ToolpathingStrategy.DepthRelativeLocation location;
                        try
                        {
                            // The remainder is cut from the untrimmed text, so any space between
                            // the number and the reference is removed by this Trim.
                            location = ParseDepthRelativeLocation(text.Substring(length).Trim());
                        }
                        catch (ArgumentException)
                        {
                            return false;
                        }

                        // Only these three locations count as valid; any other value the index
                        // cast in ParseDepthRelativeLocation could yield is reported invalid.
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

                return false;
            }

            /// <summary>
            /// A double is used directly. Other values go through the double converter with its
            /// default culture, and any exception means false. A value that converts to NaN or to
            /// either infinity is also false.
            /// </summary>
            public static bool IsValidDouble(object value)
            {
                double number;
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
                return !double.IsInfinity(number) && !double.IsNaN(number);
            }

            /// <summary>
            /// Upper-cases the text and returns the enum value whose number equals the index of the
            /// first matching pattern in DepthRelativeLocationRegexes. That array must therefore
            /// follow the enum's order, and earlier patterns win when several match. No match
            /// throws ArgumentException with the upper-cased text.
            /// </summary>
            public static ToolpathingStrategy.DepthRelativeLocation ParseDepthRelativeLocation(string text)
            {
                text = text.ToUpper();
                for (int index = 0; index < ToolpathingStrategy.DepthRelativeLocationRegexes.Length; index++)
                {
                    if (ToolpathingStrategy.DepthRelativeLocationRegexes[index].IsMatch(text))
                    {
                        return (ToolpathingStrategy.DepthRelativeLocation)index;
                    }
                }
                throw new ArgumentException("Unknown depth reference '" + text + "'.", "value");
            }

            /// <summary>
            /// Indexes DepthRelativeLocationDescriptions by the enum's number, so that array
            /// follows the same order. The result begins with a space, as in " (text)", ready to be
            /// appended after a number.
            /// </summary>
            public static string DepthRelativeLocationToString(ToolpathingStrategy.DepthRelativeLocation location)
            {
                return " (" + ToolpathingStrategy.DepthRelativeLocationDescriptions[(int)location] + ")";
            }
        }

        /// <summary>
        /// Presents a property as the strategy's StartingDepthWrapper. Reads ignore the component
        /// passed in and always return the wrapper of the strategy given to the constructor.
        /// </summary>
        private sealed class DepthPropertyDescriptor : PropertyDescriptor
        {
            private PropertyDescriptor _descriptor;
            private ToolpathingStrategy _strategy;

            #region Constructors

            /// <summary>
            /// base(descriptor) copies the wrapped descriptor's name and attributes; the wrapped
            /// descriptor is also kept for forwarding read-only state, reset, serialization and
            /// component type.
            /// </summary>
            public DepthPropertyDescriptor(ToolpathingStrategy strategy, PropertyDescriptor descriptor)
                : base(descriptor)
            {
                _strategy = strategy;
                _descriptor = descriptor;
            }

            #endregion

            #region Properties

            /// <summary>
            /// Read-only exactly when the wrapped property is.
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    return _descriptor.IsReadOnly;
                }
            }

            public override Type PropertyType
            {
                get
                {
                    return typeof(StartingDepthWrapperClass);
                }
            }

            #endregion

            #region Methods

            public override object GetValue(object component)
            {
                return _strategy.StartingDepthWrapper;
            }

            /// <summary>
            /// Only a double is applied, and it is written to StartingDepthAbsolute; wrapper
            /// objects, text and every other value are dropped without error.
            /// </summary>
            public override void SetValue(object component, object value)
            {
                if (value is double)
                {
                    _strategy.StartingDepthAbsolute = (double)value;
                }
            }

            #region Overridden Methods
            //  Forwarded methods

            public override bool CanResetValue(object component)
            {
                // Reset, serialization and component type follow the wrapped descriptor, so
                // default and reset behaviour come from the underlying property.
                return _descriptor.CanResetValue(component);
            }

            public override Type ComponentType
            {
                get { return _descriptor.ComponentType; }
            }

            public override void ResetValue(object component)
            {
                _descriptor.ResetValue(component);
            }

            public override bool ShouldSerializeValue(object component)
            {
                return _descriptor.ShouldSerializeValue(component);
            }

            #endregion

            #endregion
        }

        /// <summary>
        /// Produces the strategy's property list on each GetProperties call from the parent
        /// descriptor's defaults, choosing rows from the strategy's current modes and main tool.
        /// </summary>
        private sealed class CustomTypeDescriptor : System.ComponentModel.CustomTypeDescriptor
        {
            /// <summary>
            /// Null when the descriptor was requested for the type rather than for an instance.
            /// </summary>
            private ToolpathingStrategy _strategy;

            public CustomTypeDescriptor(ICustomTypeDescriptor parent, ToolpathingStrategy strategy)
                : base(parent)
            {
                if (parent == null) { throw new ArgumentNullException("parent"); }
                _strategy = strategy;
            }

            /// <summary>
            /// Equivalent to GetProperties(null): no attribute filter is applied to the defaults or
            /// to the nested tool, lead and cleanup descriptors.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }

            /// <summary>
            /// Treats a tool as an arc tool when the main tool's runtime type has a public property
            /// named ToolParameter.ArcVolts.Name. The property's value is never read, and a null
            /// main tool counts as not arc.
            /// </summary>
            private static bool UsesArc(ToolpathingStrategy strategy)
            {
                if (strategy == null) { throw new ArgumentNullException("strategy"); }

                var prop =  strategy.MainTool != null ?
                            strategy.MainTool.GetType().GetProperty(ToolParameter.ArcVolts.Name) :
                            null;
                if (prop == null) { return false; }
                return true;
            }
            /// <summary>
            /// The same reflection test with ToolParameter.VCut.Name. It is independent of UsesArc,
            /// so a tool type with both properties counts as both.
            /// </summary>
            private static bool IsWaterjet(ToolpathingStrategy strategy)
            {
                if (strategy == null) { throw new ArgumentNullException("strategy"); }

                var prop = strategy.MainTool != null ?
                            strategy.MainTool.GetType().GetProperty(ToolParameter.VCut.Name) :
                            null;
                if (prop == null)
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Runs in stages. It derives the mode flags, writes back to the strategy any setting
            /// those flags rule out, then filters and expands the parent's descriptors. It then
            /// appends lead-in, lead-out and cleanup rows, and finally relabels rows for thread
            /// milling. With a null _strategy every flag is false, so only descriptors reaching the
            /// default case are returned.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
            {
                PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);

                bool isArc = _strategy != null && UsesArc(_strategy);
                bool isWaterjet = _strategy != null && IsWaterjet(_strategy);
                // Mill perimeter means none of text, drill point or thread milling; PreParameters
                // and the framing rows are shown only in this mode.
                bool isMillPerimeter = _strategy != null &&
                    !_strategy.TextToolPathing &&
                    !_strategy.DrillPointToolPathing &&
                    !_strategy.ThreadMilling;
                // Framing counts only when bridges are already being placed automatically in mill
                // perimeter mode.
                bool isFramingRelevant = isMillPerimeter && _strategy.AutoPlaceBridges;
                // A preparation tool applies outside text and drill point modes and never to
                // waterjet tools; the block below also clears it for thread milling tools that cut
                // outside the mill.
                bool isToolRequired = _strategy != null && (
                    !_strategy.TextToolPathing && !_strategy.DrillPointToolPathing) && !isWaterjet;
                #region Determine if the thread milling tool cuts outside the mill

                if (isToolRequired && (_strategy.ThreadMilling && _strategy.MainTool != null))
                {
                    var cutOutsideToolType = false;

                    // CutOutsideMill is read by reflection on the main tool. true.Equals makes a
                    // missing property, a null value or any non-true value count as false.
                    var cutOutsideMillParameterInfo = _strategy.MainTool.GetType().GetProperty(ToolParameter.CutOutsideMill.Name);

                    if (cutOutsideMillParameterInfo != null)
                    {
                        cutOutsideToolType = true.Equals(cutOutsideMillParameterInfo.GetValue(_strategy.MainTool, null));
                    }
                    if (cutOutsideToolType)
                    {
                        isToolRequired = false;
                    }
                }

                #endregion

                // HasPrePiercing is honoured only while a preparation tool is required.
                bool isPreRequired = isToolRequired && _strategy.HasPrePiercing;
                bool isMillingToolRequired = _strategy != null && (
                    !_strategy.TextToolPathing && !_strategy.DrillPointToolPathing);
                // True only when ToolpathOpenContours is already set and the mode is neither text
                // nor drill point.
                bool isclosedContour = _strategy != null && (_strategy.ToolpathOpenContours && 
                    !_strategy.TextToolPathing && !_strategy.DrillPointToolPathing);
                // Same test as isToolRequired before the cut-outside-mill adjustment; it decides
                // whether any cleanup pass rows appear.
                bool voronoiToolSelected = _strategy != null && (
                    !_strategy.TextToolPathing && !_strategy.DrillPointToolPathing && !isWaterjet);
                // CornerRampAngle and Parameters need a main tool whose type has a Depth property,
                // outside drill point mode.
                bool hasDepth = _strategy != null && _strategy.MainTool != null &&
                    _strategy.MainTool.GetType().GetProperty(ToolParameter.Depth.Name) != null &&
                    !_strategy.DrillPointToolPathing;
                // CleanupPassParameters, Leadin and Leadout are created here when null, so the
                // code below can read them without null checks; merely listing properties can
                // therefore add these objects to the strategy.
                if (_strategy != null && _strategy.CleanupPassParameters == null)
                {
                    _strategy.CleanupPassParameters = new CleanupPassParameters();
                }
                // voronoiToolSelected is false whenever _strategy is null, and && stops before
                // CleanupPassParameters is read.
                bool isCleanupPassRequired = 
                    voronoiToolSelected &&
                    _strategy.CleanupPassParameters.HasCleanupPass;
                // Inlay is never possible with arc, waterjet or thread milling tools, nor in text
                // or drill point modes.
                bool isInlayRequired = _strategy != null &&
                    !_strategy.TextToolPathing && !_strategy.DrillPointToolPathing &&
                    !isArc && !isWaterjet && !_strategy.ThreadMilling;
                bool isInlayRelevant = isInlayRequired && _strategy.HasInlay;
                // Lead-in rows appear only for a main tool whose type has a HasLeadin property;
                // the lead-out test below does the same with HasLeadout.
                bool isLeadInRequired = _strategy != null && (
                    !_strategy.TextToolPathing && !_strategy.DrillPointToolPathing &&
                    _strategy.MainTool != null && _strategy.MainTool.GetType().GetProperty(ToolParameter.HasLeadin.Name) != null);
                if (_strategy != null && _strategy.Leadin == null)
                {
                    _strategy.Leadin = new LeadinParameters();
                }
                // Lead-in matters only when its Type is not LeadinType.None; Leadout uses the same
                // LeadinType enum.
                bool isLeadInRelevant = isLeadInRequired && _strategy.Leadin.Type != LeadinType.None;
                bool isLeadOutRequired = _strategy != null && (
                    !_strategy.TextToolPathing && !_strategy.DrillPointToolPathing &&
                    _strategy.MainTool != null && _strategy.MainTool.GetType().GetProperty(ToolParameter.HasLeadout.Name) != null);
                if (_strategy != null && _strategy.Leadout == null)
                {
                    _strategy.Leadout = new LeadoutParameters();
                }
                bool isLeadOutRelevant = isLeadOutRequired && _strategy.Leadout.Type != LeadinType.None;

                // Every flag written back here is the stored setting ANDed with mode conditions,
                // so these writes can only switch a setting off, never on. For example,
                // AutoPlaceBridges set while in text mode gives isFramingRelevant false, and the
                // setting is cleared. Each write is guarded so setters run only on change, except
                // the lead types, which are set to None whenever they are not relevant.
                if (_strategy != null)
                {
                    if (isFramingRelevant != _strategy.AutoPlaceBridges)
                    {
                        _strategy.AutoPlaceBridges = isFramingRelevant;
                    }
                    if (isPreRequired != _strategy.HasPrePiercing)
                    {
                        _strategy.HasPrePiercing = isPreRequired;
                    }
                    if (isclosedContour != _strategy.ToolpathOpenContours)
                    {
                        _strategy.ToolpathOpenContours = isclosedContour;
                    }
                    // Centre line engraving forces OpenContourOffset to Centre each time
                    // properties are listed, whatever the other flags are.
                    if (_strategy != null && _strategy.CentreLineEngraving)
                    {
                        _strategy.OpenContourOffset = ToolpathOffset.Centre;
                    }
                    if (isCleanupPassRequired != _strategy.CleanupPassParameters.HasCleanupPass)
                    {
                        _strategy.CleanupPassParameters.HasCleanupPass = isCleanupPassRequired;
                    }
                    if (isInlayRelevant != _strategy.HasInlay)
                    {
                        _strategy.HasInlay = isInlayRelevant;
                    }
                    if (!isLeadInRelevant)
                    {
                        _strategy.Leadin.Type = LeadinType.None;
                    }
                    if (!isLeadOutRelevant)
                    {
                        _strategy.Leadout.Type = LeadinType.None;
                    }
                }


                // Each case either adds the descriptor and breaks, or uses continue to drop it and
                // move to the next default descriptor; names that no case matches pass through
                // unchanged.
                foreach (PropertyDescriptor pd in base.GetProperties(attributes))
                {

                    string pdName = pd.Name;
                    switch (pdName)
                    {
                        // Shown only in mill perimeter mode.
                        case "PreParameters":
                            if (!isMillPerimeter)
                            {
                                continue;
                            }
                            properties.Add(pd);
                            break;
                        // Both framing rows need isFramingRelevant. Because that flag has already
                        // cleared AutoPlaceBridges when framing cannot apply, hiding these rows
                        // never hides a true setting.
                        case "AutoFrameCornersNumber":
                        case nameof(ToolpathingStrategy.AutoPlaceBridges):
                            if (!isFramingRelevant)
                            {
                                continue;
                            }
                            properties.Add(pd);
                            break;
                        // Both rows need a main tool with a Depth property outside drill point
                        // mode.
                        case "CornerRampAngle":
                        case "Parameters":
                            if (!hasDepth)
                            {
                                continue;
                            }
                            properties.Add(pd);
                            break;
                        // Shown only for thread milling with prepiercing; isPreRequired being true
                        // also guarantees that _strategy is not null when ThreadMilling is read.
                        case "PreThreadCutOutsideMillDiameterAdjustment":
                            if (!isPreRequired || !_strategy.ThreadMilling)
                            {
                                continue;
                            }
                            else
                            {
                                properties.Add(pd);
                            }
                            break;
                        // For thread milling the row is wrapped so it moves into the thread
                        // milling category under its own display name; the property behind it is
                        // the same.
                        case "PreparationSpeedChange":
                            if (!isToolRequired)
                            {
                                continue;
                            }
                            if (_strategy != null && _strategy.ThreadMilling)
                            {
                                var newPd = new OverridablePropertyDescriptor(pd);
                                newPd.OverrideCategory(Strings.ToolpathingDialog_ParameterCategory_ThreadMilling);
                                newPd.OverrideDisplayName(Strings.ToolpathingDialog_ParameterCategory_ThreadMilling_PreparationSpeedChangeDisplayName);
                                properties.Add(newPd);
                            }
                            else
                            {
                                properties.Add(pd);
                            }
                            break;
                        // The PrepiercingTool row itself is never added. When prepiercing applies
                        // outside thread milling, the tool's own properties are listed in its
                        // place, so thread milling with prepiercing shows no prepiercing tool rows
                        // here.
                        case nameof(ToolpathingStrategy.PrepiercingTool):
                            if (!isPreRequired)
                            {
                                continue;
                            }
                            else
                            {
                                if (_strategy != null && !_strategy.ThreadMilling)
                                {
                                    if (_strategy != null && _strategy.PrepiercingTool != null)
                                    {
                                        // Uses the provider for the tool instance, so any
                                        // per-instance descriptors of the tool are included, and
                                        // the same attribute filter is applied to them.
                                        var provider = TypeDescriptor.GetProvider(_strategy.PrepiercingTool)
                                                                     .GetTypeDescriptor(_strategy.PrepiercingTool);
                                        foreach (PropertyDescriptor descriptor in provider.GetProperties(attributes))
                                        {
                                            if (descriptor.Name != ToolParameter.ContinuousSpiral.Name)
                                            {
                                                // The prepiercing tool's Depth becomes the
                                                // expandable depth wrapper tied to the prepiercing
                                                // tool and PrepiercingDepthReference;
                                                // ContinuousSpiral, the two offsets and the minimum
                                                // corner angle are left out.
                                                if (descriptor.Name == ToolParameter.Depth.Name)
                                                {
                                                    properties.Add(new PrepiercingDepthPropertyDescriptor(
                                                        _strategy,
                                                        descriptor,
                                                        true));
                                                }
                                                else if ((descriptor.Name == ToolParameter.LeadingOffset.Name) ||
                                                         (descriptor.Name == ToolParameter.TrailingOffset.Name) ||
                                                         (descriptor.Name == ToolParameter.MinimumCornerAngle.Name))
                                                {
                                                    //  Ignore the leading offset, trailing offset and minimum corner angle
                                                }
                                                else
                                                {
                                                    //  Nested properties
                                                    properties.Add(new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.PrepiercingTool, descriptor));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        // Shown only while prepiercing applies.
                        case "PreAutoPlaceSegments":
                            if (!isPreRequired)
                            {
                                continue;
                            }
                            properties.Add(pd);
                            break;
                        // Unlike the preparation tool flag, isMillingToolRequired still holds for
                        // waterjet and thread milling tools, so this row stays visible for them.
                        case "PreStepOut":
                            if (!isMillingToolRequired)
                            {
                                continue;
                            }
                            properties.Add(pd);
                            break;
                        // Also dropped under centre line engraving.
                        case "ClosePreConnectContours":
                            if (!isMillingToolRequired)
                            {
                                continue;
                            }
                            if (!(_strategy.CentreLineEngraving))
                            {
                                properties.Add(pd);
                            }
                            break;
                        // Flattens the main tool's properties into the list in place of the
                        // MainTool row. Several rows that are hidden for a mode are also reset on
                        // the tool, so a hidden setting is not left switched on.
                        case nameof(ToolpathingStrategy.MainTool):
                            if (_strategy == null || _strategy.MainTool == null) { continue; }

                            // A tool type with an IsThreadMillingTool property holds back its
                            // cut-in depth and taper angle rows in threadMillingProperties. They
                            // are appended after the loop only if the tool's ThreadHasTaper is
                            // true.
                            bool isThreadMillingTool = null != _strategy.MainTool.GetType().GetProperty(ToolParameter.IsThreadMillingTool.Name);
                            List<PropertyDescriptor> threadMillingProperties = new List<PropertyDescriptor>();

                            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProvider(_strategy.MainTool)
                                                                                    .GetTypeDescriptor(_strategy.MainTool)
                                                                                    .GetProperties(attributes))
                            {
                                if (descriptor.Name != ToolParameter.ContinuousSpiral.Name)
                                {
                                    // The main tool's Depth becomes the expandable depth wrapper
                                    // tied to the main tool and DepthReference.
                                    if (descriptor.Name == ToolParameter.Depth.Name)
                                    {
                                        properties.Add(new PrepiercingDepthPropertyDescriptor(
                                            _strategy,
                                            descriptor,
                                            false));
                                    }
                                    else if ((descriptor.Name == ToolParameter.HasLeadin.Name) ||
                                             (descriptor.Name == ToolParameter.HasLeadout.Name))
                                    {
                                        //  Ignored properties
                                    }
                                    else
                                    {
                                        // Hidden for drill point, text and centre line engraving,
                                        // without changing the stored value.
                                        if (descriptor.Name == ToolParameter.MaxCornerLength.Name)
                                        {
                                            //  Ignore max corner length properties for drill points, text and centre line engraving
                                            var add = !_strategy.DrillPointToolPathing && !_strategy.TextToolPathing && !_strategy.CentreLineEngraving;

                                            if (add)
                                            {
                                                properties.Add(new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.MainTool, descriptor));
                                            }
                                        }
                                        else if (descriptor.Name == ToolParameter.Overburn.Name)
                                        {
                                            //  Ignore overburn distance properties for drill points and text tool pathing
                                            var add = !_strategy.DrillPointToolPathing && !_strategy.TextToolPathing;
                                            // When hidden, overburn is also set to 0 on the tool,
                                            // not merely left out of the list.
                                            if (add)
                                            {
                                                properties.Add(new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.MainTool, descriptor));
                                            }
                                            else
                                            {
                                                descriptor.SetValue(_strategy.MainTool, 0);
                                            }
                                        }
                                        else if (descriptor.Name == ToolParameter.RampLeadin.Name)
                                        {
                                            //  Ignore ramp lead in properties for drill points, text and waterjet tools
                                            var add = !_strategy.DrillPointToolPathing && !_strategy.TextToolPathing && !isWaterjet;
                                            // Hidden for drill point, text and waterjet tools and
                                            // then forced to false on the tool.
                                            if (add)
                                            {
                                                properties.Add(new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.MainTool, descriptor));
                                            }
                                            else
                                            {
                                                descriptor.SetValue(_strategy.MainTool, false);
                                            }
                                        }
                                        else if (descriptor.Name == ToolParameter.ReverseDirection.Name)
                                        {
                                            //  Ignore direction properties for drill points and text
                                            var add = !_strategy.DrillPointToolPathing && !_strategy.TextToolPathing;
                                            // Hidden for drill point and text, then forced to
                                            // false on the tool.
                                            if (add)
                                            {
                                                properties.Add(new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.MainTool, descriptor));
                                            }
                                            else
                                            {
                                                descriptor.SetValue(_strategy.MainTool, false);
                                            }
                                        }
                                        else if (descriptor.Name == ToolParameter.SharpCorners.Name)
                                        {
                                            //  Ignore sharp corners
                                            var add = !_strategy.DrillPointToolPathing && !_strategy.TextToolPathing &&
                                                      !_strategy.CentreLineEngraving;
                                            // Hidden for drill point, text and centre line
                                            // engraving, then forced to false on the tool.
                                            if (add)
                                            {
                                                properties.Add(new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.MainTool, descriptor));
                                            }
                                            else
                                            {
                                                descriptor.SetValue(_strategy.MainTool, false);
                                            }
                                        }
                                        else if ((descriptor.Name == ToolParameter.ThreadCutInDepthAtBottom.Name) || (descriptor.Name == ToolParameter.ThreadTaperAngle.Name))
                                        {
                                            var property = new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.MainTool, descriptor);
                                            // Held back for thread milling tools so the taper
                                            // check after the loop can decide; other tool types
                                            // list the row at once.
                                            if (isThreadMillingTool)
                                            {
                                                threadMillingProperties.Add(property);
                                            }
                                            else
                                            {
                                                properties.Add(property);
                                            }
                                        }
                                        else if (descriptor.Name == ToolParameter.XYFeedRate.Name)
                                        {
                                            // Hidden only in drill point mode, without changing
                                            // the stored feed rate.
                                            if (!(_strategy.DrillPointToolPathing))
                                            {
                                                properties.Add(new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.MainTool, descriptor));
                                            }
                                        }
                                        else if (descriptor.Converter.GetType() == typeof(OutputOptionModeConverter))
                                        {
                                            // A descriptor whose converter is exactly
                                            // OutputOptionModeConverter is added as it is, not
                                            // wrapped in NestedFieldPropertyDescriptor.
                                            properties.Add(descriptor);
                                        }
                                        else
                                        {
                                            //  Nested properties - 
                                            properties.Add(new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.MainTool, descriptor));
                                        }
                                    }
                                }
                            }

                            if (isThreadMillingTool)
                            {
                                // ThreadHasTaper is read by reflection and is expected to exist on
                                // thread milling tool types. A non-true value drops the held-back
                                // rows, and continue moves to the next default descriptor.
                                var tapered = true.Equals(_strategy.MainTool.GetType().GetProperty(ToolParameter.ThreadHasTaper.Name).GetValue(_strategy.MainTool, null));
                                if (!tapered)
                                {
                                    continue;
                                }
                                foreach (var threadMillingProperty in threadMillingProperties)
                                {
                                    properties.Add(threadMillingProperty);
                                }
                            }
                            break;
                        // Inlay is shown whenever inlay is possible; HasInlay and
                        // InlayShapeInsetOffset also need HasInlay to be set already.
                        case "Inlay":
                            if (!isInlayRequired)
                            {
                                continue;
                            }
                            properties.Add(pd);
                            break;
                        case nameof(ToolpathingStrategy.HasInlay):
                        case "InlayShapeInsetOffset":
                            if (!isInlayRelevant)
                            {
                                continue;
                            }
                            properties.Add(pd);
                            break;
                        // Needs only a main tool with a Depth property; unlike hasDepth, drill
                        // point mode does not hide it.
                        case "StartingDepth":
                            if (_strategy == null || _strategy.MainTool == null || _strategy.MainTool.GetType().GetProperty(ToolParameter.Depth.Name) == null)
                            {
                                continue;
                            }
                            properties.Add(pd);
                            break;
                        default:
                            properties.Add(pd);
                            break;
                    }
                }

                // Type is listed whenever lead-in is possible, so it can be changed back from
                // None. The other lead-in rows need a Type other than None.
                if (isLeadInRequired)
                {
                    foreach (PropertyDescriptor pd in TypeDescriptor.GetProvider(_strategy.Leadin)
                                                                    .GetTypeDescriptor(_strategy.Leadin)
                                                                    .GetProperties(attributes))
                    {
                        switch (pd.Name)
                        {
                            case nameof(LeadinParameters.Type):
                                // For thread milling the Type row is given
                                // LeadinParameters.LeadinTypeConverter as its converter through
                                // OverridableBooleanPropertyDescriptor before being nested.
                                if (_strategy != null && _strategy.ThreadMilling)
                                {
                                    var newPd = new OverridableBooleanPropertyDescriptor(pd);
                                    newPd.OverrideConverter(new LeadinParameters.LeadinTypeConverter());

                                    properties.Add(new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.Leadin, newPd));
                                }
                                else
                                {
                                    properties.Add(new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.Leadin, pd));
                                }
                                break;
                            default:
                                if (isLeadInRelevant)
                                {
                                    properties.Add(new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.Leadin, pd));
                                }
                                break;
                        }
                    }
                }
                // Same pattern for lead-out, without a converter override;
                // nameof(LeadinParameters.Type) is the plain string "Type", so it matches the
                // lead-out Type row too.
                if (isLeadOutRequired)
                {
                    foreach (PropertyDescriptor pd in TypeDescriptor.GetProvider(_strategy.Leadout)
                                                                    .GetTypeDescriptor(_strategy.Leadout)
                                                                    .GetProperties(attributes))
                    {
                        switch (pd.Name)
                        {
                            case nameof(LeadinParameters.Type):
                                properties.Add(new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.Leadout, pd));
                                break;
                            default:
                                if (isLeadOutRelevant)
                                {
                                    properties.Add(new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.Leadout, pd));
                                }
                                break;
                        }
                    }
                }
                // HasCleanupPass is listed whenever a cleanup pass is possible. The thickness row
                // also needs the pass enabled and a main tool with a Depth property, and all other
                // rows need only the pass enabled.
                if (voronoiToolSelected)
                {
                    foreach (PropertyDescriptor pd in TypeDescriptor.GetProvider(_strategy.CleanupPassParameters)
                                                                    .GetTypeDescriptor(_strategy.CleanupPassParameters)
                                                                    .GetProperties(attributes))
                    {
                        switch (pd.Name)
                        {
                            case "CleanupPassParameters_HasCleanupPass":
                                properties.Add(new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.CleanupPassParameters, pd));
                                break;
                            case "CleanupPassParameters_CleanupPassThickness":
                                //  Only add the cleanup pass thickness parameter if we are toolpathing with a valid depth
                                if ((isCleanupPassRequired) &&
                                    (_strategy.MainTool != null && _strategy.MainTool.GetType().GetProperty(ToolParameter.Depth.Name) != null))
                                {
                                    properties.Add(new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.CleanupPassParameters, pd));
                                }
                                break;
                            default:
                                if (isCleanupPassRequired)
                                {
                                    properties.Add(new NestedFieldPropertyDescriptor(typeof(ToolpathingStrategy), _strategy.CleanupPassParameters, pd));
                                }
                                break;
                        }
                    }
                }

                #region Thread milling
                //  Change inlay display names
                if (_strategy != null && _strategy.ThreadMilling)
                {
                    // Runs over the finished list, nested tool and lead rows included. Every row
                    // in the inlay category moves to the preparation category, display names
                    // containing the inlay string take the thread clean-up name, and
                    // CentreLineEngraving is dropped from that category. Rows in other categories
                    // keep their order.
                    var newProperties = new PropertyDescriptorCollection(null);
                    foreach (PropertyDescriptor pd in properties)
                    {
                        if (pd.Category == Strings.PropertyWrapper_Inlay_Category)
                        {
                            var newPd = new OverridablePropertyDescriptor(pd);
                            newPd.OverrideCategory(Strings.ToolpathingParameters_Category_Preparation);

                            // A substring test on the display name, not an equality test.
                            if (newPd.DisplayName.Contains(Strings.ToolpathingParameters_Inlay))
                            {
                                newPd.OverrideDisplayName(Strings.ToolpathingParameters_ThreadCleanUp);
                            }

                            if (newPd.Name != "CentreLineEngraving")
                            {
                                newProperties.Add(newPd);
                            }
                        }
                        else
                        {
                            newProperties.Add(pd);
                        }
                    }

                    // The rebuilt collection replaces the old one, so the order of rows is kept.
                    properties = newProperties;
                }
                #endregion

                return properties;
            }
        }

        /// <summary>
        /// This converts a tool depth between text and a depth from the surface, using the
        /// strategy's DepthReference, or PrepiercingDepthReference for the prepiercing tool. A
        /// null strategy is treated as FromSurface in the numeric
        /// branch and in ConvertTo.
        /// </summary>
        private sealed class DepthConverter : ExpandableObjectConverter
        {
            private ToolpathingStrategy _strategy;
            /// <summary>
            /// Chooses PrepiercingDepthReference instead of DepthReference in GetDepthReference and
            /// SetDepthReference.
            /// </summary>
            private bool _isPrepiercing;

            public DepthConverter(ToolpathingStrategy strategy, bool isPrepiercing)
            {
                _strategy = strategy;
                _isPrepiercing = isPrepiercing;
            }

            private ToolpathingStrategy.DepthRelativeLocation GetDepthReference()
            {
                return _isPrepiercing ? _strategy.PrepiercingDepthReference : _strategy.DepthReference;
            }

            /// <summary>
            /// Writes only on change, and only to the reference that matches _isPrepiercing.
            /// </summary>
            private void SetDepthReference(ToolpathingStrategy.DepthRelativeLocation location)
            {
                if (GetDepthReference() == location)
                {
                    return;
                }
                if (_isPrepiercing)
                {
                    _strategy.PrepiercingDepthReference = location;
                }
                else
                {
                    _strategy.DepthReference = location;
                }
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                {
                    return true;
                }
                return TypeDescriptor.GetConverter(typeof(double)).CanConvertFrom(context, sourceType);
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(string))
                {
                    return true;
                }
                return TypeDescriptor.GetConverter(typeof(double)).CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Returns a double for the tool's stored Depth, not a wrapper. Numbers are read as
            /// relative to the current reference. After Units.toMM, a value of 2 with
            /// Globals.WorkSheetThickness 10 becomes 12 under FromBottom, 8 under AboveBottom and 2
            /// under FromSurface.
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                if (TypeDescriptor.GetConverter(typeof(double)).IsValid(context, value))
                {
                    double number = 0.0;
                    bool isNumber = false;
                    try
                    {
                        // Same rule as in StartingDepthConverter: a FormatException wrapped by the
                        // double converter sends the value on to the text parser, and any other
                        // failure is rethrown.
                        number = (double)TypeDescriptor.GetConverter(typeof(double)).ConvertFrom(context, culture, value);
                        isNumber = true;
                    }
                    catch (Exception ex)
                    {
                        if (!(ex.InnerException is FormatException))
                        {
                            throw;
                        }
                    }

                    if (isNumber)
                    {
                        if (!IsValidDouble(number))
                        {
                            throw new FormatException("The value is not a valid number.");
                        }
                        number = Units.toMM(number);
                        // With no strategy there is no reference to apply, so the number is
                        // returned after unit conversion only.
                        if (_strategy == null)
                        {
                            return number;
                        }

                        switch (GetDepthReference())
                        {
                            case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
                                return number + Globals.WorkSheetThickness;
                            case ToolpathingStrategy.DepthRelativeLocation.AboveBottom:
                                return -number + Globals.WorkSheetThickness;
                            case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
                                return number;
                            default:
                                throw new InvalidOperationException("unknown depth reference type");
                        }
                    }
                }

                //  Parse the text as a number followed by the depth reference
                string text = ((string)value).Trim();
                // In the text branch, any reference found in the text is stored on the strategy
                // first, and the depth is then mapped with that reference. For example, "3 (r)",
                // with r recognised as AboveBottom and thickness 10, sets the reference and
                // returns 7. This path reads the strategy, so it needs a non-null one.
                double depth = Units.FromUnitString(text);
                int bracketIndex = text.LastIndexOf('(');
                if (bracketIndex >= 0)
                {
                    var location = ParseDepthRelativeLocation(text.Substring(bracketIndex).Trim());
                    SetDepthReference(location);
                }
                else
                {
                    int index = 0;
                    while (index < text.Length && (char.IsWhiteSpace(text[index]) || char.IsDigit(text[index]) || text[index] == '.'))
                    {
                        index++;
                    }
                    if (index < text.Length)
                    {
                        var location = ParseDepthRelativeLocation(text.Substring(index).Trim());
                        SetDepthReference(location);
                    }
                }

                // The depth from Units.FromUnitString is mapped as it is, without the Units.toMM
                // step used for plain numbers.
                switch (GetDepthReference())
                {
                    case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
                        return depth + Globals.WorkSheetThickness;
                    case ToolpathingStrategy.DepthRelativeLocation.AboveBottom:
                        return -depth + Globals.WorkSheetThickness;
                    case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
                        return depth;
                    default:
                        throw new ArgumentException("Unknown depth reference '" + value.ToString() + "'.", "value");
                }
            }

            /// <summary>
            /// Inverse of ConvertFrom. With thickness 10, a stored 12 under FromBottom shows as 2
            /// and a stored 8 under AboveBottom shows as 2, each followed by the bracketed
            /// reference. Non-wrapper values are cast to double for the two bottom-based
            /// references.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(string))
                {
                    var wrapper = value as DepthWrapperClass;
                    if (wrapper != null)
                    {
                        return wrapper.ToString();
                    }

                    if (_strategy == null)
                    {
                        return value.ToString() + DepthRelativeLocationToString(ToolpathingStrategy.DepthRelativeLocation.FromSurface);
                    }

                    switch (GetDepthReference())
                    {
                        case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
                            return ((double)value - Globals.WorkSheetThickness).ToString() + DepthRelativeLocationToString(ToolpathingStrategy.DepthRelativeLocation.FromBottom);
                        case ToolpathingStrategy.DepthRelativeLocation.AboveBottom:
                            return (-(double)value + Globals.WorkSheetThickness).ToString() + DepthRelativeLocationToString(ToolpathingStrategy.DepthRelativeLocation.AboveBottom);
                        case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
                            return value.ToString() + DepthRelativeLocationToString(ToolpathingStrategy.DepthRelativeLocation.FromSurface);
                        default:
                            throw new InvalidOperationException("unknown depth reference type");
                    }
                }
                return TypeDescriptor.GetConverter(typeof(double)).ConvertTo(context, culture, value, destinationType);
            }

            public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
            {
                return TypeDescriptor.GetConverter(typeof(double)).CreateInstance(context, propertyValues);
            }

            public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
            {
                return TypeDescriptor.GetConverter(typeof(double)).GetCreateInstanceSupported(context);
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
            /// Same acceptance rules as StartingDepthConverter.IsValid: a finite number, or a
            /// finite number followed by a recognised reference.
            /// </summary>
            public override bool IsValid(ITypeDescriptorContext context, object value)
            {
                if (TypeDescriptor.GetConverter(typeof(double)).IsValid(context, value))
                {
                    return IsValidDouble(value);
                }

                string text = value as string;
                if (text == null)
                {
                    return false;
                }

                for (int length = text.Length; length > 0; length--)
                {
                    string numberText = text.Substring(0, length).Trim();
                    if (IsValidDouble(numberText))
                    {
                        ToolpathingStrategy.DepthRelativeLocation location;
                        try
                        {
                            location = ParseDepthRelativeLocation(text.Substring(length).Trim());
                        }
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

                return false;
            }

            /// <summary>
            /// Same as StartingDepthConverter.IsValidDouble: conversion failures, NaN and
            /// infinities are all false.
            /// </summary>
            public static bool IsValidDouble(object value)
            {
                double number;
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
                return !double.IsInfinity(number) && !double.IsNaN(number);
            }

            /// <summary>
            /// Same pattern-order rule as StartingDepthConverter.ParseDepthRelativeLocation: the
            /// index of the first match becomes the enum value.
            /// </summary>
            public static ToolpathingStrategy.DepthRelativeLocation ParseDepthRelativeLocation(string text)
            {
                text = text.ToUpper();
                for (int index = 0; index < ToolpathingStrategy.DepthRelativeLocationRegexes.Length; index++)
                {
                    if (ToolpathingStrategy.DepthRelativeLocationRegexes[index].IsMatch(text))
                    {
                        return (ToolpathingStrategy.DepthRelativeLocation)index;
                    }
                }
                throw new ArgumentException("Unknown depth reference '" + text + "'.", "value");
            }

            public static string DepthRelativeLocationToString(ToolpathingStrategy.DepthRelativeLocation location)
            {
                return " (" + ToolpathingStrategy.DepthRelativeLocationDescriptions[(int)location] + ")";
            }
        }

        /// <summary>
        /// Every member shown here passes straight through to OverridablePropertyDescriptor, so it
        /// behaves as its base. GetProperties uses it for the thread milling lead-in Type row
        /// before overriding that row's converter.
        /// </summary>
        private sealed class OverridableBooleanPropertyDescriptor : OverridablePropertyDescriptor
        {
            #region Constructors

            public OverridableBooleanPropertyDescriptor(PropertyDescriptor descriptor)
                : base(descriptor)
            {
            }

            #endregion

            #region Properties

            /// <summary>
            /// returns the name of the category the property belongs to
            /// </summary>
            public override string Category
            {
                get
                {
                    return base.Category;
                }
            }

            #endregion

            #region Methods

            /// <summary>
            /// adds a handler that is notified when the property value changes
            /// </summary>
            /// <param name="component">instance of a type that will receive the event subscription</param>
            /// <param name="value">reference to the method which handles the event</param>
            public override void AddValueChanged(object component, EventHandler value)
            {
                base.AddValueChanged(component, value);
            }

            /// <summary>
            /// gets or sets the attributes of the property
            /// </summary>
            protected override Attribute[] AttributeArray
            {
                get
                {
                    return base.AttributeArray;
                }
                set
                {
                    base.AttributeArray = value;
                }
            }

            /// <summary>
            /// returns a list of the attributes of the property
            /// </summary>
            public override AttributeCollection Attributes
            {
                get
                {
                    return base.Attributes;
                }
            }

            /// <summary>
            /// implementation of PropertyDescriptor.CanResetValue()
            /// </summary>
            /// <param name="component">instance of the class hosting the property</param>
            public override bool CanResetValue(object component)
            {
                return base.CanResetValue(component);
            }

            /// <summary>
            /// implementation of PropertyDescriptor.ComponentType
            /// </summary>
            public override Type ComponentType
            {
                get
                {
                    return base.ComponentType;
                }
            }

            /// <summary>
            /// returns the converter object used for the property
            /// </summary>
            public override TypeConverter Converter
            {
                get
                {
                    return base.Converter;
                }
            }

            /// <summary>
            /// implementation of MemberDescriptor.CreateAttributeCollection()
            /// </summary>
            protected override AttributeCollection CreateAttributeCollection()
            {
                return base.CreateAttributeCollection();
            }

            /// <summary>
            /// implementation of MemberDescriptor.Description
            /// </summary>
            public override string Description
            {
                get
                {
                    return base.Description;
                }
            }

            /// <summary>
            /// returns whether the property is only set at design time
            /// </summary>
            public override bool DesignTimeOnly
            {
                get
                {
                    return base.DesignTimeOnly;
                }
            }

            /// <summary>
            /// returns the name shown in the property grid
            /// </summary>
            public override string DisplayName
            {
                get
                {
                    return base.DisplayName;
                }
            }

            /// <summary>
            /// implementation of object.Equals()
            /// </summary>
            /// <param name="obj">object to compare</param>
            public override bool Equals(object obj)
            {
                return base.Equals(obj);
            }

            /// <summary>
            /// implementation of MemberDescriptor.FillAttributes()
            /// </summary>
            /// <param name="attributeList">existing attributeList of the property</param>
            protected override void FillAttributes(IList attributeList)
            {
                base.FillAttributes(attributeList);
            }

            /// <summary>
            /// implementation of PropertyDescriptor.GetChildProperties()
            /// </summary>
            /// <param name="instance">instance of the object the property belongs to</param>
            /// <param name="filter">attributes used to filter the properties</param>
            public override PropertyDescriptorCollection GetChildProperties(object instance, Attribute[] filter)
            {
                return base.GetChildProperties(instance, filter);
            }

            /// <summary>
            /// gets an editor of the specified type for this property
            /// </summary>
            /// <param name="type">base type of the editor</param>
            public override object GetEditor(Type type)
            {
                return base.GetEditor(type);
            }

            /// <summary>
            /// implementation of object.GetHashCode()
            /// </summary>
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// implementation of PropertyDescriptor.GetInvocationTarget()
            /// </summary>
            /// <param name="type">instance type</param>
            /// <param name="instance">instance of the object the property belongs to</param>
            protected override object GetInvocationTarget(Type type, object instance)
            {
                return base.GetInvocationTarget(type, instance);
            }

            /// <summary>
            /// implementation of PropertyDescriptor.GetValue()
            /// </summary>
            /// <param name="component">instance of the class hosting the property</param>
            public override object GetValue(object component)
            {
                return base.GetValue(component);
            }

            /// <summary>
            /// returns whether the property should be shown in a browser
            /// </summary>
            public override bool IsBrowsable
            {
                get
                {
                    return base.IsBrowsable;
                }
            }

            /// <summary>
            /// returns whether the property is localizable
            /// </summary>
            public override bool IsLocalizable
            {
                get
                {
                    return base.IsLocalizable;
                }
            }

            /// <summary>
            /// returns whether the property is read-only
            /// </summary>
            public override bool IsReadOnly
            {
                get
                {
                    return base.IsReadOnly;
                }
            }

            /// <summary>
            /// returns the property name
            /// </summary>
            public override string Name
            {
                get
                {
                    return base.Name;
                }
            }

            /// <summary>
            /// implementation of MemberDescriptor.NameHashCode
            /// </summary>
            protected override int NameHashCode
            {
                get
                {
                    return base.NameHashCode;
                }
            }

            /// <summary>
            /// raises the ValueChanged event
            /// </summary>
            /// <param name="component">object on which the event is invoked</param>
            /// <param name="eventArgs">information about the event</param>
            protected override void OnValueChanged(object component, EventArgs eventArgs)
            {
                base.OnValueChanged(component, eventArgs);
            }

            /// <summary>
            /// return the type of the property
            /// </summary>
            public override Type PropertyType
            {
                get
                {
                    return base.PropertyType;
                }
            }

            /// <summary>
            /// These remaining overrides likewise forward unchanged to the base class.
            /// </summary>
            public override void RemoveValueChanged(object component, EventHandler value)
            {
                base.RemoveValueChanged(component, value);
            }

            public override void ResetValue(object component)
            {
                base.ResetValue(component);
            }

            public override void SetValue(object component, object value)
            {
                base.SetValue(component, value);
            }

            public override bool ShouldSerializeValue(object component)
            {
                return base.ShouldSerializeValue(component);
            }

            public override bool SupportsChangeEvents
            {
                get
                {
                    return base.SupportsChangeEvents;
                }
            }

            public override string ToString()
            {
                return base.ToString();
            }

            #endregion
        }

        /// <summary>
        /// Expandable value for a tool depth row. RelativeDepth and RelativeLocation are editable,
        /// while the per-pass figures are read-only and derived from the tool's Depth,
        /// MaxDepthPerPass and NumberOfPasses properties, found by reflection.
        /// </summary>
        [TypeConverter(typeof(DepthConverter))]
        private class DepthWrapperClass
        {
            ToolpathingStrategy instance = null;
            private bool isPrepiercing;
            /// <summary>
            /// Copied from the tool once, in the constructor; 0 when the tool type has no
            /// MaxDepthPerPass property.
            /// </summary>
            double maxDepthPerPass = 0.0;
            /// <summary>
            /// Cached answer to whether the tool type has a NumberOfPasses property; null until the
            /// first get or set of NumberOfPasses.
            /// </summary>
            bool? hasNumerOfPassesParameter = null;

            /// <summary>
            /// The chosen tool must not be null, since its type is inspected at once. A tool
            /// without MaxDepthPerPass leaves maxDepthPerPass at 0, which turns off the pass
            /// recalculation in the Depth setter.
            /// </summary>
            public DepthWrapperClass(ToolpathingStrategy strategy, bool isPrepiercing)
            {
                instance = strategy;
                this.isPrepiercing = isPrepiercing;

                if (isPrepiercing)
                {
                    var maxDepthPerPass_property = strategy.PrepiercingTool.GetType().GetProperty(ToolParameter.MaxDepthPerPass.Name);
                    if (maxDepthPerPass_property != null)
                    {
                        maxDepthPerPass = (double)maxDepthPerPass_property.GetValue(strategy.PrepiercingTool, null);
                    }
                }
                else
                {
                    var maxDepthPerPass_property = strategy.MainTool.GetType().GetProperty(ToolParameter.MaxDepthPerPass.Name);
                    if (maxDepthPerPass_property != null)
                    {
                        maxDepthPerPass = (double)maxDepthPerPass_property.GetValue(strategy.MainTool, null);
                    }
                }
            }

            [TypeConverter(typeof(ConvertToUnits))]
            public double RelativeDepth
            {
                // Same mapping as DepthConverter.ConvertTo. With thickness 10 and a stored Depth
                // of 8, FromBottom gives -2, AboveBottom gives 2 and FromSurface gives 8.
                get
                {
                    var depthReference = isPrepiercing ? instance.PrepiercingDepthReference : instance.DepthReference;

                    switch (depthReference)
                    {
                        case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
                            return Depth - Globals.WorkSheetThickness;

                        case ToolpathingStrategy.DepthRelativeLocation.AboveBottom:
                            return Globals.WorkSheetThickness - Depth;

                        case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
                            return Depth;
                        default:
                            throw new InvalidOperationException("unknown depth reference type");
                    }
                }
                // Inverse of the getter. Writing through Depth also recomputes the pass count and
                // raises a change notification for Parameters.
                set
                {
                    //  We have to switch on depth reference and then set base depth accordingly
                    var depthReference = isPrepiercing ? instance.PrepiercingDepthReference : instance.DepthReference;

                    double depth;
                    switch (depthReference)
                    {
                        case ToolpathingStrategy.DepthRelativeLocation.FromBottom:
                            depth = value + Globals.WorkSheetThickness;
                            break;
                        case ToolpathingStrategy.DepthRelativeLocation.AboveBottom :
                            depth = -value + Globals.WorkSheetThickness;
                            break;
                        case ToolpathingStrategy.DepthRelativeLocation.FromSurface:
                            depth = value;
                            break;
                        default:
                            throw new InvalidOperationException("unknown depth reference type");
                    }

                    Depth = depth;
                }
            }

            /// <summary>
            /// Reads and writes the Depth property of the prepiercing or main tool by reflection;
            /// the value is the stored depth, before any reference mapping.
            /// </summary>
            private double Depth
            {
                get
                {
                    double depth;

                    if (isPrepiercing)
                    {
                        depth = (double)ToolParameter.GetPropertyValue(instance.PrepiercingTool, ToolParameter.Depth.Name, typeof(double));
                    }
                    else
                    {
                        depth = (double)ToolParameter.GetPropertyValue(instance.MainTool, ToolParameter.Depth.Name, typeof(double));
                    }

                    return depth;
                }
                set
                {
                    if (isPrepiercing)
                    {
                        instance.PrepiercingTool.GetType()
                                                .GetProperty(ToolParameter.Depth.Name)
                                                .SetValue(instance.PrepiercingTool, value, null);
                    }
                    else
                    {
                        instance.MainTool.GetType()
                                         .GetProperty(ToolParameter.Depth.Name)
                                         .SetValue(instance.MainTool, value, null);
                    }

                    // Raised before the pass count is updated; the NumberOfPasses setter raises
                    // the same notification again when it stores a count.
                    instance.OnPropertyChanged("Parameters");

                    //  Update number of passes
                    if (maxDepthPerPass > 0.0)
                    {
                        // One pass is enough when the span from StartingDepthAbsolute to the new
                        // depth fits within one maximum pass, including a span of zero or less.
                        // Otherwise the span is divided and rounded up: depth 10, start 1 and
                        // maximum 2.5 give 9 / 2.5 = 3.6, so 4 passes.
                        if (maxDepthPerPass >= (value - instance.StartingDepthAbsolute))
                        {
                            NumberOfPasses = 1;
                        }
                        else
                        {
                            int numPasses = (int)Math.Ceiling(((value - instance.StartingDepthAbsolute) / maxDepthPerPass));
                            if (numPasses < 1)
                            {
                                numPasses = 1;
                            }
                            NumberOfPasses = numPasses;
                        }
                    }
                }
            }

            /// <summary>
            /// The getter reports 1 for tools without the property. The setter then does nothing,
            /// so a count computed by Depth is stored only on tools that have one.
            /// </summary>
            private int NumberOfPasses
            {
                get
                {
                    if (!hasNumerOfPassesParameter.HasValue)
                    {
                        if (isPrepiercing)
                        {
                            hasNumerOfPassesParameter = instance.PrepiercingTool.GetType()
                                                                       .GetProperty(ToolParameter.NumberOfPasses.Name) != null;
                        }
                        else
                        {
                            hasNumerOfPassesParameter = instance.MainTool.GetType()
                                                                         .GetProperty(ToolParameter.NumberOfPasses.Name) != null;
                        }
                    }

                    int numberOfPasses;

                    if (hasNumerOfPassesParameter.Value)
                    {
                        if (isPrepiercing)
                        {
                            numberOfPasses = (int)ToolParameter.GetPropertyValue(instance.PrepiercingTool, ToolParameter.NumberOfPasses.Name, typeof(int));
                        }
                        else
                        {
                            numberOfPasses = (int)ToolParameter.GetPropertyValue(instance.MainTool, ToolParameter.NumberOfPasses.Name, typeof(int));
                        }
                    }
                    else
                    {
                        numberOfPasses = 1;
                    }

                    return numberOfPasses;
                }
                set
                {
                    if (!hasNumerOfPassesParameter.HasValue)
                    {
                        if (isPrepiercing)
                        {
                            hasNumerOfPassesParameter = instance.PrepiercingTool.GetType()
                                                                       .GetProperty(ToolParameter.NumberOfPasses.Name) != null;
                        }
                        else
                        {
                            hasNumerOfPassesParameter = instance.MainTool.GetType()
                                                                         .GetProperty(ToolParameter.NumberOfPasses.Name) != null;
                        }
                    }

                    if (hasNumerOfPassesParameter.Value)
                    {
                        if (isPrepiercing)
                        {
                            instance.PrepiercingTool.GetType()
                                                    .GetProperty(ToolParameter.NumberOfPasses.Name)
                                                    .SetValue(instance.PrepiercingTool, value, null);
                        }
                        else
                        {
                            instance.MainTool.GetType()
                                             .GetProperty(ToolParameter.NumberOfPasses.Name)
                                             .SetValue(instance.MainTool, value, null);
                        }
                        instance.OnPropertyChanged("Parameters");
                    }
                }
            }

            /// <summary>
            /// Changing the reference leaves the stored Depth alone, so RelativeDepth reads
            /// differently afterwards. A stored 8 with thickness 10 shows as 8 under FromSurface
            /// and as 2 after switching to AboveBottom.
            /// </summary>
            [TypeConverter(typeof(ToolpathingStrategy.DepthReferenceConverter))]
            public ToolpathingStrategy.DepthRelativeLocation RelativeLocation
            {
                get 
                {
                    if (!isPrepiercing)
                    {
                        return instance.DepthReference;
                    }
                    return instance.PrepiercingDepthReference;
                }
                set 
                {
                    if (isPrepiercing)
                    {
                        instance.PrepiercingDepthReference = value;
                    }
                    else
                    {
                        instance.DepthReference = value;
                    }
                }
            }

            /// <summary>
            /// Shows the constructor's copy of the tool value; the setter discards whatever it is
            /// given.
            /// </summary>
            [ReadOnly(true)]
            [TypeConverter(typeof(ConvertToUnits))]
            public double MaximumDepthPerPass
            {
                get { return maxDepthPerPass; }
                set { }
            }

            /// <summary>
            /// The first pass ends one actual pass depth below StartingDepthAbsolute.
            /// </summary>
            [TypeConverter(typeof(ConvertToUnits))]
            [ReadOnly(true)]
            public double DepthOfFirstPass
            {
                get
                {
                    return instance.StartingDepthAbsolute + ActualDepthPerPass;
                }
            }

            /// <summary>
            /// Subtracts the cleanup pass thickness when a cleanup pass is on and returns 0 if
            /// nothing is left. Otherwise it spreads the depth below StartingDepthAbsolute over
            /// NumberOfPasses. For example, Depth 10, cleanup 0.5, start 1 and 4 passes give (9.5 -
            /// 1) / 4 = 2.125, and DepthOfFirstPass is then 3.125.
            /// </summary>
            [TypeConverter(typeof(ConvertToUnits))]
            [ReadOnly(true)]
            public double ActualDepthPerPass
            {
                get
                {
                    var depth = Depth;

                    //  Account for the cleanup pass
                    if (instance.CleanupPassParameters != null && instance.CleanupPassParameters.HasCleanupPass)
                    {
                        depth -= instance.CleanupPassParameters.CleanupPassThickness;
                    }

                    if (depth <= 0.0)
                    {
                        return 0.0;
                    }

                    return (depth - instance.StartingDepthAbsolute) / NumberOfPasses;
                }
            }

            /// <summary>
            /// Fills Strings.DepthRelativeToString with the relative depth as Units.GetNumberString
            /// text, Units.UnitPostfix and the bracketed reference; DepthConverter.ConvertTo
            /// returns this text for wrapper values.
            /// </summary>
            public override string ToString()
            {
                if (instance == null)
                {
                    return string.Empty;
                }
                
                return string.Format(Strings.DepthRelativeToString, 
                                     Units.GetNumberString(RelativeDepth, null),
                                     Units.UnitPostfix,
                                     DepthConverter.DepthRelativeLocationToString(RelativeLocation));
            }
        }

        /// <summary>
        /// Public wrapper for the starting depth. Unlike DepthWrapperClass it does no mapping of
        /// its own: every member forwards to the strategy's StartingDepthRelative,
        /// StartingDepthAbsolute or StartingDepthReference, so any relation between them is kept by
        /// ToolpathingStrategy.
        /// </summary>
        [TypeConverter(typeof(StartingDepthConverter))]
        public class StartingDepthWrapperClass
        {
            ToolpathingStrategy instance = null;

            public StartingDepthWrapperClass(ToolpathingStrategy strategy)
            {
                instance = strategy;
            }

            [TypeConverter(typeof(ConvertToUnits))]
            public double RelativeDepth
            {
                get
                {
                    return instance.StartingDepthRelative;
                }
                set
                {
                    instance.StartingDepthRelative = value;
                }
            }

            /// <summary>
            /// Forwards to StartingDepthAbsolute, the value DepthWrapperClass uses for its pass
            /// calculations.
            /// </summary>
            private double StartingDepth
            {
                get
                {
                    return instance.StartingDepthAbsolute;
                }
                set
                {
                    instance.StartingDepthAbsolute = value;
                }
            }

            /// <summary>
            /// Changing the reference here writes StartingDepthReference directly, without touching
            /// the stored relative starting depth.
            /// </summary>
            [TypeConverter(typeof(ToolpathingStrategy.DepthReferenceConverter))]
            public ToolpathingStrategy.DepthRelativeLocation RelativeLocation
            {
                get
                {
                    return instance.StartingDepthReference;
                }
                set
                {
                    instance.StartingDepthReference = value;
                }
            }

            /// <summary>
            /// Same format as DepthWrapperClass.ToString, built from StartingDepthRelative;
            /// StartingDepthConverter.ConvertTo returns this text for wrapper values.
            /// </summary>
            public override string ToString()
            {
                if (instance == null)
                {
                    return string.Empty;
                }

                return string.Format(Strings.DepthRelativeToString, 
                                     Units.GetNumberString(RelativeDepth, null),
                                     Units.UnitPostfix,
                                     DepthConverter.DepthRelativeLocationToString(RelativeLocation));
            }
        }

    }
}
