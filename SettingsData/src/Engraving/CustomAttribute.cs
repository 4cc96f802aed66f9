/*
 * Gives a property a replacement description and display name while leaving its value handling
 * unchanged. The attribute only stores the two strings. The descriptor wraps an existing
 * PropertyDescriptor, returns its own two strings, and passes every other member and value call on
 * to the wrapped one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ArtGeometry;

namespace SettingsData.Engraving
{
	/// <summary>
	/// Can mark only properties; both strings are fixed when the attribute is built and have no
	/// setters.
	/// </summary>
	[AttributeUsage (AttributeTargets.Property)]
	public class CustomAttribute : Attribute
	{
		string description;
		string displayName;
		public CustomAttribute (string description, string displayName)
		{
			this.description = description;
			this.displayName = displayName;
		}

		public string Description
		{
			get { return this.description; }
		}
		public string DisplayName
		{
			get { return this.displayName; }
		}
	}
	public class CustomDescriptionPropertyDescriptor : PropertyDescriptor
	{
		PropertyDescriptor prop;
		string description, displayName;

		/// <summary>
		/// Passing pd to the base constructor copies its name and attributes, while prop is kept so
		/// that value reads, writes and resets still reach the original property.
		/// </summary>
		public CustomDescriptionPropertyDescriptor (PropertyDescriptor pd, string description, string displayName)
			: base (pd)
		{
			prop = pd;
			this.description = description;
			this.displayName = displayName;
		}

		public override string Description
		{
			get { return this.description; }
		}
		public override string DisplayName
		{
			get { return this.displayName; }
		}

		public override Type ComponentType
		{
			get { return prop.ComponentType; }
		}
		public override bool IsReadOnly
		{
			get { return prop.IsReadOnly; }
		}
		public override Type PropertyType
		{
			get { return prop.PropertyType; }
		}

		public override bool CanResetValue (object component)
		{
			return prop.CanResetValue (component);
		}
		public override object GetValue (object component)
		{
			return prop.GetValue (component);
		}
		public override void ResetValue (object component)
		{
			prop.ResetValue (component);
		}
		public override void SetValue (object component, object val)
		{
			prop.SetValue (component, val);
		}
		public override bool ShouldSerializeValue (object component)
		{
			return prop.ShouldSerializeValue (component);
		}
	}
}
