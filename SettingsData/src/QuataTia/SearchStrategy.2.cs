/*
 * Holds the settings that control a nesting search, and shows them in a property grid. Attributes
 * on each public property give its category, label, description, default and editor. The Gap and
 * Accuracy setters clamp the values they receive. Fields marked OptionalField may be missing from
 * older saved data. OnDeserializing sets several of them before the stored values are read, so
 * stored values overwrite these defaults and missing ones keep them. Clone gives a copy that can
 * be changed on its own, because every field is a value type.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using CaldaRen.CustomTypeConverters;
using CaldaRen.UITypeEditing;

namespace QuataTia
{
    /// <summary>
    /// Stores all the setting that effect how a search is performed, it does not contain any information relative to the
    /// parts or sheets in the search (such as a SheetSet)
    /// </summary>
    [Serializable()]
    [DefaultProperty("RotateBeforeNesting")]//default property sets what property is highlighted first in a proprty grid
    public class SearchStrategy
    {
        //Search Settings
        [OptionalField]
        private int m_degSteps = 1;

        /// <summary>
        /// Gap is held at 0.1 or more; for example, setting 0.05 or -2 stores 0.1, and setting 3
        /// stores 3.
        /// </summary>
        [CategoryAttribute("1. General")]
        [Description("The minimum gap between nested items.")]
        [TypeConverter(typeof(ThreeDigitConverter))]
        [Browsable(true)]
        [DisplayName("(a) Gap")]
        public double Gap
        {
            get { return m_gap; }
            set { m_gap = Math.Max(value, 0.1); }
        }

        /// <summary>
        /// DegSteps and EdgeMargin are hidden from the property grid, so they change only through
        /// code or through loaded data.
        /// </summary>
        [Browsable(false)]
        public int DegSteps
        {
            get { return m_degSteps; }
            set { m_degSteps = value; }
        }

        [Browsable(false)]
        public float EdgeMargin
        {
            get { return m_edgeMargin; }
            set { m_edgeMargin = value; }
        }

        [OptionalField]
        private bool m_rotateBeforeNesting = true;

        [Description("Choose whether to pre-rotate a shape to the smallest rectangle")]
        [DisplayName("(b) Rotate To Minimum Box")]
        [CategoryAttribute("1. General")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool RotateBeforeNesting
        {
            get { return m_rotateBeforeNesting; }
            set { m_rotateBeforeNesting = value; }
        }

        //Search Settings 2.2.0
        [OptionalField]
        private double m_accuracy = 20;

        /// <summary>
        /// The setter clamps to the same 1 to 40 range that the Minimum and Maximum attributes give
        /// the editor; for example, 55 stores 40 and 0 stores 1.
        /// </summary>
        [Editor(typeof(CaldaRen.UITypeEditing.NumericUpDownTypeEditor),
            typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("(a) Accuracy")]
        [Browsable(true)]
        [Description("Decreasing this value may improve the result, but will cause the calculation to last longer")]
        [DefaultValue(20d)]
        [CategoryAttribute("2. Speed/Accuracy Tradeoff Settings")]
        [Minimum(1d)]
        [Maximum(40d)]
        [DecimalPlaces(0)]
        [Increment(1d)]
        public double Accuracy
        {
            get { return m_accuracy; }
            // Math.Max first raises the value to at least 1, then Math.Min caps it at 40.
            set { m_accuracy = Math.Min(Math.Max(value, 1), 40); }
        }

        //Search Settings 2.2.1
        [OptionalField]
        private bool m_gridPatternDetailed = true;

        [CategoryAttribute("2. Speed/Accuracy Tradeoff Settings")]
        [Description("Setting this true may lead to a 'tighter' nest.")]
        [DisplayName("(b) Try to nest in gaps")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool GridPatternDetailed
        {
            get { return m_gridPatternDetailed; }
            set { m_gridPatternDetailed = value; }
        }

        [OptionalField]
        private double m_gap = 0.1;

    
        [OptionalField()]
        private bool m_multiSheetNesting = true;
        /// <summary>
        /// The Category, DisplayName and Browsable attributes decide where this appears in the
        /// grid; the letter prefixes order the items within "1. General".
        /// </summary>
        [CategoryAttribute("1. General")]
        [Browsable(true)]
        [DisplayName("(d) Nest Over Multiple Sheets")]
        [DefaultValue(false)]
        public bool MultiSheetNesting
        {
            get { return m_multiSheetNesting; }
            set { m_multiSheetNesting = value; }
        }

        [OptionalField()]
        private float m_edgeMargin;

        [OptionalField()]
        private bool m_fitToBottom;
        [CategoryAttribute("1. General")]
        [Description("This may be prefered if you want the orientation of the shapes to match the orientation of the sheet")]
        [Browsable(true)]
        [DisplayName("(e) Fit Horizontally")]
        [DefaultValue(false)]
        public bool FitToBottom
        {
            get { return m_fitToBottom; }
            set { m_fitToBottom = value; }
        }

        //Search Settings 1.1.0
        [OnDeserializing()]
        void OnDeserializing(StreamingContext context)
        {//updates from old settings files
            // Formatter deserialization does not run field initializers, so these assignments are
            // what give defaults to fields missing from older data; a field not listed here keeps
            // its type default (false or 0) when it is absent.
            m_degSteps = 1;
            m_accuracy = 20;
            m_gridPatternDetailed = true;
            m_gap = 0.1;
            m_multiSheetNesting = true;
            //take default values from the original declaration
        }

        public override string ToString()
        {
            string returnString = base.ToString();

            Type t = typeof(SearchStrategy);
            FieldInfo[] fields = t.GetFields();

            foreach (FieldInfo f in fields)
            {
                object value = f.GetValue(this);
                if (value != null)
                    returnString += " " + f.Name + "=" + value.ToString();
            }

            return returnString;
        }

        public SearchStrategy Clone()
        {
            // MemberwiseClone copies every field, and all fields are int, bool, double or float,
            // so changing the clone never changes the original.
            return (SearchStrategy)MemberwiseClone();
        }
    }
}
