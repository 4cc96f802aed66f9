/*
 * Holds the lead-out settings of a cut path, a type plus a length and angle, and exposes them to a
 * property grid. Changing Type raises PropertyChanging, LeadoutTypeChanged and PropertyChanged in
 * that order. The Angle setter clamps according to the type already stored. The paired type
 * description provider hides Length and Angle whenever the type is None, and equality and hashing
 * ignore them for that type too. A shared None instance is built once in the static constructor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;

namespace SettingsData.Toolpathing
{
	[TypeDescriptionProvider(typeof(LeadoutParametersTypeDescriptionProvider))]
	[Serializable]
	public class LeadoutParameters
	{
		#region Data Members

		#region Leadout Type

		// ############ NAME
		LeadinType type;
		// ############ VALUE
		double length = 0.1;
		double angle = 90;

		// ############ NOTIFICATION
		[field: NonSerialized]
		public event EventHandler LeadoutTypeChanged
		{
			[DebuggerStepThrough]
			add { _leadoutTypeChanged += value; }
			[DebuggerStepThrough]
			remove { _leadoutTypeChanged -= value; }
		}
		/// <summary>
		/// NonSerialized delegate: handlers are not persisted, and the field is null after
		/// deserialization.
		/// </summary>
		[field: NonSerialized] EventHandler _leadoutTypeChanged;
		void OnLeadoutTypeChanged()
		{
			if (null != _leadoutTypeChanged)
			{
				_leadoutTypeChanged(this, EventArgs.Empty);
			}
		}

		#endregion

		#endregion

		#region Extended Properties

		#region Leadout Type extended

		[Category("3. Lead-in / Lead-out")]
		[DisplayName("(d) Lead-out Type")]
		[Description("The length of the line in milimeters.")]
		[Browsable(true)]
		public LeadinType Type
		{
			[DebuggerStepThrough]
			get { return type; }
			set
			{
				// Events fire only when the type actually changes, and the stored length and angle
				// are not re-clamped for the new type.
				if (type != value)
				{
					OnPropertyChanging("Type");
					type = value;
					OnLeadoutTypeChanged();
					OnPropertyChanged("Type");
				}
			}
		}

		[Category("3. Lead-in / Lead-out")]
		[DisplayName("(e) Lead-out Length")]
		[Description("The length of the line in milimeters.")]
		[TypeConverter(typeof(CaldaRen.CustomTypeConverters.ThreeDigitConverter))]
		[Browsable(true)]
		public double Length
		{
			[DebuggerStepThrough]
			get { return length; }
			set
			{
				// Compares against the raw value, then stores it clamped at 0, e.g. -1 stores 0. A
				// later -1 still differs from the stored 0, so the events fire again.
				if (length != value)
				{
					OnPropertyChanging("Length");
					this.length = Math.Max(value, 0);
					OnPropertyChanged("Length");
				}
			}
		}

		[Category("3. Lead-in / Lead-out")]
		[DisplayName("(f) Lead-out Angle")]
		[Description("The length of the line in milimeters.")]
		[TypeConverter(typeof(CaldaRen.CustomTypeConverters.TwoDigitConverter))]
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
					// The allowed range depends on the type at the time of the call: Straight
					// allows 0 to 180, Arc allows 0 to 359.99999, and any other type stores the
					// value as given. E.g. 270 becomes 180 for Straight but stays 270 for Arc, so
					// set Type before Angle when both change.
					switch (type)
					{
						case LeadinType.Straight:
							angle = Math.Min(Math.Max(value, 0), 180);
							break;
						case LeadinType.Arc:
							angle = Math.Min(Math.Max(value, 0), 359.99999);
							break;
						default:
							angle = value;
							break;
					}
					OnPropertyChanged("Angle");
				}
			}
		}

		#endregion

		#endregion

		#region Constructors

		public LeadoutParameters()
		{
		}

		/// <summary>
		/// Reflection copy: each public property is read from other and written through its setter.
		/// The stored angle therefore depends on whether Type is assigned before Angle in the order
		/// GetProperties returns.
		/// </summary>
		public LeadoutParameters(LeadoutParameters other)
		{
			if (null == other)
			{
				throw new ArgumentNullException("other");
			}
			var properties = typeof(LeadoutParameters).GetProperties();
			foreach (var property in properties)
			{
				property.GetSetMethod().Invoke(this, new[] { property.GetGetMethod().Invoke(other, new object[] { }) });
			}
		}

		#endregion

		#region Event Support

		/// <summary>
		/// Shared instance whose type is None, set up in the static constructor.
		/// </summary>
		public static LeadoutParameters None;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged
		{
			[DebuggerStepThrough]
			add { _propertyChanged += value; }
			[DebuggerStepThrough]
			remove { _propertyChanged -= value; }
		}
		[field: NonSerialized] PropertyChangedEventHandler _propertyChanged;
		void OnPropertyChanged(string propertyName)
		{
			if (null != _propertyChanged)
			{
				_propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[field: NonSerialized]
		public event PropertyChangingEventHandler PropertyChanging
		{
			[DebuggerStepThrough]
			add { _propertyChanging += value; }
			[DebuggerStepThrough]
			remove { _propertyChanging -= value; }
		}
		[field: NonSerialized] PropertyChangingEventHandler _propertyChanging;
		void OnPropertyChanging(string propertyName)
		{
			if (null != _propertyChanging)
			{
				_propertyChanging(this, new PropertyChangingEventArgs(propertyName));
			}
		}

		#endregion

		#region BCL Overrides

		/// <summary>
		/// Types must match. For None, length and angle are ignored, so any two None lead-outs are
		/// equal; for other types, both values are compared exactly.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as LeadoutParameters;
			if (null == other)
				return false;

			if (type != other.type)
				return false;

			if (type == LeadinType.None)
				return true;

			if (length != other.length)
				return false;

			if (angle != other.angle)
				return false;

			return true;
		}

		/// <summary>
		/// Builds a string in step with Equals: the type name alone for None, otherwise type,
		/// length and angle separated by spaces. E.g. Arc, 0.1, 90 gives "Arc 0.1 90" under a
		/// point-decimal culture.
		/// </summary>
		public override int GetHashCode()
		{
			string str = type.ToString();
			if (type != LeadinType.None)
				str += " " + length.ToString() + " " + angle.ToString();
			return str.GetHashCode();
		}

		#endregion

		#region House Keeping

		static LeadoutParameters()
		{
			None = new LeadoutParameters();
			// Sets the field directly, bypassing the setter, so no change events fire while
			// building None.
			None.type = LeadinType.None;
		}

		#endregion
	}

	#region Type Descriptor - Lead-out Parameters

	public class LeadoutParametersTypeDescriptionProvider : TypeDescriptionProvider
	{
		private class LeadoutParametersTypeDescriptor : CustomTypeDescriptor
		{
			private readonly LeadoutParameters _instance;

			public LeadoutParametersTypeDescriptor(ICustomTypeDescriptor descriptor, LeadoutParameters instance)
				: base(descriptor)
			{
				if (null == descriptor) throw new ArgumentNullException("descriptor");
				_instance = instance;
			}

			public override PropertyDescriptorCollection GetProperties()
			{
				return GetProperties(null);
			}

			public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
			{
				PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);
				// A type-level query with no instance counts as None, so Length and Angle are
				// hidden in that case as well.
				var leadoutType = null == _instance ? LeadinType.None : _instance.Type;
				foreach (PropertyDescriptor propertyDescriptor in base.GetProperties(attributes))
				{
					switch (propertyDescriptor.Name)
					{
						case "Length":
						case "Angle":
							if (leadoutType != LeadinType.None)
								properties.Add(propertyDescriptor);
							break;
						default:
							properties.Add(propertyDescriptor);
							break;
					}
				}
				return properties;
			}
		}

		private readonly TypeDescriptionProvider _baseProvider;

		public LeadoutParametersTypeDescriptionProvider()
			: base()
		{
			_baseProvider = TypeDescriptor.GetProvider(typeof(LeadoutParameters));
		}

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			// A non-null instance of another type makes the cast throw InvalidCastException.
			return new LeadoutParametersTypeDescriptor(_baseProvider.GetTypeDescriptor(objectType, instance),
				(LeadoutParameters)instance);
		}
	}

	#endregion
}
