/*
 * Holds how a cut path exits: the leadout type, a straight length and angle, and an arc radius and
 * sweep. It can be saved through .NET formatters and through protobuf-net members 1 to 7. Public
 * setters clamp values and raise PropertyChanging, then PropertyChanged; the Type setter also
 * raises LeadoutTypeChanged between the two. Equality and hashing look only at the fields the
 * current type uses. The companion type description provider reads Type on each query, so a
 * property grid shows only the rows for that type.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms.Design;
using CaldaRen.CustomTypeConverters;
using ProtoBuf;

namespace SettingsData.Toolpathing
{
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true)]
    [TypeDescriptionProvider(typeof(LeadoutParametersTypeDescriptionProvider))]
    public partial class LeadoutParameters
    {
        #region Serialized Fields
        /// <summary>
        /// Chooses which other fields count in Equals, GetHashCode and the visible property set;
        /// None, the enum default, leaves only Type visible.
        /// </summary>
        [DefaultValue(LeadinType.None)]
        [ProtoMember(1)]
        private LeadinType type;
        [DefaultValue(0.1)]
        [ProtoMember(2)]
        private double length = 0.1;
        /// <summary>
        /// Exit angle in degrees for Straight and FollowTheSide leadouts, kept in 0 to 180 by its
        /// setter.
        /// </summary>
        [ProtoMember(3)]
        [DefaultValue(90)]
        private double angle = 90;
        /// <summary>
        /// Used only by Arc leadouts; OptionalField lets formatter data that lacks this field still
        /// load, and the setter keeps the radius at or above 0.1.
        /// </summary>
        [OptionalField]
        [ProtoMember(4, IsRequired = false)]
        [DefaultValue(1)]
        private double radius = 1.0;
        /// <summary>
        /// Arc sweep in degrees; the setter keeps it in 0 to 359.99999, so a sweep set through the
        /// property stays below a full 360.
        /// </summary>
        [DefaultValue(90)]
        [OptionalField]
        [ProtoMember(5, IsRequired = false)]
        private double arcAngle = 90;
        /// <summary>
        /// Compared in Equals for every type except None, but left out of the hash and never listed
        /// by the type descriptor.
        /// </summary>
        [ProtoMember(6, IsRequired = false)]
        [OptionalField]
        private bool ignoreRestrictions;
        /// <summary>
        /// Internal flag with no change events; it is outside Equals, GetHashCode and the copy
        /// constructor.
        /// </summary>
        [ProtoMember(7, IsRequired = false)]
        [OptionalField]
        private bool isThreadmilling;
        #endregion
        #region Non-Serialized Fields

        /// <summary>
        /// Marked NonSerialized so subscribers are not written out with the settings.
        /// </summary>
        [NonSerialized]
        private EventHandler leadoutTypeChanged;

        #endregion
        #region Constructors

        public LeadoutParameters() { }

        /// <summary>
        /// Copies each public property through its setter by reflection, so values pass the same
        /// clamping as user edits; IsThreadmilling is internal, so it is not copied and stays
        /// false.
        /// </summary>
        public LeadoutParameters(LeadoutParameters other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }
            foreach (var property in typeof(LeadoutParameters).GetProperties())
            {
                // The getter is invoked on other and its result is passed to the matching setter
                // here; a public property without a public setter would make GetSetMethod return
                // null and this line throw.
                property.GetSetMethod().Invoke(this, new[] { property.GetGetMethod().Invoke(other, new object[] { }) } );
            }
        }

        #endregion

        public event EventHandler LeadoutTypeChanged
        {
            add { leadoutTypeChanged += value; }
            remove { leadoutTypeChanged -= value; }
        }

        private void OnLeadoutTypeChanged()
        {
            if (leadoutTypeChanged != null)
            {
                leadoutTypeChanged(this, EventArgs.Empty);
            }
        }

        [Browsable(false)]
        public bool IgnoreRestrictions
        {
            get
            {
                return ignoreRestrictions;
            }
            set
            {
                ignoreRestrictions = value;
            }
        }

        /// <summary>
        /// Determines what sort of leadout to use for all cut paths.
        /// </summary>
        [TypeConverter(typeof(LeadinParameters.LeadinTypeConverter))]
        [Browsable(true)]
        [DisplayName(@"(d) Lead-out Type")]
        [Category(@"3. Lead-in / Lead-out")]
        [Description("Type of leadout - Straight, Arc, Side-Following or None.")]
        public LeadinType Type
        {
            get { return type; }
            set
            {
                // Returning early on an unchanged value means no events fire for a no-op
                // assignment, such as None() setting the default None.
                if (type == value)
                    return;
                OnPropertyChanging("Type");
                type = value;
                // Raised after the write and before PropertyChanged, so handlers see the new Type;
                // the type descriptor also reads Type on each call, which changes the rows shown.
                OnLeadoutTypeChanged();
                OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// Length of the exit vector, if one is used.
        /// </summary>
        [DisplayName(@"(e) Lead-out Length")]
        [Category(@"3. Lead-in / Lead-out")]
        [Description("")]
        [TypeConverter(typeof(ConvertToUnits))]
        [Browsable(true)]
        public double Length
        {
            get { return length; }
            set
            {
                // The equality test runs on the raw value before clamping, so assigning -3 when
                // the length is already 0 still raises both events and stores 0 again.
                if (length == value)
                    return;
                OnPropertyChanging("Length");
                length = Math.Max(value, 0);
                OnPropertyChanged("Length");
            }
        }

        /// <summary>
        /// Radius of the exit arc, if one is used.
        /// </summary>
        [TypeConverter(typeof(ConvertToUnits))]
        [Category(@"3. Lead-in / Lead-out")]
        [Browsable(true)]
        [Description("")]
        [DisplayName(@"(e) Lead-out Radius")]
        public double Radius
        {
            get { return radius; }
            set
            {
                if (radius == value)
                    return;
                OnPropertyChanging("Radius");
                // Any radius below 0.1, including zero or a negative value, is stored as 0.1.
                radius = Math.Max(value, 0.1);
                OnPropertyChanged("Radius");
            }
        }

        [DisplayName(@"(f) Lead-out Angle")]
        [Category(@"3. Lead-in / Lead-out")]
        [Browsable(true)]
        [TypeConverter(typeof (TwoDigitConverter))]
        [Description("")]
        public double Angle
        {
            get { return angle; }
            set
            {
                if (value == angle)
                    return;
                OnPropertyChanging("Angle");
                // Clamps into 0 to 180, so 200 becomes 180 and -10 becomes 0.
                angle = Math.Min(Math.Max(value, 0), 180);
                OnPropertyChanged("Angle");
            }
        }

        /// <summary>
        /// Shares its display label with Angle, but the type descriptor never lists both at once:
        /// Arc shows this one, and Straight and FollowTheSide show Angle.
        /// </summary>
        [Category(@"3. Lead-in / Lead-out")]
        [Description("")]
        [TypeConverter(typeof(TwoDigitConverter))]
        [DisplayName(@"(f) Lead-out Angle")]
        [Browsable(true)]
        public double ArcAngle
        {
            get { return arcAngle; }
            set
            {
                if (value == arcAngle)
                    return;
                OnPropertyChanging("ArcAngle");
                arcAngle = Math.Min(Math.Max(value, 0), 359.99999);
                OnPropertyChanged("ArcAngle");
            }
        }

        internal bool IsThreadmilling
        {
            get { return isThreadmilling; }
        }

        /// <summary>
        /// Writes the field directly, with no PropertyChanging or PropertyChanged notification.
        /// </summary>
        internal void SetIsThreadmilling(bool value)
        {
            isThreadmilling = value;
        }

        #region INotifyPropertyChanged Members

        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;
        [NonSerialized]
        private PropertyChangingEventHandler propertyChanging;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public event PropertyChangingEventHandler PropertyChanging
        {
            add { propertyChanging += value; }
            remove { propertyChanging -= value; }
        }

        private void OnPropertyChanging(string propertyName)
        {
            if (propertyChanging != null)
            {
                propertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// Compares only the fields the current Type uses: two None leadouts are equal whatever
        /// their other values, and an Arc compares sweep, radius, length and IgnoreRestrictions but
        /// not Angle.
        /// </summary>
        public override bool Equals(object obj)
        {
            LeadoutParameters other = obj as LeadoutParameters;
            if (other != null)
            {
                switch (type)
                {
                    case LeadinType.None:
                        return other.type == LeadinType.None;

                    case LeadinType.Straight:
                        return other.type == LeadinType.Straight && angle == other.angle
                               && ignoreRestrictions == other.ignoreRestrictions
                               && length == other.length;

                    case LeadinType.Arc:
                        return other.type == LeadinType.Arc && arcAngle == other.arcAngle
                               && radius == other.radius
                               && ignoreRestrictions == other.ignoreRestrictions
                               && length == other.length;

                    case LeadinType.FollowTheSide:
                        return other.type == LeadinType.FollowTheSide && angle == other.angle
                               && ignoreRestrictions == other.ignoreRestrictions
                               && length == other.length;

                    // A Type outside the four handled cases throws instead of returning false.
                    default:
                        throw new ArgumentException(@"Unexpected value encountered.", @"Type");
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a string from Type, length and the angle that applies, so objects equal under
        /// Equals give the same text; an Arc with length 0.1 and sweep 90 hashes "Arc:0.1:90", and
        /// None hashes just "None".
        /// </summary>
        public override int GetHashCode()
        {
            string hashString = type.ToString();
            if (type != LeadinType.None)
            {
                hashString += @":" + length + @":" + (type == LeadinType.Arc ? arcAngle : angle);
            }
            return hashString.GetHashCode();
        }

        /// <summary>
        /// After formatter loading, a non-Arc leadout whose radius and sweep both read as zero gets
        /// radius 10 and sweep 90. These are written straight to the fields, so no clamping or
        /// events run; an Arc keeps its zeros.
        /// </summary>
        [OnDeserialized]
        private void AfterDeserialized(StreamingContext context)
        {
            if (type != LeadinType.Arc && radius == 0 && arcAngle == 0)
            {
                radius = 10;
                arcAngle = 90;
            }
        }

        /// <summary>
        /// Applies the same repair after protobuf-net loading, so both formats end with the same
        /// values.
        /// </summary>
        [ProtoAfterDeserialization]
        private void ProtoAfterDeserialized()
        {
            if (type != LeadinType.Arc && radius == 0 && arcAngle == 0)
            {
                radius = 10;
                arcAngle = 90;
            }
        }

        public static LeadoutParameters None()
        {
            return new LeadoutParameters { Type = LeadinType.None };
        }
    }

    /// <summary>
    /// Wraps the descriptor from the provider captured at construction and filters its properties
    /// by the instance's current Type.
    /// </summary>
    public class LeadoutParametersTypeDescriptionProvider : TypeDescriptionProvider
    {
        private readonly TypeDescriptionProvider baseProvider;

        public LeadoutParametersTypeDescriptionProvider()
        {
            baseProvider = TypeDescriptor.GetProvider(typeof(LeadoutParameters));
        }

        /// <summary>
        /// A null instance gives a descriptor that treats the type as None; a non-null instance
        /// must be a LeadoutParameters or the cast throws.
        /// </summary>
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            return new SingleVisualPropertyTypeDescriptor(baseProvider.GetTypeDescriptor(objectType, instance), (LeadoutParameters)instance);
        }

        private sealed class SingleVisualPropertyTypeDescriptor : CustomTypeDescriptor
        {
            private readonly LeadoutParameters parameters;

            public SingleVisualPropertyTypeDescriptor(ICustomTypeDescriptor parent, LeadoutParameters parameters)
                : base(parent)
            {
                if (parent == null)
                {
                    throw new ArgumentNullException("parent");
                }
                this.parameters = parameters;
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }

            /// <summary>
            /// Builds a new collection on each call: Type is always kept, Length and Angle are
            /// added for Straight or FollowTheSide, Radius and ArcAngle for Arc, nothing more for
            /// None, and every property for any other value.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                PropertyDescriptorCollection result = new PropertyDescriptorCollection(null);
                LeadinType currentType = parameters == null ? LeadinType.None : parameters.Type;
                foreach (PropertyDescriptor property in base.GetProperties(attributes))
                {
                    switch (currentType)
                    {
                        case LeadinType.None:
                            if (property.Name == "Type")
                            {
                                result.Add(property);
                            }
                            break;
                        case LeadinType.Arc:
                            switch (property.Name)
                            {
                                case "Radius":
                                case "ArcAngle":
                                case "Type":
                                    result.Add(property);
                                    break;
                            }
                            break;
                        case LeadinType.Straight:
                        case LeadinType.FollowTheSide:
                            switch (property.Name)
                            {
                                case "Length":
                                case "Angle":
                                case "Type":
                                    result.Add(property);
                                    break;
                            }
                            break;
                        default:
                            result.Add(property);
                            break;
                    }
                }
                return result;
            }
        }
    }
}
