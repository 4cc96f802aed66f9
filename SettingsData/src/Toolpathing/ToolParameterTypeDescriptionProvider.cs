/*
 * Filters the property list that TypeDescriptor reports for a ToolParameter instance, according to
 * that instance's parameter type. The provider captures the existing descriptor provider for
 * ToolParameter at construction and delegates to it. Each descriptor request is wrapped in a
 * nested descriptor that holds the instance. That descriptor's GetProperties drops named
 * properties that don't belong to the instance's ParameterType and keeps every other property.
 */
using System;
using System.ComponentModel;

namespace SettingsData.Toolpathing
{
    public class ToolParameterTypeDescriptionProvider : TypeDescriptionProvider
    {
        // Fields (1) 

        private TypeDescriptionProvider _provider;
        // Constructors (1) 

        public ToolParameterTypeDescriptionProvider()
        {
            // Captures the provider registered for ToolParameter at construction time, so all
            // descriptor lookups go through it and this class only adds filtering.
            this._provider = TypeDescriptor.GetProvider(typeof(ToolParameter));
        }

        // Public Methods (1) 

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // A null instance casts to null, which leaves the properties unfiltered; an instance
            // of another type makes the cast throw InvalidCastException.
            return new ToolParameterTypeDescriptor(this._provider.GetTypeDescriptor(objectType, instance), (ToolParameter)instance);
        }
        // Nested Types (1) 

        private sealed class ToolParameterTypeDescriptor : CustomTypeDescriptor
        {
            // Fields (1) 

            private ToolParameter _toolParameter;

            // Constructors (1) 

            public ToolParameterTypeDescriptor(ICustomTypeDescriptor parent, ToolParameter toolParameter)
                : base(parent)
            {
                if (parent == null)
                {
                    throw new ArgumentNullException("parent");
                }
                _toolParameter = toolParameter;
            }

            // Public Methods (2) 

            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                // A type-level query with no instance returns the parent's full property list.
                if (_toolParameter == null)
                    return base.GetProperties(attributes);

                PropertyDescriptorCollection filtered = new PropertyDescriptorCollection(null);

                PropertyDescriptorCollection props = base.GetProperties(attributes);

                ParameterTypes layerType = ParameterTypes.Text;
                if (_toolParameter != null)
                    layerType = _toolParameter.ParameterType;

                // For example, with an Integer parameter the four brush properties,
                // BrushPriorityProperty and BrushTypeProperty are dropped, while StyleProperty,
                // InOutProperty, ThicknessProperty and any unlisted name are kept.
                foreach (PropertyDescriptor p in props)
                {
                    switch (p.Name)
                    {
                        case "UnitBrushProperty":
                        case "DirectionBrushProperty":
                        case "Direction2BrushProperty":
                        case "VaporBrushProperty":
                            if (layerType == ParameterTypes.FloatingPoint)
                                filtered.Add(p);
                            break;
                        case "StyleProperty":
                        case "InOutProperty":
                        case "ThicknessProperty":
                            if (layerType == ParameterTypes.Integer)
                                filtered.Add(p);
                            break;
                        case "BrushPriorityProperty":
                            if (layerType == ParameterTypes.Text)
                                filtered.Add(p);
                            break;
                        case "BrushTypeProperty":
                            if (layerType == ParameterTypes.Boolean)
                                filtered.Add(p);
                            break;
                        case "PrepiercingLocationProperty":
                            // This property depends on IsPrepiercingOption rather than on the
                            // parameter type, so it can appear alongside any type's group.
                            if (_toolParameter == null || _toolParameter.IsPrepiercingOption)
                                filtered.Add(p);
                            break;
                        default:
                            filtered.Add(p);
                            break;
                    }
                }
                // Returns a new collection and leaves the parent's collection unchanged.
                return filtered;
            }
        }
    }
}
