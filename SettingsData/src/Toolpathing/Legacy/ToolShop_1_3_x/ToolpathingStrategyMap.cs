using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SettingsData.Toolpathing.Legacy.ToolShop_1_3_x
{
	// ToolpathingStrategyMap.cs
	// Methods for tracking toolpathing strategies

	/// <summary>
	/// Keeps track of a current strategy as well as templates to be used as the current strategy
	/// </summary>
	public class ToolpathingStrategyMap
	{
		ToolpathingStrategy _currentStrategy;
		IDictionary<string, ToolpathingStrategy> _templates;

		public ToolpathingStrategy CurrentStrategy
		{
			get { return _currentStrategy; }
			set { _currentStrategy = value; }
		}

		public IDictionary<string, ToolpathingStrategy> Templates
		{
			get { return _templates; }
			set { _templates = value; }
		}

		public ToolpathingStrategyMap()
		{
			CurrentStrategy = new ToolpathingStrategy();
			Templates = new Dictionary<string, ToolpathingStrategy>();
		}

		///<param name="xmlFileName">Full pathname of the file to hold the strategies (e.g. "C:\\WpfToolpathProto\\AllStrategies.xml")</param>
		///<exception cref="T:System.IO.FileNotFoundException"><paramref name="xmlFileName"/> does not exist (specified file not found). </exception>
		///<exception cref="T:System.IO.IOException">An I/O error occurred while deleting the specified file, such as when a file is open. </exception>
		///<exception cref="T:System.UnauthorizedAccessException">The caller does not have the required permissions to write to <paramref name="xmlFileName"/>. </exception>
		///<exception cref="T:System.ArgumentNullException"><paramref name="xmlFileName"/> is null. </exception>
		///<exception cref="T:System.ArgumentException"><paramref name="xmlFileName"/> is a zero-length string, contains only white space, or contains one or more invalid characters as defined by <see cref="F:System.IO.Path.InvalidPathChars"/>. </exception>
		///<exception cref="T:System.IO.PathTooLongException">The specified path, file name, or both exceed the system-defined maximum length. For example, on Windows-based platforms, paths must be less than 248 characters, and file names must be less than 260 characters.</exception>
		public static void WriteStrategies(string xmlFileName, ToolpathingStrategyMap strategyMap)
		{
			Globals.ResetCurrentDirectory();

			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;

			// XmlWriter.Create truncates an existing file, so a failure partway through leaves a
			// partial document; the writer is closed only when every step succeeds.
			XmlWriter w = XmlWriter.Create(xmlFileName, settings);

			w.WriteStartDocument();
			w.WriteStartElement("ToolpathingStrategies");
			w.WriteComment("Do not modify the contents of this file by hand. Doing so may cause "
				+ "the program to behave unexpectedly. If you wish to change the contents, "
				+ "please use the appropriate form in ToolShop");

			w.WriteStartElement("CurrentStrategy");
			// The current strategy is written with no name attribute; ReadStrategies then reads it
			// back with a null name and discards that name.
			WriteXmlToolpathingStategy(w, null, strategyMap.CurrentStrategy);
			w.WriteEndElement();

			w.WriteStartElement("Templates");

			// Each template becomes a Strategy element whose name attribute holds the dictionary
			// key, so the keys must be non-null for the file to round-trip.
			foreach (KeyValuePair<string, ToolpathingStrategy> kvp in strategyMap.Templates)
			{
				WriteXmlToolpathingStategy(w, kvp.Key, kvp.Value);
			}

			w.WriteEndElement();

			w.WriteEndElement();
			w.WriteEndDocument();

			w.Flush();
			w.Close();
		}


		/// <summary>
		/// Reads a list of toolpathing strategies from an Xml file
		/// </summary>
		/// <param name="xmlFileName">Full pathname of the file to hold the strategies (e.g. "C:\\WpfToolpathProto\\AllStrategies.xml")</param>
		/// <exception cref="XmlException">if there is an error in parsing the Xml</exception>
		public static ToolpathingStrategyMap ReadStrategies(string xmlFileName)
		{
			ToolpathingStrategyMap map = new ToolpathingStrategyMap();

			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreComments = true;
			settings.IgnoreWhitespace = true;
			settings.ProhibitDtd = true;

			XmlReader reader = null;

			try
			{
				reader = XmlReader.Create(xmlFileName, settings);
				// The first Read moves past the XML declaration so that ReadStartElement can match
				// the root element.
				reader.Read();

				reader.ReadStartElement("ToolpathingStrategies");

				while (reader.IsStartElement())
				{
					// An empty element has no end tag, so it is skipped whole instead of being
					// entered with Read.
					if (reader.IsEmptyElement)
					{
						reader.Skip();
						continue;
					}

					if (reader.LocalName.Equals("CurrentStrategy"))
					{
						// Read steps into CurrentStrategy, leaving the reader on its Strategy
						// child, which is what ReadStrategy requires.
						reader.Read();
						KeyValuePair<string, ToolpathingStrategy> strategy = ReadStrategy(reader);
						map.CurrentStrategy = strategy.Value;
					}

					else if (reader.LocalName.Equals("Templates"))
					{
						reader.Read();

						while (reader.IsStartElement())
						{
							// Add throws on a repeated template name, so a file holding two
							// templates with the same name fails to load.
							map.Templates.Add(ReadStrategy(reader));
						}
					}
					// After the inner loop the reader sits on the end tag of CurrentStrategy or
					// Templates, and Skip moves past it; an unknown element is skipped whole.
					reader.Skip();
				}
				reader.ReadEndElement();
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
			return map;
		}

		public void AddTemplate(string name, ToolpathingStrategy strategy)
		{
			// The template stores a copy of the strategy, so later edits to the caller's object do
			// not change it.
			Templates.Add(new KeyValuePair<string,ToolpathingStrategy>(name, new ToolpathingStrategy(strategy)));
		}

		//////////////////////////////////////////////////////////////////////////
		#region Utility methods

		/// <summary>
		/// Reads the <see cref="KeyValuePair{TKey,TValue}"/> of Name and <see cref="ToolpathingStrategy"/> of the current element 
		/// </summary>
		/// <param name="r">The <see cref="XmlReader"/> used for reading the XML stream. The element at the
		/// current position of <paramref name="r"/> must be a "Strategy" element.</param>
		/// <returns><see cref="KeyValuePair{TKey,TValue}"/> of Name and <see cref="ToolpathingStrategy"/></returns>
		/// <see cref="ReadStrategies"/>
		/// <seealso cref="ToolpathingStrategy.ToolpathingStrategy()"/>
		private static KeyValuePair<string,ToolpathingStrategy> ReadStrategy(XmlReader r)
		{
			string name = null;
			ToolpathingStrategy strategy = new ToolpathingStrategy();

			if (r.HasAttributes)
			{
				// The name must be read before ReadStartElement moves the reader off the element
				// that carries the attribute.
				name = r.GetAttribute("name");
			}

			r.ReadStartElement("Strategy");
			while (r.IsStartElement())
			{
				if (r.IsEmptyElement)
				{
					r.Skip();
					continue;
				}

				// Each call consumes exactly one child element, whether it is matched or skipped,
				// so this loop always advances.
				AssignXmlValueToField(strategy, r);
			}
			r.ReadEndElement();
			return new KeyValuePair<string, ToolpathingStrategy>(name, strategy);
		}

		private static void WriteXmlToolpathingStategy(XmlWriter w, string name, ToolpathingStrategy tps)
		{
			w.WriteStartElement("Strategy");

			if (!ReferenceEquals(name, null))
			{
				w.WriteAttributeString("name", name);
			}
			WriteXmlProperties(w, tps);

			w.WriteEndElement();
		}

		private static void WriteXmlProperties(XmlWriter w, object obj)
		{
			// Every public property is written, so each one needs a getter; nested objects are
			// walked the same way.
			Type t = obj.GetType();
			PropertyInfo[] properties = t.GetProperties();

			foreach (PropertyInfo fi in properties)
			{
				MethodInfo mi = fi.GetGetMethod();
				// Null properties are left out entirely, and on reading they keep whatever value
				// the fresh object's constructor gave them.
				object val = mi.Invoke(obj, new object[] { });

				if (val == null)
				{
					continue;
				}

				Type fieldType = val.GetType();

				if (fieldType.IsPrimitive ||
					fieldType.IsEnum ||
					typeof (string).IsInstanceOfType(val))
				{
					// get the element name from the property
					string elemName = GetXmlElementName(fi);
					// Written in the invariant culture, which the template loader sets before
					// Parse reads the file, whatever the culture of the writing thread.
					w.WriteElementString(elemName, Convert.ToString(val, System.Globalization.CultureInfo.InvariantCulture));
				}

				else
				{
					// val is an object; parse it
					// recursively (don't write the xml element name)
					w.WriteStartElement(fieldType.Name);
					WriteXmlProperties(w, val);
					w.WriteEndElement();
				}
			}
		}


		private static string GetXmlElementName(PropertyInfo fi)
		{
			string name = null;

			object[] atts = fi.GetCustomAttributes(typeof(XmlElementAttribute), false);

			foreach (object at in atts)
			{
				XmlElementAttribute xea = at as XmlElementAttribute;
				if (!ReferenceEquals(xea, null))
				{
					// If several XmlElement attributes are present, the last one wins.
					name = xea.ElementName;
				}
			}
			if (ReferenceEquals(name, null))
			{
				name = fi.Name;
			}
			return name;
		}

		private static bool AssignXmlValueToField(object o, XmlReader r)
		{
			if (r.IsEmptyElement)
			{
				r.Skip();
				return false;
			}
			string xmlEltName = r.LocalName;

			// match using reflection

			Type type = o.GetType();
			PropertyInfo[] properties = type.GetProperties();
			PropertyInfo pi = null;

			// first, check for a matching XmlElement attribute name

			foreach (PropertyInfo fi in properties)
			{
				object[] atts = fi.GetCustomAttributes(typeof (XmlElementAttribute), false);
				foreach (object at in atts)
				{
					XmlElementAttribute xea = at as XmlElementAttribute;
					// An XmlElement name takes precedence over a later property whose plain name
					// matches, but only among the properties checked so far.
					if (!ReferenceEquals(xea, null) &&
						xmlEltName.Equals(xea.ElementName))
					{
						pi = fi;
						break;
					}
				}

				if (!ReferenceEquals(pi, null))
				{
					break;
				}
				if (fi.Name.Equals(xmlEltName))
				{
					pi = fi;
					break;
				}
			}

			if (ReferenceEquals(pi, null))
			{
				// the property could not be found
				r.Skip();
				return false;
			}

			if (pi.PropertyType.Equals(typeof(String)))
			{
				// string

				string val = r.ReadElementContentAsString();
				MethodInfo setter = pi.GetSetMethod();
				setter.Invoke(o, new object[] { val });
			}
			else if (pi.PropertyType.ToString().Contains("System.Nullable"))
			{
				// in .NET 2.0, nullable types always
				// have a type that looks something
				// like "System.Nullable`1[System.Double]"

				object val;
				MethodInfo mi = pi.PropertyType.GetGenericArguments()[0].GetMethod(
					"Parse", new Type[] { typeof(string) });

				if (!ReferenceEquals(mi, null))
				{
					val = mi.Invoke(null, new object[] { r.ReadElementContentAsString() });
				}
				else
				{
					mi = pi.PropertyType.GetGenericArguments()[0].GetMethod(
						"Parse", new Type[] { typeof(Type), typeof(string) });
					if (!ReferenceEquals(mi, null))
					{
						// Here the second Parse overload receives the Nullable type itself rather
						// than the underlying type.
						val = mi.Invoke(null, new object[] { pi.PropertyType, r.ReadElementContentAsString() });
					}
					else
					{
						r.Skip();
						return false;
					}
				}

				MethodInfo setter = pi.GetSetMethod();
				setter.Invoke(o, new object[] { val });
			}

			else if (pi.PropertyType.IsEnum)
			{
				// enumerated type

				object val = null;
				try
				{
					// An unknown enum name leaves the property unchanged instead of failing the
					// load.
					val = Enum.Parse(
						pi.PropertyType,
						r.ReadElementContentAsString());
				}
				catch (ArgumentNullException)
				{
				}
				catch (ArgumentException)
				{
				}

				if (!ReferenceEquals(val, null))
				{
					MethodInfo setter = pi.GetSetMethod();
					setter.Invoke(o, new object[] { val });
				}
			}

			else if (pi.PropertyType.IsPrimitive || pi.PropertyType.ToString().StartsWith("System.Nullable"))
			{
				// struct type (int, long, double, DateTime, etc.)
				object val = null;

				MethodInfo mi = pi.PropertyType.GetMethod("Parse", new Type[] { typeof(string) });
				if (!ReferenceEquals(mi, null))
				{
					val = mi.Invoke(null, new object[] { r.ReadElementContentAsString() });
				}
				else
				{
					mi = pi.PropertyType.GetMethod("Parse", new Type[] { typeof(Type), typeof(string) });
					if (!ReferenceEquals(mi, null))
					{
						val = mi.Invoke(null, new object[] { pi.PropertyType, r.ReadElementContentAsString() });
					}
					else
					{
						r.Skip();
						return false;
					}
				}

				MethodInfo setter = pi.GetSetMethod();
				setter.Invoke(o, new object[] { val });
			}

			else
			{
				// non-primitive: compound type

				MethodInfo getter = pi.GetGetMethod();

				object val = getter.Invoke(o, new object[] { });

				if (val == null)
				{
					// A compound property that is null is created with its parameterless
					// constructor before its children are filled in.
					val = Activator.CreateInstance(pi.PropertyType);
					MethodInfo setter = pi.GetSetMethod();
					setter.Invoke(o, new object[] { val });
				}

				// Read enters the compound element; the Skip after the loop consumes its end tag.
				r.Read();
				while (r.IsStartElement())
				{
					// and let it read its elements on its own
					if (r.IsEmptyElement)
					{
						r.Skip();
						continue;
					}
					AssignXmlValueToField(val, r);
				}
				r.Skip();
			}
			return true;
		}

		#endregion
	}
}
