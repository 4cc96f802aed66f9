/*
 * Shapes what a property grid shows for a LeadinParameters instance, according to its current
 * lead-in type. The provider wraps the descriptor from an underlying provider in a nested custom
 * descriptor, which filters the property list by type and appends the Type property last. When the
 * instance is marked as thread milling, Type is shown through a wrapper whose converter is
 * LeadinParameters.LeadinTypeConverter.
 */
using System;
using System.ComponentModel;
using CaldaRen;

namespace SettingsData.Toolpathing
{
    /// <summary>
    /// Controls what appears in the property grid for a leadin strategy.
    /// </summary>
    public class LeadinParametersTypeDescriptionProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// Fetched once in the constructor and asked for the base descriptor on every
        /// GetTypeDescriptor call.
        /// </summary>
        private readonly TypeDescriptionProvider underlyingProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="LeadinParametersTypeDescriptionProvider"/> class.
        /// </summary>
        public LeadinParametersTypeDescriptionProvider()
        {
            underlyingProvider = TypeDescriptor.GetProvider(typeof(LeadinParameters));
        }

        public override ICustomTypeDescriptor GetExtendedTypeDescriptor(object instance)
        {
            return base.GetExtendedTypeDescriptor(instance);
        }

        /// <summary>
        /// Based on the instance's LeadinType, return a custom type descriptor that only shows relevant
        /// properties.
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="instance"></param>
        /// <returns></returns>
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // The cast throws InvalidCastException for any non-null instance of another type. A
            // null instance passes through, and the descriptor then treats the lead-in type as
            // None.
            return new MyCustomTypeDescriptor(underlyingProvider.GetTypeDescriptor(objectType, instance),
                (LeadinParameters) instance);
        }

        private sealed class MyCustomTypeDescriptor : CustomTypeDescriptor
        {
            /// <summary>
            /// May be null, in which case the lead-in type is taken as None and only Type is
            /// listed.
            /// </summary>
            private readonly LeadinParameters strategy;

            public MyCustomTypeDescriptor(ICustomTypeDescriptor parent, LeadinParameters strategy)
                : base(parent)
            {
                if (parent == null)
                    throw new ArgumentNullException("parent");

                this.strategy = strategy;
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                // Passing null applies no attribute filter to the base list.
                return GetProperties(null);
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                PropertyDescriptorCollection props =
                    new PropertyDescriptorCollection(null);

                // Read the leadin type.
                LeadinType leadinType = strategy == null ? LeadinType.None : strategy.Type;

                // Keep track of the 'magic' property,the one which determines which other
                // properties can be shown.
                PropertyDescriptor magic = null;

                // Each base property is kept or dropped by name. None keeps nothing here, Arc
                // keeps Radius and ArcAngle, and Straight and FollowTheSide keep Length and Angle.
                // Type is held in magic so it can be added last.
                foreach (PropertyDescriptor prop in base.GetProperties(attributes))
                {
                    switch (leadinType)
                    {
                        case LeadinType.None:
                            if (prop.Name == "Type")
                                magic = prop;
                            break;

                        case LeadinType.Arc:
                            switch (prop.Name)
                            {
                                case "Radius":
                                case "ArcAngle":
                                    props.Add(prop);
                                    break;

                                case "Type":
                                    magic = prop;
                                    break;
                            }
                            break;

                        case LeadinType.Straight:
                        case LeadinType.FollowTheSide:
                            switch (prop.Name)
                            {
                                case "Length":
                                case "Angle":
                                    props.Add(prop);
                                    break;

                                case "Type":
                                    magic = prop;
                                    break;
                            }
                            break;

                        // For a type value not listed above, every property is added as it comes,
                        // Type included. Magic stays null in that case, so Type is not added a
                        // second time.
                        default:
                            props.Add(prop);
                            break;
                    }
                }

                // Magic must always exist because is tells us something about the state of the properties.
                if (magic != null)
                {
                    // When thread milling is set, Type is wrapped so that the grid uses
                    // LeadinTypeConverter, which drops FollowTheSide when its context instance is
                    // a ToolpathingStrategy in thread-milling mode.
                    if (strategy != null && strategy.IsThreadmilling())
                    {
                        var overridable = new OverridablePropertyDescriptor(magic);
                        overridable.OverrideConverter(new LeadinParameters.LeadinTypeConverter());
                        props.Add(overridable);
                    }
                    else
                    {
                        props.Add(magic);
                    }
                }

                // Type always comes last, so an Arc lead-in yields Radius and ArcAngle in base
                // order, followed by Type.
                return props;
            }
        }
    }
}
