/*
 * Builds the property-grid listing for a ToolpathingStrategy, deciding from the strategy's flags
 * and its main tool's runtime type which rows appear. Nested objects are flattened into top-level
 * rows through NestedFieldPropertyDescriptor; these include the main tool, the prepiercing tool,
 * the cleanup pass settings and the lead-in and lead-out settings. GetProperties walks the base
 * properties once, adding some rows directly and holding dependent rows in side collections. It
 * then appends those collections when their controlling flag is set and the main tool exposes the
 * matching parameter. ToolpathingTemplateChangeRequest carries one edit for
 * ToolpathingStrategyMap.EnactChange.
 */
using System;

using System.Reflection;
using CaldaRen;

using System.ComponentModel;
namespace SettingsData.Toolpathing {
    public class ToolpathingStrategyTypeDescriptionProvider : TypeDescriptionProvider {
        /// <summary>
        /// The default provider for ToolpathingStrategy, captured at construction; its descriptor
        /// supplies the unfiltered property list that GetProperties filters.
        /// </summary>
        private TypeDescriptionProvider _baseProvider;

        public ToolpathingStrategyTypeDescriptionProvider()
            : base() {
            _baseProvider = TypeDescriptor.GetProvider(typeof(ToolpathingStrategy));
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance) {
            // The cast throws InvalidCastException for any other type. A null instance yields a
            // listing with none of the rows that depend on a strategy object.
            return new ToolpathingStrategyTypeDescriptor(_baseProvider.GetTypeDescriptor(objectType, instance), (ToolpathingStrategy)instance);
        }

        private class ToolpathingStrategyTypeDescriptor : CustomTypeDescriptor {
            private ToolpathingStrategy _instance;
            public ToolpathingStrategyTypeDescriptor(ICustomTypeDescriptor descriptor, ToolpathingStrategy instance)
                : base(descriptor) {
                if (descriptor == null) {
                    throw new ArgumentNullException("descriptor");
                }
                _instance = instance;
            }

            public override PropertyDescriptorCollection GetProperties() {
                return GetProperties(null);
            }
            /// <summary>
            /// Treats a strategy as plasma when its main tool's runtime type has a public property
            /// named ToolParameter.ArcVolts.Name, whatever that property's value. MainTool must be
            /// non-null, which both callers check first.
            /// </summary>
            private static bool IsPlasma(ToolpathingStrategy tps) {
                if (tps == null) {
                    throw new ArgumentNullException("tps");
                }
                PropertyInfo ArcVolts = tps.MainTool.GetType().GetProperty(ToolParameter.ArcVolts.Name);
                if (ArcVolts == null) {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// The same name-based test, using ToolParameter.VCut.Name, identifies a knife tool.
            /// </summary>
            private static bool IsKnife(ToolpathingStrategy tps) {
                if (tps == null) {
                    throw new ArgumentNullException("tps");
                }
                PropertyInfo VCut = tps.MainTool.GetType().GetProperty(ToolParameter.VCut.Name);
                if (VCut == null) {
                    return false;
                }
                return true;
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
                // toolCollection is the list returned. The other collections hold rows that are
                // shown only under conditions checked after the loop, and inlayDescriptor keeps
                // the HasInlay row until then.
                PropertyDescriptorCollection toolCollection = new PropertyDescriptorCollection(null);
                PropertyDescriptorCollection ppToolCollection = new PropertyDescriptorCollection(null);
                PropertyDescriptorCollection ooToolCollection = new PropertyDescriptorCollection(null);
                PropertyDescriptorCollection cupCollection = new PropertyDescriptorCollection(null);
                PropertyDescriptorCollection cupPassCollection = new PropertyDescriptorCollection(null);
                PropertyDescriptor inlayDescriptor = null;
                PropertyDescriptorCollection inlayCollection = new PropertyDescriptorCollection(null);
                // When true, each of these flags makes the rows it guards appear. hideHasPP adds
                // the prepiercing rows, hideOO the open contour offset, hideCupPasses the cleanup
                // details and hideIC the inlay radius and overlap.
                bool hideHasPP = false;
                bool hideOO = false;

                // Cleanup detail rows need HasCleanupPass set, and inlay rows need HasInlay set; a
                // null instance leaves both off.
                bool hideCupPasses = _instance != null && _instance.CleanupPassParameters != null && _instance.CleanupPassParameters.HasCleanupPass == true;
                bool hideIC = _instance != null && _instance.HasInlay == true;
                bool isPlasma = _instance != null && _instance.MainTool != null && IsPlasma(_instance);
                bool isKnife = _instance != null && _instance.MainTool != null && IsKnife(_instance);
                if (isPlasma) {
                    hideIC = false; // Plasma Inlay is not yet supported
                }
                // Knife tools suppress the cleanup detail rows as well as the inlay rows.
                if (isKnife) {
                    hideIC = false;
                    hideCupPasses = false;
                }

                foreach (PropertyDescriptor descriptor in base.GetProperties(attributes)) {
                    switch (descriptor.Name) {
                        case "HasPrePiercing":
                            // Records the current HasPrePiercing value only for strategies that
                            // are not text, drill-point or knife. The checkbox itself is listed
                            // for those strategies and for a null instance.
                            hideHasPP = (_instance != null && _instance.TextToolPathing == false && _instance.DrillPointToolPathing == false && !isKnife ? (bool)descriptor.GetValue(_instance) : false);
                            if (_instance == null || (!_instance.TextToolPathing && !_instance.DrillPointToolPathing && !isKnife)) {
                                toolCollection.Add(descriptor);
                            }
                            break;
                        case "PrepiercingToolChangerNumber":
                            // Always held back; it appears only together with the other
                            // prepiercing rows when hideHasPP is true.
                            ppToolCollection.Add(descriptor);
                            break;
                        case "PrepiercingTool":
                            // Each property of the prepiercing tool becomes its own row bound to
                            // the current tool object; a null tool contributes nothing.
                            if (_instance != null && _instance.TextToolPathing == false && _instance.DrillPointToolPathing == false && !isKnife) {
                                object o = descriptor.GetValue(_instance);
                                if (o != null) {
                                    PropertyDescriptorCollection nestedProperties = TypeDescriptor.GetProvider(o).GetTypeDescriptor(o).GetProperties(attributes);
                                    foreach (PropertyDescriptor nestedDescriptor in nestedProperties) {
                                        ppToolCollection.Add(new NestedFieldPropertyDescriptor(descriptor.PropertyType, descriptor.GetValue(_instance), nestedDescriptor));
                                    }
                                }
                            }
                            break;
                        case "ToolpathOpenContours":
                            // Works like the prepiercing case: the ToolpathOpenContours value
                            // decides whether the offset row is appended, except for text and
                            // drill-point strategies, where it stays false.
                            hideOO = (_instance != null && _instance.TextToolPathing == false && _instance.DrillPointToolPathing == false ? (bool)descriptor.GetValue(_instance) : false);
                            if (_instance == null || (!_instance.TextToolPathing && !_instance.DrillPointToolPathing)) {
                                toolCollection.Add(descriptor);
                            }
                            break;
                        case "OpenContourOffset":
                            // The offset row is also dropped for centreline engraving, so there it
                            // never shows even with open contours switched on.
                            if (_instance == null || (!_instance.DrillPointToolPathing && !_instance.TextToolPathing && !_instance.CentreLineEngraving)) {
                                ooToolCollection.Add(descriptor);
                            }
                            break;
                        case "MainTool":
                            if (_instance != null) {
                                object o = descriptor.GetValue(_instance);
                                if (o != null) {
                                    PropertyDescriptorCollection nestedProperties = TypeDescriptor.GetProvider(o).GetTypeDescriptor(o).GetProperties(attributes);
                                    foreach (PropertyDescriptor nestedDescriptor in nestedProperties) {
                                        // Takes the text after the first dot of the nested name,
                                        // so "Tool.XY FeedRate" gives "XY FeedRate". With no dot,
                                        // IndexOf returns -1 and the whole name is kept.
                                        string nestedDisplayName = nestedDescriptor.Name.Substring(1 + nestedDescriptor.Name.IndexOf('.'));
                                        switch (nestedDisplayName) { // Some custom attributes to those non-flagged scalar-valued  T/K primitives that only apply in certain conditions
                                            case "Overburn / Underburn":
                                                // continue moves to the next nested property and
                                                // skips the row; break leaves the switch and the row
                                                // is added below.
                                                if (_instance.DrillPointToolPathing || _instance.TextToolPathing) {
                                                    continue;
                                                }
                                                break;
                                            case "Continuous Spiral":
                                            case "Ramp Leadin":
                                                if (_instance.DrillPointToolPathing || _instance.TextToolPathing || isKnife) {
                                                    continue;
                                                }
                                                break;
                                            case "Conventional / Climb":
                                            case "Has Sharp Corners?":
                                            case "Maximum Sharp Corner Length":
                                                if (_instance.DrillPointToolPathing || _instance.TextToolPathing) {
                                                    continue;
                                                }
                                                break;
                                            case "XY FeedRate":
                                                // This row is hidden only for drill-point
                                                // strategies; text strategies keep the feed rate.
                                                if (_instance.DrillPointToolPathing) {
                                                    continue;
                                                }
                                                break;

                                            case "Has a Leadin":
                                            case "Has a Leadout":
                                                continue; // Always skip display of these - top level leadin / leadouts now used
                                        }
                                        // Rows that pass the filter are added in the tool's own
                                        // property order, each bound to the main tool object read
                                        // from the instance.
                                        toolCollection.Add(new NestedFieldPropertyDescriptor(descriptor.PropertyType, descriptor.GetValue(_instance), nestedDescriptor));
                                        
                                    }
                                }
                            }
                            break;
                        case "CleanupPassParameters":
                            // Splits the cleanup settings so the switch can show without its
                            // details. The HasCleanupPass row goes to cupPassCollection and every
                            // other cleanup row goes to cupCollection.
                            if (_instance != null && _instance.TextToolPathing == false && _instance.DrillPointToolPathing == false && !isKnife) {
                                object o = descriptor.GetValue(_instance);
                                if (o != null) {
                                    PropertyDescriptorCollection nestedProperties = TypeDescriptor.GetProvider(o).GetTypeDescriptor(o).GetProperties(attributes);
                                    foreach (PropertyDescriptor nestedDescriptor in nestedProperties) {
                                        switch (nestedDescriptor.Name) {
                                            case "HasCleanupPass":
                                                cupPassCollection.Add(new NestedFieldPropertyDescriptor(descriptor.PropertyType, descriptor.GetValue(_instance), nestedDescriptor));
                                                break;
                                            default:
                                                cupCollection.Add(new NestedFieldPropertyDescriptor(descriptor.PropertyType, descriptor.GetValue(_instance), nestedDescriptor));
                                                break;
                                        }
                                    }
                                }
                            }
                            break;
                        case "HasInlay":
                            // Inlay rows are eligible only for a null instance or a strategy that
                            // is not text, drill-point, plasma or knife. The HasInlay row is held
                            // back here and added after the loop.
                            if (_instance == null || (_instance.TextToolPathing == false && _instance.DrillPointToolPathing == false && !isPlasma && !isKnife)) {
                                inlayDescriptor = descriptor;
                            } 
                            break;
                        case "InlayChamferRadius":
                        case "InlayOverlap":
                            if (_instance == null || (_instance.TextToolPathing == false && _instance.DrillPointToolPathing == false && !isPlasma && !isKnife)) {
                                inlayCollection.Add(descriptor);
                            } 
                            break;
                        case "Leadin":
                        case "Leadout":
                            // The top-level Leadin and Leadout rows are listed for all but text
                            // and drill-point strategies. This is separate from the flattened
                            // lead-in and lead-out fields that are appended after the loop.
                            if (_instance == null || (!_instance.TextToolPathing && !_instance.DrillPointToolPathing)) {
                                toolCollection.Add(descriptor);
                            }
                            break;
                        case "CentreLineEngraving":
                            break; // This does not need to be displayed in the properties grid
                        default:
                            toolCollection.Add(descriptor);
                            break;
                    }
                }
                // Appending after the loop places the conditional rows after all the unconditional
                // ones in the returned collection.
                if (hideHasPP) {
                    foreach (PropertyDescriptor descriptor in ppToolCollection) {
                        toolCollection.Add(descriptor);
                    }
                }
                if (hideOO) {
                    foreach (PropertyDescriptor descriptor in ooToolCollection) {
                        toolCollection.Add(descriptor);
                    }
                }
                // Every remaining block needs a real instance with a main tool and a strategy that
                // is neither text nor drill-point. A null instance therefore never gets lead-in,
                // cleanup, prepiercing-only-by-flag or inlay rows from here.
                if (_instance != null && _instance.MainTool != null && _instance.TextToolPathing == false && _instance.DrillPointToolPathing == false) {
                    if (_instance.MainTool.GetType().GetProperty(ToolParameter.HasLeadin.Name) != null) {
                        // Building the listing has a side effect: a missing Leadin is created with
                        // default values and stored on the strategy before its fields are listed.
                        // The Leadin's own descriptor leaves out Length and Angle when its type is
                        // None.
                        if (_instance.Leadin == null) {
                            _instance.Leadin = new LeadinParameters();
                        }
                        foreach (PropertyDescriptor nestedDescriptor in TypeDescriptor.GetProvider(_instance.Leadin).GetTypeDescriptor(_instance.Leadin).GetProperties(attributes)) {
                            toolCollection.Add(new NestedFieldPropertyDescriptor(typeof(LeadinParameters), _instance.Leadin, nestedDescriptor));
                        }
                    }
                    if (_instance.MainTool.GetType().GetProperty(ToolParameter.HasLeadout.Name) != null) {
                        // Leadout gets the same treatment, created on demand and flattened, when
                        // the main tool exposes ToolParameter.HasLeadout.Name.
                        if (_instance.Leadout == null) {
                            _instance.Leadout = new LeadoutParameters();
                        }
                        foreach (PropertyDescriptor nestedDescriptor in TypeDescriptor.GetProvider(_instance.Leadout).GetTypeDescriptor(_instance.Leadout).GetProperties(attributes)) {
                            toolCollection.Add(new NestedFieldPropertyDescriptor(typeof(LeadoutParameters), _instance.Leadout, nestedDescriptor));
                        }
                    }
                    // Cleanup rows depend on the main tool exposing
                    // ToolParameter.NumberOfPasses.Name. Whatever cupPassCollection holds is then
                    // added, and the remaining cleanup rows are added only when HasCleanupPass is
                    // on.
                    if (_instance.MainTool.GetType().GetProperty(ToolParameter.NumberOfPasses.Name) != null) {
                        foreach (PropertyDescriptor nestedDescriptor in cupPassCollection) {
                            toolCollection.Add(nestedDescriptor);
                        }
                        if (hideCupPasses) {
                            foreach (PropertyDescriptor nestedDescriptor in cupCollection) {
                                toolCollection.Add(nestedDescriptor);
                            }
                        }
                    }
                    // Inlay is offered only when the main tool has no
                    // ToolParameter.IsDrillingTool.Name property and the HasInlay row survived the
                    // earlier filter. Radius and overlap follow only when HasInlay is set.
                    if (_instance.MainTool.GetType().GetProperty(ToolParameter.IsDrillingTool.Name) == null && inlayDescriptor != null) {
                        toolCollection.Add(inlayDescriptor);
                        if (hideIC) {
                            foreach (PropertyDescriptor nestedDescriptor in inlayCollection) { // Only display inlay cner radius and overlap in this case
                                toolCollection.Add(nestedDescriptor);
                            }
                        }
                    }
                }
                return toolCollection;
            }
        }
    }

    /// <summary>
    /// Describes one edit for EnactChange. Type selects the action, and TemplateName picks the
    /// template, with null meaning the current strategy. Tool is the incoming tool for replace and
    /// upgrade requests, and Strategy is the source for AddTemplate. Tool is typed as object, so
    /// any tool class can be passed; CopyToolDetails matches its properties by name.
    /// </summary>
    public class ToolpathingTemplateChangeRequest {
        private ToolpathingTemplateChangeType type;
        private string templateName;
        private ToolpathingStrategy strategy;
        private object tool;

        public object Tool {
            get { return tool; }
            set { tool = value; }
        }

        public ToolpathingStrategy Strategy {
            get { return strategy; }
            set { strategy = value; }
        }

        public string TemplateName {
            get { return templateName; }
            set { templateName = value; }
        }

        public ToolpathingTemplateChangeType Type {
            get { return type; }
            set { type = value; }
        }
    }
}
