/*
 * Shows a SettingsObject in a property grid as one flat list instead of nested objects. A custom
 * TypeDescriptionProvider wraps the default type descriptor. Its GetProperties replaces Strategy
 * with the SearchStrategy's own properties, and replaces Width and Height with a single read-only
 * "(c) Sheet Size" entry built from a SizeF. SettingsObject holds the sheet size and a strategy.
 * Its copy constructor clones the strategy, so the copy and the original do not share strategy
 * edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using CaldaRen;
using CaldaRen.UITypeEditing;
using CaldaRen.CustomTypeConverters;

namespace QuataTia
{
    public class SettingsObjectTypeDescriptionProvider : TypeDescriptionProvider
    {
        private TypeDescriptionProvider _baseProvider;

        public SettingsObjectTypeDescriptionProvider()
            : base()
        {
            // The default descriptor is taken from this captured provider and then wrapped, so
            // base property lookups still come from the standard description of SettingsObject.
            _baseProvider = TypeDescriptor.GetProvider(typeof(SettingsObject));
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // The as-cast gives null when the grid asks for a type-level description or passes
            // some other object; the descriptor handles a null instance separately.
            return new SettingsObjectTypeDescriptor(this,
                _baseProvider.GetTypeDescriptor(objectType, instance), instance as SettingsObject);
        }

        class SettingsObjectTypeDescriptor : CustomTypeDescriptor
        {
            SettingsObjectTypeDescriptionProvider _provider;
            SettingsObject _instance;

            public SettingsObjectTypeDescriptor(SettingsObjectTypeDescriptionProvider provider, ICustomTypeDescriptor descriptor, SettingsObject instance)
                : base(descriptor)
            {
                // The provider and the wrapped descriptor are required, but the instance may be
                // null.
                if (provider == null)
                {
                    throw new ArgumentNullException("provider");
                }
                if (descriptor == null)
                {
                    throw new ArgumentNullException("descriptor");
                }
                _instance = instance;
                _provider = provider;
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                // Delegating with a null filter makes both overloads build the collection the same
                // way.
                return GetProperties(null);
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                PropertyDescriptorCollection orgivinalpdc = base.GetProperties(attributes);
                // The result starts empty, so a base property appears only if a case below adds
                // it; Width and Height are never added on their own.
                PropertyDescriptorCollection returnPropertyCollection = new PropertyDescriptorCollection(null);

                //Width and Height will be combined into a single Readonly Property (c) Sheet Size
                object widthObject = null;
                object heightObject = null;

                //Process all property descriptors and check for width and height
                foreach (PropertyDescriptor descriptor in orgivinalpdc)
                {
                    switch (descriptor.Name)
                    {
                        case "Width":
                            widthObject = descriptor.GetValue(_instance);
                            break;
                        case "Height":
                            heightObject = descriptor.GetValue(_instance);
                            break;
                        case "Strategy":
                            // With no instance there is no strategy object to read, so
                            // SearchStrategy's type-level descriptors are added as they are,
                            // without wrapping.
                            if (_instance == null)
                            {
                                //when used stand alone in property grid, strategy is returned as null
                                PropertyDescriptorCollection searchStrategyPDs =
                                    TypeDescriptor.GetProvider(typeof(SearchStrategy))
                                    .GetTypeDescriptor(typeof(SearchStrategy)).GetProperties(attributes);

                                foreach (PropertyDescriptor pd in searchStrategyPDs)
                                {
                                    returnPropertyCollection.Add(pd);
                                }

                                break;
                            }

                            //get the real underlying instance to fetch for the SearchStrategy
                            object myTrueStrategyValue = descriptor.GetValue(_instance);

                            //use the underlying type to provide type description for the searchObjectTypeDescriptor
                            ICustomTypeDescriptor searchObjectTypeDescriptor =
                                TypeDescriptor.GetProvider(myTrueStrategyValue).GetTypeDescriptor(myTrueStrategyValue);

                            //add PD's from the searchObject TypeDescriptor, but wrap them up to display the searchObject
                            // The SettingsObject is passed to the NestedFieldPropertyDescriptor, which will use the gui edit changes
                            // to set the underlying instance of the SettingsObject.Strategy
                            foreach (PropertyDescriptor pd in searchObjectTypeDescriptor.GetProperties(attributes))
                            {
                                // Each strategy property is wrapped together with the current
                                // Strategy object, so the grid shows the strategy's settings as if
                                // they were direct properties of SettingsObject.
                                returnPropertyCollection.Add(
                                    new NestedFieldPropertyDescriptor(typeof(SettingsObject),
                                                                      descriptor.GetValue(_instance), pd));
                            }
                            break;
                        default:
                            //just copy descriptor directly to returnPropertyCollection
                            returnPropertyCollection.Add(descriptor);
                            break;
                    }

                }

                //the Sheet Size (c) descriptor can now be created
                if (widthObject != null && heightObject != null)
                {
                    // Width and Height are float properties, so the boxed values unbox to float;
                    // for the defaults this gives 1550 and 2440.
                    float width = (float)widthObject;
                    float height = (float)heightObject;
                    SizeF sheetSizeFInstance = new SizeF(width, height);

                    //collect attributes for property such as Editor and Converter from class (SizeF)
                    List<Attribute> attributeList = new List<Attribute>();
                    // The combined entry copies the SizeF type's own class-level attributes, so it
                    // is displayed as a SizeF value.
                    foreach (Attribute attribute in sheetSizeFInstance.GetType().GetCustomAttributes(true))
                    {
                        attributeList.Add(attribute);
                    }

                    //add a category attribute for this property (in the General tab)
                    attributeList.Add(new CategoryAttribute("1. General"));

                    TypeToPropertyDescriptor newWidthAndHeightProperty =
                        new TypeToPropertyDescriptor(sheetSizeFInstance, _instance,
                                                    "(c) Sheet Size",
                                                    attributeList.ToArray()
                                                    );
                    // The entry is read-only, so the grid cannot change Width or Height through
                    // it.
                    newWidthAndHeightProperty.ReadOnly = true;


                    //replace width and height with SheetSize
                    returnPropertyCollection.Add(newWidthAndHeightProperty);
                }

                // If either size value was null, no Sheet Size entry is added, and width and
                // height do not appear at all.
                return returnPropertyCollection;
            }
        }
    }

    [TypeDescriptionProvider(typeof(SettingsObjectTypeDescriptionProvider))]
    public class SettingsObject
    {
        private float width;
        private float height;
        private SearchStrategy strategy;

        /// <summary>
        /// The setters are public, but ReadOnly(true) stops the grid from editing these values
        /// directly.
        /// </summary>
        [ReadOnly( true), TypeConverter( typeof( TwoDigitConverter))]
        public float Width
        {
            get { return width; }
            set { width = value; }
        }


        [ReadOnly( true), TypeConverter( typeof( TwoDigitConverter))]
        public float Height
        {
            get { return height; }
            set { height = value; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public SearchStrategy Strategy
        {
            get { return strategy; }
            set { strategy = value; }
        }

        /// <summary>
        /// A new object starts as a 1550 by 2440 sheet with a new strategy holding its own
        /// defaults.
        /// </summary>
        public SettingsObject()
        {
            //default values
            width = 1550f;
            height = 2440f;
            strategy = new SearchStrategy();
        }

        public SettingsObject(SettingsObject other)
        {
            this.width = other.width;
            this.height = other.height;
            // The strategy is cloned rather than shared; other.strategy must not be null, because
            // Clone is called on it.
            this.strategy = other.strategy.Clone();
        }
    }
}
