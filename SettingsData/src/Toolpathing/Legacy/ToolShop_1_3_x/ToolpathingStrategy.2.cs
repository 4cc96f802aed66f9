/*
 * Reads and writes the 1.3.x toolpathing strategy map as XML by reflecting over public properties.
 * It also supplies a type description provider that reshapes a strategy's properties for display.
 * WriteStrategies emits a root holding a "Current" strategy and a "Templates" list, and
 * WriteProperties recurses into any property value that is not a primitive, enum or string.
 * ReadStrategies walks the same layout, and ProcessXmlElement matches each child element to a
 * property by XmlElement name or by property name. It parses strings, lists, enums and primitives
 * and recurses into object properties. The descriptor shows "Previous Leadin"/"Previous Leadout"
 * parameters only when their "Has" flag is true, and it flattens five named nested objects into
 * their sub-properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SettingsData;

namespace SettingsData.Toolpathing.Legacy.ToolShop_1_3_x
{
    public class ToolpathingStrategyMap
    {
        private ToolpathingStrategy _currentStrategy;
        /// <summary>
        /// Keyed by template name; starts empty and can be replaced wholesale through Templates.
        /// </summary>
        private IDictionary<string, ToolpathingStrategy> _templates = new Dictionary<string, ToolpathingStrategy>();

        public ToolpathingStrategy CurrentStrategy
        {
            get { 
                return _currentStrategy; 
            }
            set {
                _currentStrategy = value; 
            }
        }

        public IDictionary<string, ToolpathingStrategy> Templates
        {
            get { return _templates; }
            set { _templates = value; }
        }

        /// <summary>
        /// Overwrites xmlFileName with this layout: a ToolpathingStrategyMap root, then Current
        /// holding one ToolpathingStrategy element, then Templates holding one ToolpathingStrategy
        /// element per entry with a Name attribute. The current strategy is written with a null
        /// name, so it gets no Name attribute.
        /// </summary>
        public static void WriteStrategies(string xmlFileName, ToolpathingStrategyMap strategyMap)
        {
            // Runs before the writer is created, so a relative xmlFileName resolves against
            // whatever current directory this call leaves.
            Globals.ResetCurrentDirectory();

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            XmlWriter writer = XmlWriter.Create(xmlFileName, settings);

            writer.WriteStartDocument();
            writer.WriteStartElement("ToolpathingStrategyMap");
            // ReadStrategies sets IgnoreComments, so this comment is dropped when the file is read
            // back.
            writer.WriteComment("Toolpathing Strategy Document for BelsaVia Corporation");
            writer.WriteStartElement("Current");
            WriteStrategyToXmlFile(writer, null, strategyMap.CurrentStrategy);
            writer.WriteEndElement();
            writer.WriteStartElement("Templates");

            foreach (KeyValuePair<string, ToolpathingStrategy> entry in strategyMap.Templates)
            {
                WriteStrategyToXmlFile(writer, entry.Key, entry.Value);
            }
            
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Expects the layout WriteStrategies produces. Unknown children of the root and empty
        /// elements are skipped, and a file without a Current element leaves CurrentStrategy null.
        /// Templates.Add uses Dictionary semantics: a repeated Name throws ArgumentException, and a
        /// template with no Name attribute (null key) throws ArgumentNullException. Exceptions
        /// propagate to the caller once the finally block has closed the reader.
        /// </summary>
        public static ToolpathingStrategyMap ReadStrategies(string xmlFileName)
        {
            ToolpathingStrategyMap strategyMap = new ToolpathingStrategyMap();

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;
            // With DTD processing prohibited, a file containing a DOCTYPE fails with XmlException.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            XmlReader reader = null;

            try
            {
                reader = XmlReader.Create(xmlFileName, settings);
                // The first Read positions the reader on the first node, usually the XML
                // declaration. ReadStartElement then moves to the root and throws if the root is
                // not named ToolpathingStrategyMap.
                reader.Read();

                reader.ReadStartElement("ToolpathingStrategyMap");

                while (reader.IsStartElement())
                {
                    if (reader.IsEmptyElement)
                    {
                        reader.Skip();
                        continue;
                    }

                    if (reader.LocalName.Equals("Current"))
                    {
                        // Steps inside Current onto its ToolpathingStrategy child; only that first
                        // child is read.
                        reader.Read();

                        KeyValuePair<string, ToolpathingStrategy> currentPair = ReadMapEntryFromXmlFile(reader);
                        strategyMap.CurrentStrategy = currentPair.Value;
                    }
                    else if (reader.LocalName.Equals("Templates"))
                    {
                        reader.Read();

                        // Reads successive ToolpathingStrategy children until the reader reaches
                        // the end tag of Templates.
                        while (reader.IsStartElement())
                        {
                            strategyMap.Templates.Add(ReadMapEntryFromXmlFile(reader));
                        }
                    } // end if
                    
                    // After the inner reads, the reader sits on the end tag of Current or
                    // Templates, or still on an unrecognised element. Skip moves past either one.
                    reader.Skip();
                } // end while

                // Consumes the root end tag.
                reader.ReadEndElement();
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return strategyMap;
        }

        public void AddTemplate(string name, ToolpathingStrategy strategy)
        {
            // Stores new ToolpathingStrategy(strategy) rather than the argument itself.
            // Dictionary.Add throws if the name already exists or is null.
            Templates.Add(name, new ToolpathingStrategy(strategy));
        }

        /// <summary>
        /// Must be called with the reader on a ToolpathingStrategy start tag. The Name attribute is
        /// read first because attributes are only reachable while the reader is on the start tag;
        /// the name is null if the attribute is absent. On return the reader is just past the
        /// strategy's end tag.
        /// </summary>
        private static KeyValuePair<string, ToolpathingStrategy> ReadMapEntryFromXmlFile(XmlReader reader)
        {
            string name = null;
            ToolpathingStrategy strategy = new ToolpathingStrategy();

            if (reader.HasAttributes)
            {
                name = reader.GetAttribute("Name");
            }

            reader.ReadStartElement("ToolpathingStrategy");

            while (reader.IsStartElement())
            {
                // Empty child elements are skipped, so the matching properties keep the values set
                // by the ToolpathingStrategy constructor.
                if (reader.IsEmptyElement) { reader.Skip(); continue; }
                ProcessXmlElement(strategy, reader);
            }

            reader.ReadEndElement();

            return new KeyValuePair<string, ToolpathingStrategy>(name, strategy);
        }

        private static void WriteStrategyToXmlFile(XmlWriter writer, string name, ToolpathingStrategy strategy)
        {
            writer.WriteStartElement("ToolpathingStrategy");

            if (name != null)
            {
                writer.WriteAttributeString("Name", name);
            }

            WriteProperties(writer, strategy);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes each non-indexed public property of obj as a child element, and omits properties
        /// whose value is null. Primitives, enums and strings become text using invariant culture,
        /// so a double 2.5 is always written "2.5" whatever the machine locale. Any other value
        /// becomes a nested element filled by a recursive call. Element order follows
        /// Type.GetProperties, which is not guaranteed, but the reader matches elements by name, so
        /// order does not matter.
        /// </summary>
        private static void WriteProperties(XmlWriter writer, Object obj)
        {
            Type type = obj.GetType();
            PropertyInfo[] properties = type.GetProperties();

            foreach (PropertyInfo property in properties)
            {
                if (property.GetIndexParameters().Length > 0) continue;

                MethodInfo getter = property.GetGetMethod();
                object propertyValueObj = getter.Invoke(obj, new object[0]);

                if (propertyValueObj == null) continue;

                Type propertyType = propertyValueObj.GetType();

                if (propertyType.IsPrimitive || propertyType.IsEnum || typeof(string).IsInstanceOfType(propertyValueObj))
                {
                    string xmlName = GetNameForProperty(property);
                    writer.WriteElementString(xmlName, Convert.ToString(propertyValueObj, System.Globalization.CultureInfo.InvariantCulture));
                }
                else
                {
                    writer.WriteStartElement(GetNameForProperty(property));
                    WriteProperties(writer, propertyValueObj);
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Returns the ElementName of the last XmlElement attribute on the property, or the
        /// property's own name when it has no such attribute.
        /// </summary>
        private static string GetNameForProperty(PropertyInfo property)
        {
            string xmlName = null;

            object[] attributes = property.GetCustomAttributes(typeof(XmlElementAttribute), false);

            foreach (object attribute in attributes)
            {
                XmlElementAttribute elementAttr = attribute as XmlElementAttribute;

                if (!ReferenceEquals(elementAttr, null))
                {
                    xmlName = elementAttr.ElementName;
                }
            }

            if (ReferenceEquals(xmlName, null))
            {
                xmlName = property.Name;
            }

            return xmlName;
        }

        /// <summary>
        /// Expects the reader on a child start tag inside obj's element. Returns false when the
        /// element is empty, no property matches it, or a list or primitive type has no usable
        /// Parse method. In each of those cases the element is skipped so the reader still
        /// advances. Callers ignore the result.
        /// </summary>
        private static bool ProcessXmlElement(Object obj, XmlReader reader)
        {
            if (reader.IsEmptyElement)
            {
                reader.Skip();
                return false;
            }

            string elementName = reader.LocalName;

            Type type = obj.GetType();
            PropertyInfo[] properties = type.GetProperties();

            // Find property based on element name.
            PropertyInfo property = null;
            // For each property in GetProperties order, the element name is compared first with
            // its XmlElement names and then with the property name, and the first match wins. For
            // example, a property Foo marked [XmlElement("Bar")] matches both a Bar element and a
            // Foo element.
            foreach (PropertyInfo t in properties)
            {
                object[] attributes = t.GetCustomAttributes(typeof(XmlElementAttribute), false);

                foreach (object attribute in attributes)
                {
                    XmlElementAttribute elementAttr = attribute as XmlElementAttribute;

                    if (!ReferenceEquals(elementAttr, null) && elementName.Equals(elementAttr.ElementName))
                    {
                        property = t;
                        break;
                    }
                }

                if (!ReferenceEquals(property, null))
                {
                    break;
                }

                if (t.Name.Equals(elementName))
                {
                    property = t;
                    break;
                }
            }

            if (ReferenceEquals(property, null))
            {
                reader.Skip();
                return false;
            }

            if (property.PropertyType.Equals(typeof (string)))
            {
                // Property is a string.

                // Read value and set property.
                object stringValue = (string)reader.ReadElementContentAsString();
                MethodInfo stringSetter = property.GetSetMethod();
                stringSetter.Invoke(obj, new[] { stringValue });
            }
            else if(property.PropertyType.ToString().Contains("IList"))
            {
                // Try to find Parse with (string value) method.
                MethodInfo parseMethod = property.PropertyType.GetGenericArguments()[0].GetMethod("Parse", new[] {typeof (string)});
                
                object propertyValue;

                if (!ReferenceEquals(parseMethod, null))
                {
                    // Type has Parse(string value) method, it can act as its own object
                    // converter.

                    // Read value as string.
                    propertyValue = parseMethod.Invoke(null, new object[] { reader.ReadElementContentAsString() });
                }
                else
                {
                    // Type does not have Parse(string)... 
                    parseMethod = property.PropertyType.GetGenericArguments()[0].GetMethod("Parse", new [] { typeof(Type), typeof(string)});

                    if (!ReferenceEquals(parseMethod, null))
                    {
                        propertyValue = parseMethod.Invoke(null, new object[] {property.PropertyType, reader.ReadElementContentAsString()});
                    }
                    else
                    {
                        reader.Skip();
                        return false;
                    }
                }

                // Add parsed value to the list property, creating the list if needed.
                object listValue = property.GetGetMethod().Invoke(obj, new object[0]);
                // When the getter returns null, a List<T> is created and set back through the
                // setter before the item is added.
                if (ReferenceEquals(listValue, null))
                {
                    listValue = Activator.CreateInstance(typeof(List<>).MakeGenericType(property.PropertyType.GetGenericArguments()));
                    MethodInfo propertySetter = property.GetSetMethod();
                    propertySetter.Invoke(obj, new[] { listValue });
                }
                // Add is invoked through ICollection<T> because IList<T> inherits Add from that
                // interface.
                typeof(ICollection<>).MakeGenericType(property.PropertyType.GetGenericArguments()).GetMethod("Add").Invoke(listValue, new[] { propertyValue });
            } //end if
            else if (property.PropertyType.IsEnum)
            {
                // Property is an enum...
                object enumValue = null;

                try
                {
                    // ReadElementContentAsString runs before Enum.Parse, so the element is
                    // consumed even when parsing fails. In that case the exception is swallowed
                    // and the property keeps its value. Enum.Parse is case-sensitive and also
                    // accepts numeric text.
                    enumValue = Enum.Parse(property.PropertyType, reader.ReadElementContentAsString());
                }
                catch (ArgumentNullException)
                {
                }
                catch (ArgumentException)
                {
                }

                if (enumValue != null)
                {
                    MethodInfo stringSetter = property.GetSetMethod();
                    stringSetter.Invoke(obj, new [] { enumValue });
                }
            } //if..else
            else if (property.PropertyType.IsPrimitive || property.PropertyType.ToString().StartsWith("IList"))
            {
                object propertyValue = null;

                // Try to find Parse() method.  Not all primitive types have this method,
                // but the compiler doesn't realize that, so create a dynamic method search.

                MethodInfo parseMethod = property.PropertyType.GetMethod("Parse", new[] { typeof(string) });
                if (!ReferenceEquals(parseMethod, null))
                {
                    // Type has Parse(string) method, so we'll use it to parse.
                    propertyValue = parseMethod.Invoke(null, new object[] {reader.ReadElementContentAsString()});
                }
                else
                {
                    // Type does not have Parse(string)... 
                    parseMethod = property.PropertyType.GetMethod("Parse", new[] { typeof(Type), typeof(string) });

                    if (!ReferenceEquals(parseMethod, null))
                    {
                        propertyValue = parseMethod.Invoke(null, new object[] { property.PropertyType, reader.ReadElementContentAsString() });
                    }
                    else
                    {
                        reader.Skip();
                        return false;
                    }
                }

                MethodInfo stringSetter = property.GetSetMethod();
                stringSetter.Invoke(obj, new[] {propertyValue});
            }
            else
            {
                // Object property.

                // If object doesn't exist, create one.
                MethodInfo propertyGetter = property.GetGetMethod();
                object propertyValue = propertyGetter.Invoke(obj, new object[0]);

                if (ReferenceEquals(propertyValue, null))
                {
                    propertyValue = Activator.CreateInstance(property.PropertyType);
                    MethodInfo propertySetter = property.GetSetMethod();
                    propertySetter.Invoke(obj, new[] {propertyValue});
                }

                reader.Read();
                while (reader.IsStartElement())
                {
                    if (reader.IsEmptyElement) { reader.Skip(); continue; }
                    ProcessXmlElement(propertyValue, reader);
                }
                reader.Skip();
            }

            return true;
        }
    }

    /// <summary>
    /// Wraps whatever provider was registered for ToolpathingStrategy at construction time and
    /// returns a filtering descriptor around each descriptor that provider gives.
    /// </summary>
    public class ToolpathingStrategyTypeDescriptionProvider : TypeDescriptionProvider
    {
        private readonly TypeDescriptionProvider parent;
        
        public ToolpathingStrategyTypeDescriptionProvider()
        {
            parent = TypeDescriptor.GetProvider(typeof(ToolpathingStrategy));
        }
        
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // The instance is cast to ToolpathingStrategy, so a different type throws
            // InvalidCastException. With a null instance, every "Has" flag stays false and no
            // nested object is expanded.
            return new StrategyDescriptor(parent.GetTypeDescriptor(objectType, instance), (ToolpathingStrategy) instance);
        }

        private sealed class StrategyDescriptor : CustomTypeDescriptor
        {
            /// <summary>
            /// Holds the strategy instance being described; the constructor's parent parameter is
            /// the wrapped descriptor, which is passed to the base class.
            /// </summary>
            private readonly ToolpathingStrategy parent;

            public StrategyDescriptor(ICustomTypeDescriptor parent, ToolpathingStrategy strategy)
                : base(parent)
            {
                if (parent == null)
                {
                    throw new ArgumentNullException("parent");
                }

                this.parent = strategy;
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }

            /// <summary>
            /// Builds the displayed list in one pass and appends the held-back groups afterwards.
            /// In a "Previous Leadin" or "Previous Leadout" category, a property whose name
            /// contains "Has" is shown and its bool value is read from the strategy; other
            /// properties in that category are held back. Properties named ProcessTransitions,
            /// Leadin, Leadout, MicroJoint or ForcedCornerOffset are replaced by one descriptor per
            /// sub-property of their current value, and dropped when that value is null. Every
            /// other property passes through unchanged.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                PropertyDescriptorCollection coll = new PropertyDescriptorCollection(null);

                // Filter the properties so that those fields
                // determined by other properties are not displayed.
                PropertyDescriptorCollection prevLeadinParms = new PropertyDescriptorCollection(null);
                PropertyDescriptorCollection prevLeadoutParms = new PropertyDescriptorCollection(null);
                
                bool prevLeadin = false;
                bool prevLeadout = false;

                foreach (PropertyDescriptor pd in base.GetProperties(attributes))
                {
                    PropertyDescriptor property = pd;

                    if (property.Category.Contains("Previous Leadin"))
                    {
                        if (property.Name.Contains("Has"))
                        {
                            if (!ReferenceEquals(parent, null))
                            {
                                // The value is unboxed to bool, so a "Has" property of another
                                // type throws InvalidCastException. If a category contains several
                                // "Has" properties, the last one read decides.
                                prevLeadin = (bool) property.GetValue(parent);
                            }
                            coll.Add(property);
                        }
                        else
                        {
                            prevLeadinParms.Add(property);
                        }
                    }
                    else if (property.Category.Contains("Previous Leadout"))
                    {
                        if (property.Name.Contains("Has"))
                        {
                            if (!ReferenceEquals(parent, null))
                            {
                                prevLeadout = (bool) property.GetValue(parent);
                            }
                            coll.Add(property);
                        }
                        else
                        {
                            prevLeadoutParms.Add(property);
                        }
                    }
                    else if (property.Name == "ProcessTransitions" || property.Name == "Leadin" || property.Name == "Leadout" || property.Name == "MicroJoint" || property.Name == "ForcedCornerOffset")
                    {
                        Type objType = property.PropertyType;

                        if (!ReferenceEquals(parent, null))
                        {
                            object objValue = property.GetValue(parent);

                            if (!ReferenceEquals(objValue, null))
                            {
                                // Sub-properties come from the nested value's own provider,
                                // filtered by the same attributes. Each one is wrapped together
                                // with the declared property type and the current nested value.
                                PropertyDescriptorCollection collProps = TypeDescriptor.GetProvider(objValue).GetTypeDescriptor(objValue).GetProperties(attributes);

                                foreach (PropertyDescriptor subProperty in collProps)
                                {
                                    coll.Add(new CaldaRen.NestedFieldPropertyDescriptor(objType, property.GetValue(parent), subProperty));
                                }
                            }
                        }
                    }
                    else
                    {
                        coll.Add(property);
                    }
                }

                // Example: when the leadin "Has" flag reads false, every other "Previous Leadin"
                // property is left out; when it reads true, they appear after all pass-through
                // properties and before any leadout parameters.
                if (prevLeadin)
                {
                    foreach (PropertyDescriptor property in prevLeadinParms)
                    {
                        coll.Add(property);
                    }
                }

                if (prevLeadout)
                {
                    foreach (PropertyDescriptor property in prevLeadoutParms)
                    {
                        coll.Add(property);
                    }
                }

                return coll;
            }
        }
    }
}
