/*
 * Wraps the standard type descriptor of SearchStrategy so that the properties it exposes depend on
 * the instance being described. GetTypeDescriptor hands each instance to a private descriptor.
 * That descriptor's GetProperties walks the base properties once: it passes most of them through,
 * holds back the template and order related ones, and adds those after the loop only when the
 * instance's flags call for them. With no instance, none of the held-back or conditional
 * properties are exposed.
 */
using System.ComponentModel;


namespace QuataTia
{
    /// <summary>
    /// Custom TypeDescriptorProvider to be able to remove properties
    /// depending on other property values
    /// </summary>
    public class NestingStrategyTypeDescriptionProvider : TypeDescriptionProvider
    {
        private TypeDescriptionProvider baseProvider;

        public NestingStrategyTypeDescriptionProvider()
        {
            // Captured once at construction; every descriptor this provider returns wraps what
            // that provider produces.
            baseProvider = TypeDescriptor.GetProvider(typeof(SearchStrategy));
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(System.Type objectType, object instance)
        {
            // A null instance is passed on as null settings; an instance of another type makes the
            // cast throw InvalidCastException.
            return new NestingStrategyCustomTypeDescriptor(baseProvider.GetTypeDescriptor(objectType, instance), (SearchStrategy)instance);
        }

        private sealed class NestingStrategyCustomTypeDescriptor : CustomTypeDescriptor
        {
            private SearchStrategy settings;

            public NestingStrategyCustomTypeDescriptor(ICustomTypeDescriptor parent, SearchStrategy settings)
                : base(parent)
            {
                if (parent == null)
                {
                    throw new System.ArgumentNullException("parent");
                }
                this.settings = settings;
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                // A null attribute array asks the base for the unfiltered property list.
                return GetProperties(null);
            }

            public override PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
            {
                PropertyDescriptorCollection res = new PropertyDescriptorCollection(null);
                //add order properties for the purchased version
                PropertyDescriptorCollection orderProperties = new PropertyDescriptorCollection(null);
                //this is to decide where to put the 'by template or layer' property
                PropertyDescriptor atpTemplates = null;
                PropertyDescriptor placementOrder = null;
                PropertyDescriptor templates = null;

                // The single pass sorts the properties: defaults go straight into res, NestOrder,
                // Templates and ByTemplate are kept aside, the three order properties are grouped,
                // and the two multi-sheet properties are kept only when the instance allows.
                foreach (PropertyDescriptor pd in base.GetProperties(attributes))
                {
                    switch (pd.Name)
                    {
                        case "NestOrder":
                            placementOrder = pd;
                            break;
                        case "Templates" :
                            templates = pd;
                            break;
                        case "FilterByLeftOvers":
                        case "ByTemplateOrLayer":
                        case "PurchasedLimit":
                            orderProperties.Add(pd);
                            break;
                        case "ByTemplate":
                            atpTemplates = pd;
                            break;
                        case "MinRainAngle":
                            if (settings != null && settings.MultiSheetNesting) 
                                res.Add(pd);
                            break;
                        case "GluingPriority":
                            // Example: with MultiSheetNesting and IsAtp both true, MinRainAngle is
                            // shown but GluingPriority is hidden.
                            if (settings != null && settings.MultiSheetNesting && !settings.IsAtp) 
                                res.Add(pd);
                            break;
                        default:
                            res.Add(pd);
                            break;
                    }
                }
                // Held-back properties are appended after all defaults, so they always come last
                // in the returned collection; without settings or without HasRailCut none of them
                // is returned.
                if (settings != null)
                {
                    if (settings.HasRailCut)
                    {
                        foreach (PropertyDescriptor pd in orderProperties)
                            res.Add(pd);                       
                        //process the atp extra parameters
                        if (atpTemplates != null && SettingsData.Globals.IsATPLoaded)
                        {
                            // ByTemplate is shown only when that property exists and the ATP
                            // module reports loaded.
                            res.Add(atpTemplates);
                            // ByLayer shows NestOrder instead of Templates; any other option shows
                            // Templates, so the two never appear together in this branch.
                            if (settings.ByTemplateOrLayer == SettingsData.ToolpathByOptions.ByLayer)
                            {
                                if (placementOrder != null)
                                    res.Add(placementOrder);
                            }
                            else if (templates != null)
                                res.Add(templates);
                        }
                        else if(templates != null)
                            res.Add(templates);

                    }
                }
                return res;
            }
        }
    }
}
