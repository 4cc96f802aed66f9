/*
 * Holds one bridge's settings on a toolpath: segment, start position, length, 2D or 3D type, slope
 * and height, plus two parallel lists of cleanup indices. Setters raise change events so listeners
 * can follow edits, and Is2D also raises BridgeTypeChanged. The cleanup lists are not serialized
 * directly: before either binary or protobuf serialization they are copied into arrays, and after
 * deserialization they are rebuilt from those arrays. BridgeTypeDescriptionProvider decides which
 * properties a property grid shows for each instance: Slope is never shown, and Angle and Height
 * are shown only for 3D bridges.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using ProtoBuf;

namespace SettingsData
{
    /// <summary>
    /// Two serializers apply: the binary formatter writes every field not marked NonSerialized,
    /// while UseProtoMembersOnly limits protobuf-net to fields tagged ProtoMember.
    /// </summary>
    [Serializable]
    [TypeDescriptionProvider(typeof(BridgeTypeDescriptionProvider))]
    [ProtoContract(UseProtoMembersOnly = true)]
    public class Bridge : INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Leaves the field initializers in place: length 10, 2D, slope 1 and height 1.
        /// </summary>
        public Bridge()
        {
            
        }

        //Clone constructor
        public Bridge(Bridge other)
        {
            // Copies the backing fields directly, so no change events fire, and the clone starts
            // with no event subscribers.
            _height = other._height;
            _is2D = other._is2D;
            _length = other._length;
            _segment = other._segment;
            _slope = other._slope;
            _startPosition = other._startPosition;
            hasCleanupBridges = other.hasCleanupBridges;
            isForcedLiftBridge = other.isForcedLiftBridge;
            // Wraps the lists in new List instances so that editing the clone's cleanup indices
            // does not change the original's.
            cleanupToolpathIndicies = new List<int>(other.cleanupToolpathIndicies);
            cleanupBridgeIndicies = new List<int>(other.cleanupBridgeIndicies);
        }

        //flag indicating that this is a temporary bridgeto clear holding passes over a cutout
        //it is not to be saved in the project file or modifed by the user other than by
        //adding a cleanup bridge
        [Browsable(false)]
        public bool IsForcedLiftBridge
        {
            // A plain accessor: unlike the other settings it raises no change events.
            get { return isForcedLiftBridge; }
            set { isForcedLiftBridge = value; }
        }

        #region Events

        /// <summary>
        /// Keeps subscriber delegates out of binary-formatted data; the same marker is used on
        /// every event here.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler BridgeTypeChanged;

        #endregion

        /// <summary>
        /// The two lists are parallel, and entry i of one pairs with entry i of the other: the
        /// serialization hooks copy and rebuild both at the same position, using the bridge list's
        /// count.
        /// </summary>
        [NonSerialized]
        private IList<int> cleanupToolpathIndicies = new List<int>();
        [NonSerialized]
        private IList<int> cleanupBridgeIndicies = new List<int>();

        [Browsable(false)]
        public bool HasCleanupBridges
        {
            // Computed from the live toolpath list, not read from the serialized hasCleanupBridges
            // field.
            get { return CleanupToolpathIndicies.Count > 0; }
        }

        [Browsable(false)]
        public IList<int> CleanupToolpathIndicies
        {
            get { return cleanupToolpathIndicies; }
        }

        [Browsable(false)]
        public IList<int> CleanupBridgeIndicies
        {
            get { return cleanupBridgeIndicies; }
        }

        /// <summary>
        /// OptionalField lets the binary formatter read data that lacks this field; IsRequired =
        /// false does the same for protobuf-net, and it also applies to tags 8 and 9.
        /// </summary>
        [ProtoMember(7, IsRequired = false)]
        [OptionalField]
        private bool hasCleanupBridges;
        [ProtoMember(8, IsRequired=false)]
        [OptionalField]
        private int[] cleanupToolpathIndiciesArray;
        [ProtoMember(9, IsRequired = false)]
        [OptionalField]
        private int[] cleanupBridgeIndiciesArray;

        [OnSerializing]
        private void PrepareToSerialize(StreamingContext context)
        {
            // Example: bridge list [3, 5] and toolpath list [0, 2] produce the arrays {3, 5} and
            // {0, 2}, both sized from the bridge list's count.
            int count = cleanupBridgeIndicies.Count;
            cleanupBridgeIndiciesArray = new int[count];
            cleanupToolpathIndiciesArray = new int[count];
            for (int i = 0; i < count; i++)
            {
                cleanupBridgeIndiciesArray[i] = cleanupBridgeIndicies[i];
                cleanupToolpathIndiciesArray[i] = cleanupToolpathIndicies[i];
            }
        }
        /// <summary>
        /// Performs the same copy as PrepareToSerialize, triggered by protobuf-net's
        /// before-serialization hook.
        /// </summary>
        [ProtoBeforeSerialization]
        private void ProtoPrepareToSerialize()
        {
            int count = cleanupBridgeIndicies.Count;
            cleanupBridgeIndiciesArray = new int[count];
            cleanupToolpathIndiciesArray = new int[count];
            for (int i = 0; i < count; i++)
            {
                cleanupBridgeIndiciesArray[i] = cleanupBridgeIndicies[i];
                cleanupToolpathIndiciesArray[i] = cleanupToolpathIndicies[i];
            }
        }
        /// <summary>
        /// The lists are replaced with fresh empty ones first because the binary formatter does not
        /// run field initializers, so NonSerialized fields would otherwise be null. Entries are
        /// restored only when both arrays are present and their lengths match. Example: arrays of
        /// lengths 2 and 3 leave both lists empty.
        /// </summary>
        [OnDeserialized]
        private void SetValuesOnDeserialized(StreamingContext context)
        {
            cleanupBridgeIndicies = new List<int>();
            cleanupToolpathIndicies = new List<int>();
            if (cleanupToolpathIndiciesArray != null)
            {
                if (cleanupBridgeIndiciesArray != null && cleanupBridgeIndiciesArray.Length == cleanupToolpathIndiciesArray.Length)
                {
                    for (int i = 0; i < cleanupBridgeIndiciesArray.Length; i++)
                    {
                        cleanupBridgeIndicies.Add(cleanupBridgeIndiciesArray[i]);
                        cleanupToolpathIndicies.Add(cleanupToolpathIndiciesArray[i]);
                    }
                }
            }
        }
        /// <summary>
        /// Performs the same rebuild as SetValuesOnDeserialized, using the same rule on missing or
        /// mismatched arrays, for protobuf-net.
        /// </summary>
        [ProtoAfterDeserialization]
        private void ProtoSetValuesOnDeserialized()
        {
            cleanupBridgeIndicies = new List<int>();
            cleanupToolpathIndicies = new List<int>();
            if (cleanupToolpathIndiciesArray != null)
            {
                if (cleanupBridgeIndiciesArray != null && cleanupBridgeIndiciesArray.Length == cleanupToolpathIndiciesArray.Length)
                {
                    for (int i = 0; i < cleanupBridgeIndiciesArray.Length; i++)
                    {
                        cleanupBridgeIndicies.Add(cleanupBridgeIndiciesArray[i]);
                        cleanupToolpathIndicies.Add(cleanupToolpathIndiciesArray[i]);
                    }
                }
            }
        }

        [Browsable(true)]
        [TypeConverter(typeof(ConvertToUnits))]
        public double Height
        {
            // The setter raises PropertyChanging, then ValueChanged, then PropertyChanged; Slope
            // follows the same order.
            get { return _height; }
            set
            {
                NotifyPropertyChanging("Height");
                _height = value;
                NotifyChanged();
                NotifyPropertyChanged("Height");
            }
        }

        [Browsable(true)]
        [Description("Start/end angle for 3D bridges 0°=No Slope - 90°=Vertical")]
        public int Angle
        {
            // Derived from Slope rather than stored. Example: a slope of 1.0 gives atan(1) = 45°.
            get { return (int)Math.Round(Math.Atan(Slope) * 180 / Math.PI); }
            set
            {
                // Clamping to 1..89 keeps tan finite and positive. Example: 90 becomes 89, giving
                // a slope of about 57.29.
                if (value > 89) value = 89;
                else if (value < 1) value = 1;
                double radians = Math.PI * value / 180.0;
                Slope = Math.Tan(radians);
            }
        }

        [Browsable(false)]
        [Description("Slope ratio for 3D bridges - 1.0 is 45 degrees")]
        public double Slope
        {
            get { return _slope; }
            set
            {
                NotifyPropertyChanging("Slope");
                // The floor of 0.00001 keeps the slope positive; such a slope reads back through
                // Angle as 0.
                _slope = Math.Max(value, 0.00001);
                NotifyChanged();
                NotifyPropertyChanged("Slope");
            }
        }

        [DisplayName("Type")]
        [Browsable(true)]
        [Description("2D bridges lift the cutter or turn it off and then  restart at the end of the bridge. 2D bridges are generally appropriate for plasma and similar tools.\r\n3D bridges raise the cutter to a specific height and then lower it again, without pausing the cutting process. Both the ascent and descent raise at the specified slope. 3D bridges are generally appropriate for routers.")]
        [TypeConverter(typeof(Is2DConverter))]
        public bool Is2D
        {
            get { return _is2D; }
            set
            {
                NotifyPropertyChanging("Is2D");
                _is2D = value;
                NotifyChanged();
                // BridgeTypeChanged fires between ValueChanged and PropertyChanged, and the type
                // descriptor shows Angle and Height only for 3D, so this is the cue for a grid to
                // refresh its property list.
                OnTypeChanged();
                NotifyPropertyChanged("Is2D");
            }
        }

        /// <summary>
        /// Segment and StartPosition raise only ValueChanged, not PropertyChanging or
        /// PropertyChanged.
        /// </summary>
        [Browsable(false)]
        public int Segment
        {
            get { return _segment; }
            set
            {
                _segment = value;
                NotifyChanged();
            }
        }

        [Browsable(false)]
        public double StartPosition
        {
            get { return _startPosition; }
            set
            {
                _startPosition = value;
                NotifyChanged();
            }
        }

        [Description("Length of the bridge")]
        [TypeConverter(typeof(ConvertToUnits))]
        public double Length
        {
            get { return _length; }
            set
            {
                // Negative lengths clamp to 0. LengthChanged fires before ValueChanged, and no
                // PropertyChanging or PropertyChanged is raised.
                _length = Math.Max(value, 0);
                OnLengthChanged();
                NotifyChanged();
            }
        }
        private void OnLengthChanged()
        {
            if (LengthChanged != null)
                LengthChanged(this, EventArgs.Empty);
        }

        [Browsable(false)]
        [field: NonSerialized]
        public event EventHandler LengthChanged;

        [Browsable(false)]
        [field: NonSerialized]
        public event EventHandler ValueChanged;

        #region private methods
        private void NotifyChanged()
        {
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }

        private void OnTypeChanged()
        {
            if (BridgeTypeChanged != null)
                BridgeTypeChanged(this, new EventArgs());
        }
        #endregion


        /// <summary>
        /// The ProtoMember numbers identify fields on the wire. Tags 1–6 and 10 are here and 7–9
        /// are above, so a number must not be reused or changed. protobuf-net skips writing a value
        /// equal to its DefaultValue, so these attributes must stay in step with the initializers.
        /// </summary>
        [ProtoMember(1)]
        private int _segment;
        [ProtoMember(2)]
        private double _startPosition;
        [ProtoMember(3)]
        [DefaultValue(10)]
        private double _length = 10.0;
        [ProtoMember(4)]
        [DefaultValue(true)]
        private bool _is2D = true;
        [ProtoMember(5)]
        [DefaultValue(1)]
        private double _slope = 1.0;
        [ProtoMember(6)]
        [DefaultValue(1)]
        private double _height = 1.0;
        [OptionalField]
        [ProtoMember(10, IsRequired = false)]
        private bool isForcedLiftBridge;

        /// <summary>
        /// A 3D bridge also appends its slope. Length is formatted through Units, so the text
        /// follows its number formatting and unit postfix.
        /// </summary>
        public override string ToString()
        {
            if (Is2D)
                return "B: 2D, " + Units.GetNumberString(Length, null) + Units.UnitPostfix;
            else
                return "B: 3D, " + Units.GetNumberString(Length, null) + Units.UnitPostfix + ", " + Slope;
        }
        /// <summary>
        /// Segment and start position are compared exactly, and the remaining fields are compared
        /// by EqualsIgnorePosition. The cleanup lists and the forced-lift flag are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Bridge;
            if (other == null)
                return false;
            if (_segment != other._segment)
                return false;
            if (_startPosition != other._startPosition)
                return false;
            return EqualsIgnorePosition(other);
        }

        public override int GetHashCode()
        {
            // Built from the same values Equals compares: the type, length and (for 3D) slope from
            // ToString, followed by the segment and start position.
            return (ToString()+ Segment.ToString() + "," + StartPosition.ToString()).GetHashCode();
        }

        /// <summary>
        /// For 2D bridges, height and slope are ignored. Example: two 2D bridges of length 10 with
        /// slopes 1 and 2 compare equal, but as 3D bridges they would not.
        /// </summary>
        public bool EqualsIgnorePosition(Bridge other)
        {
            if (other == null)
                return false;
            if (_is2D != other._is2D)
                return false;
            if (_length != other._length)
                return false;
            if (!_is2D)
            {
                if (_height != other._height)
                    return false;
                if (_slope != other._slope)
                    return false;
            }
            return true;
        }

        #region INotifyPropertyChanged Members

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region INotifyPropertyChanging Members

        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        private void NotifyPropertyChanging(string propertyName)
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        #endregion
    }

    public class BridgeTypeDescriptionProvider : TypeDescriptionProvider
    {
        private TypeDescriptionProvider _parent;

        public BridgeTypeDescriptionProvider()
        {
            _parent = TypeDescriptor.GetProvider(typeof(Bridge));
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // A null instance, as in type-level queries, gives BTypeDescriptor a null Bridge, and
            // its GetProperties then treats the bridge as 2D.
            return new BTypeDescriptor(_parent.GetTypeDescriptor(objectType, instance), (Bridge)instance);
        }

        private sealed class BTypeDescriptor : CustomTypeDescriptor
        {
            private Bridge parent;
            public BTypeDescriptor(ICustomTypeDescriptor parent, Bridge b) : base(parent)
            {
                // Only the wrapped descriptor is required; the Bridge argument may be null.
                if (parent == null)
                {
                    throw new ArgumentNullException("parent");
                }
                this.parent = b;
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                // Properties are copied into new collections so that they can be filtered and
                // reordered.
                PropertyDescriptorCollection propColl = new PropertyDescriptorCollection(null);
                PropertyDescriptorCollection dependentColl = new PropertyDescriptorCollection(null);
                
                // Defaults to 2D, so when there is no instance Angle and Height stay hidden.
                bool is2D = true;
                foreach (PropertyDescriptor pd in base.GetProperties(attributes))
                {
                    switch (pd.Name)
                    {
                        case "Is2D":
                            {
                                if (parent != null)
                                    is2D = (bool)pd.GetValue(parent);
                                propColl.Add(pd);
                                break;
                            }
                        case "Slope":
                            // Slope is never listed; it is edited through Angle instead.
                            continue;
                        case "Angle":
                        case "Height":
                            // Angle and Height are held back because Is2D may come after them in
                            // the enumeration, so whether to show them is known only after the
                            // loop.
                            dependentColl.Add(pd);
                            break;
                        default:
                            propColl.Add(pd);
                            break;
                    }
                }
                // For 3D bridges, Angle and Height are appended after all the other properties.
                if (!is2D)
                {
                    foreach (PropertyDescriptor pd in dependentColl)
                    {
                        propColl.Add(pd);
                    }
                }
                return propColl;
            }
        }
    }

}
