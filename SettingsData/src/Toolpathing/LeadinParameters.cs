/*
 * Holds the settings for a toolpath lead-in (its type plus length, angle, radius and arc angle) as
 * an object a property grid can edit and that can be saved through both binary and protobuf
 * serialisation. Each public setter clamps the value into range and wraps the store in
 * PropertyChanging and PropertyChanged; the type setter also raises LeadinTypeChanged. Equality
 * and hashing look only at the fields that matter for the current type, so two None lead-ins
 * compare equal whatever else they hold. Deserialisation callbacks repair a zero radius and arc
 * angle, and a nested converter trims the type list while thread milling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Serialization;
using CaldaRen;
using CaldaRen.CustomTypeConverters;
using ProtoBuf;

namespace SettingsData.Toolpathing
{
    /// <summary>
    /// Parameters describing a toolpath lead-in.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true)]
    [Serializable]
    [TypeDescriptionProvider(typeof(LeadinParametersTypeDescriptionProvider))]
    public partial class LeadinParameters : INotifyPropertyChanged, INotifyPropertyChanging
    {
        #region Fields

        /// <summary>
        /// Backing delegate for LeadinTypeChanged; it is NonSerialized so subscribers are not
        /// written out with the settings.
        /// </summary>
        [NonSerialized]
        private EventHandler leadinTypeChanged;

        /// <summary>
        /// Protobuf tags 1 to 7 identify the fields in stored data, so existing numbers must keep
        /// their meaning and must not be reused.
        /// </summary>
        [ProtoMember(1)]
        [DefaultValue(LeadinType.Straight)]
        private LeadinType type = LeadinType.Straight;

        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        [NonSerialized]
        private PropertyChangingEventHandler propertyChanging;

        [ProtoMember(2)]
        [DefaultValue(0.1)]
        private double length = 0.1;

        [ProtoMember(3)]
        [DefaultValue(90)]
        private double angle = 90;

        /// <summary>
        /// Tags 4 to 7 are optional. Binary data that lacks them still loads, but the field is left
        /// at its type default (zero or false) rather than its initializer, because binary
        /// deserialisation runs neither constructors nor initializers. The hooks below handle this
        /// for radius and arc angle.
        /// </summary>
        [ProtoMember(4, IsRequired = false)]
        [OptionalField]
        [DefaultValue(1)]
        private double radius = 1;

        [OptionalField]
        [ProtoMember(5, IsRequired = false)]
        [DefaultValue(90)]
        private double arcAngle = 90;

        [ProtoMember(6, IsRequired = false)]
        [OptionalField]
        private bool ignoreRestrictions = false;
        
        /// <summary>
        /// Has no public property, so it is reachable only through IsThreadmilling and
        /// SetIsThreadmilling, and the reflection-based copy constructor does not copy it.
        /// </summary>
        [ProtoMember(7, IsRequired = false)]
        [OptionalField]
        private bool isThreadmilling = false;
        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="LeadinParameters"/> class.
        /// </summary>
        public LeadinParameters()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LeadinParameters"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <exception cref="System.ArgumentNullException">other</exception>
        public LeadinParameters(LeadinParameters other)
        {
            // Copying needs a source, so a null argument throws before any property is read.
            if (other == null)
                throw new ArgumentNullException(@"other");

            // Copies each public property through its getter and setter, so copied values pass
            // through the same clamping as user edits. The new instance has no subscribers yet, so
            // the change events raised along the way reach no handler.
            foreach (PropertyInfo pi in typeof(LeadinParameters).GetProperties())
                pi.GetSetMethod().Invoke(this, new[] {pi.GetGetMethod().Invoke(other, new object[0])});
        }

        #endregion

        #region Events

        /// <summary>
        /// Event raised when the leadin type changes.
        /// </summary>
        public event EventHandler LeadinTypeChanged
        {
            [DebuggerStepThrough]
            add { leadinTypeChanged += value; }
            [DebuggerStepThrough]
            remove { leadinTypeChanged -= value; }
        }

        /// <summary>
        /// Raised only from the Type setter, after the new value is stored and before
        /// PropertyChanged.
        /// </summary>
        private void FireLeadinTypeChanged()
        {
            if (leadinTypeChanged != null)
                leadinTypeChanged(this, EventArgs.Empty);
        }

        #endregion
        
        /// <summary>
        /// Hidden from the property grid. Unlike the other properties, its setter raises no change
        /// notifications.
        /// </summary>
        [Browsable(false)]
        public bool IgnoreRestrictions
        {
            get { return ignoreRestrictions; }

            set { ignoreRestrictions = value; }
        }

        /// <summary>
        /// Gets or sets the Lead-in Type.
        /// </summary>
        [Description("Type of leadin - Straight, Arc, Side-Following or None.")]
        [Category("3. Lead-in / Lead-out")]
        [TypeConverter(typeof (LeadinTypeConverter))]
        [DisplayName("(a) Lead-in Type")]
        [Browsable(true)]
        public LeadinType Type
        {
            [DebuggerStepThrough]
            get { return type; }
            set
            {
                // Assigning the type it already has raises no events.
                if (type != value)
                {
                    // Listeners get PropertyChanging while the old type is still stored, then
                    // LeadinTypeChanged and PropertyChanged once the new one is in place, so a
                    // handler reading Type sees the old value first and the new value afterwards.
                    OnPropertyChanging("Type");
                    type = value;
                    FireLeadinTypeChanged();
                    OnPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Lead-in Length.
        /// </summary>
        [Description(Help.COMP_leadinLength)]
        [Category("3. Lead-in / Lead-out")]
        [DisplayName("(b) Lead-in Length")]
        [TypeConverter(typeof(ConvertToUnits))]
        [Browsable(true)]
        public double Length
        {
            [DebuggerStepThrough]
            get { return length; }
            set
            {
                if (length != value)
                {
                    OnPropertyChanging("Length");
                    // Negative lengths are stored as 0, e.g. -2 becomes 0. The check above
                    // compares the unclamped value, so assigning -2 when the length is already 0
                    // still raises both events.
                    length = Math.Max(value, 0);
                    OnPropertyChanged("Length");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Lead-in Radius.
        /// </summary>
        [Description(Help.COMP_leadinLength)]
        [Category("3. Lead-in / Lead-out")]
        [DisplayName("(b) Lead-in Radius")]
        [TypeConverter(typeof(ConvertToUnits))]
        [Browsable(true)]
        public double Radius
        {
            [DebuggerStepThrough]
            get { return radius; }
            set
            {
                if (radius != value)
                {
                    OnPropertyChanging("Radius");
                    // Radius has a floor of 0.1, so 0.05 or 0 is stored as 0.1. A zero radius can
                    // arise only from deserialised data, not through this setter.
                    radius = Math.Max(value, 0.1);
                    OnPropertyChanged("Radius");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Lead-in Angle.
        /// </summary>
        [Description(Help.COMP_leadinAngle)]
        [TypeConverter(typeof(TwoDigitConverter))]
        [Category("3. Lead-in / Lead-out")]
        [DisplayName("(c) Lead-in Angle")]
        [Browsable(true)]
        public double Angle
        {
            [DebuggerStepThrough]
            get { return angle; }
            set
            {
                if (value != angle)
                {
                    OnPropertyChanging("Angle");
                    // Clamped to the range 0 to 180 inclusive, e.g. 200 becomes 180 and -10
                    // becomes 0.
                    angle = Math.Min(Math.Max(value, 0), 180);
                    OnPropertyChanged("Angle");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Lead-in Angle.
        /// </summary>
        [Description(Help.COMP_leadinAngle)]
        [TypeConverter(typeof(TwoDigitConverter))]
        [Category("3. Lead-in / Lead-out")]
        [DisplayName("(c) Lead-in Angle")]
        [Browsable(true)]
        public double ArcAngle
        {
            [DebuggerStepThrough]
            get { return arcAngle; }
            set
            {
                if (value != arcAngle)
                {
                    OnPropertyChanging("ArcAngle");
                    // Clamped to the range from 0 to just under a full turn, e.g. 360 becomes
                    // 359.99999 and -5 becomes 0.
                    arcAngle = Math.Min(Math.Max(value, 0), 359.99999);
                    OnPropertyChanged("ArcAngle");
                }
            }
        }

        /// <summary>
        /// Read by the type description provider to decide whether the Type property should use the
        /// thread-milling converter.
        /// </summary>
        internal bool IsThreadmilling()
        {
            return isThreadmilling;
        }

        internal void SetIsThreadmilling(bool value)
        {
            isThreadmilling = value;
        }

        /// <summary>
        /// Event raised when a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            [DebuggerStepThrough]
            add { propertyChanged += value; }
            [DebuggerStepThrough]
            remove { propertyChanged -= value; }
        }

        /// <summary>
        /// Called from each clamping setter after the new value is stored. The IgnoreRestrictions
        /// setter does not call it.
        /// </summary>
        private void OnPropertyChanged(string property)
        {
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(property));
        }

        /// <summary>
        /// Event raised when a property is about to change.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            [DebuggerStepThrough]
            add { propertyChanging += value; }
            [DebuggerStepThrough]
            remove { propertyChanging -= value; }
        }

        /// <summary>
        /// Called before the backing field changes, so handlers can still read the old value.
        /// </summary>
        private void OnPropertyChanging(string property)
        {
            if (propertyChanging != null)
                propertyChanging(this, new PropertyChangingEventArgs(property));
        }

        /// <summary>
        /// Check for equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            LeadinParameters other = obj as LeadinParameters;
            if (other == null)
                return false;
            
            // This instance's type decides which fields are compared, and any other.type that
            // differs always yields false.
            switch (type)
            {
                // A None lead-in equals any other None, regardless of the length, angles or radius
                // it holds.
                case LeadinType.None:
                    return (other.type == LeadinType.None);

                case LeadinType.Straight:
                    return (other.type == LeadinType.Straight)
                        && (angle == other.angle)
                        && (ignoreRestrictions == other.ignoreRestrictions)
                        && (length == other.length);

                // Arc compares arc angle and radius but not angle, while Straight and
                // FollowTheSide compare angle but not the arc fields.
                case LeadinType.Arc:
                    return (other.type == LeadinType.Arc)
                        && (arcAngle == other.arcAngle)
                        && (radius == other.radius)
                        && (ignoreRestrictions == other.ignoreRestrictions)
                        && (length == other.length);

                case LeadinType.FollowTheSide:
                    return (other.type == LeadinType.FollowTheSide)
                        && (angle == other.angle)
                        && (ignoreRestrictions == other.ignoreRestrictions)
                        && (length == other.length);

                // A type value outside the four handled ones throws rather than returning false.
                default:
                    throw new ArgumentException(MMToolkit.UnknownCuttingModeError, @"leadinStrategy");
            }
        }

        /// <summary>
        /// Calculate a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // Builds a string seed from the type name. For types other than None it appends the
            // length and the angle that Equals compares for that type, e.g. Straight with length
            // 0.1 and angle 90 gives "Straight..0.1..90". Every hashed field is also compared by
            // Equals, so equal instances hash alike.
            string seed = type.ToString();

            if (type != LeadinType.None)
                seed += string.Format(@"{0}{1}{2}{3}", @"..", length, @"..", type == LeadinType.Arc ? arcAngle : angle);

            return seed.GetHashCode();
        }

        #region Old version handling

        [OnDeserialized]
        private void OnBinaryDeserialisation(StreamingContext c)
        {
            // A non-arc lead-in whose radius and arc angle both came back as 0 gets radius 10 and
            // arc angle 90, so a later switch to Arc starts from those values rather than zero. An
            // Arc lead-in keeps what was stored. The fields are assigned directly, so no change
            // events fire.
            if (type != LeadinType.Arc && radius == 0 && arcAngle == 0)
            {
                this.radius = 10.0;
                this.arcAngle = 90.0;
            }
        }

        [ProtoAfterDeserialization]
        private void OnProtoBufDeserialisation()
        {
            // Applies the same repair as the binary hook, running after protobuf-net has populated
            // the instance.
            if (type != LeadinType.Arc && radius == 0 && arcAngle == 0)
            {
                this.radius = 10.0;
                this.arcAngle = 90.0;
            }
        }

        #endregion

        /// <summary>
        /// Creates a LeadInStrategy instance representing no leadin.
        /// </summary>
        public static LeadinParameters None()
        {
            // Goes through the Type setter, so its events fire but reach no subscriber on the
            // fresh instance; the other fields keep their defaults.
            LeadinParameters none = new LeadinParameters();
            none.Type = LeadinType.None;
            return none;
        }

        /// <summary>
        /// Lists the leadin types, leaving out side-following when thread milling.
        /// </summary>
        internal sealed class LeadinTypeConverter : DescriptionAttributeEnumConverter<LeadinType>
        {
            public override Dictionary<LeadinType, string> GetCustomisedDescriptionCollection(ITypeDescriptorContext context)
            {
                // Filtering applies only when the context's instance is a ToolpathingStrategy with
                // ThreadMilling set. A null context or any other instance gets the base list
                // unchanged.
                ToolpathingStrategy strategy = context != null ? context.Instance as ToolpathingStrategy : null;

                if (strategy == null || !strategy.ThreadMilling)
                    return base.GetCustomisedDescriptionCollection(context);

                // Copies the base descriptions into a new dictionary, skipping FollowTheSide, and
                // leaves the other entries and their text as they were.
                Dictionary<LeadinType, string> descriptions = new Dictionary<LeadinType, string>();
                foreach (KeyValuePair<LeadinType, string> pair in base.GetCustomisedDescriptionCollection(context))
                {
                    if (pair.Key != LeadinType.FollowTheSide)
                        descriptions.Add(pair.Key, pair.Value);
                }
                return descriptions;
            }

            /// <summary>
            /// Both of these overrides forward to the base converter without change.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return base.GetStandardValues(context);
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return base.GetStandardValuesExclusive(context);
            }
        }
    }
}
