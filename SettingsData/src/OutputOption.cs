/*
 * Models a named output option with an ordered list of mode strings. Tool objects carry their
 * chosen modes in a member named OutputOptionsModes, which is found at run time.
 * OutputOptionPropertyDescriptor presents one option as an extra editable property of a tool. It
 * reads and writes the tool's mode list under the option's name and falls back to the option's
 * first mode when nothing is chosen. Through OutputOptionModeConverter it offers only that
 * option's modes as choices.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.ComponentModel;

namespace SettingsData
{
    [Serializable]
    public class OutputOption
    {
        private string name;
        private string[] modes;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string[] Modes
        {
            get { return modes; }
            set { modes = value; }
        }

		/// <summary>
		/// Modes must be non-null. New entries go at the end, and duplicates are not filtered.
		/// </summary>
		public void AddModes( params string[] newModes )
		{
			List<string> mods = Modes.ToList();
			mods.AddRange( newModes );
			Modes = mods.ToArray();
		}

		/// <summary>
		/// Removes the first occurrence of each given item; items not present are ignored.
		/// </summary>
		public void RemoveModes( params string[] items )
		{
			List<string> mods = Modes.ToList();
			foreach ( string item in items )
			{
				mods.Remove( item );
			}
			Modes = mods.ToArray();
		}

		/// <summary>
		/// Moves mode by direction places, clamped to the list ends, and an unknown mode changes
		/// nothing. Example: in [A, B, C], shifting A by +1 gives [B, A, C], and shifting C by +5
		/// inserts at min(7, 2) = 2, so C stays last.
		/// </summary>
		public void ShiftModeInDirection( string mode, int direction )
		{
			int index = Array.IndexOf(Modes,mode );
			if ( index >= 0 )
			{
				List< string > mods = Modes.ToList();
				mods.RemoveAt( index );
				mods.Insert( Math.Max( 0,Math.Min( index + direction,mods.Count) ), mode );
				Modes = mods.ToArray();
			}
		}

		/// <summary>
		/// Replaces whatever the tool holds with a new empty list, trying a public instance
		/// property first and then a public field. Returns null when the type has neither.
		/// </summary>
		public static OutputOptionsModeList SetToolOutputOptionModes(object toolObject)
		{
			if (toolObject == null)
				return null;
			Type t = toolObject.GetType();
			if (t != null)
			{
				OutputOptionsModeList modes = new OutputOptionsModeList();
				
				PropertyInfo prop = t.GetProperty("OutputOptionsModes", BindingFlags.Instance | BindingFlags.Public);
				if (prop != null)
				{
					prop.SetValue(toolObject, modes, null);
					return modes;
				}
				FieldInfo field = t.GetField("OutputOptionsModes", BindingFlags.Instance | BindingFlags.Public);
				if (field != null)
				{
					field.SetValue(toolObject, modes);
					return modes;
				}
			}

			return null;
		}

		/// <summary>
		/// Creates the list on first access when the member is null, so later calls return that
		/// same instance. If the member holds another type, the as cast yields null.
		/// </summary>
		public static OutputOptionsModeList GetToolOutputOptionModes(object toolObject)
		{
			if (toolObject == null)
				return null;
			Type t = toolObject.GetType();
			if ( t != null )
			{
				PropertyInfo prop = t.GetProperty("OutputOptionsModes", BindingFlags.Instance | BindingFlags.Public);
				if (prop != null)
				{
					object val = prop.GetValue(toolObject, null);
					if (val == null)
						val = SetToolOutputOptionModes(toolObject);
					return val as OutputOptionsModeList;
				}
				FieldInfo field = t.GetField("OutputOptionsModes", BindingFlags.Instance | BindingFlags.Public);
				if (field != null)
				{
					object val = field.GetValue(toolObject);
					if (val == null)
						val = SetToolOutputOptionModes(toolObject);
					return val as OutputOptionsModeList;
				}
			}

			return null;
		}
	}

	public class OutputOptionModeConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// Looks up the option whose name matches the property being edited, so the descriptor
			// name must be a known option name.
			string[] opts = Globals.OutputOptionsManager.GetOptionByName(context.PropertyDescriptor.Name).Modes;
			return new StandardValuesCollection(opts);
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Exclusive means the value must be one of the listed modes rather than free text.
			return true;
		}
	}

	public class OutputOptionPropertyDescriptor : System.ComponentModel.PropertyDescriptor
	{

		private readonly object toolObject;
		private readonly Type type;
		private OutputOptionsModeList outputMode;
		private TypeConverter converter;

		/// <summary>
		/// The mode list is fetched once here. GetValue and SetValue work on it and on this tool
		/// rather than on their component argument, so the tool needs an OutputOptionsModes member
		/// for them to work.
		/// </summary>
		public OutputOptionPropertyDescriptor(object toolObject, string propertyName, Type propertyType, Attribute[] propertyAttributes)
			: base(propertyName, propertyAttributes)
		{
			this.toolObject = toolObject;
			outputMode = OutputOption.GetToolOutputOptionModes(this.toolObject);
			type = propertyType;
			converter = new OutputOptionModeConverter();
		}

		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override object GetValue(object component)
		{
			// With no stored choice, the option's first mode is reported as the current value.
			OutputOptionsMode om = this.outputMode.Find(this.Name);
			if (om != null)
				return om.Mode;
			else
				return Globals.OutputOptionsManager.GetOptionByName(this.Name).Modes.First();
		}

		public override void ResetValue(object component)
		{
		}

		public override string Category
		{
			get { return "Output"; }
		}

		public override void SetValue(object component, object value)
		{
			// Stores the chosen mode's text under this option's name, adding an entry or replacing
			// the existing one.
			outputMode.AddOrUpdate(this.Name, value.ToString());
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}

		public override Type ComponentType
		{
			get { return toolObject.GetType(); }
		}

		public override bool IsReadOnly
		{
			get { return false; }
		}

		public override TypeConverter Converter
		{
			get
			{
				return converter;
			}
		}

		public override Type PropertyType
		{
			get { return type; }
		}
	}
}
