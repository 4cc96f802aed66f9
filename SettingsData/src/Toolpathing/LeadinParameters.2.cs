/*
 * Holds the lead-in settings (type, length and angle) that a property grid edits. Each real change
 * raises PropertyChanging before it and PropertyChanged after it, and a change of type also raises
 * a separate LeadinTypeChanged event. The current type limits the range of the angle. Through the
 * type description provider below, it also decides whether Length and Angle are listed at all.
 * Equality and hashing ignore length and angle when the type is None, and the shared None instance
 * starts with that type.
 */
using System;

using System.ComponentModel;
using System.Reflection;
using CaldaRen;
using CaldaRen.CustomTypeConverters;

namespace SettingsData.Toolpathing {
    [Serializable()]
    [TypeDescriptionProvider(typeof(LeadinParametersTypeDescriptionProvider))]
    public class LeadinParameters :  INotifyPropertyChanged, INotifyPropertyChanging {
        /// <summary>
        /// Defaults are a Straight lead-in of length 0.100 and angle 90; the static None instance
        /// changes only the type and keeps these numbers.
        /// </summary>
        private LeadinType type = LeadinType.Straight;
        private double length = 0.100;
        private double angle = 90.0;

        /// <summary>
        /// Event backing fields are NonSerialized, so serializing an instance skips its subscribers
        /// and a deserialized instance starts with no handlers.
        /// </summary>
        [NonSerialized()]
        private EventHandler _leadinTypeChanged;
        public event EventHandler LeadinTypeChanged {
            add {
                _leadinTypeChanged += value;
            }
            remove {
                _leadinTypeChanged -= value;
            }
        }
        /// <summary>
        /// Called between PropertyChanging and PropertyChanged in the Type setter, so handlers
        /// already see the new type before PropertyChanged("Type") fires.
        /// </summary>
        private void OnLeadinTypeChanged() {
            if (_leadinTypeChanged != null) {
                _leadinTypeChanged(this, EventArgs.Empty);
            }
        }


        [Category("3. Lead-in / Lead-out")]
        [DisplayName("(a) Lead-in Type")]
        [Browsable(true)]
        [Description("The length of the line in milimeters.")]
        public LeadinType Type {
            get { return type; }
            set {
                // Assigning the value already held raises no events at all.
                if (type != value) {
                    OnPropertyChanging("Type");
                    type = value;
                    OnLeadinTypeChanged();
                    OnPropertyChanged("Type");
                }
            }
        }


        [Category("3. Lead-in / Lead-out")]
        [DisplayName("(b) Lead-in Length")]
        [Browsable(true)]
        [TypeConverter(typeof(ThreeDigitConverter))]
        [Description("The length of the line in milimeters.")]
        public double Length {
            get { return length; }
            set {
                if (length != value) {
                    OnPropertyChanging("Length");
                    // Negative lengths are stored as 0, so -0.5 becomes 0.0. The inequality test
                    // above uses the raw value, so setting -0.5 when the length is already 0 still
                    // raises both change events.
                    length = Math.Max(value, 0.0);
                    OnPropertyChanged("Length");
                }
            }
        }

        [Category("3. Lead-in / Lead-out")]
        [DisplayName("(c) Lead-in Angle")]
        [Browsable(true)]
        [TypeConverter(typeof(TwoDigitConverter))]
        [Description("The length of the line in milimeters.")]
        public double Angle {
            get { return angle; }
            set {
                if (value != angle) {
                    OnPropertyChanging("Angle");
                    // The allowed range depends on the type held at the moment of the set.
                    // Straight clamps to 0..180, so 270 becomes 180. Arc clamps to 0..359.99999,
                    // so 400 becomes 359.99999. Any other type stores the value as given. Changing
                    // Type later does not re-clamp an angle already stored.
                    switch (type) {
                        case LeadinType.Straight:
                            angle = Math.Min(Math.Max(value, 0.0), 180.0);
                            break;
                        case LeadinType.Arc:
                            angle = Math.Min(Math.Max(value, 0.0), 359.99999);
                            break;
                        default:
                            angle = value;
                            break;
                    }
                    OnPropertyChanged("Angle");
                }
            }
        }
        [NonSerialized()]
        private PropertyChangedEventHandler _propertyChanged;
        public event PropertyChangedEventHandler PropertyChanged {
            add {
                _propertyChanged += value;
            }
            remove {
                _propertyChanged -= value;
            }
        }
        private void OnPropertyChanged(string propertyName) {
            if (_propertyChanged != null) {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [NonSerialized()]
        private PropertyChangingEventHandler _propertyChanging;
        public event PropertyChangingEventHandler PropertyChanging {
            add {
                _propertyChanging += value;
            }
            remove {
                _propertyChanging -= value;
            }
        }
        private void OnPropertyChanging(string propertyName) {
            if (_propertyChanging != null) {
                _propertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        public LeadinParameters() {
        }

        /// <summary>
        /// Copies every public property by reflection, reading through other's getter and writing
        /// through this instance's setter, so clamping and change events run as for a normal
        /// assignment. The Angle clamp uses whatever Type has been set by that point in the order
        /// GetProperties returns.
        /// </summary>
        public LeadinParameters(LeadinParameters other) {
            if (other == null) {
                throw new ArgumentNullException("other");
            }
            foreach (PropertyInfo p in typeof(LeadinParameters).GetProperties()) {
                p.GetSetMethod().Invoke(this, new object[] { p.GetGetMethod().Invoke(other, new object[] { }) });
            }
        }
        /// <summary>
        /// Two None lead-ins are equal whatever their length and angle. For any other type, type,
        /// length and angle must all match exactly, with no tolerance on the doubles.
        /// </summary>
        public override bool Equals(object obj) {
            LeadinParameters other = obj as LeadinParameters;
            return other !=null && type == other.type && (type == LeadinType.None || (length == other.length && angle == other.angle));
        }
        public override int GetHashCode() {
            // Mirrors Equals so that equal objects hash alike. A None value hashes only the type
            // name. Straight 0.1/90 hashes the type name, length and angle joined by spaces.
            string toHash = type.ToString();
            if (type != LeadinType.None) {
                toHash += " " + length.ToString() + " " + angle.ToString();
            }
            return toHash.GetHashCode();
        } 
        /// <summary>
        /// One shared, mutable instance with type None, created by the static constructor.
        /// </summary>
        public static LeadinParameters None;
        /// <summary>
        /// Writes the field directly rather than going through the Type property, so no change
        /// events fire while the shared instance is built.
        /// </summary>
        static LeadinParameters() {
            None = new LeadinParameters();
            None.type = LeadinType.None;
        }

    }

    /// <summary>
    /// Attached to LeadinParameters by its TypeDescriptionProvider attribute. It wraps the type's
    /// default descriptor so that listings can leave out Length and Angle.
    /// </summary>
    public class LeadinParametersTypeDescriptionProvider : TypeDescriptionProvider {
        private TypeDescriptionProvider _baseProvider;

        public LeadinParametersTypeDescriptionProvider()
            : base() {
            // Captured once per provider; every descriptor this provider returns delegates its
            // unfiltered property list to it.
            _baseProvider = TypeDescriptor.GetProvider(typeof(LeadinParameters));
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance) {
            // The cast throws InvalidCastException for an instance of another type. A null
            // instance is passed through and later treated as type None.
            return new LeadinParametersTypeDescriptor(_baseProvider.GetTypeDescriptor(objectType, instance), (LeadinParameters)instance);
        }

        private class LeadinParametersTypeDescriptor : CustomTypeDescriptor {
            private LeadinParameters _instance;
            public LeadinParametersTypeDescriptor(ICustomTypeDescriptor descriptor, LeadinParameters instance)
                : base(descriptor) {
                if (descriptor == null) {
                    throw new ArgumentNullException("descriptor");
                }
                _instance = instance;
            }

            public override PropertyDescriptorCollection GetProperties() {
                return GetProperties(null);
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
                PropertyDescriptorCollection toolCollection = new PropertyDescriptorCollection(null);
                // A null instance counts as None, so type-level listings without an object omit
                // Length and Angle.
                LeadinType leadinType = _instance == null ? LeadinType.None : _instance.Type;
                foreach (PropertyDescriptor descriptor in base.GetProperties(attributes)) {
                    // Length and Angle are kept only when a type other than None is selected.
                    // Every other property, including Type, passes through in base order.
                    if (descriptor.Name == "Length" || descriptor.Name == "Angle") {
                        if (leadinType != LeadinType.None) {
                            toolCollection.Add(descriptor);
                        }
                        continue;
                    }
                    toolCollection.Add(descriptor);
                }
                return toolCollection;
            }
        }
    }
}
