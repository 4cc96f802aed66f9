/*
 * Defines protobuf-net contracts for storing lists of remnant coordinate arrays and a System.Type
 * kept by name, plus static helpers that map between TemplateCategory and TemplateCategoryDisplay
 * values. RemnantInfo_2_0 wraps each incoming double array in a RemnantCoords_2_0, which copies
 * it, and exposes the resulting list for serialization. SerializableType stores only its type's
 * full name on the wire and resolves it back through Type.GetType when the name is set during
 * deserialization. TemplateCategories pairs classification predicates with lookups:
 * GetTemplateCategory picks one of four display variants per category, and two reverse lookups
 * turn default or new display values back into categories, throwing ArgumentException for inputs
 * they cannot map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using CaldaRen;
using ArtGeometry;
using ProtoBuf;

namespace SettingsData
{
    /// <summary>
    /// Because UseProtoMembersOnly is set, only members tagged with ProtoMember are written, so
    /// remnantCoords is the whole serialized state of this class.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true)]
    public class RemnantCoords_2_0
    {
        /// <summary>
        /// Copies into a fresh array of the same length, so changing the caller's array afterwards
        /// does not alter the stored coordinates; for example a 4-element input yields a separate
        /// 4-element array with equal values. A null coords throws at coords.Length.
        /// </summary>
        public RemnantCoords_2_0(System.Double[] coords)
        {
            remnantCoords = new System.Double[coords.Length];
            coords.CopyTo(remnantCoords, 0);
        }
        /// <summary>
        /// Tag 1 identifies this field on the wire; changing it would stop previously written data
        /// from being read into this field.
        /// </summary>
        [ProtoMember(1)]
        private System.Double[] remnantCoords;
        /// <summary>
        /// Hands out the stored array itself rather than a copy, so callers that write into it
        /// change the serialized values.
        /// </summary>
        public System.Double[] RemnantCoords
        {
            get
            {
                return remnantCoords;
            }
        }
    }

    /// <summary>
    /// Holds one RemnantCoords_2_0 per coordinate array, in input order, under a single protobuf
    /// field.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true)]
    public class RemnantInfo_2_0
    {
        /// <summary>
        /// Leaves remnantList as the empty list created by its field initializer.
        /// </summary>
        public RemnantInfo_2_0()
        {
        }
        /// <summary>
        /// Wraps each array in turn, so the order of parList is the order of RemnantList, and an
        /// empty parList leaves the list empty. A null element makes the RemnantCoords_2_0
        /// constructor throw, which aborts the loop after the earlier elements were added.
        /// </summary>
        public RemnantInfo_2_0(IList<System.Double[]> parList)
        {
            double[] temp;
            foreach (double[] d in parList)
            {
                temp = d;
                remnantList.Add(new RemnantCoords_2_0(temp));
            }
        }
        /// <summary>
        /// The field initializer runs before either constructor body, which is why the
        /// parameterized constructor can call Add without creating the list itself.
        /// </summary>
        [ProtoMember(1)]
        private List<RemnantCoords_2_0> remnantList = new List<RemnantCoords_2_0>();
        /// <summary>
        /// Returns the live list, so items added or removed through this property are what gets
        /// serialized.
        /// </summary>
        public List<RemnantCoords_2_0> RemnantList
        {
            get
            {
                return remnantList;
            }
        }
    }

    /// <summary>
    /// This class defines a c# Type, but also serializes the type's full name.
    /// This allows the type to be easily serialized.
    /// </summary>
    [ProtoContract]
    public class SerializableType
    {
        /// <summary>
        /// the type defined by this object
        /// </summary>
        public Type type;
        /// <summary>
        /// The full name of this object's type.
        /// Setting it resolves the type variable.
        /// </summary>
        [ProtoMember(1)]
        private string TypeName
        {
            // An instance with no type yields a null name, so nothing is recorded for the type.
            get
            {
                if (type == null)
                {
                    return null;
                }
                return type.FullName;
            }
            set
            {
                // A null name clears the type instead of calling Type.GetType with null, which
                // would throw.
                if (value == null)
                {
                    type = null;
                }
                else
                {
                    // FullName carries no assembly name, so Type.GetType only finds the type in
                    // the calling assembly or the core library; when it finds nothing, this
                    // overload returns null and type is left null.
                    type = Type.GetType(value);
                }
            }
        }
        /// <summary>
        /// Default constructor
        /// </summary>
        public SerializableType() { type = null; }
        /// <summary>
        /// Creates an instance for the given type
        /// </summary>
        public SerializableType(Type t) { type = t; }
        /// <summary>
        /// Implicit converter
        /// </summary>
        public static implicit operator System.Type(SerializableType stype)
        {
            // Dereferences stype, so converting a null SerializableType reference throws
            // NullReferenceException.
            return stype.type;
        }
        /// <summary>
        /// Implicit converter
        /// </summary>
        public static implicit operator SerializableType(Type t)
        {
            // A null Type still produces a non-null wrapper whose type field is null.
            return new SerializableType(t);
        }
        /// <summary>
        /// Reference equality is tested first, so two null operands, or the same instance, compare
        /// equal without reaching the field comparison.
        /// </summary>
        public static bool operator ==(SerializableType a, SerializableType b)
        {
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            // The casts to object keep these null checks from calling this operator again, which
            // would recurse without end.
            if ((object)a == null || (object)b == null)
            {
                return false;
            }
            // Two distinct wrappers are equal when they hold the same Type, including when both
            // hold null.
            return a.type == b.type;
        }
        public static bool operator !=(SerializableType a, SerializableType b)
        {
            return !(a == b);
        }
        /// <summary>
        /// Hashes the wrapped type so that wrappers which Equals treats as equal also share a hash
        /// code; a null type hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return type == null ? 0 : type.GetHashCode();
        }

        /// <summary>
        /// Anything that is not a SerializableType, including null, compares unequal; otherwise the
        /// wrapped types decide, matching the == operator.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            SerializableType p = obj as SerializableType;
            if ((object)p == null)
                return false;

            return (type == p.type);
        }
        /// <summary>
        /// Typed overload that skips the cast but uses the same type comparison as Equals(object).
        /// </summary>
        public bool Equals(SerializableType p)
        {
            if ((object)p == null)
                return false;

            // Return true if the fields match:
            return (type == p.type);
        }
    }

    /// <summary>
    /// Static classification and conversion between TemplateCategory and the
    /// TemplateCategoryDisplay values, where each category has a header value, a plain template
    /// value, and NewItem, DefaultItem and EmptyTemplate variants.
    /// </summary>
    public static class TemplateCategories
    {
        /// <summary>
        /// True only for the nine header values ending in Category, including UnknownCategory; the
        /// plain template values such as Drills return false here.
        /// </summary>
        public static bool IsCategoryItem(TemplateMapItemDisplay item)
        {
            if (item.Category == TemplateCategoryDisplay.DrillsCategory)
                return true;
            else if (item.Category == TemplateCategoryDisplay.PlasmaOrRoutingCategory)
                return true;
            else if (item.Category == TemplateCategoryDisplay.FillsCategory)
                return true;
            else if (item.Category == TemplateCategoryDisplay.TextCategory)
                return true;
            else if (item.Category == TemplateCategoryDisplay.ThreadMillingCategory)
                return true;
            else if (item.Category == TemplateCategoryDisplay.CentrelineCategory)
                return true;
            else if (item.Category == TemplateCategoryDisplay.DiamondCutCategory)
                return true;
            else if (item.Category == TemplateCategoryDisplay.NestingCategory)
                return true;
            else if (item.Category == TemplateCategoryDisplay.UnknownCategory)
                return true;

            return false;
        }

        /// <summary>
        /// True for the eight NewItem display values; the item's name is not examined.
        /// </summary>
        public static bool IsNewItem(TemplateMapItemDisplay item)
        {
            return IsNew(item.Category);
        }

        /// <summary>
        /// Compares the string with the Description of each DefaultItem value and reports the
        /// matching category; for example a string equal to the description of FillsDefaultItem
        /// sets cat to Fills and returns true. When nothing matches, cat stays Unknown and the
        /// result is false, so the return value depends on no branch assigning Unknown.
        /// </summary>
        public static bool IsDefaultItem(string template, out TemplateCategory cat)
        {
            cat = TemplateCategory.Unknown;
            if (template == Enum<TemplateCategoryDisplay>.Description(TemplateCategoryDisplay.DrillsDefaultItem))
            {
                cat = TemplateCategory.Drills;
            }
            else if (template == Enum<TemplateCategoryDisplay>.Description(TemplateCategoryDisplay.PlasmaOrRoutingDefaultItem))
            {
                cat = TemplateCategory.PlasmaOrRouting;
            }
            else if (template == Enum<TemplateCategoryDisplay>.Description(TemplateCategoryDisplay.CentrelineDefaultItem))
            {
                cat = TemplateCategory.Centreline;
            }
            else if (template == Enum<TemplateCategoryDisplay>.Description(TemplateCategoryDisplay.FillsDefaultItem))
            {
                cat = TemplateCategory.Fills;
            }
            else if (template == Enum<TemplateCategoryDisplay>.Description(TemplateCategoryDisplay.TextDefaultItem))
            {
                cat = TemplateCategory.Text;
            }
            else if (template == Enum<TemplateCategoryDisplay>.Description(TemplateCategoryDisplay.ThreadMillingDefaultItem))
            {
                cat = TemplateCategory.ThreadMilling;
            }
            else if (template == Enum<TemplateCategoryDisplay>.Description(TemplateCategoryDisplay.DiamondCutDefaultItem))
            {
                cat = TemplateCategory.DiamondCut;
            }
            else if (template == Enum<TemplateCategoryDisplay>.Description(TemplateCategoryDisplay.NestingDefaultItem))
            {
                cat = TemplateCategory.Nesting;
            }

            if (cat != TemplateCategory.Unknown)
                return true;

            return false;
        }

        /// <summary>
        /// True for the eight DefaultItem display values, whatever the item's name.
        /// </summary>
        public static bool IsDefaultItem(TemplateMapItemDisplay item)
        {
            return IsDefault(item.Category);
        }

        /// <summary>
        /// An item without a name is never a template item, whatever its category.
        /// </summary>
        public static bool IsTemplateItem(TemplateMapItemDisplay item)
        {
            if (item.Name == null)
            {
                return false;
            }

            return IsTemplate(item.Category);
        }

        /// <summary>
        /// The cast keeps the numeric value of item.Category, so the test passes only when that
        /// number equals one of the eight plain template members of TemplateCategoryDisplay.
        /// </summary>
        public static bool IsTemplateItem(TemplateMapItem item)
        {
            if (item.Name == null)
            {
                return false;
            }

            return IsTemplate((TemplateCategoryDisplay)(item.Category));
        }
        /// <summary>
        /// Plain constant string, unlike the two fields below, which hold enum descriptions.
        /// </summary>
        public const string NoneValue = "None";

        /// <summary>
        /// Evaluated once when the class is first used; both fields are public and not readonly, so
        /// any code can reassign them.
        /// </summary>
        public static string NoneValueDescription = Enum<TemplateCategoryDisplay>.Description(TemplateCategoryDisplay.None);
        public static string UnknownValueDescription = Enum<TemplateCategoryDisplay>.Description(TemplateCategoryDisplay.UnknownCategory);

        /// <summary>
        /// Accepts exactly the eight plain template display values, so header, NewItem, DefaultItem
        /// and EmptyTemplate values all return false.
        /// </summary>
        private static bool IsTemplate(TemplateCategoryDisplay category)
        {
            if (category == TemplateCategoryDisplay.Drills ||
                category == TemplateCategoryDisplay.PlasmaOrRouting ||
                category == TemplateCategoryDisplay.Fills ||
                category == TemplateCategoryDisplay.Text ||
                category == TemplateCategoryDisplay.ThreadMilling ||
                category == TemplateCategoryDisplay.Centreline ||
                category == TemplateCategoryDisplay.DiamondCut ||
                category == TemplateCategoryDisplay.Nesting)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts exactly the eight DefaultItem display values; it also guards
        /// GetCategoryFromDefaultDisplayCategory.
        /// </summary>
        private static bool IsDefault(TemplateCategoryDisplay category)
        {
            if (category == TemplateCategoryDisplay.DrillsDefaultItem ||
                    category == TemplateCategoryDisplay.PlasmaOrRoutingDefaultItem ||
                    category == TemplateCategoryDisplay.FillsDefaultItem ||
                    category == TemplateCategoryDisplay.TextDefaultItem ||
                    category == TemplateCategoryDisplay.ThreadMillingDefaultItem ||
                    category == TemplateCategoryDisplay.CentrelineDefaultItem ||
                    category == TemplateCategoryDisplay.DiamondCutDefaultItem ||
                    category == TemplateCategoryDisplay.NestingDefaultItem)

            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts exactly the eight NewItem display values; it also guards
        /// GetCategoryFromNewDisplayCategory.
        /// </summary>
        private static bool IsNew(TemplateCategoryDisplay category)
        {
            if (category == TemplateCategoryDisplay.DrillsNewItem ||
                    category == TemplateCategoryDisplay.PlasmaOrRoutingNewItem ||
                    category == TemplateCategoryDisplay.FillsNewItem ||
                    category == TemplateCategoryDisplay.TextNewItem ||
                    category == TemplateCategoryDisplay.ThreadMillingNewItem ||
                    category == TemplateCategoryDisplay.CentrelineNewItem ||
                    category == TemplateCategoryDisplay.DiamondCutNewItem ||
                    category == TemplateCategoryDisplay.NestingNewItem)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Like the other three wrappers below, it passes the category to GetTemplateCategory and
        /// throws ArgumentException when the category has no mapping.
        /// </summary>
        public static TemplateCategoryDisplay GetDisplayCategoryFromCategory(TemplateCategory category)
        {
            return GetTemplateCategory(category, templateCategory.Display);
        }

        public static TemplateCategoryDisplay GetNewCategoryFromCategory(TemplateCategory category)
        {
            return GetTemplateCategory(category, templateCategory.New);
        }

        public static TemplateCategoryDisplay GetDefaultCategoryFromCategory(TemplateCategory category)
        {
            return GetTemplateCategory(category, templateCategory.Default);
        }

        public static TemplateCategoryDisplay GetEmptyCategoryFromCategory(TemplateCategory category)
        {
            return GetTemplateCategory(category, templateCategory.Empty);
        }

        /// <summary>
        /// Returns the Description text of the category's DefaultItem value, which is the same text
        /// IsDefaultItem(string) compares against, so the two round-trip for the eight mapped
        /// categories.
        /// </summary>
        public static string GetDefaultItemFromCategory(TemplateCategory category)
        {
            TemplateCategoryDisplay displayCategory = GetTemplateCategory(category, templateCategory.Default);
            return Enum<TemplateCategoryDisplay>.Description(displayCategory);
        }

        /// <summary>
        /// Chooses the category branch first, then the variant from kind; the discard arm covers
        /// Empty and any other kind value. For example Fills with New gives FillsNewItem, and Text
        /// with Empty gives TextEmptyTemplate.
        /// </summary>
        private static TemplateCategoryDisplay GetTemplateCategory(TemplateCategory category, templateCategory kind)
        {
            TemplateCategoryDisplay displayCategory = TemplateCategoryDisplay.None;

            if (category == TemplateCategory.Drills)
            {
                displayCategory = kind switch
                {
                    templateCategory.Display => TemplateCategoryDisplay.Drills,
                    templateCategory.New => TemplateCategoryDisplay.DrillsNewItem,
                    templateCategory.Default => TemplateCategoryDisplay.DrillsDefaultItem,
                    _ => TemplateCategoryDisplay.DrillsEmptyTemplate,
                };
            }
            else if (category == TemplateCategory.PlasmaOrRouting)
            {
                displayCategory =  kind switch
                {
                    templateCategory.Display => TemplateCategoryDisplay.PlasmaOrRouting,
                    templateCategory.New => TemplateCategoryDisplay.PlasmaOrRoutingNewItem,
                    templateCategory.Default => TemplateCategoryDisplay.PlasmaOrRoutingDefaultItem,
                    _ => TemplateCategoryDisplay.PlasmaOrRoutingEmptyTemplate,
                };
            }
            else if (category == TemplateCategory.Fills)
            {
                displayCategory = kind switch
                {
                    templateCategory.Display => TemplateCategoryDisplay.Fills,
                    templateCategory.New => TemplateCategoryDisplay.FillsNewItem,
                    templateCategory.Default => TemplateCategoryDisplay.FillsDefaultItem,
                    _ => TemplateCategoryDisplay.FillsEmptyTemplate,
                };
            }
            else if (category == TemplateCategory.Text)
            {
                displayCategory = kind switch
                {
                    templateCategory.Display => TemplateCategoryDisplay.Text,
                    templateCategory.New => TemplateCategoryDisplay.TextNewItem,
                    templateCategory.Default => TemplateCategoryDisplay.TextDefaultItem,
                    _ => TemplateCategoryDisplay.TextEmptyTemplate,
                };
            }
            else if (category == TemplateCategory.ThreadMilling)
            {
                displayCategory =  kind switch
                {
                    templateCategory.Display => TemplateCategoryDisplay.ThreadMilling,
                    templateCategory.New => TemplateCategoryDisplay.ThreadMillingNewItem,
                    templateCategory.Default => TemplateCategoryDisplay.ThreadMillingDefaultItem,
                    _ => TemplateCategoryDisplay.ThreadMillingEmptyTemplate,
                };
            }
            else if (category == TemplateCategory.Centreline)
            {
                displayCategory = kind switch
                {
                    templateCategory.Display => TemplateCategoryDisplay.Centreline,
                    templateCategory.New => TemplateCategoryDisplay.CentrelineNewItem,
                    templateCategory.Default => TemplateCategoryDisplay.CentrelineDefaultItem,
                    _ => TemplateCategoryDisplay.CentrelineEmptyTemplate,
                };
            }
            else if (category == TemplateCategory.DiamondCut)
            {
                displayCategory = kind switch
                {
                    templateCategory.Display => TemplateCategoryDisplay.DiamondCut,
                    templateCategory.New => TemplateCategoryDisplay.DiamondCutNewItem,
                    templateCategory.Default => TemplateCategoryDisplay.DiamondCutDefaultItem,
                    _ => TemplateCategoryDisplay.DiamondCutEmptyTemplate,
                };
            }
            else if (category == TemplateCategory.Nesting)
            {
                displayCategory = kind switch
                {
                    templateCategory.Display => TemplateCategoryDisplay.Nesting,
                    templateCategory.New => TemplateCategoryDisplay.NestingNewItem,
                    templateCategory.Default => TemplateCategoryDisplay.NestingDefaultItem,
                    _ => TemplateCategoryDisplay.NestingEmptyTemplate,
                };
            }
            else
            {
                // Reached for TemplateCategory.Unknown and for any category without a branch
                // above, so callers must handle this exception rather than expect None.
                throw new ArgumentException("This template category is unknown and does not have a corresponding display category");
            }
            return displayCategory;
        }
        /// <summary>
        /// Non-default display values throw; each of the eight default values maps to its category,
        /// for example DiamondCutDefaultItem gives DiamondCut. Since IsDefault admits only values
        /// that a branch below handles, the Unknown starting value is not returned.
        /// </summary>
        public static TemplateCategory GetCategoryFromDefaultDisplayCategory(TemplateCategoryDisplay category)
        {
            TemplateCategory templateCategory = TemplateCategory.Unknown;
            if (IsDefault(category))
            {
                if (category == TemplateCategoryDisplay.DrillsDefaultItem)
                {
                    templateCategory = TemplateCategory.Drills;
                }
                else if (category == TemplateCategoryDisplay.PlasmaOrRoutingDefaultItem)
                {
                    templateCategory = TemplateCategory.PlasmaOrRouting;
                }
                else if (category == TemplateCategoryDisplay.FillsDefaultItem)
                {
                    templateCategory = TemplateCategory.Fills;
                }
                else if (category == TemplateCategoryDisplay.TextDefaultItem)
                {
                    templateCategory = TemplateCategory.Text;
                }
                else if (category == TemplateCategoryDisplay.ThreadMillingDefaultItem)
                {
                    templateCategory = TemplateCategory.ThreadMilling;
                }
                else if (category == TemplateCategoryDisplay.CentrelineDefaultItem)
                {
                    templateCategory = TemplateCategory.Centreline;
                }
                else if (category == TemplateCategoryDisplay.DiamondCutDefaultItem)
                {
                    templateCategory = TemplateCategory.DiamondCut;
                }
                else if (category == TemplateCategoryDisplay.NestingDefaultItem)
                {
                    templateCategory = TemplateCategory.Nesting;
                }
            }
            else
            {
                // Thrown for header, template, NewItem and EmptyTemplate values as well as None.
                throw new ArgumentException("This category is not a default category");
            }

            return templateCategory;
        }
        /// <summary>
        /// Mirror of the default lookup for NewItem values: for example NestingNewItem gives
        /// Nesting, and any value rejected by IsNew throws ArgumentException.
        /// </summary>
        public static TemplateCategory GetCategoryFromNewDisplayCategory(TemplateCategoryDisplay category)
        {
            TemplateCategory templateCategory = TemplateCategory.Unknown;
            if (IsNew(category))
            {
                if (category == TemplateCategoryDisplay.DrillsNewItem)
                {
                    templateCategory = TemplateCategory.Drills;
                }
                else if (category == TemplateCategoryDisplay.PlasmaOrRoutingNewItem)
                {
                    templateCategory = TemplateCategory.PlasmaOrRouting;
                }
                else if (category == TemplateCategoryDisplay.FillsNewItem)
                {
                    templateCategory = TemplateCategory.Fills;
                }
                else if (category == TemplateCategoryDisplay.TextNewItem)
                {
                    templateCategory = TemplateCategory.Text;
                }
                else if (category == TemplateCategoryDisplay.ThreadMillingNewItem)
                {
                    templateCategory = TemplateCategory.ThreadMilling;
                }
                else if (category == TemplateCategoryDisplay.CentrelineNewItem)
                {
                    templateCategory = TemplateCategory.Centreline;
                }
                else if (category == TemplateCategoryDisplay.DiamondCutNewItem)
                {
                    templateCategory = TemplateCategory.DiamondCut;
                }
                else if (category == TemplateCategoryDisplay.NestingNewItem)
                {
                    templateCategory = TemplateCategory.Nesting;
                }
            }
            else
            {
                throw new ArgumentException("This category is not a new category");
            }

            return templateCategory;
        }
    }

}
