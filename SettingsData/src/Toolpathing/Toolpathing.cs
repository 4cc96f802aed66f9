/*
 * Supplies property grid metadata for tool parameters. The provider wraps the default descriptor
 * for ToolParameter in a descriptor that hides the default and limit properties not matching the
 * instance's ParameterType, and hides PrepiercingOnly unless the instance is a prepiercing option.
 * SequenceLocationAttribute and CodeAttribute are property markers, one per property, holding a
 * SequenceLocations value and a string.
 */
using System;

namespace SettingsData.Toolpathing
{
	public class ToolParameterTypeDescriptionProvider : System.ComponentModel.TypeDescriptionProvider
	{
		private System.ComponentModel.TypeDescriptionProvider _baseProvider;

		public ToolParameterTypeDescriptionProvider()
		{
			// Captured once, when this provider is constructed; each later descriptor request
			// wraps what it returns.
			_baseProvider = System.ComponentModel.TypeDescriptor.GetProvider(typeof (ToolParameter));
		}

		public override System.ComponentModel.ICustomTypeDescriptor GetTypeDescriptor(System.Type objectType, object instance)
		{
			// The cast requires instance to be a ToolParameter or null; a null instance yields a
			// descriptor that passes every property through unfiltered.
			return new ToolParameterTypeDescriptor(_baseProvider.GetTypeDescriptor(objectType, instance), (ToolParameter) instance);
		}

		private class ToolParameterTypeDescriptor : System.ComponentModel.CustomTypeDescriptor
		{
			private ToolParameter _instance;

			public ToolParameterTypeDescriptor(System.ComponentModel.ICustomTypeDescriptor descriptor, ToolParameter instance) : base(descriptor)
			{
				if(descriptor == null)
				{
					throw new ArgumentNullException("descriptor");
				}
				_instance = instance;
			}

			public override System.ComponentModel.PropertyDescriptorCollection GetProperties()
			{
				return GetProperties(null);
			}

			public override System.ComponentModel.PropertyDescriptorCollection GetProperties(Attribute[] attributes)
			{
				if(_instance == null)
				{
					return base.GetProperties(attributes);
				}
				System.ComponentModel.PropertyDescriptorCollection propertyDescriptorCollection = new System.ComponentModel.PropertyDescriptorCollection(null);
				System.ComponentModel.PropertyDescriptorCollection properties = base.GetProperties(attributes);
				ParameterTypes parameterTypes = ParameterTypes.Text;
				if(_instance != null)
				{
					parameterTypes = _instance.ParameterType;
				}
				// Names not listed in the switch always pass through. For example, with
				// ParameterType Integer the grid keeps MaximumI, MinimumI and DefaultI but drops
				// NumDigits, the D-suffixed properties, DefaultS and DefaultB.
				foreach(System.ComponentModel.PropertyDescriptor property in properties)
				{
					switch(property.Name)
					{
						case "NumDigits":
						case "MaximumD":
						case "MinimumD":
						case "DefaultD":
							if(parameterTypes == ParameterTypes.FloatingPoint)
							{
								propertyDescriptorCollection.Add(property);
							}
							break;
						case "MaximumI":
						case "MinimumI":
						case "DefaultI":
							if(parameterTypes == ParameterTypes.Integer)
							{
								propertyDescriptorCollection.Add(property);
							}
							break;
						case "DefaultS":
							if(parameterTypes == ParameterTypes.Text)
							{
								propertyDescriptorCollection.Add(property);
							}
							break;
						case "DefaultB":
							if(parameterTypes == ParameterTypes.Boolean)
							{
								propertyDescriptorCollection.Add(property);
							}
							break;
						// Kept only when the instance reports IsPrepiercingOption, whatever its
						// parameter type.
						case "PrepiercingOnly":
							if(_instance == null || _instance.IsPrepiercingOption)
							{
								propertyDescriptorCollection.Add(property);
							}
							break;
						default:
							propertyDescriptorCollection.Add(property);
							break;
					}
				}
				return propertyDescriptorCollection;
			}
		}
	}



	/// <summary>
	/// Limited to one per property; the location can still be changed after construction through
	/// its setter.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class SequenceLocationAttribute : Attribute
	{

		public SequenceLocationAttribute(SequenceLocations location)
		{
			_location = location;
		}

		public SequenceLocations Location
		{
			get { return _location; }

			set { _location = value; }
		}

		private SequenceLocations _location;
	}




	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class CodeAttribute : System.Attribute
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
