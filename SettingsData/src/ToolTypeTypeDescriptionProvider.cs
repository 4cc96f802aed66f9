/*
 * Supplies a custom property list for objects whose type uses ToolTypeTypeDescriptionProvider. The
 * provider wraps each requested instance in a ToolTypeTypeDescriptor. That descriptor answers
 * property queries with one string-typed entry per option from Globals.OutputOptionsManager,
 * followed by the browsed object's own public instance properties. The remaining
 * ICustomTypeDescriptor members describe the descriptor object itself through the standard
 * TypeDescriptor lookups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace SettingsData
{
    public class ToolTypeTypeDescriptionProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// A new descriptor is built around the given instance on every request and objectType is
        /// not consulted, so a null instance gives a descriptor with no reflected properties.
        /// </summary>
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            return new ToolTypeTypeDescriptor(instance);
        }
    }

    public class ToolTypeTypeDescriptor : ICustomTypeDescriptor
    {
        object ObjectToBrowse;
        OutputOptionsModeList OOML;

        /// <summary>
        /// A subclass calling this constructor browses itself. A plain ToolTypeTypeDescriptor built
        /// this way has no object and no mode list, so GetProperties returns only the output option
        /// entries.
        /// </summary>
        public ToolTypeTypeDescriptor()
        {
            if(this.GetType() != typeof(ToolTypeTypeDescriptor))
                ObjectToBrowse = this;
        }

        public ToolTypeTypeDescriptor(object ToolObject)
        {
            ObjectToBrowse = ToolObject;
            OOML = OutputOption.GetToolOutputOptionModes(ObjectToBrowse);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(new Attribute[] { });
        }

        /// <summary>
        /// Output option entries come first, in the manager's order, then reflected properties; the
        /// given attributes are attached to every descriptor created here.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> verycooldata = new List<PropertyDescriptor>();
            if (Globals.OutputOptionsManager != null)
            {
                IList<OutputOption> outputoptions = Globals.OutputOptionsManager.GetOptions();

                foreach (OutputOption q in outputoptions)
                {
                    PropertyDescriptor dyn = null;
                    if (OOML != null && OOML.ContainsKey(q.Name))
                        dyn = (new OutputOptionPropertyDescriptor(ObjectToBrowse, q.Name, typeof(string), attributes));
                    else
                        dyn = (new OutputOptionPropertyDescriptor(ObjectToBrowse, q.Name, typeof(string), attributes));
                    verycooldata.Add(dyn);
                }
            }

            if (ObjectToBrowse != null)
            foreach (var q in ObjectToBrowse.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                // The descriptor is built against the declaring type, so an inherited property
                // binds to the base class that defines it.
                PropertyDescriptor m = TypeDescriptor.CreateProperty(q.DeclaringType, q.Name, q.PropertyType, attributes);

                // Only attributes declared directly on the property are read, since inherit is
                // false, and only the first BrowsableAttribute decides; a property without one is
                // included.
                object[] myAttributes = q.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), false);
                if (myAttributes == null || myAttributes.Length == 0 || ((System.ComponentModel.BrowsableAttribute)(myAttributes[0])).Browsable)
                    verycooldata.Add(m);
            }
            return new PropertyDescriptorCollection(verycooldata.ToArray());
        }

        public string GetClassName()
        {
            // Passing true makes TypeDescriptor ignore custom type description for this object, so
            // these members report the descriptor's own class name, attributes, converter and
            // events rather than those of ObjectToBrowse.
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every property, reflected ones included, reports the descriptor itself as its owner.
            return this;
        }
    }
}
