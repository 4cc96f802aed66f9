namespace SettingsData
{
    using System;
    using System.ComponentModel;

    [Serializable]
    public class TemplateMapItem
    {
        public TemplateMapItem()
        {
            template = null;
            name = string.Empty;
            categorizedName = string.Empty;
            category = TemplateCategory.Unknown;
        }

        /// <summary>
        /// This is a shallow copy. The Template reference is shared with the other instance.
        /// </summary>
        public TemplateMapItem(TemplateMapItem other)
        {
            template = other.Template;
            name = other.Name;
            categorizedName = other.CategorizedName;
            category = other.Category;
        }

        /// <summary>
        /// The Template parameter is typed TemplateMapItem, but it is stored in the object-typed
        /// Template property.
        /// </summary>
        public TemplateMapItem(TemplateMapItem Template, String Name, String CategorizedName, TemplateCategory Category)
        {
            template = Template;
            name = Name;
            categorizedName = CategorizedName;
            category = Category;
        }        

        public TemplateCategory Category
        {
            get { return category; }
            set { category = value; }
        }

        public object Template
        {
            get { return template; }
            set { template = value; }
        }

        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        public String CategorizedName
        {
            get { return categorizedName; }
            set { categorizedName = value; }
        }

        /// <summary>
        /// List and combo controls show this text. It is null if Name was set to null.
        /// </summary>
        public override String ToString()
        {
            return name;
        }

        private TemplateCategory category;
        private object template;
        private String name;
        private String categorizedName;
    }

    public class TemplateMapItemDisplay
    {
        public TemplateMapItemDisplay()
        {
            template = null;
            name = string.Empty;
            categorizedName = string.Empty;
            // The default category differs from TemplateMapItem, which starts at Unknown.
            category = TemplateCategoryDisplay.None;
        }

        public TemplateMapItemDisplay(TemplateMapItemDisplay other)
        {
            template = other.Template;
            name = other.Name;
            categorizedName = other.CategorizedName;
            category = other.Category;
        }

        /// <summary>
        /// The category is converted by its numeric value, so TemplateCategory and
        /// TemplateCategoryDisplay must keep matching underlying values.
        /// </summary>
        public TemplateMapItemDisplay(TemplateMapItem other)
        {
            template = other.Template;
            name = other.Name;
            categorizedName = other.CategorizedName;
            category = (TemplateCategoryDisplay)other.Category;
        }

        public TemplateMapItemDisplay(TemplateMapItemDisplay Template, String Name, String CategorizedName, TemplateCategoryDisplay Category)
        {
            template = Template;
            name = Name;
            categorizedName = CategorizedName;
            category = Category;
        }

        public TemplateMapItemDisplay(TemplateMapItem Template, String Name, String CategorizedName, TemplateCategory Category)
        {
            template = Template;
            name = Name;
            categorizedName = CategorizedName;
            category = (TemplateCategoryDisplay)Category;
        }
                
        
        public TemplateCategoryDisplay Category
        {
            get { return category; }
            set { category = value; }
        }

        public object Template
        {
            get { return template; }
            set { template = value; }
        }

        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        public String CategorizedName
        {
            get { return categorizedName; }
            set { categorizedName = value; }
        }

        public override String ToString()
        {
            return name;
        }

        private TemplateCategoryDisplay category;
        private object template;
        private String name;
        private String categorizedName;

    }

    public class ThicknessItem
    {
        public ThicknessItem(double thickness)
        {
            this.thickness = thickness;

            // Only an exact zero shows as "None". Any other value, even a very small one, is
            // formatted in the current units.
            if (thickness == 0)
                this.thicknessText = "None";
            else
                this.thicknessText = Units.GetNumberString(thickness, Globals.NumNoThousands) + Units.UnitPostfix;
        }

        /// <summary>
        /// The given text is used as it is, with no unit suffix added.
        /// </summary>
        public ThicknessItem(double thickness, string thicknessText)
        {
            this.thickness = thickness;
            this.thicknessText = thicknessText;
        }

        public double ThicknessValue
        {
            get { return this.thickness; }
        }

        public string ThicknessString
        {
            get { return this.thicknessText; }
        }

        public override string ToString()
        {
            return this.thicknessText;
        }

        private double thickness;
        private string thicknessText;
    }

    #region ToolInfo_2_0 class
    /// <summary>
    /// Member numbers 1 to 7 and the ParamTypeEnum values are what is stored on the wire.
    /// Renumbering either one breaks data that has already been saved.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(UseProtoMembersOnly = true)]
    public class ToolInfo_2_0
    {
        /// <summary>
        /// The numbers are persisted through paramTypeCode, so existing values must keep their
        /// numbers.
        /// </summary>
        public enum ParamTypeEnum
        {
            None = 0,
            String = 1,
            Int = 2,
            Bool = 3,
            Double = 4,
            OutputOptionsModeList = 5
        }

        [ProtoBuf.ProtoMemberAttribute(1)]
        private string paramName;
        [ProtoBuf.ProtoMemberAttribute(2)]
        private int paramTypeCode;
        [ProtoBuf.ProtoMemberAttribute(3)]
        private string paramStringValue;
        [ProtoBuf.ProtoMemberAttribute(4)]
        private int paramIntValue;
        [ProtoBuf.ProtoMemberAttribute(5)]
        private bool paramBoolValue;
        [ProtoBuf.ProtoMemberAttribute(6)]
        private double paramDoubleValue;
        [ProtoBuf.ProtoMemberAttribute(7)]
        private OutputOptionsModeList_Proto paramOutputOptionsModeListValue;

        /// <summary>
        /// Only string, int, bool, double and OutputOptionsModeList properties are accepted; any
        /// other type throws. The property is read from the tool right away, so a getter that
        /// throws stops construction.
        /// </summary>
        public ToolInfo_2_0(System.Reflection.PropertyInfo pi, object tool)
        {
            Type propType = pi.PropertyType;

            if (propType == typeof(void))
            {
                Init(pi.Name, ParamTypeEnum.None, null);
            }
            else if (propType == typeof(string))
            {
                Init(pi.Name, ParamTypeEnum.String, pi.GetValue(tool, null));
            }
            else if (propType == typeof(int))
            {
                Init(pi.Name, ParamTypeEnum.Int, pi.GetValue(tool, null));
            }
            else if (propType == typeof(bool))
            {
                Init(pi.Name, ParamTypeEnum.Bool, pi.GetValue(tool, null));
            }
            else if (propType == typeof(double))
            {
                Init(pi.Name, ParamTypeEnum.Double, pi.GetValue(tool, null));
            }
            else if (propType == typeof(OutputOptionsModeList))
            {
                Init(pi.Name, ParamTypeEnum.OutputOptionsModeList, pi.GetValue(tool, null));
            }
            else
                throw new InvalidOperationException();
        }

        public ParamTypeEnum ParamTypeCode
        {
            get { return (ParamTypeEnum)paramTypeCode; }
        }

        public Type ParamType
        {
            get
            {
                switch (this.ParamTypeCode)
                {
                    case ParamTypeEnum.None:
                        return typeof(void);
                    case ParamTypeEnum.String:
                        return typeof(string);
                    case ParamTypeEnum.Int:
                        return typeof(int);
                    case ParamTypeEnum.Bool:
                        return typeof(bool);
                    case ParamTypeEnum.Double:
                        return typeof(double);
                    case ParamTypeEnum.OutputOptionsModeList:
                        return typeof(OutputOptionsModeList);
                    default:
                        throw new InvalidOperationException("Unrecognized ParamType " + this.ParamTypeCode);
                }
            }
        }

        public string ParamName
        {
            get { return paramName; }
            set { paramName = value; }
        }

        public object ParamValue
        {
            get
            {
                // A type code of zero, which is also what an unset field reads as, gives null. A
                // code outside the enum throws.
                switch ((ParamTypeEnum)this.paramTypeCode)
                {
                    case ParamTypeEnum.None:
                        return null;
                    case ParamTypeEnum.String:
                        return this.paramStringValue;
                    case ParamTypeEnum.Int:
                        return this.paramIntValue;
                    case ParamTypeEnum.Bool:
                        return this.paramBoolValue;
                    case ParamTypeEnum.Double:
                        return this.paramDoubleValue;
                    case ParamTypeEnum.OutputOptionsModeList:
                        // This is converted from the stored proto form on every read.
                        return OutputOptionsModeList_Proto.ToOutputOptionsModeList(this.paramOutputOptionsModeListValue);
                    default:
                        throw new InvalidOperationException();
                }
            }
        }

        /// <summary>
        /// Only the one value field that matches the type code is set; the others keep their
        /// defaults. The casts unbox, so val must be exactly the matching type. A null val for int,
        /// bool or double throws.
        /// </summary>
        private void Init(string name, ParamTypeEnum type, object val)
        {
            this.paramName = name;
            this.paramTypeCode = (int)type;

            switch (type)
            {
                case ParamTypeEnum.None:
                    break;
                case ParamTypeEnum.String:
                    this.paramStringValue = (string)val;
                    break;
                case ParamTypeEnum.Int:
                    this.paramIntValue = (int)val;
                    break;
                case ParamTypeEnum.Bool:
                    this.paramBoolValue = (bool)val;
                    break;
                case ParamTypeEnum.Double:
                    this.paramDoubleValue = (double)val;
                    break;
                case ParamTypeEnum.OutputOptionsModeList:
                    this.paramOutputOptionsModeListValue = new OutputOptionsModeList_Proto((OutputOptionsModeList)val);
                    break;
                default:
                    throw new InvalidOperationException();
            }
        }
    }
    #endregion
}

namespace SettingsData.Toolpathing
{
    using System;
    using System.ComponentModel;
	using CaldaRen.CustomTypeConverters;

    /// <summary>
    /// A container for all the paramaters required to create the optional cleanup pass for multi-pass strategies.
    /// </summary>
    [Serializable]
    [ProtoBuf.ProtoContractAttribute(UseProtoMembersOnly = true)]
    [TypeDescriptionProvider(typeof(CleanupPassParametersTypeDescriptionProvider))]
    public class CleanupPassParameters : INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Creates a new instance of this type and sets all the default members.
        /// </summary>
        public CleanupPassParameters()
        {
        }


        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other">An instance of this type to copy data from.</param>
        public CleanupPassParameters(CleanupPassParameters other)
        {
            if (other == null)
                throw new ArgumentNullException("other");
            // Every public property must have both a public getter and a public setter; otherwise
            // GetSetMethod returns null and the copy fails. The order properties are copied in is
            // not fixed, so a setter must not depend on another property already being copied.
            foreach (var prop in typeof(CleanupPassParameters).GetProperties())
                prop.GetSetMethod().Invoke(this, new[] { prop.GetGetMethod().Invoke(other, new object[] { }) });
        }

        /// <summary>
        /// Raised when the <see cref="HasCleanupPass"/> property has changed.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler HasCleanupPassChanged;

        /// <summary>
        /// Gets or sets whether or not this instance has a cleanup pass.
        /// </summary>
        [Category("5. Multiple-Pass Settings")]
        [Browsable(true)]
        [TypeConverter(typeof(YesNoConverter))]
        [DisplayName("(d) Use a Cleanup Pass?")]
        public bool HasCleanupPass
        {
            get { return this.hasCleanupPass; }
            set
            {
                // Events fire only on a real change. HasCleanupPassChanged is raised after the
                // field is updated and before PropertyChanged, so its handlers already see the new
                // value.
                if (this.hasCleanupPass != value)
                {
                    OnPropertyChanging("HasCleanupPass");
                    this.hasCleanupPass = value;
                    OnHasCleanupPassChanged();
                    OnPropertyChanged("HasCleanupPass");
                }
            }
        }

        /// <summary>
        /// Gets or sets a double, in document units, that represents the cleanoff offset to use with the Cleanup pass
        /// </summary>
        [DisplayName("(e) Cleanup Offset")]
        [Category("5. Multiple-Pass Settings")]
        [Browsable(true)]
        [Description("")]
        [TypeConverter(typeof(ConvertToUnits))]
        public double CleanupOffset
        {
            get
            {
                return this.cleanupOffset;
            }
            set
            {
                this.OnPropertyChanging("CleanupOffset");
                // Negative offsets are stored as zero, for example -0.05 becomes 0. The events are
                // raised even if the value does not change.
                this.cleanupOffset = Math.Max(0.0, value);
                this.OnPropertyChanged("CleanupOffset");
            }
        }

        /// <summary>
        /// Gets or sets a double, in document units, that represents the cleanoff thickness to use with the Cleanup pass
        /// </summary>
        [Browsable(true)]
        [Category("5. Multiple-Pass Settings")]
        [Description("")]
        [TypeConverter(typeof(ConvertToUnits))]
        [DisplayName("(f) Cleanup Pass Thickness")]
        public double CleanupPassThickness
        {
            get
            {
                return this.cleanupPassThickness;
            }
            set
            {
                this.cleanupPassThickness = value;
            }
        }



        /// <summary>
        /// Gets or sets a boolean value that indicates whether bridges will be removed from part outlines
        /// </summary>
        [TypeConverter(typeof(YesNoConverter))]
        [Browsable(true)]
        [Description("")]
        [DisplayName("(g) Remove Bridges?")]
        [DefaultValue(true)]
        [Category("5. Multiple-Pass Settings")]
        public bool RemoveBridges
        {
            get { return this.removeBridges; }
            set { this.removeBridges = value; }
        }

        /// <summary>
        /// Raises the <see cref="HasCleanupPassChanged"/> event.
        /// </summary>
        private void OnHasCleanupPassChanged()
        {
            if (this.HasCleanupPassChanged != null)
                this.HasCleanupPassChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Field initializers do not run during binary deserialization, so without this hook a
        /// stream saved before removeBridges existed (see OptionalField) would load as false.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing()]
        private void SetValuesOnDeserializing(System.Runtime.Serialization.StreamingContext context)
        {
            removeBridges = true;
        }

        /// <summary>
        /// protobuf-net omits a field whose value equals its DefaultValue and leaves it unset on
        /// read, so removeBridges must already be true before reading for an omitted value to come
        /// back as true.
        /// </summary>
        [ProtoBuf.ProtoBeforeDeserialization()]
        void SetValuesOnDeserializing()
        {
            removeBridges = true;
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised when the value of a property on this instance has changed.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event for a property on this instance.
        /// </summary>
        /// <param name="propName">The name of the property whose value has changed.</param>
        private void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        #endregion

        #region INotifyPropertyChanging Members

        /// <summary>
        /// Raised when the value of a property on this instance is about to change.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Raises the <see cref="PropertyChanging"/> event for a property on this instance.
        /// </summary>
        /// <param name="propName">The name of the property whose value is about to change.</param>
        private void OnPropertyChanging(string propName)
        {
            if (this.PropertyChanging != null)
                this.PropertyChanging(this, new PropertyChangingEventArgs(propName));
        }

        #endregion

        [ProtoBuf.ProtoMemberAttribute(1)]
        private bool hasCleanupPass;
        /// <summary>
        /// The DefaultValue must equal the initializer: protobuf-net skips writing a value equal to
        /// DefaultValue, and on read the field keeps whatever the constructor left there.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2), DefaultValue(0.1)]
        private double cleanupOffset = 0.1;
        [ProtoBuf.ProtoMemberAttribute(3), DefaultValue(0.1)]
        private double cleanupPassThickness = 0.1;
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired = false), DefaultValue(true)]
        [System.Runtime.Serialization.OptionalField()]
        private bool removeBridges = true;

        /// <summary>
        /// RemoveBridges is not compared, and offset and thickness only count when a cleanup pass
        /// is used, so two instances without a cleanup pass are always equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as CleanupPassParameters;

            return other != null && this.hasCleanupPass == other.hasCleanupPass &&
                   (!this.hasCleanupPass || (this.cleanupOffset == other.cleanupOffset &&
                                             this.cleanupPassThickness == other.cleanupPassThickness));
        }

        /// <summary>
        /// Kept in step with Equals: every instance without a cleanup pass gets the same hash, and
        /// the others hash only offset and thickness.
        /// </summary>
        public override int GetHashCode()
        {
            return this.hasCleanupPass
                       ? (this.cleanupOffset.ToString() + this.cleanupPassThickness.ToString()).GetHashCode()
                       : false.GetHashCode();
        }
    }

    /// <summary>
    /// A <see cref="TypeDescriptionProvider"/> specialized to modify the displayed
    /// properties of a <see cref="CleanupPassParameters"/> instance.
    /// </summary>
    public class CleanupPassParametersTypeDescriptionProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// Creates a new instance of this type.
        /// </summary>
        public CleanupPassParametersTypeDescriptionProvider()
        {
            // This wraps the provider for CleanupPassParameters so that descriptors for it can be
            // filtered.
            this.baseProvider = TypeDescriptor.GetProvider(typeof(CleanupPassParameters));
        }

        /// <summary>
        /// Retrieves an object for the specified type and instance whose properties
        /// are filtered by the <see cref="CleanupPassParameters.HasCleanupPass"/> flag.
        /// </summary>
        /// <param name="objectType">The type of instance to retrieve an ICustomTypeDescriptor for.</param>
        /// <param name="instance">The instance to get ICustomTypeDescriptor for, may be null.</param>
        /// <returns>An ICustomTypeDescriptor that can be used to obtain properties for an object of the specified type and instance.</returns>
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // A null instance passes through, but an instance of any other type throws
            // InvalidCastException.
            return new CleanupPassParametersCustomTypeDescriptor(
                this.baseProvider.GetTypeDescriptor(objectType, instance),
                (CleanupPassParameters)instance);
        }

        private TypeDescriptionProvider baseProvider;

        /// <summary>
        /// A <see cref="CustomTypeDescriptor"/> that filters its properties
        /// by using the value of the <see cref="CleanupPassParameters.HasCleanupPass"/> flag.
        /// </summary>
        private sealed class CleanupPassParametersCustomTypeDescriptor
            : CustomTypeDescriptor
        {
            /// <summary>
            /// Creates a new instance of this type filtered by the given instance of <see cref="CleanupPassParameters"/>.
            /// </summary>
            /// <param name="parent"></param>
            /// <param name="filter"></param>
            public CleanupPassParametersCustomTypeDescriptor(
                ICustomTypeDescriptor parent, CleanupPassParameters filter)
                : base(parent)
            {
                if (parent == null)
                    throw new ArgumentNullException("parent");

                // The filter instance may be null; then only HasCleanupPass is exposed.
                this.filter = filter;
            }
            /// <summary>
            /// Returns a collection of PropertyDescriptor objects representing the
            /// properties for this instance of a component.
            /// </summary>
            /// <returns>A PropertyDescriptorCollection containing the property descriptions
            /// for a the component instance filtered by the given instance of <see cref="CleanupPassParameters"/>.</returns>
            public override PropertyDescriptorCollection GetProperties()
            {
                // A null attribute array means no filtering by attributes; only the HasCleanupPass
                // rule applies.
                return GetProperties(null);
            }

            /// <summary>
            /// Returns a collection of PropertyDescriptor objects representing the
            /// properties for a component instance that has the specified collection
            /// of attributes.
            /// </summary>
            /// <param name="attributes">New PropertyDescriptor objects are filtered using this array of attributes. If the array has zero elements, all properties are returned.</param>
            /// <returns>A filtered PropertyDescriptorCollection containing the property descriptions
            /// for the component instance that has the specified attributes.</returns>
            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                PropertyDescriptorCollection collection = new PropertyDescriptorCollection(null);

                foreach (PropertyDescriptor pd in base.GetProperties(attributes))
                {
                    // HasCleanupPass is always listed. The other properties are listed only while
                    // the wrapped instance uses a cleanup pass, and never when there is no
                    // instance. The check runs on each call, so the grid has to query again after
                    // the flag changes.
                    if (pd.Name == "HasCleanupPass" || (filter != null && filter.HasCleanupPass))
                        collection.Add(pd);
                }

                return collection;
            }

            private CleanupPassParameters filter;
        }
	}

	/// <summary>
	/// A property can carry at most one code.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class CodeAttribute : Attribute
	{
		public CodeAttribute(string value)
		{
			_value = value;
		}

		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}

		private string _value;
	}
}
