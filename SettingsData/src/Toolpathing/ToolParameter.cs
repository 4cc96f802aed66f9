/*
 * Describes one setting that toolpath code generation can use: its label, category, value type,
 * code text, default value, allowed range, sequence placement and pre-piercing flags. The static
 * constructor fills a fixed set of shared ToolParameter instances that form the catalogue of known
 * parameters, and the Default* feed and height values seed some of their defaults. Most setters
 * raise ParameterChanged, and the numeric setters clamp defaults and keep each minimum no greater
 * than its maximum. Equals and IsCompatibleWith compare two parameters property by property
 * through reflection. The static helpers use the catalogue's Name strings to read and write
 * same-named properties on tool objects, to recompute pass counts and to list code assignments for
 * a sequence location.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using System.Runtime.Serialization;

namespace SettingsData.Toolpathing
{
    /// <summary>Represents a parameter that can appear in the code generated for toolpaths.</summary>
    [Serializable]
    [TypeDescriptionProvider(typeof(ToolParameterTypeDescriptionProvider))]
    public class ToolParameter
    {
        /// <summary>
        /// Name used as the key by GetToolParamByName and as the property name the static helpers
        /// look up on tool objects by reflection.
        /// </summary>
        private string _name;
        private string _description;
        /// <summary>
        /// OptionalField fields may be absent from older serialized data without failing
        /// deserialization; they then hold their type default unless set elsewhere.
        /// </summary>
        [OptionalField] private string _category;
        /// <summary>
        /// Ordering number; the catalogue uses -1 for several thread and tool-kind entries and
        /// leaves it at 0 for FinishDepth and StartDepth.
        /// </summary>
        [OptionalField] private int _sequenceNumber;
        /// <summary>
        /// Code text for this parameter; the catalogue uses both null and string.Empty for entries
        /// with no value, and Equals treats those two as different.
        /// </summary>
        private string _code;
        /// <summary>
        /// Selects which typed default (DefaultB, DefaultS, DefaultD or DefaultI) and which bounds
        /// apply to this parameter.
        /// </summary>
        private ParameterTypes _parameterType;
        /// <summary>
        /// Read and written only through CanHaveDefault; false unless a block in the static
        /// constructor sets it.
        /// </summary>
        [OptionalField] private bool _canHaveDefault;
        [OptionalField] private string _displayName;
        /// <summary>
        /// Sequence placement flag; its setter raises no ParameterChanged event, and Equals and
        /// IsCompatibleWith both skip it.
        /// </summary>
        [OptionalField] private SequenceLocations _sequenceLocation;
        [OptionalField] private bool _isMetric;
        /// <summary>
        /// Kept consistent with _isPrepiercingOption: the IsPrepiercingOption setter forces this to
        /// false whenever that option is turned off.
        /// </summary>
        [OptionalField] private bool _prepiercingOnly;
        [OptionalField] private bool _defaultB;
        [OptionalField] private string _defaultS;
        /// <summary>
        /// Floating-point default; the DefaultD setter keeps it inside [_minimumD, _maximumD] at
        /// the moment it is set.
        /// </summary>
        [OptionalField] private double _defaultD;
        /// <summary>
        /// Integer default; the DefaultI setter keeps it inside [_minimumI, _maximumI] at the
        /// moment it is set.
        /// </summary>
        [OptionalField] private int _defaultI;
        [OptionalField] private bool _sharedSettingOnly;

        // NOTE: The next few fields were added later, so as to be compatible with older versions of the
        // software, they are initialized here with the same values they would have when both old and new
        // style deserialization is done.
        [OptionalField] private bool _isPrepiercingOption = true;
        /// <summary>
        /// Open bounds by default, so DefaultD and DefaultI are not clamped until a parameter
        /// narrows them.
        /// </summary>
        [OptionalField] private double _maximumD = double.PositiveInfinity;
        /// <summary>
        /// Integer bounds start at the full int range, so clamping a default in DefaultI changes
        /// nothing until MinimumI or MaximumI is narrowed.
        /// </summary>
        [OptionalField] private int _maximumI = int.MaxValue;
        [OptionalField] private double _minimumD = double.NegativeInfinity;
        [OptionalField] private int _minimumI = int.MinValue;
        /// <summary>
        /// Starts at 1, which matches the number used with StartCutCategory throughout the
        /// catalogue.
        /// </summary>
        [OptionalField] private int _categoryNumber = 1;
        /// <summary>
        /// Custom numeric format string: "0.#####" shows up to five decimals and "0.##" up to two,
        /// so 1.23456789 prints as "1.23" under the latter.
        /// </summary>
        [OptionalField] private string _numdigits = "0.#####";

        /// <summary>
        /// Leaves every field at its initializer value: open numeric bounds, IsPrepiercingOption
        /// true, CategoryNumber 1 and format "0.#####"; the catalogue entries are built this way
        /// before the static constructor configures them.
        /// </summary>
        public ToolParameter()
        {
            // default constructor
        }

        /// <summary>
        /// Serialization that creates the object without running the constructor also skips field
        /// initializers, so this callback runs before stored values are applied. It puts the four
        /// bounds back to their open values, so data that lacks them leaves no 0..0 range that
        /// would clamp every later default to zero.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializingRestoreBounds(StreamingContext context)
        {
            // Only the four bounds are set here; fields present in the stream then overwrite these
            // values.
            _maximumD = double.PositiveInfinity;
            _maximumI = int.MaxValue;
            _minimumD = double.NegativeInfinity;
            _minimumI = int.MinValue;
        }

        // copy constructor
        public ToolParameter(ToolParameter other)
        {
            // A null source is rejected up front, before reflection starts copying fields.
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }

            // The next bit of code takes care of the fact that though we may have added fields over
            // time, those fields which were added have a default value of 0 or null. So by copying any
            // fields not added to older files to the new object, we guarantee that we have the same
            // default value for those fields, avoiding unnecessary inconsistency.
            var fields = typeof(ToolParameter).GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // Copies every private instance field declared on ToolParameter, so fields added to
            // the class later are copied without changing this loop.
            foreach (var field in fields)
            {
                // The loop also copies the delegate field behind the field-like ParameterChanged
                // event, so the new instance starts with the same subscribers as other.
                field.SetValue(this, field.GetValue(other));
            }
        }

        /// <summary>
        /// Shared catalogue instances, configured in the static constructor; they are mutable, so a
        /// change made through one reference is seen by every user of that static field.
        /// </summary>
        public static ToolParameter ArcVolts = new ToolParameter();
        public static ToolParameter ContinuousSpiral = new ToolParameter();
        public static ToolParameter CutOutsideMill = new ToolParameter();
        public static ToolParameter CutWidth = new ToolParameter();
        public static ToolParameter Depth = new ToolParameter();
        public static ToolParameter Dwell = new ToolParameter();
        public static ToolParameter ExactStart = new ToolParameter();
        public static ToolParameter ExtraSpaces = new ToolParameter();
        public static ToolParameter FinishDepth = new ToolParameter();
        public static ToolParameter HasLeadin = new ToolParameter();
        public static ToolParameter HasLeadout = new ToolParameter();
        public static ToolParameter HasRightHandThread = new ToolParameter();
        public static ToolParameter IsDrillingTool = new ToolParameter();
        public static ToolParameter IsThreadMillingTool = new ToolParameter();
        public static ToolParameter LeadingOffset = new ToolParameter();
        public static ToolParameter MaxCornerLength = new ToolParameter();
        public static ToolParameter MaxDepthPerPass = new ToolParameter();
        public static ToolParameter MaxZFeedRate = new ToolParameter();
        public static ToolParameter MinimumCornerAngle = new ToolParameter();
        public static ToolParameter NumberOfPasses = new ToolParameter();
        public static ToolParameter Overburn = new ToolParameter();
        public static ToolParameter PierceDelay = new ToolParameter();
        public static ToolParameter PierceHeight = new ToolParameter();
        public static ToolParameter PrepierceOffset = new ToolParameter();
        public static ToolParameter PrinterText = new ToolParameter();
        public static ToolParameter RampLeadin = new ToolParameter();
        public static ToolParameter RedrawHeight = new ToolParameter();
        public static ToolParameter ReverseDirection = new ToolParameter();
        public static ToolParameter SharpCorners = new ToolParameter();
        public static ToolParameter SpindleSpeed = new ToolParameter();
        public static ToolParameter StartDepth = new ToolParameter();
        public static ToolParameter TextWidthRatio = new ToolParameter();
        public static ToolParameter ThreadCutInDepthAtBottom = new ToolParameter();
        public static ToolParameter ThreadCutInDepthAtTop = new ToolParameter();
        public static ToolParameter ThreadHasTaper = new ToolParameter();
        public static ToolParameter ThreadPitch = new ToolParameter();
        public static ToolParameter ThreadTaperAngle = new ToolParameter();
        public static ToolParameter ToolName = new ToolParameter();
        public static ToolParameter ToolNumber = new ToolParameter();
        public static ToolParameter TopToBottom = new ToolParameter();
        public static ToolParameter TrailingOffset = new ToolParameter();
        public static ToolParameter VCut = new ToolParameter();
        public static ToolParameter XOffset = new ToolParameter();
        public static ToolParameter XYFeedRate = new ToolParameter();
        public static ToolParameter YOffset = new ToolParameter();
        public static ToolParameter ZFeedRate = new ToolParameter();
        /// <summary>
        /// Last of the catalogue entries; all of them are built with the parameterless constructor
        /// and then configured in the static constructor.
        /// </summary>
        public static ToolParameter ZOffset = new ToolParameter();

        //////////////////////////////////////////////
        // Set default parameter values:
        //
        public static double DefaultMaxZFeedRate = 100;
        /// <summary>
        /// These static values are read once in the static constructor and copied into DefaultD;
        /// assigning them later does not change the defaults already stored on the catalogue
        /// instances.
        /// </summary>
        public static double DefaultPierceHeight = 100;
        public static double DefaultXYFeedRate = 100;
        public static double DefaultZFeedRate = 100;
        /// <summary>
        /// All static field initializers run before the static constructor body, so these values
        /// are set when the catalogue reads them even though they are declared after the instances.
        /// </summary>
        public static double DefaultSpindleSpeed = 100;

        /// <summary>
        /// Configures each catalogue entry through its public setters, in source order, so each
        /// DefaultD is clamped against whatever bounds that entry has at that moment. Throughout
        /// this block, StartCutCategory goes with CategoryNumber 1, CycleCategory with 5 and
        /// StartCategory with 6, and a new entry should keep that pairing.
        /// </summary>
        static ToolParameter()
        {
            // ArcVolts never sets CanHaveDefault, so it stays false. Setting MinimumD to 0 leaves
            // MaximumD at positive infinity.
            ArcVolts.Category = Strings.StartCutCategory;
            ArcVolts.CategoryNumber = 1;
            ArcVolts.Code = "#<Arc_Volts>";
            ArcVolts.Description = string.Empty;
            ArcVolts.IsPrepiercingOption = true;
            ArcVolts.MinimumD = 0;
            ArcVolts.Name = Strings.ArcVolts;
            ArcVolts.NumDigits = "0.#####";
            ArcVolts.ParameterType = ParameterTypes.FloatingPoint;
            ArcVolts.SequenceLocation = SequenceLocations.StartCut;
            ArcVolts.SequenceNumber = 100;

            // A Boolean entry in the cycle category with DefaultB true; its empty Code and
            // SequenceLocation None mean it carries no code text.
            ContinuousSpiral.CanHaveDefault = true;
            ContinuousSpiral.Category = Strings.CycleCategory;
            ContinuousSpiral.CategoryNumber = 5;
            ContinuousSpiral.Code = string.Empty; // no value
            ContinuousSpiral.Description = string.Empty;
            ContinuousSpiral.DefaultB = true;
            ContinuousSpiral.DisplayName = null;
            ContinuousSpiral.IsPrepiercingOption = false;
            ContinuousSpiral.Name = Strings.ContinuousSpiral;
            ContinuousSpiral.ParameterType = ParameterTypes.Boolean;
            ContinuousSpiral.SequenceLocation = SequenceLocations.None;
            ContinuousSpiral.SequenceNumber = 10;

            // Code is null here, while several other entries use string.Empty for the same
            // purpose. Equals tells those two apart, but IsCompatibleWith ignores Code.
            CutOutsideMill.CanHaveDefault = true;
            CutOutsideMill.Category = Strings.StartCutCategory;
            CutOutsideMill.CategoryNumber = 1;
            CutOutsideMill.Code = null; // no value
            CutOutsideMill.DefaultB = false;
            CutOutsideMill.Description = string.Empty;
            CutOutsideMill.DisplayName = null;
            CutOutsideMill.IsPrepiercingOption = true;
            CutOutsideMill.Name = Strings.CutOutsideMill;
            CutOutsideMill.ParameterType = ParameterTypes.Boolean;
            CutOutsideMill.PrepiercingOnly = false;
            CutOutsideMill.SequenceLocation = SequenceLocations.None;
            CutOutsideMill.SequenceNumber = -1;
            CutOutsideMill.SharedSettingOnly = false;

            // Code is never assigned, so it stays null. DefaultD 0.1 is stored while the bounds
            // are still open, and MinimumD 0 is applied after it.
            CutWidth.CanHaveDefault = true;
            CutWidth.Category = Strings.StartCutCategory;
            CutWidth.CategoryNumber = 1;
            CutWidth.DefaultD = 0.1;
            CutWidth.Description = string.Empty;
            CutWidth.IsPrepiercingOption = false;
            CutWidth.MinimumD = 0;
            CutWidth.Name = Strings.CutWidth;
            CutWidth.NumDigits = "0.##";
            CutWidth.ParameterType = ParameterTypes.FloatingPoint;
            CutWidth.SequenceLocation = SequenceLocations.None;
            CutWidth.SequenceNumber = 3;

            // No DefaultD is set, so it stays 0. The Name given here is the property name
            // DepthChanged and MaxDepthPerPassChanged use to read the thickness from a tool.
            Depth.CanHaveDefault = true;
            Depth.Category = Strings.StartCutCategory;
            Depth.CategoryNumber = 1;
            Depth.Code = string.Empty; // no value
            Depth.Description = string.Empty;
            Depth.DisplayName = null;
            Depth.IsPrepiercingOption = true;
            Depth.MinimumD = 0;
            Depth.MaximumD = double.PositiveInfinity;
            Depth.Name = Strings.Depth;
            Depth.NumDigits = "0.##";
            Depth.ParameterType = ParameterTypes.FloatingPoint;
            Depth.SequenceLocation = SequenceLocations.None;
            Depth.SequenceNumber = 11;

            // Dwell and PierceDelay both use the code text "#<Dwell>". Equals still tells them
            // apart through other properties, such as Name being Strings.Dwell versus
            // Strings.PierceDelay and SequenceNumber 105 versus 101.
            Dwell.CanHaveDefault = true;
            Dwell.Category = Strings.StartCutCategory;
            Dwell.Code = "#<Dwell>";
            Dwell.CategoryNumber = 1;
            Dwell.DefaultD = 0;
            Dwell.Description = string.Empty;
            Dwell.IsPrepiercingOption = true;
            Dwell.MinimumD = 0;
            Dwell.Name = Strings.Dwell;
            Dwell.NumDigits = "0.#####";
            Dwell.ParameterType = ParameterTypes.FloatingPoint;
            Dwell.SequenceLocation = SequenceLocations.StartCut;
            Dwell.SequenceNumber = 105;

            // A setting of type None that appears only as a shared setting; IsPrepiercingOption is
            // set false before PrepiercingOnly, and that order would clear the flag anyway.
            ExactStart.CanHaveDefault = false;
            ExactStart.Category = Strings.StartCategory;
            ExactStart.CategoryNumber = 6;
            ExactStart.Code = string.Empty; // no value
            ExactStart.Description = Strings.Descr_ExactStartLocation;
            ExactStart.IsPrepiercingOption = false;
            ExactStart.Name = Strings.ExactStartLocation;
            ExactStart.ParameterType = ParameterTypes.None;
            ExactStart.PrepiercingOnly = false;
            ExactStart.SequenceLocation = SequenceLocations.None;
            ExactStart.SequenceNumber = 110;
            ExactStart.SharedSettingOnly = true;

            // DisplayName is string.Empty rather than null here, which counts as a difference in
            // both Equals and IsCompatibleWith.
            ExtraSpaces.CanHaveDefault = true;
            ExtraSpaces.Category = Strings.StartCutCategory;
            ExtraSpaces.CategoryNumber = 1;
            ExtraSpaces.Code = string.Empty; // no value
            ExtraSpaces.DefaultD = 0;
            ExtraSpaces.Description = Strings.Descr_ExtraSpaces;
            ExtraSpaces.DisplayName = string.Empty;
            ExtraSpaces.IsPrepiercingOption = false;
            ExtraSpaces.MaximumD = double.PositiveInfinity;
            ExtraSpaces.MinimumD = double.NegativeInfinity;
            ExtraSpaces.Name = Strings.ExtraSpaces;
            ExtraSpaces.NumDigits = "0.#####";
            ExtraSpaces.ParameterType = ParameterTypes.FloatingPoint;
            ExtraSpaces.PrepiercingOnly = false;
            ExtraSpaces.SequenceLocation = SequenceLocations.None;
            ExtraSpaces.SequenceNumber = 112;
            ExtraSpaces.SharedSettingOnly = false;

            // Neither SequenceNumber nor IsPrepiercingOption is assigned, so they keep 0 and the
            // initializer value true.
            FinishDepth.CanHaveDefault = true;
            FinishDepth.Category = Strings.CycleCategory;
            FinishDepth.CategoryNumber = 5;
            FinishDepth.DefaultD = 0;
            FinishDepth.Description = string.Empty;
            FinishDepth.MaximumD = double.PositiveInfinity;
            FinishDepth.MinimumD = double.NegativeInfinity;
            FinishDepth.Name = Strings.FinishDepth;
            FinishDepth.NumDigits = "0.##";
            FinishDepth.ParameterType = ParameterTypes.FloatingPoint;
            FinishDepth.PrepiercingOnly = false;
            FinishDepth.SequenceLocation = SequenceLocations.None;
            FinishDepth.SharedSettingOnly = false;

            // CanHaveDefault, Code and DisplayName are not assigned, so they stay false, null and
            // null.
            HasLeadin.Category = Strings.StartCutCategory;
            HasLeadin.CategoryNumber = 1;
            HasLeadin.Description = string.Empty;
            HasLeadin.IsPrepiercingOption = false;
            HasLeadin.Name = Strings.HasLeadin;
            HasLeadin.ParameterType = ParameterTypes.None;
            HasLeadin.SequenceLocation = SequenceLocations.None;
            HasLeadin.SequenceNumber = 50;

            // Same shape as HasLeadin; sequence numbers 50 and 51 are adjacent.
            HasLeadout.Category = Strings.StartCutCategory;
            HasLeadout.CategoryNumber = 1;
            HasLeadout.Description = string.Empty;
            HasLeadout.IsPrepiercingOption = false;
            HasLeadout.Name = Strings.HasLeadout;
            HasLeadout.ParameterType = ParameterTypes.None;
            HasLeadout.SequenceLocation = SequenceLocations.None;
            HasLeadout.SequenceNumber = 51;

            // A Boolean thread setting with DefaultB true; SequenceNumber -1 is shared with the
            // other thread entries.
            HasRightHandThread.CanHaveDefault = true;
            HasRightHandThread.Category = Strings.StartCutCategory;
            HasRightHandThread.CategoryNumber = 1;
            HasRightHandThread.Code = null; // no value
            HasRightHandThread.DefaultB = true;
            HasRightHandThread.Description = string.Empty;
            HasRightHandThread.DisplayName = null;
            HasRightHandThread.IsPrepiercingOption = false;
            HasRightHandThread.Name = Strings.ThreadIsRightHanded;
            HasRightHandThread.ParameterType = ParameterTypes.Boolean;
            HasRightHandThread.PrepiercingOnly = false;
            HasRightHandThread.SequenceLocation = SequenceLocations.None;
            HasRightHandThread.SequenceNumber = -1;
            HasRightHandThread.SharedSettingOnly = false;

            // IsPrepiercingOption is true here, while IsThreadMillingTool below is false;
            // otherwise the two tool-kind entries match.
            IsDrillingTool.CanHaveDefault = false;
            IsDrillingTool.Category = Strings.StartCutCategory;
            IsDrillingTool.CategoryNumber = 1;
            IsDrillingTool.Code = string.Empty;
            IsDrillingTool.Description = Strings.Descr_IsDrillingTool;
            IsDrillingTool.DisplayName = null;
            IsDrillingTool.IsPrepiercingOption = true;
            IsDrillingTool.Name = Strings.IsDrillingTool;
            IsDrillingTool.ParameterType = ParameterTypes.None;
            IsDrillingTool.SequenceLocation = SequenceLocations.None;
            IsDrillingTool.SequenceNumber = -1;

            IsThreadMillingTool.CanHaveDefault = false;
            IsThreadMillingTool.Category = Strings.StartCutCategory;
            IsThreadMillingTool.CategoryNumber = 1;
            IsThreadMillingTool.Code = string.Empty; // no code
            IsThreadMillingTool.Description = Strings.Descr_IsThreadMillingTool;
            IsThreadMillingTool.DisplayName = null;
            IsThreadMillingTool.IsPrepiercingOption = false;
            IsThreadMillingTool.Name = Strings.IsThreadMillingTool;
            IsThreadMillingTool.ParameterType = ParameterTypes.None;
            IsThreadMillingTool.SequenceLocation = SequenceLocations.None;
            IsThreadMillingTool.SequenceNumber = -1;

            // An unbounded offset with DefaultD 1; TrailingOffset below follows the same pattern
            // with sequence numbers 60 and 61.
            LeadingOffset.CanHaveDefault = true;
            LeadingOffset.Category = Strings.StartCutCategory;
            LeadingOffset.CategoryNumber = 1;
            LeadingOffset.Code = null; // no value
            LeadingOffset.DefaultD = 1;
            LeadingOffset.Description = Strings.Descr_LeadOffset;
            LeadingOffset.IsPrepiercingOption = true;
            LeadingOffset.MaximumD = double.PositiveInfinity;
            LeadingOffset.MinimumD = double.NegativeInfinity;
            LeadingOffset.Name = Strings.LeadingOffset;
            LeadingOffset.NumDigits = "0.##";
            LeadingOffset.ParameterType = ParameterTypes.FloatingPoint;
            LeadingOffset.PrepiercingOnly = false;
            LeadingOffset.SequenceLocation = SequenceLocations.None;
            LeadingOffset.SequenceNumber = 60;
            LeadingOffset.SharedSettingOnly = false;

            // DefaultD 2 is stored before MinimumD 1 is applied, so it is checked only against
            // open bounds. A default below 1 here would not be raised later, because setting
            // MinimumD never re-clamps a stored default.
            MaxCornerLength.CanHaveDefault = true;
            MaxCornerLength.Category = Strings.StartCutCategory;
            MaxCornerLength.CategoryNumber = 1;
            MaxCornerLength.DefaultD = 2;
            MaxCornerLength.Description = Strings.Descr_MaxCornerLength;
            MaxCornerLength.IsPrepiercingOption = false;
            MaxCornerLength.MinimumD = 1;
            MaxCornerLength.Name = Strings.MaxCornerLength;
            MaxCornerLength.ParameterType = ParameterTypes.FloatingPoint;
            MaxCornerLength.SequenceLocation = SequenceLocations.None;
            MaxCornerLength.SequenceNumber = 21;
            MaxCornerLength.SharedSettingOnly = true;

            // DefaultD is not set, so a fresh copy of this entry defaults to 0. A value of 0 on a
            // tool makes both pass-count handlers return without changing anything.
            MaxDepthPerPass.CanHaveDefault = true;
            MaxDepthPerPass.Category = Strings.CycleCategory;
            MaxDepthPerPass.CategoryNumber = 5;
            MaxDepthPerPass.Description = Strings.Descr_MaxDepthPerPass;
            MaxDepthPerPass.DisplayName = Strings.MaxDepthPerPass_DisplayName;
            MaxDepthPerPass.IsPrepiercingOption = true;
            MaxDepthPerPass.MinimumD = 0;
            MaxDepthPerPass.Name = Strings.MaxDepthPerPass;
            MaxDepthPerPass.NumDigits = "0.##";
            MaxDepthPerPass.ParameterType = ParameterTypes.FloatingPoint;
            MaxDepthPerPass.PrepiercingOnly = false;
            MaxDepthPerPass.SequenceLocation = SequenceLocations.None;
            MaxDepthPerPass.SequenceNumber = 13;
            MaxDepthPerPass.SharedSettingOnly = false;

            // DefaultD takes the value of DefaultMaxZFeedRate as it stands when the type is
            // initialized.
            MaxZFeedRate.CanHaveDefault = true;
            MaxZFeedRate.Category = Strings.StartCutCategory;
            MaxZFeedRate.CategoryNumber = 1;
            MaxZFeedRate.Code = string.Empty; // no value
            MaxZFeedRate.DefaultD = DefaultMaxZFeedRate;
            MaxZFeedRate.Description = string.Empty;
            MaxZFeedRate.DisplayName = null;
            MaxZFeedRate.IsPrepiercingOption = true;
            MaxZFeedRate.MinimumD = 0;
            MaxZFeedRate.Name = Strings.MaxZFeedRate;
            MaxZFeedRate.NumDigits = "0.#####";
            MaxZFeedRate.ParameterType = ParameterTypes.FloatingPoint;
            MaxZFeedRate.SequenceLocation = SequenceLocations.None;
            MaxZFeedRate.SequenceNumber = 96;
            MaxZFeedRate.SharedSettingOnly = true;

            // DefaultD 5 is set while the bounds are open. Then MaximumD 180 and MinimumD 0 are
            // applied, in that order, without triggering either bound setter's swap.
            MinimumCornerAngle.CanHaveDefault = true;
            MinimumCornerAngle.Category = Strings.StartCutCategory;
            MinimumCornerAngle.CategoryNumber = 1;
            MinimumCornerAngle.Code = null; // no value
            MinimumCornerAngle.DefaultD = 5;
            MinimumCornerAngle.Description = Strings.Descr_MinimumCornerAngle;
            MinimumCornerAngle.IsPrepiercingOption = false;
            MinimumCornerAngle.MaximumD = 180;
            MinimumCornerAngle.MinimumD = 0;
            MinimumCornerAngle.Name = Strings.MinimumCornerAngle;
            MinimumCornerAngle.NumDigits = "0.##";
            MinimumCornerAngle.ParameterType = ParameterTypes.FloatingPoint;
            MinimumCornerAngle.PrepiercingOnly = false;
            MinimumCornerAngle.SequenceLocation = SequenceLocations.None;
            MinimumCornerAngle.SequenceNumber = 62;
            MinimumCornerAngle.SharedSettingOnly = false;

            // An integer entry with MinimumI 1. DefaultI stays 0 because setting MinimumI does not
            // re-clamp it, and CanHaveDefault is false. Its Name is the property name the pass
            // handlers write to.
            NumberOfPasses.CanHaveDefault = false;
            NumberOfPasses.Category = Strings.CycleCategory;
            NumberOfPasses.CategoryNumber = 5;
            NumberOfPasses.Code = string.Empty; // no value
            NumberOfPasses.Description = string.Empty;
            NumberOfPasses.DisplayName = null;
            NumberOfPasses.IsPrepiercingOption = true;
            NumberOfPasses.MinimumI = 1;
            NumberOfPasses.Name = Strings.NumberOfPasses;
            NumberOfPasses.ParameterType = ParameterTypes.Integer;
            NumberOfPasses.SequenceLocation = SequenceLocations.None;
            NumberOfPasses.SequenceNumber = 12;

            // No bounds are set, so Overburn's DefaultD and any value range stay open in both
            // directions.
            Overburn.CanHaveDefault = true;
            Overburn.Category = Strings.StartCutCategory;
            Overburn.CategoryNumber = 1;
            Overburn.Code = string.Empty; // no value
            Overburn.DefaultD = 0;
            Overburn.Description = Strings.Descr_Overburn;
            Overburn.DisplayName = null;
            Overburn.IsPrepiercingOption = false;
            Overburn.Name = Strings.Overburn;
            Overburn.NumDigits = "0.##";
            Overburn.ParameterType = ParameterTypes.FloatingPoint;
            Overburn.SequenceLocation = SequenceLocations.None;
            Overburn.SequenceNumber = 15;

            // Shares the code text "#<Dwell>" with Dwell; see that entry.
            PierceDelay.CanHaveDefault = true;
            PierceDelay.Category = Strings.StartCutCategory;
            PierceDelay.CategoryNumber = 1;
            PierceDelay.Code = "#<Dwell>";
            PierceDelay.DefaultD = 0;
            PierceDelay.Description = string.Empty;
            PierceDelay.IsPrepiercingOption = true;
            PierceDelay.MinimumD = 0;
            PierceDelay.Name = Strings.PierceDelay;
            PierceDelay.NumDigits = "0.#####";
            PierceDelay.ParameterType = ParameterTypes.FloatingPoint;
            PierceDelay.SequenceLocation = SequenceLocations.StartCut;
            PierceDelay.SequenceNumber = 101;

            // DefaultD comes from DefaultPierceHeight. No MinimumD is set, so the lower bound
            // stays at negative infinity.
            PierceHeight.CanHaveDefault = true;
            PierceHeight.Category = Strings.StartCutCategory;
            PierceHeight.CategoryNumber = 1;
            PierceHeight.Code = "#<Pierce_Height>";
            PierceHeight.DefaultD = DefaultPierceHeight;
            PierceHeight.Description = string.Empty;
            PierceHeight.IsPrepiercingOption = true;
            PierceHeight.Name = Strings.PierceHeight;
            PierceHeight.NumDigits = "0.##";
            PierceHeight.ParameterType = ParameterTypes.FloatingPoint;
            PierceHeight.SequenceLocation = SequenceLocations.StartCut;
            PierceHeight.SequenceNumber = 102;

            // The only catalogue entry with PrepiercingOnly true. IsPrepiercingOption is set true
            // first; setting it false later would reset PrepiercingOnly.
            PrepierceOffset.CanHaveDefault = true;
            PrepierceOffset.Category = Strings.StartCutCategory;
            PrepierceOffset.CategoryNumber = 1;
            PrepierceOffset.Code = string.Empty; // no value
            PrepierceOffset.DefaultD = 0;
            PrepierceOffset.Description = Strings.Descr_PrepierceOffset;
            PrepierceOffset.DisplayName = null;
            PrepierceOffset.IsPrepiercingOption = true;
            PrepierceOffset.MaximumD = double.PositiveInfinity;
            PrepierceOffset.MinimumD = 0;
            PrepierceOffset.Name = Strings.PrepierceOffset;
            PrepierceOffset.NumDigits = "0.##";
            PrepierceOffset.ParameterType = ParameterTypes.FloatingPoint;
            PrepierceOffset.PrepiercingOnly = true;
            PrepierceOffset.SequenceLocation = SequenceLocations.None;
            PrepierceOffset.SequenceNumber = 80;

            // A Text entry whose code text, description and name all come from resource strings;
            // it is a shared setting only, placed at StartCut.
            PrinterText.CanHaveDefault = false;
            PrinterText.Category = Strings.StartCategory;
            PrinterText.CategoryNumber = 6;
            PrinterText.Code = Strings.PrinterText_Code;
            PrinterText.Description = Strings.PrinterText_Description;
            PrinterText.IsPrepiercingOption = false;
            PrinterText.Name = Strings.PrinterText_Name;
            PrinterText.ParameterType = ParameterTypes.Text;
            PrinterText.SequenceLocation = SequenceLocations.StartCut;
            PrinterText.SequenceNumber = 111;
            PrinterText.SharedSettingOnly = true;

            // A Boolean with DefaultB true, not offered for pre-piercing.
            RampLeadin.CanHaveDefault = true;
            RampLeadin.Category = Strings.StartCutCategory;
            RampLeadin.CategoryNumber = 1;
            RampLeadin.Code = string.Empty; // no value
            RampLeadin.DefaultB = true;
            RampLeadin.Description = string.Empty;
            RampLeadin.DisplayName = null;
            RampLeadin.IsPrepiercingOption = false;
            RampLeadin.Name = Strings.RampLeadin;
            RampLeadin.ParameterType = ParameterTypes.Boolean;
            RampLeadin.SequenceLocation = SequenceLocations.None;
            RampLeadin.SequenceNumber = 14;

            // A cycle-category height with MinimumD 0. Its SequenceNumber 21 is the same as
            // MaxCornerLength's.
            RedrawHeight.CanHaveDefault = true;
            RedrawHeight.Category = Strings.CycleCategory;
            RedrawHeight.CategoryNumber = 5;
            RedrawHeight.Code = string.Empty; // no code
            RedrawHeight.DefaultD = 0;
            RedrawHeight.Description = Strings.Descr_RedrawHeight;
            RedrawHeight.DisplayName = null;
            RedrawHeight.IsPrepiercingOption = true;
            RedrawHeight.MaximumD = double.PositiveInfinity;
            RedrawHeight.MinimumD = 0;
            RedrawHeight.Name = Strings.RedrawHeight;
            RedrawHeight.NumDigits = "0.##";
            RedrawHeight.ParameterType = ParameterTypes.FloatingPoint;
            RedrawHeight.SequenceLocation = SequenceLocations.None;
            RedrawHeight.SequenceNumber = 21;

            // A Boolean with DefaultB true and an empty Code.
            ReverseDirection.CanHaveDefault = true;
            ReverseDirection.Category = Strings.StartCutCategory;
            ReverseDirection.CategoryNumber = 1;
            ReverseDirection.Code = string.Empty; // no value
            ReverseDirection.DefaultB = true;
            ReverseDirection.Description = string.Empty;
            ReverseDirection.DisplayName = null;
            ReverseDirection.IsPrepiercingOption = false;
            ReverseDirection.Name = Strings.ReverseDirection;
            ReverseDirection.ParameterType = ParameterTypes.Boolean;
            ReverseDirection.SequenceLocation = SequenceLocations.None;
            ReverseDirection.SequenceNumber = 16;

            // Code and DisplayName are not assigned, so they stay null.
            SharpCorners.CanHaveDefault = true;
            SharpCorners.Category = Strings.StartCutCategory;
            SharpCorners.CategoryNumber = 1;
            SharpCorners.DefaultB = true;
            SharpCorners.Description = string.Empty;
            SharpCorners.IsPrepiercingOption = false;
            SharpCorners.Name = Strings.SharpCorners;
            SharpCorners.ParameterType = ParameterTypes.Boolean;
            SharpCorners.SequenceLocation = SequenceLocations.None;
            SharpCorners.SequenceNumber = 20;

            // The only catalogue entry placed at SequenceLocations.AfterToolChanged. DefaultD is
            // copied from DefaultSpindleSpeed.
            SpindleSpeed.CanHaveDefault = true;
            SpindleSpeed.Category = Strings.StartCutCategory;
            SpindleSpeed.CategoryNumber = 1;
            SpindleSpeed.Code = "#<SpindleSpeed>";
            SpindleSpeed.DefaultD = DefaultSpindleSpeed;
            SpindleSpeed.Description = string.Empty;
            SpindleSpeed.DisplayName = Strings.SpindleSpeed_DisplayName;
            SpindleSpeed.IsPrepiercingOption = true;
            SpindleSpeed.MaximumD = double.PositiveInfinity;
            SpindleSpeed.MinimumD = double.NegativeInfinity;
            SpindleSpeed.Name = Strings.SpindleSpeed;
            SpindleSpeed.NumDigits = "0.#####";
            SpindleSpeed.ParameterType = ParameterTypes.FloatingPoint;
            SpindleSpeed.PrepiercingOnly = false;
            SpindleSpeed.SequenceLocation = SequenceLocations.AfterToolChanged;
            SpindleSpeed.SequenceNumber = 106;
            SpindleSpeed.SharedSettingOnly = false;

            // A negative default (-1) is allowed because both bounds stay open. SequenceNumber and
            // IsPrepiercingOption keep 0 and true.
            StartDepth.CanHaveDefault = true;
            StartDepth.Category = Strings.CycleCategory;
            StartDepth.CategoryNumber = 5;
            StartDepth.DefaultD = -1;
            StartDepth.Description = string.Empty;
            StartDepth.MaximumD = double.PositiveInfinity;
            StartDepth.MinimumD = double.NegativeInfinity;
            StartDepth.Name = Strings.StartDepth;
            StartDepth.NumDigits = "0.##";
            StartDepth.ParameterType = ParameterTypes.FloatingPoint;
            StartDepth.PrepiercingOnly = false;
            StartDepth.SequenceLocation = SequenceLocations.None;
            StartDepth.SharedSettingOnly = false;

            // DefaultD 0.5 is stored before MinimumD 0. NumDigits is not set, so it keeps
            // "0.#####".
            TextWidthRatio.CanHaveDefault = true;
            TextWidthRatio.Category = Strings.StartCutCategory;
            TextWidthRatio.CategoryNumber = 1;
            TextWidthRatio.DefaultD = 0.5;
            TextWidthRatio.Description = Strings.Descr_TextWidthRatio;
            TextWidthRatio.DisplayName = Strings.TextWidthRatio_DisplayName;
            TextWidthRatio.IsPrepiercingOption = true;
            TextWidthRatio.MaximumD = double.PositiveInfinity;
            TextWidthRatio.MinimumD = 0;
            TextWidthRatio.Name = Strings.TextWidthRatio;
            TextWidthRatio.ParameterType = ParameterTypes.FloatingPoint;
            TextWidthRatio.PrepiercingOnly = false;
            TextWidthRatio.SequenceLocation = SequenceLocations.None;
            TextWidthRatio.SequenceNumber = 113;
            TextWidthRatio.SharedSettingOnly = false;

            // Bounds are the finite double.MaxValue and double.MinValue rather than infinities.
            // Equals compares them exactly, so a copy with infinite bounds would not count as
            // equal.
            ThreadCutInDepthAtBottom.CanHaveDefault = true;
            ThreadCutInDepthAtBottom.Category = Strings.StartCutCategory;
            ThreadCutInDepthAtBottom.CategoryNumber = 1;
            ThreadCutInDepthAtBottom.Code = null; // no value
            ThreadCutInDepthAtBottom.DefaultD = 1;
            ThreadCutInDepthAtBottom.Description = Strings.Descr_ThreadCutInDepthAtBottom;
            ThreadCutInDepthAtBottom.DisplayName = null;
            ThreadCutInDepthAtBottom.IsPrepiercingOption = true;
            ThreadCutInDepthAtBottom.MaximumD = double.MaxValue;
            ThreadCutInDepthAtBottom.MinimumD = double.MinValue;
            ThreadCutInDepthAtBottom.Name = Strings.ThreadCutInDepthAtBottom;
            ThreadCutInDepthAtBottom.NumDigits = "0.##";
            ThreadCutInDepthAtBottom.ParameterType = ParameterTypes.FloatingPoint;
            ThreadCutInDepthAtBottom.PrepiercingOnly = false;
            ThreadCutInDepthAtBottom.SequenceLocation = SequenceLocations.None;
            ThreadCutInDepthAtBottom.SequenceNumber = -1;
            ThreadCutInDepthAtBottom.SharedSettingOnly = false;

            // Same shape as ThreadCutInDepthAtBottom, except that Description is string.Empty
            // here.
            ThreadCutInDepthAtTop.CanHaveDefault = true;
            ThreadCutInDepthAtTop.Category = Strings.StartCutCategory;
            ThreadCutInDepthAtTop.CategoryNumber = 1;
            ThreadCutInDepthAtTop.Code = null; // no value
            ThreadCutInDepthAtTop.DefaultD = 1;
            ThreadCutInDepthAtTop.Description = string.Empty;
            ThreadCutInDepthAtTop.DisplayName = null;
            ThreadCutInDepthAtTop.IsPrepiercingOption = true;
            ThreadCutInDepthAtTop.MaximumD = double.MaxValue;
            ThreadCutInDepthAtTop.MinimumD = double.MinValue;
            ThreadCutInDepthAtTop.Name = Strings.ThreadCutInDepthAtTop;
            ThreadCutInDepthAtTop.NumDigits = "0.##";
            ThreadCutInDepthAtTop.ParameterType = ParameterTypes.FloatingPoint;
            ThreadCutInDepthAtTop.PrepiercingOnly = false;
            ThreadCutInDepthAtTop.SequenceLocation = SequenceLocations.None;
            ThreadCutInDepthAtTop.SequenceNumber = -1;
            ThreadCutInDepthAtTop.SharedSettingOnly = false;

            // A Boolean with DefaultB false.
            ThreadHasTaper.CanHaveDefault = true;
            ThreadHasTaper.Category = Strings.StartCutCategory;
            ThreadHasTaper.CategoryNumber = 1;
            ThreadHasTaper.Code = null; // no value
            ThreadHasTaper.DefaultB = false;
            ThreadHasTaper.Description = string.Empty;
            ThreadHasTaper.DisplayName = null;
            ThreadHasTaper.IsPrepiercingOption = true;
            ThreadHasTaper.Name = Strings.ThreadHasTaper;
            ThreadHasTaper.ParameterType = ParameterTypes.Boolean;
            ThreadHasTaper.PrepiercingOnly = false;
            ThreadHasTaper.SequenceLocation = SequenceLocations.None;
            ThreadHasTaper.SequenceNumber = -1;
            ThreadHasTaper.SharedSettingOnly = false;

            // DefaultD 1 with the same finite bounds as the cut-in depth entries.
            ThreadPitch.CanHaveDefault = true;
            ThreadPitch.Category = Strings.StartCutCategory;
            ThreadPitch.CategoryNumber = 1;
            ThreadPitch.Code = null; // no value
            ThreadPitch.DefaultD = 1;
            ThreadPitch.Description = string.Empty;
            ThreadPitch.DisplayName = null;
            ThreadPitch.IsPrepiercingOption = true;
            ThreadPitch.MaximumD = double.MaxValue;
            ThreadPitch.MinimumD = double.MinValue;
            ThreadPitch.Name = Strings.ThreadPitch;
            ThreadPitch.NumDigits = "0.##";
            ThreadPitch.ParameterType = ParameterTypes.FloatingPoint;
            ThreadPitch.PrepiercingOnly = false;
            ThreadPitch.SequenceLocation = SequenceLocations.None;
            ThreadPitch.SequenceNumber = -1;
            ThreadPitch.SharedSettingOnly = false;

            // MaximumD 90 is set first (min still negative infinity), then MinimumD -90, giving
            // the range -90..90. DefaultD 0 was set before either bound.
            ThreadTaperAngle.CanHaveDefault = true;
            ThreadTaperAngle.Category = Strings.StartCutCategory;
            ThreadTaperAngle.CategoryNumber = 1;
            ThreadTaperAngle.Code = null; // no value
            ThreadTaperAngle.DefaultD = 0;
            ThreadTaperAngle.Description = string.Empty;
            ThreadTaperAngle.DisplayName = null;
            ThreadTaperAngle.IsPrepiercingOption = true;
            ThreadTaperAngle.MaximumD = 90;
            ThreadTaperAngle.MinimumD = -90;
            ThreadTaperAngle.Name = Strings.ThreadTaperAngle;
            ThreadTaperAngle.NumDigits = "0.#####";
            ThreadTaperAngle.ParameterType = ParameterTypes.FloatingPoint;
            ThreadTaperAngle.PrepiercingOnly = false;
            ThreadTaperAngle.SequenceLocation = SequenceLocations.None;
            ThreadTaperAngle.SequenceNumber = -1;
            ThreadTaperAngle.SharedSettingOnly = false;

            // Only the category, pre-piercing flag, name, Text type, location and sequence are
            // set; Code, Description and every default stay null, false or 0.
            ToolName.Category = Strings.StartCutCategory;
            ToolName.CategoryNumber = 1;
            ToolName.IsPrepiercingOption = true;
            ToolName.Name = Strings.ToolName;
            ToolName.ParameterType = ParameterTypes.Text;
            ToolName.SequenceLocation = SequenceLocations.None;
            ToolName.SequenceNumber = 1;

            // The only catalogue entry placed at SequenceLocations.NewTool. It is an integer with
            // open integer bounds.
            ToolNumber.Category = Strings.StartCutCategory;
            ToolNumber.CategoryNumber = 1;
            ToolNumber.Code = "#<Tool_Number>";
            ToolNumber.IsPrepiercingOption = true;
            ToolNumber.Name = Strings.ToolNumber;
            ToolNumber.ParameterType = ParameterTypes.Integer;
            ToolNumber.SequenceLocation = SequenceLocations.NewTool;
            ToolNumber.SequenceNumber = 2;

            // A Boolean with DefaultB true and SequenceNumber -1.
            TopToBottom.CanHaveDefault = true;
            TopToBottom.Category = Strings.StartCutCategory;
            TopToBottom.CategoryNumber = 1;
            TopToBottom.Code = string.Empty; // no value
            TopToBottom.DefaultB = true;
            TopToBottom.Description = string.Empty;
            TopToBottom.DisplayName = null;
            TopToBottom.IsPrepiercingOption = false;
            TopToBottom.Name = Strings.TopToBottom;
            TopToBottom.ParameterType = ParameterTypes.Boolean;
            TopToBottom.SequenceLocation = SequenceLocations.None;
            TopToBottom.SequenceNumber = -1;

            // Pairs with LeadingOffset: same defaults and open bounds, with sequence number 61.
            TrailingOffset.CanHaveDefault = true;
            TrailingOffset.Category = Strings.StartCutCategory;
            TrailingOffset.CategoryNumber = 1;
            TrailingOffset.Code = null; // no value
            TrailingOffset.DefaultD = 1;
            TrailingOffset.Description = Strings.Descr_TrailingOffset;
            TrailingOffset.IsPrepiercingOption = true;
            TrailingOffset.MaximumD = double.PositiveInfinity;
            TrailingOffset.MinimumD = double.NegativeInfinity;
            TrailingOffset.Name = Strings.TrailingOffset;
            TrailingOffset.NumDigits = "0.##";
            TrailingOffset.ParameterType = ParameterTypes.FloatingPoint;
            TrailingOffset.PrepiercingOnly = false;
            TrailingOffset.SequenceLocation = SequenceLocations.None;
            TrailingOffset.SequenceNumber = 61;
            TrailingOffset.SharedSettingOnly = false;

            // A Boolean with its own display name and description from resources.
            VCut.CanHaveDefault = true;
            VCut.Category = Strings.StartCutCategory;
            VCut.CategoryNumber = 1;
            VCut.Code = null; // no value
            VCut.DefaultB = true;
            VCut.Description = Strings.Descr_VCut;
            VCut.DisplayName = Strings.VCut_DisplayName;
            VCut.IsPrepiercingOption = false;
            VCut.Name = Strings.VCut;
            VCut.ParameterType = ParameterTypes.Boolean;
            VCut.PrepiercingOnly = false;
            VCut.SequenceLocation = SequenceLocations.None;
            VCut.SequenceNumber = 59;
            VCut.SharedSettingOnly = false;

            // XOffset, YOffset and ZOffset are shared-only StartCategory entries with open bounds
            // and sequence numbers 97, 98 and 99.
            XOffset.CanHaveDefault = true;
            XOffset.Category = Strings.StartCategory;
            XOffset.CategoryNumber = 6;
            XOffset.Code = string.Empty; // no value
            XOffset.DefaultD = 0;
            XOffset.Description = string.Empty;
            XOffset.IsPrepiercingOption = true;
            XOffset.MaximumD = double.PositiveInfinity;
            XOffset.MinimumD = double.NegativeInfinity;
            XOffset.Name = Strings.XOffset;
            XOffset.NumDigits = "0.##";
            XOffset.ParameterType = ParameterTypes.FloatingPoint;
            XOffset.PrepiercingOnly = false;
            XOffset.SequenceLocation = SequenceLocations.None;
            XOffset.SequenceNumber = 97;
            XOffset.SharedSettingOnly = true;

            // Code is never assigned, so it stays null. DefaultD is copied from DefaultXYFeedRate,
            // and IsPrepiercingOption is false.
            XYFeedRate.CanHaveDefault = true;
            XYFeedRate.Category = Strings.StartCutCategory;
            XYFeedRate.CategoryNumber = 1;
            XYFeedRate.DefaultD = DefaultXYFeedRate;
            XYFeedRate.Description = string.Empty;
            XYFeedRate.IsPrepiercingOption = false;
            XYFeedRate.MinimumD = 0;
            XYFeedRate.Name = Strings.XYFeedRate;
            XYFeedRate.NumDigits = "0.#####";
            XYFeedRate.ParameterType = ParameterTypes.FloatingPoint;
            XYFeedRate.SequenceLocation = SequenceLocations.None;
            XYFeedRate.SequenceNumber = 93;

            YOffset.CanHaveDefault = true;
            YOffset.Category = Strings.StartCategory;
            YOffset.CategoryNumber = 6;
            YOffset.Code = string.Empty; // no value
            YOffset.DefaultD = 0;
            YOffset.Description = string.Empty;
            YOffset.IsPrepiercingOption = true;
            YOffset.MaximumD = double.PositiveInfinity;
            YOffset.MinimumD = double.NegativeInfinity;
            YOffset.Name = Strings.YOffset;
            YOffset.NumDigits = "0.##";
            YOffset.ParameterType = ParameterTypes.FloatingPoint;
            YOffset.PrepiercingOnly = false;
            YOffset.SequenceLocation = SequenceLocations.None;
            YOffset.SequenceNumber = 98;
            YOffset.SharedSettingOnly = true;

            // DefaultD is copied from DefaultZFeedRate; MinimumD 0 is applied afterward.
            ZFeedRate.CanHaveDefault = true;
            ZFeedRate.Category = Strings.StartCutCategory;
            ZFeedRate.CategoryNumber = 1;
            ZFeedRate.Code = string.Empty; // no value
            ZFeedRate.DefaultD = DefaultZFeedRate;
            ZFeedRate.Description = string.Empty;
            ZFeedRate.DisplayName = null;
            ZFeedRate.IsPrepiercingOption = true;
            ZFeedRate.MinimumD = 0;
            ZFeedRate.Name = Strings.ZFeedRate;
            ZFeedRate.NumDigits = "0.#####";
            ZFeedRate.ParameterType = ParameterTypes.FloatingPoint;
            ZFeedRate.SequenceLocation = SequenceLocations.None;
            ZFeedRate.SequenceNumber = 95;

            // Last of the three offset entries; see XOffset.
            ZOffset.CanHaveDefault = true;
            ZOffset.Category = Strings.StartCategory;
            ZOffset.CategoryNumber = 6;
            ZOffset.Code = string.Empty; // no value
            ZOffset.DefaultD = 0;
            ZOffset.Description = string.Empty;
            ZOffset.IsPrepiercingOption = true;
            ZOffset.MaximumD = double.PositiveInfinity;
            ZOffset.MinimumD = double.NegativeInfinity;
            ZOffset.Name = Strings.ZOffset;
            ZOffset.NumDigits = "0.##";
            ZOffset.ParameterType = ParameterTypes.FloatingPoint;
            ZOffset.PrepiercingOnly = false;
            ZOffset.SequenceLocation = SequenceLocations.None;
            ZOffset.SequenceNumber = 99;
            ZOffset.SharedSettingOnly = true;
        }

        #region "private" backing fields

        /// <summary>
        /// This setter and those of SequenceLocation, DisplayName, NumDigits and IsMetric store the
        /// value without raising ParameterChanged. Every other setter in this region raises it.
        /// </summary>
        [DisplayName("Shared Setting")]
        [Description("This setting will only appear on the Tools and Settings (Tool Defaults) page. It will not appear in the Toolpathing dialog box.")]
        public bool SharedSettingOnly
        {
            [DebuggerStepThrough]
            get { return _sharedSettingOnly; }
            [DebuggerStepThrough]
            set { _sharedSettingOnly = value; }
        }

        /// <summary>
        /// The four Default* properties share the same display label; which one applies depends on
        /// ParameterType.
        /// </summary>
        [DisplayName("Default Value")]
        public bool DefaultB
        {
            [DebuggerStepThrough]
            get { return _defaultB; }
            set
            {
                // Stored as given; Boolean defaults have no range to check.
                _defaultB = value;
                OnParameterChanged();
            }
        }

        [DisplayName("Default Value")]
        public string DefaultS
        {
            [DebuggerStepThrough]
            get { return _defaultS; }
            set
            {
                // Strings are stored as given, including null, with no range check.
                _defaultS = value;
                OnParameterChanged();
            }
        }

        [DisplayName("Default Value")]
        public double DefaultD
        {
            [DebuggerStepThrough]
            get { return _defaultD; }
            set
            {
                // The NaN check matters because Math.Max and Math.Min return NaN when either
                // argument is NaN, which would store NaN. A NaN input keeps the previous default,
                // yet the event below still fires.
                if (!double.IsNaN(value))
                {
                    // For bounds 0..180, a value of 200 gives Math.Max(0, 200) = 200 and then
                    // Math.Min(180, 200) = 180; a value of -3 gives 0. Later bound changes do not
                    // re-clamp what is stored here.
                    _defaultD = Math.Min(_maximumD, Math.Max(_minimumD, value));
                }

                OnParameterChanged();
            }
        }

        [DisplayName("Default Value")]
        public int DefaultI
        {
            [DebuggerStepThrough]
            get { return _defaultI; }
            set
            {
                // With MinimumI 1 and MaximumI int.MaxValue, setting 0 stores 1 and setting 7
                // stores 7.
                _defaultI = Math.Min(_maximumI, Math.Max(_minimumI, value));
                OnParameterChanged();
            }
        }

        [DisplayName("Pre-Piercing Only")]
        [Description("Set this true if you only want this parameter to appear on the pre-piercing tool.")]
        public bool PrepiercingOnly
        {
            [DebuggerStepThrough]
            get { return _prepiercingOnly; }
            set
            {
                // Stored without checking IsPrepiercingOption, so a true value can be set while
                // that option is false until IsPrepiercingOption is assigned again.
                _prepiercingOnly = value;
                OnParameterChanged();
            }
        }

        [DisplayName("Sequence Location")]
        public SequenceLocations SequenceLocation
        {
            [DebuggerStepThrough]
            get { return _sequenceLocation; }
            [DebuggerStepThrough]
            set { _sequenceLocation = value; }
        }

        /// <summary>
        /// Subscribers are kept out of serialization, so a deserialized instance starts with no
        /// handlers.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ParameterChanged;

        /// <summary>
        /// Raises ParameterChanged with this instance as sender. Handlers run synchronously inside
        /// the setter that changed the value.
        /// </summary>
        void OnParameterChanged()
        {
            // With no subscribers the event field is null, so the check avoids invoking a null
            // delegate.
            if (ParameterChanged != null)
            {
                ParameterChanged(this, EventArgs.Empty);
            }
        }

        [DisplayName("Display Name")]
        public string DisplayName
        {
            [DebuggerStepThrough]
            get { return _displayName; }
            [DebuggerStepThrough]
            set { _displayName = value; }
        }

        /// <summary>
        /// Changing this raises ParameterChanged like the other value setters.
        /// </summary>
        [DisplayName("Can Have a Default Value")]
        public bool CanHaveDefault
        {
            [DebuggerStepThrough]
            get { return _canHaveDefault; }
            set
            {
                _canHaveDefault = value;
                OnParameterChanged();
            }
        }

        /// <summary>
        /// Should stay in step with Category, using the pairing the catalogue keeps (1, 5, 6).
        /// </summary>
        [Browsable(true)]
        [DisplayName("Category Number")]
        public int CategoryNumber
        {
            [DebuggerStepThrough]
            get { return _categoryNumber; }
            set
            {
                _categoryNumber = value;
                OnParameterChanged();
            }
        }

        /// <summary>
        /// Equals and IsCompatibleWith both skip Name, so two parameters with different names can
        /// still compare equal.
        /// </summary>
        public string Name
        {
            [DebuggerStepThrough]
            get { return _name; }
            set
            {
                _name = value;
                OnParameterChanged();
            }
        }

        public string Description
        {
            [DebuggerStepThrough]
            get { return _description; }
            set
            {
                _description = value;
                OnParameterChanged();
            }
        }

        /// <summary>
        /// GetParamsByCategory-style lookups compare this string exactly, so the case and text must
        /// match.
        /// </summary>
        [Browsable(true)]
        public string Category
        {
            [DebuggerStepThrough]
            get { return _category; }
            set
            {
                _category = value;
                OnParameterChanged();
            }
        }

        [DisplayName("Sequence Number")]
        public int SequenceNumber
        {
            [DebuggerStepThrough]
            get { return _sequenceNumber; }
            set
            {
                _sequenceNumber = value;
                OnParameterChanged();
            }
        }

        /// <summary>
        /// Equals compares this flag, but IsCompatibleWith skips it.
        /// </summary>
        [DisplayName("Can be used in Pre-Piercing")]
        public bool IsPrepiercingOption
        {
            [DebuggerStepThrough]
            get { return _isPrepiercingOption; }
            set
            {
                _isPrepiercingOption = value;
                // An option that cannot be used in pre-piercing cannot be pre-piercing only, so
                // turning the option off also clears that flag. The field is written directly, so
                // only one ParameterChanged event is raised.
                if (!value)
                {
                    _prepiercingOnly = false;
                }

                OnParameterChanged();
            }
        }

        /// <summary>
        /// IsCompatibleWith ignores Code, while Equals compares it exactly; null and string.Empty
        /// count as different.
        /// </summary>
        public string Code
        {
            [DebuggerStepThrough]
            get { return _code; }
            set
            {
                _code = value;
                OnParameterChanged();
            }
        }

        /// <summary>
        /// Compared by both Equals and IsCompatibleWith, so parameters of different types never
        /// match.
        /// </summary>
        [DisplayName("Parameter Type")]
        public ParameterTypes ParameterType
        {
            [DebuggerStepThrough]
            get { return _parameterType; }
            set
            {
                _parameterType = value;
                OnParameterChanged();
            }
        }

        [DisplayName("Maximum Value")]
        public double MaximumD
        {
            [DebuggerStepThrough]
            get { return _maximumD; }
            set
            {
                // A NaN value leaves both bounds unchanged but still raises the event.
                if (!double.IsNaN(value))
                {
                    _maximumD = value;
                    // Lowering the maximum below the minimum pulls the minimum down with it. For
                    // example, with a range of 0..+inf, setting -5 makes both bounds -5. The
                    // stored DefaultD is not re-clamped.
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
            get { return _minimumD; }
            set
            {
                if (!double.IsNaN(value))
                {
                    // Mirror of MaximumD: raising the minimum above the maximum pushes the maximum
                    // up. For example, with a range of 0..180, setting 200 makes both bounds 200.
                    _minimumD = value;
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
            get { return _maximumI; }
            set
            {
                // Same collapse rule as MaximumD, for integers and without a NaN case. With a
                // range of 1..10, setting 0 makes both bounds 0.
                _maximumI = value;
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
            get { return _minimumI; }
            set
            {
                // Raising the minimum above the maximum moves the maximum too. With a range of
                // 1..10, setting 12 makes both bounds 12.
                _minimumI = value;
                if (_maximumI < _minimumI)
                {
                    _maximumI = value;
                }
                OnParameterChanged();
            }
        }

        /// <summary>
        /// TypeConverter attached to NumDigits that limits its choices to a fixed list of format
        /// strings.
        /// </summary>
        private sealed class NumberDigitsConverter : TypeConverter
        {
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // Returning true marks the list as exclusive, so editors that honour TypeConverter
                // offer only these values and no free text.
                return true;
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                // Reports that a standard value list exists, which enables the list returned
                // below.
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The two format strings also used throughout the catalogue: up to five decimals
                // or up to two.
                var vals = new List<string>();
                vals.Add("0.#####");
                vals.Add("0.##");
                return new StandardValuesCollection(vals);
            }
        }

        /// <summary>
        /// Its setter raises no ParameterChanged event, and IsCompatibleWith ignores this property.
        /// </summary>
        [TypeConverter(typeof(NumberDigitsConverter))]
        [DisplayName("Number of Digits")]
        public string NumDigits
        {
            [DebuggerStepThrough]
            get { return _numdigits; }
            [DebuggerStepThrough]
            set { _numdigits = value; }
        }

        /// <summary>
        /// Both comparison methods skip IsMetric, so it never affects equality or compatibility.
        /// </summary>
        [DisplayName("Is Metric")]
        public bool IsMetric
        {
            [DebuggerStepThrough]
            get { return _isMetric; }
            [DebuggerStepThrough]
            set { _isMetric = value; }
        }
        #endregion

        #region Disabled Base Class Methods

        public override int GetHashCode()
        {
            // Returns object's reference-based hash rather than a hash of the compared properties.
            return base.GetHashCode();
        }

        #endregion

        #region Overrides of Base Class Methods

        public override bool Equals(object obj)
        {
            // A null or non-ToolParameter argument becomes null through the as cast, and the typed
            // overload returns false for it.
            return Equals(obj as ToolParameter);
        }

        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="ToolParameter"/> is equal to the current
        /// <see cref="ToolParameter"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="other">The <see cref="ToolParameter"/> to compare with the current 
        /// <see cref="ToolParameter"/>.</param>
        public bool Equals(ToolParameter other)
        {
            // A null argument is never equal; two references to the same instance pass every
            // comparison below.
            if (other == null)
            {
                return false;
            }

            // check non-field properties, based upon backing fields
            foreach (var pi in typeof(ToolParameter).GetProperties())
            {
                // Name is excluded because it cannot be changed after a tool has been created,
                // and the reason it is not excluded because it never changes, but because it
                // can cause intolerable deadlock crashes in some circumstances, if I were to
                // take the trouble to track down the cause.
                if (pi.Name == "Name" || pi.Name == "IsMetric" || pi.Name == "SequenceLocation")
                {
                    continue;
                }

                // Reads every public property except the three skipped above through its getter.
                // Boxed values are compared with Equals, so doubles must match exactly and strings
                // must match character for character.
                var thisValue = pi.GetValue(this, null);
                var otherValue = pi.GetValue(other, null);
                // A null on this side equals only a null on the other side; for example, a null
                // DisplayName against string.Empty returns false.
                if (thisValue == null)  // careful comparing nulls with 'Equals'
                {
                    if (otherValue != null)
                    {
                        return false;
                    }
                }
                else if (!thisValue.Equals(otherValue))
                {
                    return false;
                }
            }

            // Reached only when every compared property matched.
            return true;
        }

        /// <summary>
        /// Determines whether this <see cref="ToolParameter"/> is compatible with the other
        /// <see cref="ToolParameter"/>.
        /// </summary>
        /// <returns><c>true</c> if the two <see cref="ToolParameter"/>s are compatible, <c>false</c> otherwise.</returns>
        /// <param name="other">The other <see cref="ToolParameter"/>.</param>
        public bool IsCompatibleWith(ToolParameter other)
        {
            // A null argument is never compatible.
            if (other == null)
            {
                return false;
            }

            // check non-field properties, based upon backing fields
            foreach (var pi in typeof(ToolParameter).GetProperties())
            {
                // In addition to excluding 'Name', Description and Code are excluded because a tool and
                // conversational step that are otherwise compatible can have different values without
                // causing any serious harm. The bools are excluded to be able to combine previous parameters
                // that don't have those values and therefore default to false.
                if (pi.Name == "Name" || pi.Name == "IsMetric" || pi.Name == "SequenceLocation" ||
                 pi.Name == "SharedSettingOnly" || pi.Name == "Description" || pi.Name == "Code" ||
                 pi.Name == "IsPrepiercingOption" || pi.Name == "PrepiercingOnly" || pi.Name == "NumDigits" ||
                 pi.Name == "MinimumD" ||  pi.Name == "MaximumD")
                {
                    continue;
                }

                // After the exclusions, the properties still compared are DefaultB, DefaultS,
                // DefaultD, DefaultI, DisplayName, CanHaveDefault, CategoryNumber, Category,
                // SequenceNumber, ParameterType, MaximumI and MinimumI. So two entries that differ
                // only in Code or in double bounds are compatible though not Equal.
                var thisValue = pi.GetValue(this, null);
                var otherValue = pi.GetValue(other, null);
                // Same null rule as in Equals: null matches only null.
                if (thisValue == null)  // careful comparing nulls with 'Equals'
                {
                    if (otherValue != null)
                    {
                        return false;
                    }
                }
                else if (!thisValue.Equals(otherValue))
                {
                    return false;
                }
            }

            // Reached only when every property that is still compared matched.
            return true;
        }

        public override string ToString()
        {
            // For a Name of "Depth" and type FloatingPoint, this yields
            // {"Name":"Depth","ParameterType":"FloatingPoint"}; the Name is inserted as is.
            return "{\"Name\":\"" + Name + "\"" + ",\"ParameterType\":\"" + ParameterType + "\"}";
        }

        // There can't be two toolpath files bring the same model loaded such that both are in the "active" state.
        // Therefore I don't have to check that parameters belong to the same tool.
        public static void DepthChanged(object sender, EventArgs e)
        {
            // Check if the number of passes needs to be updated to avoid slivers:
            double thickness = 0;
            // The sender must expose properties named after the catalogue Names. A missing or
            // unconvertible Depth value leaves the thickness at 0.
            object val = GetPropertyValue(sender, ToolParameter.Depth.Name, typeof(double));
            if (val is double)
            {
                thickness = (double)val;
            }
            // MaxDepthPerPass
            double maxcut = 0;
            // Unlike Depth, a missing MaxDepthPerPass value ends the handler, because no pass
            // count can be computed without it.
            val = GetPropertyValue(sender, ToolParameter.MaxDepthPerPass.Name, typeof(double));
            if (val is double)
            {
                maxcut = (double)val;
            }
            else
            {
                return;
            }
            // second check for zero because it's a user input:
            if (maxcut == 0)
            {
                return;
            }
            // NumberOfPasses
            int passes;
            // Rounds up so no pass cuts more than maxcut. For example, a depth of 1.0 with maxcut
            // 0.3 gives 3.33, which rounds up to 4 passes.
            passes = (int)Math.Ceiling(thickness / maxcut);
            // A zero depth, or a negative ratio from negative inputs, gives 0 or fewer passes, so
            // the count is raised to 1.
            if (passes < 1)
            {
                passes = 1;
            }
            // Now set its value:
            sender.GetType().GetProperty(NumberOfPasses.Name).SetValue(sender, passes, null);
        }

        // There can't be two toolpath files bring the same model loaded such that both are in the "active" state.
        // Therefore I don't have to check that parameters belong to the same tool.
        public static void MaxDepthPerPassChanged(object sender, EventArgs e)
        {
            // Check that the MaxDepthPerPass value is positive:
            double maxcut = 0;
            // A missing value leaves maxcut at 0, which the zero check below turns into an early
            // return.
            object val = GetPropertyValue(sender, ToolParameter.MaxDepthPerPass.Name, typeof(double));
            if (val is double)
            {
                maxcut = (double)val;
            }
            // check for zero:
            if (maxcut == 0)
            {
                return;
            }
            // Thickness
            double thickness = 0;
            // A missing Depth value leaves the thickness at 0, which the next check also treats as
            // nothing to do.
            val = GetPropertyValue(sender, ToolParameter.Depth.Name, typeof(double));
            if (val is double)
            {
                thickness = (double)val;
            }
            // check for thickness should be greatr than maxcut:
            if (thickness <= maxcut)
            {
                return;
            }
            // NumberOfPasses
            int passes = 1;
            // Reads the current count; if it cannot be read as an int, the handler stops without
            // writing anything.
            val = GetPropertyValue(sender, ToolParameter.NumberOfPasses.Name, typeof(int));
            if (val is int)
            {
                passes = (int)val;
            }
            else
            {
                return;
            }
            // Only raises the count. For example, with thickness 1.0, maxcut 0.3 and 2 passes, 2 <
            // 3.33 sets 4 passes; with 5 passes the value is left unchanged.
            if (passes < (thickness / maxcut))
            {
                passes = (int)Math.Ceiling(thickness / maxcut);
                sender.GetType().GetProperty(NumberOfPasses.Name).SetValue(sender, passes, null);
            }
        }

        public static ToolParameter GetToolParamByName( IList<ToolParameter> toolParameters, string name )
        {
            // Returns the first parameter whose Name matches exactly, or null if none does; a null
            // list makes the LINQ call throw ArgumentNullException.
            return toolParameters.FirstOrDefault(a => a.Name == name);
        }

        public static IList<ToolParameter> GetToolParamsByCategory(IList<ToolParameter> toolParameters, string category)
        {
            // Returns a new list with the matches in their original order, empty when nothing
            // matches. Later changes to the input list do not affect it.
            return toolParameters.Where(a => a.Category == category).ToList();
        }

        /// <summary>Gets the value of the public property with name 'propertyName' and type 'desiredType',
        /// or a convertible type, on object 'tool', or ToolParameter 'tool'. If no property or value
        /// exists, or it has type that cannot be converted to the desiredType, returns null.</summary>
        /// <param name="tool">The object with the property we want to get the value of. May be a Tool, a
        /// ToolParameter, or some other object.</param>
        /// <param name="propertyName">Name of the property we want the value of. The case must match
        /// exactly suggest using something like 'ToolParameter.Depth.Name' rather than just typing
        /// 'Depth'.</param>
        /// <param name="desiredType">The type the property value must be assignable to. For example, you can
        /// pass 'typeof(int)' or 'typeof(double)'.</param>
        public static object GetPropertyValue(object tool, string propertyName, Type desiredType)
        {
            // Every failure listed in the catch clauses below, such as a null tool, a property
            // without a public getter or a throwing getter, ends in a null result.
            try
            {
                // Get information about the property named 'propertyName' on 'tool'.
                PropertyInfo property = tool.GetType().GetProperty(propertyName);
                // A missing property skips to the final null return without throwing.
                if (property != null)
                {
                    // Get the property value by calling 'Invoke' rather than using 'property.GetValue'.
                    // This circumvents the DynamicTypeDescriptor used by Parameter.
                    object val = property.GetGetMethod().Invoke(tool, new object[0]);
                    // A null property value also ends in null, so callers cannot tell it apart
                    // from a missing property.
                    if (val != null)
                    {
                        // A value already assignable to desiredType is returned as is; for
                        // example, a double value with typeof(object) comes back unchanged.
                        if (desiredType.IsAssignableFrom(val.GetType()))
                        {
                            return val;
                        }
                        else if (TypeDescriptor.GetConverter(val).CanConvertTo(desiredType) == true)
                        {
                            // Otherwise the value's TypeDescriptor converter is asked to convert
                            // it, and only a converter that reports it can convert is used.
                            return TypeDescriptor.GetConverter(val).ConvertTo(val, desiredType);
                        }
                    }
                }
            }
            catch (NullReferenceException) { }
            catch (ArgumentNullException) { }
            catch (AmbiguousMatchException) { }
            catch (TargetException) { }
            catch (ArgumentException) { }
            catch (TargetInvocationException) { }
            catch (TargetParameterCountException) { }
            catch (MemberAccessException) { }
            catch (InvalidOperationException) { }
            catch (NotSupportedException) { }

            // If we didn't give up with an exception catch, then we give up here.
            return null;
        }

        /// <summary>
        /// An iterator: nothing is read until the caller enumerates, and each getter runs at the
        /// moment its line is produced. Lines follow the order GetProperties returns, which .NET
        /// does not guarantee.
        /// </summary>
        public static IEnumerable<string> GetToolParameters(object tool, SequenceLocations sequenceLocation)
        {
            foreach (PropertyInfo property in tool.GetType().GetProperties())
            {
                // inherit is false, so only attributes declared directly on each property count,
                // and only the first SequenceLocationAttribute and CodeAttribute are used.
                SequenceLocationAttribute[] sla = (SequenceLocationAttribute[])property.GetCustomAttributes(
                    typeof(SequenceLocationAttribute), false);
                CodeAttribute[] ca = (CodeAttribute[])property.GetCustomAttributes(typeof(CodeAttribute), false);

                // A property qualifies only when its location matches and it also carries a
                // CodeAttribute.
                if ( sla.Length > 0 && sla[0].Location == sequenceLocation && ca.Length > 0 )
                {
                    // With a code value of Dwell and a property value of 0.5 the line reads
                    // "#<Dwell>=0.5". A null value leaves nothing after '='. The value is
                    // formatted by string.Format under the invariant culture. A throwing getter
                    // reaches the enumerating code wrapped in TargetInvocationException.
                    yield return string.Format( CultureInfo.InvariantCulture, "#<{0}>={1}", ca[0].Value, property.GetGetMethod().Invoke(tool, new object[0]) );
                }
            }
        }

        /// <summary>
        /// The eager counterpart of GetToolParameters: it applies the same attribute filter but
        /// returns code/value pairs with the raw property value instead of formatted lines.
        /// </summary>
        public static List<KeyValuePair<string, object>> GetToolParametersForSequence(object tool, SequenceLocations sequenceLocation)
        {
            // Filled and returned at once, so every getter has run before the method returns; the
            // list is empty when no property matches.
            List<KeyValuePair<string, object>> parameterKeyValues = new List<KeyValuePair<string, object>>();
            foreach (PropertyInfo property in tool.GetType().GetProperties())
            {
                // Same attribute lookup as GetToolParameters, with inherit false and only the
                // first attribute of each kind used.
                SequenceLocationAttribute[] sla = (SequenceLocationAttribute[])property.GetCustomAttributes(
                    typeof(SequenceLocationAttribute), false);
                CodeAttribute[] ca = (CodeAttribute[])property.GetCustomAttributes(typeof(CodeAttribute), false);

                if (sla.Length > 0 && sla[0].Location == sequenceLocation && ca.Length > 0)
                {
                    // The key is the CodeAttribute's Value without the "#<...>=" wrapping that
                    // GetToolParameters adds. The value is whatever the getter returns, including
                    // null.
                    parameterKeyValues.Add(new KeyValuePair<string, object>
                    (ca[0].Value, property.GetGetMethod().Invoke(tool, new object[0])));
                }
            }

            // A getter that throws surfaces here as TargetInvocationException before any list is
            // returned.
            return parameterKeyValues;
        }
    }
}
