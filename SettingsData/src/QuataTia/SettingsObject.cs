/*
 * Reshapes how a settings object appears to TypeDescriptor-based tools such as a property grid.
 * SettingsObject holds a width, a height and a SearchStrategy, and the TypeDescriptionProvider
 * attribute routes every descriptor request for it through SettingsObjectTypeDescriptionProvider.
 * That provider wraps the standard descriptor and rewrites its property list. Width and Height are
 * merged into one read-only size entry, and the strategy's own properties are lifted to the top
 * level in place of the Strategy entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using CaldaRen;
using SettingsData;

namespace QuataTia
{
    [TypeDescriptionProvider(typeof(SettingsObjectTypeDescriptionProvider))]
    public class SettingsObject
    {
        private float pWidth;
        private float pHeight;
        private SearchStrategy pStrategy;

        #region Constructors
        /// <summary>
        /// Starts with fixed default dimensions and a new strategy, so Strategy is never null
        /// unless it is set to null later.
        /// </summary>
        public SettingsObject()
            : base()
        {
            pWidth = 1550;
            pHeight= 2440;
            pStrategy = new SearchStrategy();
        }

        /// <summary>
        /// Builds the same copy as Clone(); it throws if other is null or if other's Strategy was
        /// set to null.
        /// </summary>
        public SettingsObject(SettingsObject other)
            : base() 
        {
            pWidth = other.pWidth;
            pHeight = other.pHeight;
            pStrategy = other.pStrategy.Clone();
        }
        #endregion

        #region members
        [TypeConverter(typeof(SettingsData.ConvertToUnits))]
        [ReadOnly(true)]
        public float Width { get { return pWidth; } set { pWidth = value; } }
        [TypeConverter(typeof(SettingsData.ConvertToUnits))]
        [ReadOnly(true)]
        public float Height { get { return pHeight; } set { pHeight = value; } }
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public SearchStrategy Strategy { get { return pStrategy; } set { pStrategy = value; } }

        #endregion


        /// <summary>
        /// Copies the two floats and calls the strategy's own Clone, so the copy holds a separate
        /// strategy instance.
        /// </summary>
        public SettingsObject Clone()
        {
            SettingsObject clone = new SettingsObject();
            clone.pWidth = pWidth;
            clone.pHeight = pHeight;
            clone.pStrategy = pStrategy.Clone();
            return clone;
        }
    }

    public class SettingsObjectTypeDescriptionProvider : TypeDescriptionProvider
    {
        TypeDescriptionProvider parent;
        public SettingsObjectTypeDescriptionProvider()
        {
            // Captures the provider TypeDescriptor returns for SettingsObject; GetTypeDescriptor
            // uses it to obtain the default descriptor that it then wraps.
            parent = TypeDescriptor.GetProvider(typeof(SettingsObject));
        }

        #region GetTypeDescriptor
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // The instance is null for type-only queries or for non-SettingsObject instances, and
            // GetProperties branches on that.
            return new AnonymousTypeCustomTypeDescriptor(this, parent.GetTypeDescriptor(objectType, instance), instance as SettingsObject);
        }
        private sealed class AnonymousTypeCustomTypeDescriptor : CustomTypeDescriptor
        {
            SettingsObjectTypeDescriptionProvider outer;
            SettingsObject obj;
            public AnonymousTypeCustomTypeDescriptor(SettingsObjectTypeDescriptionProvider outer, ICustomTypeDescriptor parentDescriptor, SettingsObject p)
                : base(parentDescriptor)
            {
                if (outer == null)
                    throw new ArgumentNullException("outer");
                if (parentDescriptor == null)
                    throw new ArgumentNullException("parentDescriptor");
                this.obj = p;
                this.outer = outer;
            }
            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }

            /// <summary>
            /// Filters out Width and Height, keeping only their values, and passes every other
            /// property through unchanged except Strategy.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(Attribute[] arr)
            {
                PropertyDescriptor widthDescriptor = null;
                PropertyDescriptorCollection propCol = new PropertyDescriptorCollection(null);

                object val_w = null;
                object val_h = null;

                // Width and Height are never added to propCol here, so without the size entry
                // built below they vanish from the list.
                foreach (PropertyDescriptor prop in base.GetProperties(arr))
                {
                    widthDescriptor = prop;
                    switch (widthDescriptor.Name)
                    {
                        case "Width":
                            val_w = widthDescriptor.GetValue(obj);
                            break;
                        case "Height":
                            val_h = widthDescriptor.GetValue(obj);
                            break;
                        case "Strategy":
                            #region "Strategy"
                            // With no instance there is no strategy value to bind to, so the
                            // SearchStrategy type's descriptors are added as they are.
                            if (obj == null)
                            {
                                foreach (PropertyDescriptor descr2 in TypeDescriptor.GetProvider(typeof(SearchStrategy)).GetTypeDescriptor(typeof(SearchStrategy)).GetProperties(arr))
                                {
                                    propCol.Add(descr2);
                                }
                            }
                            else
                            {
                                object value2 = widthDescriptor.GetValue(this.obj);
                                foreach (PropertyDescriptor descr in TypeDescriptor.GetProvider(value2).GetTypeDescriptor(value2).GetProperties(arr))
                                {
                                    // Each strategy property is wrapped with the current Strategy
                                    // value, so editing it acts on that object while it is listed
                                    // under SettingsObject.
                                    propCol.Add(new NestedFieldPropertyDescriptor(typeof(SettingsObject), widthDescriptor.GetValue(this.obj), descr));
                                }
                            }
                            break;
                        #endregion
                        default:
                            propCol.Add(prop);
                            break;
                    }
                }

                // The size entry appears only when both values were read; if either is null,
                // neither dimension is shown.
                if (val_w != null && val_h != null)
                {
                    // Each dimension passes through Units.fromMM before being packed into a SizeF.
                    float width = SettingsData.Units.fromMM((float)val_w);
                    float height = SettingsData.Units.fromMM((float)val_h);
                    SizeF size = new SizeF(width, height);

                    List<System.Attribute> sizeCategoryList = new List<System.Attribute>();
                    // The SizeF type's own attributes are kept and a category is appended. The new
                    // descriptor then carries both the type's behaviour and the grouping given
                    // here.
                    foreach (Attribute attr in size.GetType().GetCustomAttributes(true))
                    {
                        sizeCategoryList.Add(attr);
                    }
                    sizeCategoryList.Add(new CategoryAttribute("Извлечения"));
                    TypeToPropertyDescriptor sizePropertyDescriptor = new TypeToPropertyDescriptor(size, obj, "Размер", sizeCategoryList.ToArray());
                    // The size is marked read-only, matching the ReadOnly attributes on Width and
                    // Height.
                    sizePropertyDescriptor.ReadOnly = true;
                    propCol.Add(sizePropertyDescriptor);
                }
                return propCol;
            }
        }
        #endregion
    }
}
