/*
 * Holds the settings of an optional cleanup pass and exposes them to a property grid. Setting
 * HasCleanupPass raises PropertyChanging, then HasCleanupPassChanged, then PropertyChanged. The
 * paired type description provider reads HasCleanupPass on each query, so the offset, thickness
 * and bridge settings are listed only while the pass is enabled. Equality and hashing treat every
 * disabled pass as the same value, and a deserialization hook supplies the bridge default for
 * streams that lack that field.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Serialization;

namespace SettingsData.Toolpathing
{
	[TypeDescriptionProvider(typeof(CleanupPassParametersTypeDescriptionProvider))]
	[Serializable]
	public class CleanupPassParameters : INotifyPropertyChanged, INotifyPropertyChanging
	{
		#region Data Members

		#region Cleanup Pass Support

		// ############ NAME
		bool hasCleanupPass;

		// ############ VALUE
		double cleanupOffset = 0.1;
		/// <summary>
		/// These initializers run only for constructed instances; deserialization fills the fields
		/// from the stream instead.
		/// </summary>
		double cleanupPassThickness = 0.1;
		/// <summary>
		/// OptionalField lets streams without this field still deserialize, and OnDeserializing
		/// supplies its value in that case.
		/// </summary>
		[OptionalField] bool removeBridges = true;

		// ############ NOTIFICATION
		[field: NonSerialized]
		public event EventHandler HasCleanupPassChanged
		{
			[DebuggerStepThrough]
			add { hasCleanupPassChanged += value; }
			[DebuggerStepThrough]
			remove { hasCleanupPassChanged -= value; }
		}
		/// <summary>
		/// NonSerialized, so subscribers are not written out and the delegate is null after
		/// deserialization until handlers are added again.
		/// </summary>
		[field: NonSerialized] EventHandler hasCleanupPassChanged;
		void OnHasCleanupChanged()
		{
			if (null != hasCleanupPassChanged)
			{
				hasCleanupPassChanged(this, EventArgs.Empty);
			}
		}

		#endregion

		#endregion

		#region Extended Properties

		#region Cleanup Pass Support Extended

		[Category("5. Multiple-Pass Settings")]
		[DisplayName("(c) Use a Cleanup Pass?")]
		[TypeConverter(typeof(CaldaRen.CustomTypeConverters.YesNoConverter))]
		[Browsable(true)]
		public bool HasCleanupPass
		{
			[DebuggerStepThrough]
			get { return hasCleanupPass; }
			set
			{
				// Events fire only on a real change, so assigning the current value is silent; the
				// dedicated event runs after the field already holds the new value.
				if (hasCleanupPass != value)
				{
					OnPropertyChanging("HasCleanupPass");
					hasCleanupPass = value;
					OnHasCleanupChanged();
					OnPropertyChanged("HasCleanupPass");
				}
			}
		}

		[Category("5. Multiple-Pass Settings")]
		[DisplayName("(d) Cleanup Offset")]
		[TypeConverter(typeof(CaldaRen.CustomTypeConverters.ThreeDigitConverter))]
		[Description("")]
		[Browsable(true)]
		public double CleanupOffset
		{
			get { return cleanupOffset; }
			set
			{
				OnPropertyChanging("CleanupOffset");
				// A negative offset is stored as 0, e.g. -0.5 becomes 0; unlike HasCleanupPass,
				// both events fire even when the value is unchanged.
				this.cleanupOffset = Math.Max(0, value);
				OnPropertyChanged("CleanupOffset");
			}
		}

		[Category("5. Multiple-Pass Settings")]
		[DisplayName("(e) Cleanup Pass Thickness")]
		[Description("")]
		[TypeConverter(typeof(CaldaRen.CustomTypeConverters.ThreeDigitConverter))]
		[Browsable(true)]
		public double CleanupPassThickness
		{
			get { return cleanupPassThickness; }
			// Stores the value as given, with no clamping and no change events.
			set { cleanupPassThickness = value; }
		}

		[Category("5. Multiple-Pass Settings")]
		[DisplayName("(f) Remove Bridges?")]
		[Description("")]
		[DefaultValue(true)]
		[TypeConverter(typeof(CaldaRen.CustomTypeConverters.YesNoConverter))]
		[Browsable(true)]
		public bool RemoveBridges
		{
			get { return removeBridges; }
			set { removeBridges = value; }
		}

		#endregion

		#endregion

		#region Constructors

		public CleanupPassParameters()
		{
		}

		/// <summary>
		/// Copies by reflection: each public property is read from other and written through its
		/// setter on this instance, so setter rules such as the offset clamp apply. Any public
		/// property added here needs a public setter, or GetSetMethod returns null and the call
		/// throws.
		/// </summary>
		public CleanupPassParameters(CleanupPassParameters other)
		{
			if (null == other)
			{
				throw new ArgumentNullException("other");
			}
			var properties = typeof(CleanupPassParameters).GetProperties();
			foreach (var property in properties)
			{
				property.GetSetMethod().Invoke(this, new[] { property.GetGetMethod().Invoke(other, new object[] { }) });
			}
		}

		#endregion

		#region Deserialization

		/// <summary>
		/// Runs before fields are read from the stream, so a stream carrying removeBridges
		/// overwrites this true, while one without it keeps true instead of the bool default false.
		/// </summary>
		[OnDeserializing]
		void OnDeserializing(StreamingContext context)
		{
			removeBridges = true;
		}

		#endregion

		#region Event Support

		// ############ NOTIFICATION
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
		/// When both passes are disabled, the remaining fields are ignored, so disabled passes with
		/// offsets 0.1 and 0.5 are equal. Enabled passes compare offset and thickness exactly, and
		/// RemoveBridges takes no part.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as CleanupPassParameters;
			if (null == other)
				return false;

			if (hasCleanupPass != other.hasCleanupPass)
				return false;

			if (hasCleanupPass == false)
				return true;

			if (cleanupOffset != other.cleanupOffset)
				return false;
			if (cleanupPassThickness != other.cleanupPassThickness)
				return false;

			return true;
		}

		/// <summary>
		/// Matches Equals: every disabled pass shares the hash of false. An enabled pass hashes the
		/// concatenated text of offset and thickness, e.g. 0.1 and 0.2 give "0.10.2" under a
		/// point-decimal culture.
		/// </summary>
		public override int GetHashCode()
		{
			if (false == hasCleanupPass)
				return false.GetHashCode();
			return (cleanupOffset.ToString() + cleanupPassThickness.ToString()).GetHashCode();
		}

		#endregion
	}

	public class CleanupPassParametersTypeDescriptionProvider : TypeDescriptionProvider
	{
		private class CleanupPassParametersTypeDescriptor : CustomTypeDescriptor
		{
			private readonly CleanupPassParameters _instance;

			public CleanupPassParametersTypeDescriptor(ICustomTypeDescriptor descriptor, CleanupPassParameters instance)
				: base(descriptor)
			{
				if (null == descriptor) throw new ArgumentNullException("descriptor");
				_instance = instance;
			}

			public override PropertyDescriptorCollection GetProperties()
			{
				return GetProperties(null);
			}

			/// <summary>
			/// HasCleanupPass is always listed. Every other property is listed only for a
			/// type-level query with no instance, or when the instance has the pass enabled.
			/// </summary>
			public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
			{
				PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);
				foreach (PropertyDescriptor propertyDescriptor in base.GetProperties(attributes))
				{
					switch (propertyDescriptor.Name)
					{
						case "HasCleanupPass":
							properties.Add(propertyDescriptor);
							break;
						default:
							if (null == _instance || _instance.HasCleanupPass)
								properties.Add(propertyDescriptor);
							break;
					}
				}
				return properties;
			}
		}

		private readonly TypeDescriptionProvider _baseProvider;

		public CleanupPassParametersTypeDescriptionProvider()
			: base()
		{
			// Captures the provider TypeDescriptor reports for the type at construction; its
			// descriptors are the ones wrapped and filtered here.
			_baseProvider = TypeDescriptor.GetProvider(typeof(CleanupPassParameters));
		}

		/// <summary>
		/// instance may be null; a non-null object of another type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			return new CleanupPassParametersTypeDescriptor(_baseProvider.GetTypeDescriptor(objectType, instance),
				(CleanupPassParameters)instance);
		}
	}
}
