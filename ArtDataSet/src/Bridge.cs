/*
 * Models a bridge on a toolpath segment and controls how a property grid shows it. Bridge holds
 * the shape values (length, slope, 2D or 3D type) and the position values (segment, start
 * position, height). Every setter of these values raises ValueChanged, and setting Length raises
 * LengthChanged just before it. The cleanup index lists are not serialized directly: the
 * serialization callbacks copy them into arrays on the way out and rebuild them on the way in.
 * BridgeTypeDescriptionProvider wraps the default descriptor so Height and Slope are listed only
 * for 3D bridges, and Bridge2D3DConverter shows the Is2D flag as "2D" or "3D".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using CaldaRen.CustomTypeConverters;
using System.Runtime.Serialization;

namespace ArtDataSet
{
    /// <summary>
    /// The TypeDescriptionProvider attribute sends property-grid queries through
    /// BridgeTypeDescriptionProvider, so which properties appear depends on the instance's Is2D
    /// value.
    /// </summary>
    [Serializable]
    [TypeDescriptionProvider(typeof(BridgeTypeDescriptionProvider))]
    public class Bridge
    {
        public Bridge()
        {
        }

        /// <summary>
        /// Copies every stored value and builds new lists from the other bridge's index lists, so
        /// editing the copy's lists leaves the original untouched. Event handlers are not copied,
        /// so the copy starts with no subscribers; other must not be null, since its fields are
        /// read directly.
        /// </summary>
        public Bridge(Bridge other)
        {
            _height = other._height;
            _is2D = other._is2D;
            _length = other._length;
            _segment = other._segment;
            _slope = other._slope;
            _startPosition = other._startPosition;
            cleanupBridgeIndiciesList = new List<int>(other.cleanupBridgeIndiciesList);
            cleanupToolpathIndiciesList = new List<int>(other.cleanupToolpathIndiciesList);
            hasCleanupBridges = other.hasCleanupBridges;
        }

        #region Properties

        #region Private fields to hold data

        /// <summary>
        /// A new bridge is 2D, 10 long and has slope 1.0; segment, start position and height start
        /// at zero.
        /// </summary>
        double _length = 10.0;
        bool _is2D = true;
        double _slope = 1.0;
        #endregion

        #region Private fields to hold position and cleanup data
        int _segment;
        double _startPosition;
        double _height;

        /// <summary>
        /// These lists are not written out themselves; OnSerializing copies them into the arrays
        /// below, and OnDeserialized rebuilds them.
        /// </summary>
        [NonSerialized] IList<int> cleanupToolpathIndiciesList = new List<int>();
        [NonSerialized] IList<int> cleanupBridgeIndiciesList = new List<int>();

        /// <summary>
        /// OptionalField lets streams that lack these fields still load; the flag is then false and
        /// the arrays null, which leaves both lists empty.
        /// </summary>
        [OptionalField] bool hasCleanupBridges;
        [OptionalField] int[] cleanupToolpathIndiciesArray;
        [OptionalField] int[] cleanupBridgeIndiciesArray;

        #region Cleanup bridge properties
        [Browsable(false)]
        public bool HasCleanupBridges
        {
            get { return hasCleanupBridges; }
            // Unlike the shown properties, none of the three cleanup setters raise ValueChanged.
            set
            {
                hasCleanupBridges = value;
            }
        }

        [Browsable(false)]
        public IList<int> CleanupToolpathIndicies
        {
            get { return cleanupToolpathIndiciesList; }
            // The caller's list is stored by reference, so later changes made through that list
            // show up here.
            set
            {
                cleanupToolpathIndiciesList = value;
            }
        }

        [Browsable(false)]
        public IList<int> CleanupBridgeIndicies
        {
            get { return cleanupBridgeIndiciesList; }
            set
            {
                cleanupBridgeIndiciesList = value;
            }
        }

        #endregion



        #endregion

        #region Properties shown to the user
        [Browsable(true)]
        [TypeConverter(typeof(ThreeDigitConverter))]
        public double Height
        {
            get { return _height; }
            set
            {
                _height = value;
                OnValueChanged();
            }
        }

        [Browsable(true)]
        [Description("Slope ratio for 3D bridges - 1.0 is 45 degrees")]
        public double Slope
        {
            get { return _slope; }
            set
            {
                // The slope is kept positive: setting 0 or -1 stores 0.00001.
                _slope = Math.Max(value, 0.00001);
                OnValueChanged();
            }
        }

        /// <summary>
        /// True means a 2D bridge; the descriptor provider reads this value to decide whether
        /// Height and Slope are listed.
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(Bridge2D3DConverter))]
        [DisplayName("Type")]
        [Description("2D bridges lift the cutter or turn it off and then  restart at the end of the bridge. 2D bridges are generally appropriate for plasma and similar tools.\r\n3D bridges raise the cutter to a specific height and then lower it again, without pausing the cutting process. Both the ascent and descent raise at the specified slope. 3D bridges are generally appropriate for routers.")]
        public bool Is2D
        {
            get { return _is2D; }
            set
            {
                _is2D = value;
                OnValueChanged();
            }
        }

        [Browsable(false)]
        public int Segment
        {
            get { return _segment; }
            set
            {
                _segment = value;
                OnValueChanged();
            }
        }

        [Browsable(false)]
        public double StartPosition
        {
            get { return _startPosition; }
            set
            {
                _startPosition = value;
                OnValueChanged();
            }
        }

        [Description("Length of the bridge")]
        [TypeConverter(typeof(ThreeDigitConverter))]
        public double Length
        {
            get { return _length; }
            set
            {
                // Negative lengths are stored as zero, so -5 becomes 0.0. LengthChanged fires
                // before ValueChanged, and both fire even when the value did not change.
                _length = Math.Max(value, 0.0);
                OnLengthChanged();
                OnValueChanged();
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// The handler fields are not serialized, so a deserialized bridge has no subscribers until
        /// callers attach them again.
        /// </summary>
        [NonSerialized] EventHandler _lengthChanged;
        [NonSerialized] EventHandler _valueChanged;
        private void OnLengthChanged()
        {
            if (_lengthChanged != null)
                _lengthChanged(this, EventArgs.Empty);
        }

        [Browsable(false)]
        public event EventHandler LengthChanged
        {
            add { _lengthChanged += value; }
            remove { _lengthChanged -= value; }
        }

        [Browsable(false)]
        public event EventHandler ValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        private void OnValueChanged()
        {
            if (_valueChanged != null)
                _valueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Both arrays take the length of the bridge index list, so the two lists are written as
        /// pairs by position: entry i of each array belongs together.
        /// </summary>
        [OnSerializing]
        void OnSerializing(StreamingContext context)
        {
            int size = cleanupBridgeIndiciesList.Count;
            cleanupBridgeIndiciesArray = new int[size];
            cleanupToolpathIndiciesArray = new int[size];
            for (int i = 0; i < size; i++)
            {
                cleanupBridgeIndiciesArray[i] = cleanupBridgeIndiciesList[i];
                cleanupToolpathIndiciesArray[i] = cleanupToolpathIndiciesList[i];
            }
        }

        /// <summary>
        /// The lists always come back as new, empty lists first, because non-serialized fields are
        /// not restored. They are filled only when both arrays exist and have the same length, so a
        /// stream without the arrays gives empty lists. hasCleanupBridges is restored on its own
        /// and is not checked against the list contents.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            cleanupBridgeIndiciesList = new List<int>();
            cleanupToolpathIndiciesList = new List<int>();
            if (cleanupToolpathIndiciesArray != null && cleanupBridgeIndiciesArray != null && cleanupBridgeIndiciesArray.Length == cleanupToolpathIndiciesArray.Length)
            {
                for (int i = 0; i < cleanupBridgeIndiciesArray.Length; i++)
                {
                    cleanupBridgeIndiciesList.Add(cleanupBridgeIndiciesArray[i]);
                    cleanupToolpathIndiciesList.Add(cleanupToolpathIndiciesArray[i]);
                }
            }
        }

        #endregion
    }

    #region Property wrangling -- to expose or not to expose?
    public class BridgeTypeDescriptionProvider : TypeDescriptionProvider
    {
        TypeDescriptionProvider _baseProvider;

        public BridgeTypeDescriptionProvider()
        {
            // The default provider for Bridge supplies the base descriptor that GetTypeDescriptor
            // wraps.
            _baseProvider = TypeDescriptor.GetProvider(typeof(Bridge));
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // A null instance passes through the cast unchanged and gives a type-level descriptor;
            // an instance that is not a Bridge throws InvalidCastException.
            return new BridgeTypeDescriptor(_baseProvider.GetTypeDescriptor(objectType, instance), (Bridge)instance);
        }

        class BridgeTypeDescriptor : CustomTypeDescriptor
        {
            Bridge _instance;

            public BridgeTypeDescriptor(ICustomTypeDescriptor descriptor, Bridge instance)
                : base(descriptor)
            {
                // The check runs after the base constructor, so it rejects a base provider that
                // returned no descriptor.
                if (descriptor == null) throw new ArgumentNullException("descriptor");
                _instance = instance;
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }

            /// <summary>
            /// Sorts the base properties into those always shown and the Height/Slope pair. For a
            /// 3D bridge (Is2D false) the pair is appended after all the others. For a 2D bridge,
            /// or when there is no instance, isFlat stays true and the pair is left out.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                PropertyDescriptorCollection originalProperties;
                PropertyDescriptorCollection goodProperties = new PropertyDescriptorCollection(null);
                PropertyDescriptorCollection badProperties = new PropertyDescriptorCollection(null);
                bool isFlat = true;
                originalProperties = base.GetProperties(attributes);
                foreach (PropertyDescriptor prop in originalProperties)
                {
                    switch (prop.Name)
                    {
                        case (nameof(Bridge.Is2D)):
                            if (_instance != null)
                            {
                                // The value is read through the property descriptor and cast to
                                // bool.
                                isFlat = (bool)prop.GetValue(_instance);
                            }
                            goodProperties.Add(prop);
                            break;
                        case (nameof(Bridge.Height)):
                        case (nameof(Bridge.Slope)):
                            badProperties.Add(prop);
                            break;
                        default:
                            goodProperties.Add(prop);
                            break;
                    }
                }

                if (!isFlat)
                {
                    foreach (PropertyDescriptor prop in badProperties)
                    {
                        goodProperties.Add(prop);
                    }
                }

                return goodProperties;
            }
        }
    }
    #endregion

    #region Converters
    internal class Bridge2D3DConverter : BooleanConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }

            if (sourceType == typeof(bool))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }

            if (destinationType == typeof(bool))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// "2D" maps to true and "3D" to false, and a bool passes through unchanged. Other strings
        /// and other types go to BooleanConverter; a null value returns null before reaching it.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value == null) { return null; }

            if (value.GetType() == typeof(string))
            {
                switch ((string)value)
                {
                    case "2D":
                        return true;
                    case "3D":
                        return false;
                    default:
                        break;
                }
            }
            else if (value.GetType() == typeof(bool))
            {
                return value;
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// The value may be a bool or one of the strings "2D"/"3D". For example, converting "3D" to
        /// bool gives false, and converting true to string gives "2D"; any other value falls
        /// through to the base converter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (value == null) { return null; }

            if (destinationType == typeof(string))
            {
                // Equals(true) on a string value returns false, so string inputs reach the
                // "2D"/"3D" comparisons.
                if (value.Equals(true) || value.Equals("2D")) { return "2D"; }

                if (value.Equals(false) || value.Equals("3D")) { return "3D"; }
            }
            if (destinationType == typeof(bool))
            {
                if (value.Equals(true) || value.Equals("2D")) { return true; }

                if (value.Equals(false) || value.Equals("3D")) { return false; }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    #endregion


    #endregion
}
