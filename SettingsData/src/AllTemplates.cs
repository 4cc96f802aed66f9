/*
 * Holds every category of machining strategy template in one SOAP-serializable object and caches a
 * single process-wide instance in masterTemplates, which LoadMasterTemplates fills once and the
 * Load and Save helpers read or replace. Loading runs bgw_DoWork on a BackgroundWorker while the
 * caller pumps Windows messages until bgw_RunWorkerCompleted clears internalProcessing. The worker
 * deserializes the master file, or builds an instance from the separate per-category files when it
 * is absent, then trims template keys. Each Save helper swaps one category's map into the cache
 * and rewrites the whole file through SaveMasterTemplates. Serialization callbacks convert the
 * nesting templates to and from their stored wrapper form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SettingsData.Engraving;
using SettingsData.Toolpathing;
using System.IO;

namespace SettingsData
{
    /// <summary> Container for the program's strategy templates. Provides methods for serializing and deserializing strategies. </summary>
    /// <remarks> Legacy strategy templates are first loaded from separate files. </remarks>
    /// <remarks> This class is not thread safe.  At all times calling code should have a lock on TemplatesLockObject </remarks>
    [Serializable]
    public class AllTemplates
    {
        #region Private Members
        /// <summary> The suffix to add to the name of the first template. </summary>
        private const string DefaultNameSuffix = " Default Template";

        /// <summary> The templates loaded from, and saved to, the master template file. </summary>
        private static AllTemplates masterTemplates;

        /// <summary> Toolpathing templates. </summary>
        [OptionalField]
        SettingsData.Toolpathing.ToolpathingStrategyMap toolpathingTemplates;
        /// <summary>
        /// Text category map. Like the other OptionalField maps, it stays null when a master file
        /// without it is deserialized, until UpdateFromFileFormatVersion_1_4_0 fills it with a
        /// default.
        /// </summary>
        [OptionalField]
        SettingsData.Toolpathing.ToolpathingStrategyMap textTemplates;
        /// <summary>
        /// Drill category map, listed under TemplateCategory.Drills by both GetAllTemplates and
        /// GetMachiningTemplates.
        /// </summary>
        [OptionalField]
        SettingsData.Toolpathing.ToolpathingStrategyMap drillTemplates;
        /// <summary>
        /// Centreline category map; a null value is replaced with an empty map holding a default
        /// ToolpathingStrategy both on deserialization and before every save.
        /// </summary>
        [OptionalField]
        SettingsData.Toolpathing.ToolpathingStrategyMap centrelineTemplates;
        /// <summary> Fills templates. </summary>
        [OptionalField]
        SettingsData.Engraving.EngravingStrategyMap fillsTemplates;
        /// <summary>
        /// Diamond-cut engraving map. It shares the EngravingStrategyMap type with fillsTemplates,
        /// and SaveFillsTemplates and LoadFillsTemplates choose between the two fields by
        /// EngravingType.DiamondCut versus EngravingType.None.
        /// </summary>
        [OptionalField]
        SettingsData.Engraving.EngravingStrategyMap diamondCutTemplates;
        /// <summary> Nesting templates. </summary>
        /// <remarks> <para> The format of AllTemplates has changed, and so the Nesting templates need to be serialized differently.  This member isn't </para>
        /// <para>necesarily the best way of doing this, since it requires that the templates be duplicated in memory.  Ideally we'd change this so that we</para>
        /// <para>wouldn't have to have both strategies in memory at once.</para></remarks>
        [NonSerialized]
        QuataTia.NestingStrategyMap nestingTemplates;
        /// <summary> SearchStrategyTrempaltes, as saved in 1.4.0. These templates were referenced by nestingSearchStrategy field(1.4.0) and were changed to 
        /// QuataTia.NestingStrategyMap NestingSearchStrategy after 1.4.0(1.4.1). As such, they are no longer serialized, but their data is deserialized 
        /// and used in the serialization callback in <see cref="UpdateFromFileFormatVersion_1_4_0"/> </summary>
        /// <remarks><para>The format of AllTemplates has changed, and so the Nesting templates need to be serialized differently. This member isn't</para>
        /// <para>necessarily the best way of doing this, since it requires that the templates be duplicated in memory. Ideally we'd change this so that we</para>
        /// <para>wouldn't have to have both strategies in memory at once.</para></remarks>
        [OptionalField]
        QuataTia.SaveFileTypes.SearchStrategyTemplates_1_4_0 nestingTemplatesSaveFormat;
        /// <summary> Thread milling templates. </summary>
        [OptionalField]
        SettingsData.Toolpathing.ToolpathingStrategyMap threadMillingTemplates;
        #endregion // Private Members

        #region Attributes
        /// <summary> This property is used to prevent innapropriate multi-threaded access to the methods and properties on this class.</summary>
        /// <example>lock(AllTemplates.TemplatesLockObject)</example>
        [NonSerialized]
        private static object templatesLockObject = new object();
        /// <summary>
        /// Public guard that callers are expected to hold around any use of this class; bgw_DoWork
        /// and bgw_RunWorkerCompleted also take it, and the loading loop in LoadMasterTemplates
        /// waits on it with Monitor.Wait.
        /// </summary>
        static public object TemplatesLockObject { get { return templatesLockObject; } }
        /// <summary>
        /// One private lock per category. bgw_DoWork takes all eight together while the cache is
        /// replaced and then each again on its own while that category's keys are trimmed; whenever
        /// several are held they are taken in the same order, so two threads cannot each hold one
        /// while waiting for the other.
        /// </summary>
        [NonSerialized]
        private static object accessToolpathingStrategyLock = new object();
        [NonSerialized]
        private static object accessTextStrategyLock = new object();
        [NonSerialized]
        private static object accessDrillStrategyLock = new object();
        [NonSerialized]
        private static object accessFillsStrategyLock = new object();
        [NonSerialized]
        private static object accessDiamondCutStrategyLock = new object();
        [NonSerialized]
        private static object accessNestingStrategyLock = new object();
        [NonSerialized]
        private static object accessCentrelineStrategyLock = new object();
        [NonSerialized]
        private static object accessThreadMillingStrategyLock = new object();

        /// <summary>
        /// Private accessors for the per-category locks; within this class only bgw_DoWork uses
        /// them.
        /// </summary>
        private static object AccessToolpathingStrategyLock { get { return accessToolpathingStrategyLock; } }
        private static object AccessTextStrategyLock { get { return accessTextStrategyLock; } }
        private static object AccessDrillStrategyLock { get { return accessDrillStrategyLock; } }
        private static object AccessFillsStrategyLock { get { return accessFillsStrategyLock; } }
        private static object AccessDiamondCutStrategyLock { get { return accessDiamondCutStrategyLock; } }
        private static object AccessNestingStrategyLock { get { return accessNestingStrategyLock; } }
        private static object AccessCentrelineStrategyLock { get { return accessCentrelineStrategyLock; } }
        private static object AccessThreadMillingStrategyLock { get { return accessThreadMillingStrategyLock; } }

        /// <summary> Valid toolpathing strategy templates.  If the instance of AllTemplates comes from an older version of Art, it will have fields that are null. </summary>
        /// <remarks> Future versions may do better about replacing deprecated fields.</remarks>
        public ToolpathingStrategyMap ToolpathingTemplates
        {
            // Returns the map object itself, not a copy, so edits made through it change the
            // cached instance in memory until SaveMasterTemplates writes them out.
            get { return toolpathingTemplates; }
            set { toolpathingTemplates = value; }
        }
        /// <summary> Valid toolpathing strategy templates.  If the instance of AllTemplates comes from an older version of Art, it will have fields that are null. </summary>
        /// <remarks> Future versions may do better about replacing deprecated fields.</remarks>
        public ToolpathingStrategyMap TextTemplates
        {
            get { return textTemplates; }
            set { textTemplates = value; }
        }
        /// <summary>
        /// Drill map; LoadDrillPointTemplates reads this property of the cached instance, while
        /// SaveDrillPointTemplates writes the backing field directly.
        /// </summary>
        public ToolpathingStrategyMap DrillTemplates
        {
            get { return drillTemplates; }
            set { drillTemplates = value; }
        }
        /// <summary> Valid fills strategy templates.  If the instance of AllTemplates comes from an older version of Art, it may have null Templates and a null CurrentStrategy. </summary>
        /// <remarks> Future versions may do better about replacing deprecated fields.</remarks>
        public EngravingStrategyMap FillsTemplates
        {
            // Fills map for EngravingType.None; the parameterless LoadFillsTemplates returns this
            // property of the cached instance.
            get { return fillsTemplates; }
            set { fillsTemplates = value; }
        }
        /// <summary> Valid diamond cut strategy templates.  If the instance of AllTemplates comes from an older version of Art, it wil be null.</summary>
        /// <remarks> Future versions may do better about replacing deprecated fields.</remarks>
        public EngravingStrategyMap DiamondCutTemplates
        {
            get { return diamondCutTemplates; }
            set { diamondCutTemplates = value; }
        }
        /// <summary> Valid nesting strategy templates.  If the instance was created at runtime, these will be loaded from disk. </summary>
        /// <remarks> Future versions may do better about replacing deprecated fields.</remarks>
        public QuataTia.NestingStrategyMap NestingTemplates
        {
            // The backing field is NonSerialized, so on a deserialized instance this value exists
            // only because UpdateFromFileFormatVersion_1_4_0 rebuilt it from
            // nestingTemplatesSaveFormat.
            get { return nestingTemplates; }
            set { nestingTemplates = value; }
        }
        /// <summary> Valid toolpathing strategy templates.  If the instance of AllTemplates comes from an older version of Art, it may have null Templates and a null CurrentStrategy. </summary>
        /// <remarks> Future versions may do better about replacing deprecated fields.</remarks>
        public ToolpathingStrategyMap CentrelineTemplates
        {
            get { return centrelineTemplates; }
            set { centrelineTemplates = value; }
        }
        /// <summary> Valid toolpathing strategy templates.  If the instance of AllTemplates comes from an older version of Art, it will have fields that are null. </summary>
        /// <remarks> Future versions may do better about replacing deprecated fields.</remarks>
        public ToolpathingStrategyMap ThreadMillingTemplates
        {
            // Whenever this class creates a default current strategy for this map, it sets that
            // strategy's ThreadMilling flag to true.
            get { return threadMillingTemplates; }
            set { threadMillingTemplates = value; }
        }

        #endregion // Attributes
        #region Public Methods

        /// <summary> Find out whether a template with a specific name exists. </summary>
        /// <remarks>Name search is case insensitive.</remarks>
        public static bool IsTemplateDefined(string templateName)
        {
            // A null name is rejected before any loading starts, so this check never triggers the
            // background load.
            if (templateName == null)
            {
                throw new ArgumentNullException("templateName");
            }
            TemplateMapItem item = null;
            // Both sides are upper-cased and trimmed, so " steel" matches an entry named "STEEL".
            // Each category's default entry has a null Name, which compares as the empty string,
            // so a blank or all-space name counts as defined whenever any category map is present.
            Predicate<TemplateMapItem> predicate = delegate(TemplateMapItem mapItem)
            {
                string name = mapItem.Name != null ? mapItem.Name.ToUpper().Trim() : string.Empty;
                string searchName = templateName.ToUpper().Trim();
                return name == searchName;
            };
            // Loads the cache with error message boxes enabled, then searches every category
            // GetAllTemplates returns, nesting included; the cast holds because GetAllTemplates
            // builds a List. A match in any one category is enough for true.
            item = ((List<TemplateMapItem>)AllTemplates.LoadMasterTemplates().GetAllTemplates()).Find(predicate);
            return item != null;
        }
        /// <summary>
        /// Lists only the PlasmaOrRouting category: one entry for the map's current strategy, then
        /// one per named template. With key "Mild Steel", the second entry's CategorizedName is
        /// "PLASMAORROUTING Default for Mild Steel". A null map gives an empty list.
        /// </summary>
        public IList<TemplateMapItem> GetToolpathingTemplates()
        {
            List<TemplateMapItem> ret = new List<TemplateMapItem>();
            if (toolpathingTemplates != null)
            {
                string catName = CategoryName(TemplateCategory.PlasmaOrRouting);
                TemplateMapItem mapItem = new TemplateMapItem();
                mapItem.CategorizedName = catName + " Default Template";
                mapItem.Category = TemplateCategory.PlasmaOrRouting;
                mapItem.Name = null;
                // This entry's Name stays null, which is what sets it apart from the per-key
                // entries; its Template is the map's current strategy object, null if the map has
                // none.
                mapItem.Template = toolpathingTemplates.CurrentStrategy;
                ret.Add(mapItem);
                foreach (KeyValuePair<string, ToolpathingStrategy> item in toolpathingTemplates.Templates)
                {
                    mapItem = new TemplateMapItem();
                    mapItem.CategorizedName = catName + " Default for " + item.Key;
                    mapItem.Category = TemplateCategory.PlasmaOrRouting;
                    mapItem.Name = item.Key;
                    mapItem.Template = item.Value;
                    ret.Add(mapItem);
                }
            }
            return ret;
        }
        /// <summary>
        /// Flattens every non-null category map into one list in a fixed order: Drills, Fills,
        /// DiamondCut, Nesting, PlasmaOrRouting, Centreline, Text, ThreadMilling. Each present
        /// category adds one unnamed entry for its current strategy followed by one entry per key,
        /// so a drill map with keys "A" and "B" adds three items. A null map adds nothing.
        /// </summary>
        public IList<TemplateMapItem> GetAllTemplates()
        {
            List<TemplateMapItem> ret = new List<TemplateMapItem>();
            if (drillTemplates != null)
            {
                // CategoryName yields the upper-cased enum name, so drill entries read "DRILLS
                // Default Template" and "DRILLS Default for <key>".
                string catName = CategoryName(TemplateCategory.Drills);
                TemplateMapItem mapItem = new TemplateMapItem();
                mapItem.CategorizedName = catName + " Default Template";
                mapItem.Category = TemplateCategory.Drills;
                mapItem.Name = null;
                mapItem.Template = drillTemplates.CurrentStrategy;
                ret.Add(mapItem);
                foreach (KeyValuePair<string, ToolpathingStrategy> item in drillTemplates.Templates)
                {
                    mapItem = new TemplateMapItem();
                    mapItem.CategorizedName = catName + " Default for " + item.Key;
                    mapItem.Category = TemplateCategory.Drills;
                    mapItem.Name = item.Key;
                    mapItem.Template = item.Value;
                    ret.Add(mapItem);
                }
            }
            // Fills and diamond-cut maps hold EngravingStrategy values, so their loops enumerate a
            // different pair type from the toolpathing categories.
            if (fillsTemplates != null)
            {
                string catName = CategoryName(TemplateCategory.Fills);
                TemplateMapItem mapItem = new TemplateMapItem();
                mapItem.CategorizedName = catName + " Default Template";
                mapItem.Category = TemplateCategory.Fills;
                mapItem.Name = null;
                mapItem.Template = fillsTemplates.CurrentStrategy;
                ret.Add(mapItem);
                foreach (KeyValuePair<string, EngravingStrategy> item in fillsTemplates.Templates)
                {
                    mapItem = new TemplateMapItem();
                    mapItem.CategorizedName = catName + " Default for " + item.Key;
                    mapItem.Category = TemplateCategory.Fills;
                    mapItem.Name = item.Key;
                    mapItem.Template = item.Value;
                    ret.Add(mapItem);
                }
            }
            if (diamondCutTemplates != null)
            {
                string catName = CategoryName(TemplateCategory.DiamondCut);
                TemplateMapItem mapItem = new TemplateMapItem();
                mapItem.CategorizedName = catName + " Default Template";
                mapItem.Category = TemplateCategory.DiamondCut;
                mapItem.Name = null;
                mapItem.Template = diamondCutTemplates.CurrentStrategy;
                ret.Add(mapItem);
                foreach (KeyValuePair<string, EngravingStrategy> item in diamondCutTemplates.Templates)
                {
                    mapItem = new TemplateMapItem();
                    mapItem.CategorizedName = catName + " Default for " + item.Key;
                    mapItem.Category = TemplateCategory.DiamondCut;
                    mapItem.Name = item.Key;
                    mapItem.Template = item.Value;
                    ret.Add(mapItem);
                }
            }
            if (nestingTemplates != null)
            {
                // Nesting Templates
                string catName = CategoryName(TemplateCategory.Nesting);
                TemplateMapItem mapItem = new TemplateMapItem();
                mapItem.CategorizedName = catName + " Default Template";
                mapItem.Category = TemplateCategory.Nesting;
                mapItem.Name = null;
                mapItem.Template = nestingTemplates.CurrentStrategy;
                ret.Add(mapItem);
                // Nesting entries come from the Strategies dictionary rather than Templates, and
                // each value is a SearchStrategy; on a deserialized instance this map exists only
                // after the OnDeserialized callback has rebuilt it.
                foreach (KeyValuePair<string, QuataTia.SearchStrategy> item in nestingTemplates.Strategies)
                {
                    mapItem = new TemplateMapItem();
                    mapItem.CategorizedName = catName + " Default for " + item.Key;
                    mapItem.Category = TemplateCategory.Nesting;
                    mapItem.Name = item.Key;
                    mapItem.Template = item.Value;
                    ret.Add(mapItem);
                }
            }
            // Load Toolpathing. Note 1.3.1 and earlier didn't have the PlasmaOrRouting category, so the conditional is for backwards compatability
            if (toolpathingTemplates != null)
            {
                // These entries are identical to the ones GetToolpathingTemplates returns for the
                // same map.
                string catName = CategoryName(TemplateCategory.PlasmaOrRouting);
                TemplateMapItem mapItem = new TemplateMapItem();
                mapItem.CategorizedName = catName + " Default Template";
                mapItem.Category = TemplateCategory.PlasmaOrRouting;
                mapItem.Name = null;
                mapItem.Template = toolpathingTemplates.CurrentStrategy;
                ret.Add(mapItem);
                foreach (KeyValuePair<string, ToolpathingStrategy> item in toolpathingTemplates.Templates)
                {
                    mapItem = new TemplateMapItem();
                    mapItem.CategorizedName = catName + " Default for " + item.Key;
                    mapItem.Category = TemplateCategory.PlasmaOrRouting;
                    mapItem.Name = item.Key;
                    mapItem.Template = item.Value;
                    ret.Add(mapItem);
                }
            }
            // Load Centerline. Note 1.3.1 and earlier didn't have the Centerline category, so the conditional is for backwards compatability
            if (centrelineTemplates != null)
            {
                // Categorized names here begin with "CENTRELINE", the enum member's spelling.
                string catName = CategoryName(TemplateCategory.Centreline);
                TemplateMapItem mapItem = new TemplateMapItem();
                mapItem.CategorizedName = catName + " Default Template";
                mapItem.Category = TemplateCategory.Centreline;
                mapItem.Name = null;
                mapItem.Template = centrelineTemplates.CurrentStrategy;
                ret.Add(mapItem);
                foreach (KeyValuePair<string, ToolpathingStrategy> item in centrelineTemplates.Templates)
                {
                    mapItem = new TemplateMapItem();
                    mapItem.CategorizedName = catName + " Default for " + item.Key;
                    mapItem.Category = TemplateCategory.Centreline;
                    mapItem.Name = item.Key;
                    mapItem.Template = item.Value;
                    ret.Add(mapItem);
                }
            }
            // Load Text. Note 1.3.1 and earlier didn't have the Text category, so the conditional is for backwards compatability
            if (textTemplates != null)
            {
                string catName = CategoryName(TemplateCategory.Text);
                TemplateMapItem mapItem = new TemplateMapItem();
                mapItem.CategorizedName = catName + " Default Template";
                mapItem.Category = TemplateCategory.Text;
                mapItem.Name = null;
                mapItem.Template = textTemplates.CurrentStrategy;
                ret.Add(mapItem);
                foreach (KeyValuePair<string, ToolpathingStrategy> item in textTemplates.Templates)
                {
                    mapItem = new TemplateMapItem();
                    mapItem.CategorizedName = catName + " Default for " + item.Key;
                    mapItem.Category = TemplateCategory.Text;
                    mapItem.Name = item.Key;
                    mapItem.Template = item.Value;
                    ret.Add(mapItem);
                }
            }
            // Load Thread Milling. Note 1.3.1 and earlier didn't have the Thread Milling category, so the conditional is for backwards compatability
            if (threadMillingTemplates != null)
            {
                // ThreadMilling is added last. List.Find returns the first match, so when a name
                // repeats across categories, an earlier category's entry is the one found.
                string catName = CategoryName(TemplateCategory.ThreadMilling);
                TemplateMapItem mapItem = new TemplateMapItem();
                mapItem.CategorizedName = catName + " Default Template";
                mapItem.Category = TemplateCategory.ThreadMilling;
                mapItem.Name = null;
                mapItem.Template = threadMillingTemplates.CurrentStrategy;
                ret.Add(mapItem);
                foreach (KeyValuePair<string, ToolpathingStrategy> item in threadMillingTemplates.Templates)
                {
                    mapItem = new TemplateMapItem();
                    mapItem.CategorizedName = catName + " Default for " + item.Key;
                    mapItem.Category = TemplateCategory.ThreadMilling;
                    mapItem.Name = item.Key;
                    mapItem.Template = item.Value;
                    ret.Add(mapItem);
                }
            }
            return ret;
        }
        /// <summary>
        /// Builds the same entries as GetAllTemplates in the same order but leaves out the Nesting
        /// category, so a search over this list never returns a nesting strategy.
        /// </summary>
        public IList<TemplateMapItem> GetMachiningTemplates()
        {
            List<TemplateMapItem> ret = new List<TemplateMapItem>();
            if (drillTemplates != null)
            {
                string catName = CategoryName(TemplateCategory.Drills);
                TemplateMapItem mapItem = new TemplateMapItem();
                mapItem.CategorizedName = catName + " Default Template";
                mapItem.Category = TemplateCategory.Drills;
                mapItem.Name = null;
                mapItem.Template = drillTemplates.CurrentStrategy;
                ret.Add(mapItem);
                foreach (KeyValuePair<string, ToolpathingStrategy> item in drillTemplates.Templates)
                {
                    mapItem = new TemplateMapItem();
                    mapItem.CategorizedName = catName + " Default for " + item.Key;
                    mapItem.Category = TemplateCategory.Drills;
                    mapItem.Name = item.Key;
                    mapItem.Template = item.Value;
                    ret.Add(mapItem);
                }
            }
            if (fillsTemplates != null)
            {
                string catName = CategoryName(TemplateCategory.Fills);
                TemplateMapItem mapItem = new TemplateMapItem();
                mapItem.CategorizedName = catName + " Default Template";
                mapItem.Category = TemplateCategory.Fills;
                mapItem.Name = null;
                mapItem.Template = fillsTemplates.CurrentStrategy;
                ret.Add(mapItem);
                foreach (KeyValuePair<string, EngravingStrategy> item in fillsTemplates.Templates)
                {
                    mapItem = new TemplateMapItem();
                    mapItem.CategorizedName = catName + " Default for " + item.Key;
                    mapItem.Category = TemplateCategory.Fills;
                    mapItem.Name = item.Key;
                    mapItem.Template = item.Value;
                    ret.Add(mapItem);
                }
            }
            if (diamondCutTemplates != null)
            {
                string catName = CategoryName(TemplateCategory.DiamondCut);
                TemplateMapItem mapItem = new TemplateMapItem();
                mapItem.CategorizedName = catName + " Default Template";
                mapItem.Category = TemplateCategory.DiamondCut;
                mapItem.Name = null;
                mapItem.Template = diamondCutTemplates.CurrentStrategy;
                ret.Add(mapItem);
                foreach (KeyValuePair<string, EngravingStrategy> item in diamondCutTemplates.Templates)
                {
                    mapItem = new TemplateMapItem();
                    mapItem.CategorizedName = catName + " Default for " + item.Key;
                    mapItem.Category = TemplateCategory.DiamondCut;
                    mapItem.Name = item.Key;
                    mapItem.Template = item.Value;
                    ret.Add(mapItem);
                }
            }
            // Load Toolpathing. Note 1.3.1 and earlier didn't have the PlasmaOrRouting category, so the conditional is for backwards compatability
            if (toolpathingTemplates != null)
            {
                string catName = CategoryName(TemplateCategory.PlasmaOrRouting);
                TemplateMapItem mapItem = new TemplateMapItem();
                mapItem.CategorizedName = catName + " Default Template";
                mapItem.Category = TemplateCategory.PlasmaOrRouting;
                mapItem.Name = null;
                mapItem.Template = toolpathingTemplates.CurrentStrategy;
                ret.Add(mapItem);
                foreach (KeyValuePair<string, ToolpathingStrategy> item in toolpathingTemplates.Templates)
                {
                    mapItem = new TemplateMapItem();
                    mapItem.CategorizedName = catName + " Default for " + item.Key;
                    mapItem.Category = TemplateCategory.PlasmaOrRouting;
                    mapItem.Name = item.Key;
                    mapItem.Template = item.Value;
                    ret.Add(mapItem);
                }
            }
            // Load Centerline. Note 1.3.1 and earlier didn't have the Centerline category, so the conditional is for backwards compatability
            if (centrelineTemplates != null)
            {
                string catName = CategoryName(TemplateCategory.Centreline);
                TemplateMapItem mapItem = new TemplateMapItem();
                mapItem.CategorizedName = catName + " Default Template";
                mapItem.Category = TemplateCategory.Centreline;
                mapItem.Name = null;
                mapItem.Template = centrelineTemplates.CurrentStrategy;
                ret.Add(mapItem);
                foreach (KeyValuePair<string, ToolpathingStrategy> item in centrelineTemplates.Templates)
                {
                    mapItem = new TemplateMapItem();
                    mapItem.CategorizedName = catName + " Default for " + item.Key;
                    mapItem.Category = TemplateCategory.Centreline;
                    mapItem.Name = item.Key;
                    mapItem.Template = item.Value;
                    ret.Add(mapItem);
                }
            }
            // Load Text. Note 1.3.1 and earlier didn't have the Text category, so the conditional is for backwards compatability
            if (textTemplates != null)
            {
                string catName = CategoryName(TemplateCategory.Text);
                TemplateMapItem mapItem = new TemplateMapItem();
                mapItem.CategorizedName = catName + " Default Template";
                mapItem.Category = TemplateCategory.Text;
                mapItem.Name = null;
                mapItem.Template = textTemplates.CurrentStrategy;
                ret.Add(mapItem);
                foreach (KeyValuePair<string, ToolpathingStrategy> item in textTemplates.Templates)
                {
                    mapItem = new TemplateMapItem();
                    mapItem.CategorizedName = catName + " Default for " + item.Key;
                    mapItem.Category = TemplateCategory.Text;
                    mapItem.Name = item.Key;
                    mapItem.Template = item.Value;
                    ret.Add(mapItem);
                }
            }
            // Load Thread Milling. Note 1.3.1 and earlier didn't have the Thread Milling category, so the conditional is for backwards compatability
            if (threadMillingTemplates != null)
            {
                string catName = CategoryName(TemplateCategory.ThreadMilling);
                TemplateMapItem mapItem = new TemplateMapItem();
                mapItem.CategorizedName = catName + " Default Template";
                mapItem.Category = TemplateCategory.ThreadMilling;
                mapItem.Name = null;
                mapItem.Template = threadMillingTemplates.CurrentStrategy;
                ret.Add(mapItem);
                foreach (KeyValuePair<string, ToolpathingStrategy> item in threadMillingTemplates.Templates)
                {
                    mapItem = new TemplateMapItem();
                    mapItem.CategorizedName = catName + " Default for " + item.Key;
                    mapItem.Category = TemplateCategory.ThreadMilling;
                    mapItem.Name = item.Key;
                    mapItem.Template = item.Value;
                    ret.Add(mapItem);
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts the display enum to TemplateCategory by numeric value, so the returned name is
        /// that of whichever TemplateCategory member has the same number; a value with no such
        /// member reaches the default branch and throws.
        /// </summary>
        public static string CategoryName(TemplateCategoryDisplay category)
        {
            return CategoryName((TemplateCategory)category);
        }
        public static string CategoryName(TemplateCategory category)
        {
            // Each listed member maps to its enum name in upper case, for example ThreadMilling
            // becomes "THREADMILLING" and Unknown becomes "UNKNOWN"; any other integer cast to the
            // enum throws ArgumentException.
            switch (category)
            {
                case TemplateCategory.Drills:
                case TemplateCategory.PlasmaOrRouting:
                case TemplateCategory.Centreline:
                case TemplateCategory.Fills:
                case TemplateCategory.Text:
                case TemplateCategory.Nesting:
                case TemplateCategory.DiamondCut:
                case TemplateCategory.ThreadMilling:
                case TemplateCategory.Unknown:
                    return category.ToString().ToUpper();
                default:
                    throw new ArgumentException("Unknown category type", "category");
            }
        }

        /// <summary> Writes out <c>tpsm</c> as the default toolpathing templates. </summary>
        /// <param name="tpsm"> Written out as the default toolpath templates.  If <c>null</c>, an empty <see cref="ToolpathingStrategyMap"/> is written instead. </param>
        public static void SaveToolpathingTemplates(SettingsData.Toolpathing.ToolpathingStrategyMap tpsm)
        {
            // Loads the cache with message boxes suppressed, so a failed load falls back to the
            // default maps without a dialog before the new map is stored.
            if (masterTemplates == null)
            {
                LoadMasterTemplates(false);
            }
            if (masterTemplates != null)
            {
                // Replaces only this category's map, then rewrites the whole master file, so the
                // in-memory state of every other category is saved at the same time.
                masterTemplates.toolpathingTemplates = tpsm != null ? tpsm : new SettingsData.Toolpathing.ToolpathingStrategyMap();
                SaveMasterTemplates();
            }
        }
        /// <summary>
        /// Same load, replace and save sequence as SaveToolpathingTemplates, aimed at the Text map;
        /// a null argument stores an empty map.
        /// </summary>
        public static void SaveTextTemplates(SettingsData.Toolpathing.ToolpathingStrategyMap tpsm)
        {
            if (masterTemplates == null)
            {
                LoadMasterTemplates(false);
            }
            if (masterTemplates != null)
            {
                masterTemplates.textTemplates = tpsm != null ? tpsm : new SettingsData.Toolpathing.ToolpathingStrategyMap();
                SaveMasterTemplates();
            }
        }
        /// <summary>
        /// Same sequence for the drill map; a null argument stores an empty map.
        /// </summary>
        public static void SaveDrillPointTemplates(SettingsData.Toolpathing.ToolpathingStrategyMap tpsm)
        {
            if (masterTemplates == null)
            {
                LoadMasterTemplates(false);
            }
            if (masterTemplates != null)
            {
                masterTemplates.drillTemplates = tpsm != null ? tpsm : new SettingsData.Toolpathing.ToolpathingStrategyMap();
                SaveMasterTemplates();
            }
        }
        /// <summary>
        /// Same sequence for the centreline map; a null argument stores an empty map, which
        /// SaveMasterTemplates then gives a default current strategy.
        /// </summary>
        public static void SaveCentrelineTemplates(SettingsData.Toolpathing.ToolpathingStrategyMap tpsm)
        {
            if (masterTemplates == null)
            {
                LoadMasterTemplates(false);
            }
            if (masterTemplates != null)
            {
                masterTemplates.centrelineTemplates = tpsm != null ? tpsm : new SettingsData.Toolpathing.ToolpathingStrategyMap();
                SaveMasterTemplates();
            }
        }
        public static void SaveThreadMillingTemplates(SettingsData.Toolpathing.ToolpathingStrategyMap tpsm)
        {
            if (masterTemplates == null)
            {
                LoadMasterTemplates(false);
            }
            if (masterTemplates != null)
            {
                // A caller-supplied map keeps its current strategy's ThreadMilling flag as given;
                // SaveMasterTemplates sets the flag only when it has to create a missing current
                // strategy.
                masterTemplates.threadMillingTemplates = tpsm != null ? tpsm : new SettingsData.Toolpathing.ToolpathingStrategyMap();
                SaveMasterTemplates();
            }
        }
        /// <summary>
        /// Each Load helper returns the cached map itself after loading with message boxes enabled.
        /// The first call does not return until the background load has finished; later calls
        /// return the cached value at once.
        /// </summary>
        public static ToolpathingStrategyMap LoadToolpathingTemplates()
        {
            return LoadMasterTemplates().ToolpathingTemplates;
        }
        public static ToolpathingStrategyMap LoadTextTemplates()
        {
            return LoadMasterTemplates().TextTemplates;
        }
        public static ToolpathingStrategyMap LoadDrillPointTemplates()
        {
            return LoadMasterTemplates().DrillTemplates;
        }
        public static ToolpathingStrategyMap LoadCentrelineTemplates()
        {
            return LoadMasterTemplates().CentrelineTemplates;
        }
        public static ToolpathingStrategyMap LoadThreadMillingTemplates()
        {
            return LoadMasterTemplates().ThreadMillingTemplates;
        }
        /// <summary>
        /// Unlike the toolpathing Save helpers, a null map throws rather than being replaced by an
        /// empty one. The map's EngravingType decides which field it overwrites: None goes to
        /// fillsTemplates, DiamondCut to diamondCutTemplates, and any other type throws after the
        /// load but before anything is written.
        /// </summary>
        public static void SaveFillsTemplates(EngravingStrategyMap esm)
        {
            if (esm == null)
            {
                throw new ArgumentNullException();
            }
            if (masterTemplates == null)
            {
                LoadMasterTemplates(false);
            }
            if (masterTemplates != null)
            {
                switch (esm.EngravingType)
                {
                    case EngravingType.None:
                        masterTemplates.fillsTemplates = esm;
                        break;
                    case EngravingType.DiamondCut:
                        masterTemplates.diamondCutTemplates = esm;
                        break;
                    default:
                        throw new ArgumentException("Unknown engraving type", "esm");
                }
                SaveMasterTemplates();
            }
        }
        /// <summary>
        /// The parameterless overload returns the EngravingType.None slot, the fills map.
        /// </summary>
        public static EngravingStrategyMap LoadFillsTemplates()
        {
            return LoadFillsTemplates(EngravingType.None);
        }
        /// <summary>
        /// Uses the same routing as SaveFillsTemplates, so a map saved with
        /// EngravingType.DiamondCut comes back only through this overload with
        /// EngravingType.DiamondCut.
        /// </summary>
        public static EngravingStrategyMap LoadFillsTemplates(EngravingType engravingType)
        {
            switch (engravingType)
            {
                case EngravingType.None:
                    return LoadMasterTemplates().FillsTemplates;
                case EngravingType.DiamondCut:
                    return LoadMasterTemplates().DiamondCutTemplates;
                default:
                    throw new ArgumentException("Unknown engraving type", "engravingType");
            }
        }
        /// <summary>
        /// A null argument stores a bare NestingStrategyMap; SaveMasterTemplates then gives it a
        /// fresh SearchStrategy as current strategy before writing.
        /// </summary>
        public static void SaveNestingTemplates(QuataTia.NestingStrategyMap nsm)
        {
            if (masterTemplates == null)
            {
                LoadMasterTemplates(false);
            }
            if (masterTemplates != null)
            {
                masterTemplates.nestingTemplates = nsm != null ? nsm : new QuataTia.NestingStrategyMap();
                SaveMasterTemplates();
            }
        }
        /// <summary>
        /// Returns the nesting map rebuilt from the stored wrapper, or the one built from the
        /// separate nesting file when no master file existed.
        /// </summary>
        public static QuataTia.NestingStrategyMap LoadNestingTemplates()
        {
            return LoadMasterTemplates().NestingTemplates;
        }
        /// <summary> Load masterTemplates from file (showing message boxes about errors) </summary>
        public static AllTemplates LoadMasterTemplates()
        {
            // Public loads always ask for error message boxes.
            return LoadMasterTemplates(true);
        }
        /// <summary> Load masterTemplates from file (and set it to the return value) </summary>
        /// <param name="showMsgBoxOnError">Show msgboxes about ugly errors </param>
        private static AllTemplates LoadMasterTemplates(bool showMsgBoxOnError)
        {
            // The flag lives in a static field that bgw_RunWorkerCompleted reads, so the value
            // from the most recent call is the one in effect when a load finishes.
            AllTemplates.showMsgBoxOnError = showMsgBoxOnError;
            // Once the cache is set, later calls skip the worker entirely and return it.
            if (AllTemplates.masterTemplates == null)
            {
                // Prevent multiple simultaneous loads
                while (internalProcessing)
                {
                    // DoEvents lets queued messages, including a running load's completion, be
                    // processed; a call re-entered from a pumped message waits here until that
                    // load clears the flag.
                    System.Windows.Forms.Application.DoEvents();
                }

                // Set before the worker starts, so any re-entrant call reaching the loop above
                // waits for this load.
                internalProcessing = true;
                // A new worker is created for each load. Its handlers are static methods that
                // write masterTemplates directly, so the result is read from that field rather
                // than from the worker's Result.
                System.ComponentModel.BackgroundWorker bgw = new System.ComponentModel.BackgroundWorker();
                bgw.DoWork += new System.ComponentModel.DoWorkEventHandler(bgw_DoWork);
                bgw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bgw_RunWorkerCompleted);

                bgw.RunWorkerAsync(showMsgBoxOnError);

                // When this runs on the UI thread, BackgroundWorker posts RunWorkerCompleted back
                // to this thread's message queue. The loop must keep calling DoEvents, or
                // internalProcessing would never be cleared and the loop would never end.
                // Monitor.Wait releases TemplatesLockObject for up to 100 ms per pass, even when
                // the caller already holds it, so the worker can take it instead of a busy spin.
                while (internalProcessing)
                {
                    System.Windows.Forms.Application.DoEvents();
                    // Monitor.Wait requires the calling thread to own the lock, which is why it is
                    // taken here even though the wait releases it.
                    lock (AllTemplates.TemplatesLockObject)
                    {
                        System.Threading.Monitor.Wait(AllTemplates.TemplatesLockObject, 100);
                    }
                }

                // Handlers are detached once the completion handler has run, so the discarded
                // worker keeps no references to this class's handlers.
                bgw.DoWork -= bgw_DoWork;
                bgw.RunWorkerCompleted -= bgw_RunWorkerCompleted;
            }
            // After a failed load with nothing cached, the completion handler has already stored
            // default maps here before this return.
            return AllTemplates.masterTemplates;
        }

        /// <summary> Load the master templates, then clear extra whitespace off template names and remove/re-add entries into collections in all templates (to force reordering if collection is sorted) </summary>
        static void bgw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The worker holds TemplatesLockObject for the whole load, so the waiting caller's
            // lock-and-wait pass cannot re-enter until loading, trimming and any upgrade save have
            // finished.
            lock (AllTemplates.TemplatesLockObject)
            {
                // Applies the culture on the worker thread before any file is read, so parsing on
                // this thread runs under it.
                Globals.SetCulture();

                // All eight category locks are held together, in the order of these stacked
                // statements, while the cache is replaced; the trimming step below takes them
                // again one at a time.
                lock (AccessCentrelineStrategyLock)
                lock (AccessDiamondCutStrategyLock)
                lock (AccessDrillStrategyLock)
                lock (AccessFillsStrategyLock)
                lock (AccessNestingStrategyLock)
                lock (AccessTextStrategyLock)
                lock (AccessThreadMillingStrategyLock)
                lock (AccessToolpathingStrategyLock)
                {
                    // The master file's absence selects migration: the instance is assembled from
                    // the separate per-category files, and each loader returns an empty or default
                    // map when its file is missing or unreadable.
                    if (!System.IO.File.Exists(Globals.GetFullPath(Globals.TemplateFile)))
                    {
                        //Load MasterTemplate from text file if availible(pre 1.3.1), else load default ones
                        AllTemplates migrated = new AllTemplates();
                        migrated.DrillTemplates = LoadTemplateFile(Globals.GetFullPath(Globals.DrillFile));
                        migrated.FillsTemplates = LoadEngraveTemplateFile(Globals.GetFullPath(Globals.FillFile));
                        migrated.NestingTemplates = LoadNestingTemplatesFile(Globals.GetFullPath(Globals.NestingFile));
                        migrated.TextTemplates = LoadTemplateFile(Globals.GetFullPath(Globals.TextFile));
                        // Toolpathing prefers the SOAP ToolPathingFile; only when that is missing
                        // is OldTemplateFile parsed with the legacy reader, and with neither file
                        // the map starts empty.
                        if (!System.IO.File.Exists(Globals.GetFullPath(Globals.ToolPathingFile)))
                        {
                            //See if we have serialized templates to load from
                            string toolpath = Globals.GetFullPath(Globals.OldTemplateFile);
                            if (System.IO.File.Exists(toolpath))
                            {

                                migrated.ToolpathingTemplates = SettingsData.Toolpathing.Legacy.ToolShopReader_Pre_1_4_1.Parse_Pre_1_4_0(toolpath);
                            }
                            else
                            {
                                migrated.ToolpathingTemplates = new ToolpathingStrategyMap();
                            }
                        }
                        else
                        {
                            //Load from binary SoapFormatted file
                            migrated.ToolpathingTemplates = LoadTemplateFile(Globals.GetFullPath(Globals.ToolPathingFile));
                        }

                        // Categories with no separate file start from defaults. The null checks
                        // keep any current strategy the constructors may already set.
                        migrated.CentrelineTemplates = new ToolpathingStrategyMap();
                        if (migrated.CentrelineTemplates.CurrentStrategy == null)
                        {
                            migrated.CentrelineTemplates.CurrentStrategy = new ToolpathingStrategy();
                        }
                        migrated.ThreadMillingTemplates = new ToolpathingStrategyMap();
                        if (migrated.ThreadMillingTemplates.CurrentStrategy == null)
                        {
                            migrated.ThreadMillingTemplates.CurrentStrategy = new ToolpathingStrategy();
                            // The thread-milling default strategy is flagged as thread milling, as
                            // in every other place this class creates it.
                            migrated.ThreadMillingTemplates.CurrentStrategy.ThreadMilling = true;
                        }
                        migrated.DiamondCutTemplates = new EngravingStrategyMap();
                        // Tagged DiamondCut so the map's EngravingType matches the slot it
                        // occupies under the routing in SaveFillsTemplates.
                        migrated.DiamondCutTemplates.EngravingType = EngravingType.DiamondCut;
                        if (migrated.DiamondCutTemplates.CurrentStrategy == null)
                        {
                            migrated.DiamondCutTemplates.CurrentStrategy = new EngravingStrategy();
                        }
                        // The migrated instance becomes the cache only after every category is
                        // built. The master file is not written here; it is written by the upgrade
                        // step below while that setting is still false, or by the next Save call.
                        masterTemplates = migrated;
                    }
                    else
                    {
                        // Load master file
                        using (FileStream fs = System.IO.File.Open(Globals.GetFullPath(Globals.TemplateFile), System.IO.FileMode.Open))
                        using (BufferedStream bufferStream = new BufferedStream(fs))
                        {
                            // Deserializing runs the OnDeserialized callback, which rebuilds the
                            // nesting templates from their wrapper and fills any category the file
                            // lacks; the binder is set first so it takes part in resolving stored
                            // type names.
                            System.Runtime.Serialization.Formatters.Soap.SoapFormatter bf = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
                            bf.Binder = new GenericArtSerializationBinder();
                            // A missing or malformed file throws out of DoWork; BackgroundWorker
                            // hands that exception to bgw_RunWorkerCompleted as e.Error, and this
                            // assignment does not happen.
                            masterTemplates = (AllTemplates)bf.Deserialize(bufferStream);
                        }
                    }
                }

                //clean up collections (whitespace extra at end for proper ordering and removal/addition for sorting if sorted collection)
                if (masterTemplates != null)
                {
                    // Each category's keys are trimmed under that category's own lock. The loop
                    // walks a copied list, so removing and re-adding keys does not disturb the
                    // enumeration. Example: key "Steel  " is removed and re-added as "Steel"; if
                    // "Steel" already exists, the padded entry is dropped and the existing one
                    // kept.
                    lock (AccessCentrelineStrategyLock)
                    {
                        if (masterTemplates.centrelineTemplates != null && masterTemplates.centrelineTemplates.Templates != null)
                        {
                            foreach (KeyValuePair<string, ToolpathingStrategy> item in new List<KeyValuePair<string, ToolpathingStrategy>>(masterTemplates.centrelineTemplates.Templates))
                            {
                                // A null key becomes the empty string, differs from item.Key and
                                // so goes through the remove-and-re-add path.
                                string key = item.Key != null ? item.Key.Trim() : string.Empty;
                                if (key != item.Key)
                                {
                                    //remove and if keyvalue not there add again
                                    masterTemplates.centrelineTemplates.Templates.Remove(item.Key);
                                    if (!masterTemplates.centrelineTemplates.Templates.ContainsKey(key))
                                    {
                                        masterTemplates.centrelineTemplates.Templates.Add(key, item.Value);
                                    }
                                }
                            }
                        }
                    }
                    // Same trimming for the diamond-cut map, whose values are EngravingStrategy.
                    lock (AccessDiamondCutStrategyLock)
                    {
                        if (masterTemplates.diamondCutTemplates != null && masterTemplates.diamondCutTemplates.Templates != null)
                        {
                            foreach (KeyValuePair<string, EngravingStrategy> item in new List<KeyValuePair<string, EngravingStrategy>>(masterTemplates.diamondCutTemplates.Templates))
                            {
                                string key = item.Key != null ? item.Key.Trim() : string.Empty;
                                if (key != item.Key)
                                {
                                    //remove and if keyvalue not there add again
                                    masterTemplates.diamondCutTemplates.Templates.Remove(item.Key);
                                    if (!masterTemplates.diamondCutTemplates.Templates.ContainsKey(key))
                                    {
                                        masterTemplates.diamondCutTemplates.Templates.Add(key, item.Value);
                                    }
                                }
                            }
                        }
                    }
                    // Same trimming for the drill map.
                    lock (AccessDrillStrategyLock)
                    {
                        if (masterTemplates.drillTemplates != null && masterTemplates.drillTemplates.Templates != null)
                        {
                            foreach (KeyValuePair<string, ToolpathingStrategy> item in new List<KeyValuePair<string, ToolpathingStrategy>>(masterTemplates.drillTemplates.Templates))
                            {
                                string key = item.Key != null ? item.Key.Trim() : string.Empty;
                                if (key != item.Key)
                                {
                                    //remove and if keyvalue not there add again
                                    masterTemplates.drillTemplates.Templates.Remove(item.Key);
                                    if (!masterTemplates.drillTemplates.Templates.ContainsKey(key))
                                    {
                                        masterTemplates.drillTemplates.Templates.Add(key, item.Value);
                                    }
                                }
                            }
                        }
                    }
                    // Same trimming for the fills map.
                    lock (AccessFillsStrategyLock)
                    {
                        if (masterTemplates.fillsTemplates != null && masterTemplates.fillsTemplates.Templates != null)
                        {
                            foreach (KeyValuePair<string, EngravingStrategy> item in new List<KeyValuePair<string, EngravingStrategy>>(masterTemplates.fillsTemplates.Templates))
                            {
                                string key = item.Key != null ? item.Key.Trim() : string.Empty;
                                if (key != item.Key)
                                {
                                    //remove and if keyvalue not there add again
                                    masterTemplates.fillsTemplates.Templates.Remove(item.Key);
                                    if (!masterTemplates.fillsTemplates.Templates.ContainsKey(key))
                                    {
                                        masterTemplates.fillsTemplates.Templates.Add(key, item.Value);
                                    }
                                }
                            }
                        }
                    }
                    // Nesting keys live in Strategies rather than Templates but are trimmed the
                    // same way.
                    lock (AccessNestingStrategyLock)
                    {
                        if (masterTemplates.nestingTemplates != null && masterTemplates.nestingTemplates.Strategies != null)
                        {
                            foreach (KeyValuePair<string, QuataTia.SearchStrategy> item in new List<KeyValuePair<string, QuataTia.SearchStrategy>>(masterTemplates.nestingTemplates.Strategies))
                            {
                                string key = item.Key != null ? item.Key.Trim() : string.Empty;
                                if (key != item.Key)
                                {
                                    //remove and if keyvalue not there add again
                                    masterTemplates.nestingTemplates.Strategies.Remove(item.Key);
                                    if (!masterTemplates.nestingTemplates.Strategies.ContainsKey(key))
                                    {
                                        masterTemplates.nestingTemplates.Strategies.Add(key, item.Value);
                                    }
                                }
                            }
                            // While the upgrade setting is false, the current nesting strategy is
                            // replaced by a new SearchStrategy built by passing the old one to its
                            // constructor. This sits inside the Strategies null check, so it is
                            // skipped when Strategies is null.
                            if (! SettingsData.Properties.Settings.Default.Upgrade2014_09_16Installed_RailCutPathClearance)
                            {
                                //Add in 1.4.2 "file" version 1.4.2, because it fixes the fact that the Cage Path Clearancea did not
                                //align the output curves to account for the rail cut lead in.  This update also affects whether geometry 
                                //will be considered on a valid nesting surface.  Adding a pattern that is too close to the board edge will 
                                //likely cause an invalid nesting setup.

                                if (masterTemplates.nestingTemplates.CurrentStrategy != null)
                                    masterTemplates.nestingTemplates.CurrentStrategy = new QuataTia.SearchStrategy(masterTemplates.nestingTemplates.CurrentStrategy);
                            }
                        }
                    }
                    // Same trimming for the text map.
                    lock (AccessTextStrategyLock)
                    {
                        if (masterTemplates.textTemplates != null && masterTemplates.textTemplates.Templates != null)
                        {
                            foreach (KeyValuePair<string, ToolpathingStrategy> item in new List<KeyValuePair<string, ToolpathingStrategy>>(masterTemplates.textTemplates.Templates))
                            {
                                string key = item.Key != null ? item.Key.Trim() : string.Empty;
                                if (key != item.Key)
                                {
                                    //remove and if keyvalue not there add again
                                    masterTemplates.textTemplates.Templates.Remove(item.Key);
                                    if (!masterTemplates.textTemplates.Templates.ContainsKey(key))
                                    {
                                        masterTemplates.textTemplates.Templates.Add(key, item.Value);
                                    }
                                }
                            }
                        }
                    }
                    // Same trimming for the thread-milling map.
                    lock (AccessThreadMillingStrategyLock)
                    {
                        if (masterTemplates.threadMillingTemplates != null && masterTemplates.threadMillingTemplates.Templates != null)
                        {
                            foreach (KeyValuePair<string, ToolpathingStrategy> item in new List<KeyValuePair<string, ToolpathingStrategy>>(masterTemplates.threadMillingTemplates.Templates))
                            {
                                string key = item.Key != null ? item.Key.Trim() : string.Empty;
                                if (key != item.Key)
                                {
                                    //remove and if keyvalue not there add again
                                    masterTemplates.threadMillingTemplates.Templates.Remove(item.Key);
                                    if (!masterTemplates.threadMillingTemplates.Templates.ContainsKey(key))
                                    {
                                        masterTemplates.threadMillingTemplates.Templates.Add(key, item.Value);
                                    }
                                }
                            }
                        }
                    }
                    // Same trimming for the toolpathing map.
                    lock (AccessToolpathingStrategyLock)
                    {
                        if (masterTemplates.toolpathingTemplates != null && masterTemplates.toolpathingTemplates.Templates != null)
                        {
                            foreach (KeyValuePair<string, ToolpathingStrategy> item in new List<KeyValuePair<string, ToolpathingStrategy>>(masterTemplates.toolpathingTemplates.Templates))
                            {
                                string key = item.Key != null ? item.Key.Trim() : string.Empty;
                                if (key != item.Key)
                                {
                                    //remove and if keyvalue not there add again
                                    masterTemplates.toolpathingTemplates.Templates.Remove(item.Key);
                                    if (!masterTemplates.toolpathingTemplates.Templates.ContainsKey(key))
                                    {
                                        masterTemplates.toolpathingTemplates.Templates.Add(key, item.Value);
                                    }
                                }
                            }
                        }
                    }
                }

                // While the setting is false, the loaded templates are written back and only then
                // is the setting stored as true, so this rewrite and the nesting rebuild above
                // happen once per settings store. If the save throws, DoWork ends before the
                // setting changes and the step runs again on a later load.
                if (! SettingsData.Properties.Settings.Default.Upgrade2014_09_16Installed_RailCutPathClearance)
                {
                    //If not save and set Setting
                    SaveMasterTemplates();
                    SettingsData.Properties.Settings.Default.Upgrade2014_09_16Installed_RailCutPathClearance = true;
                    SettingsData.Properties.Settings.Default.Save();
                }
            }
        }

        /// <summary> If loading failed, fall back to default templates and report the error. </summary>
        static void bgw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Takes TemplatesLockObject so installing defaults and clearing internalProcessing
            // cannot interleave with the loading thread's lock-and-wait pass.
            lock (AllTemplates.TemplatesLockObject)
            {
                // Defaults are installed only on error and only when nothing was cached. If the
                // worker had already assigned masterTemplates before failing, for example during
                // the upgrade save, that instance is kept and only the message is shown.
                if (e.Error != null)
                {
                    if (masterTemplates == null)
                    {
                        //In case of error(or deserialization failure) use some defaults
                        masterTemplates = new AllTemplates();
                        lock (masterTemplates)
                        {
                            masterTemplates.centrelineTemplates = new ToolpathingStrategyMap();
                            if (masterTemplates.centrelineTemplates.CurrentStrategy == null)
                            {
                                masterTemplates.centrelineTemplates.CurrentStrategy = new ToolpathingStrategy();
                            }
                            masterTemplates.drillTemplates = new ToolpathingStrategyMap();
                            if (masterTemplates.drillTemplates.CurrentStrategy == null)
                            {
                                masterTemplates.drillTemplates.CurrentStrategy = new ToolpathingStrategy();
                            }
                            masterTemplates.fillsTemplates = new EngravingStrategyMap();
                            // Fills is explicitly tagged None and diamond cut DiamondCut below,
                            // matching the routing in SaveFillsTemplates and LoadFillsTemplates.
                            masterTemplates.fillsTemplates.EngravingType = EngravingType.None;
                            if (masterTemplates.fillsTemplates.CurrentStrategy == null)
                            {
                                masterTemplates.fillsTemplates.CurrentStrategy = new EngravingStrategy();
                            }
                            masterTemplates.nestingTemplates = new QuataTia.NestingStrategyMap();
                            if (masterTemplates.nestingTemplates.CurrentStrategy == null)
                            {
                                masterTemplates.nestingTemplates.CurrentStrategy = new QuataTia.SearchStrategy();
                            }
                            masterTemplates.textTemplates = new ToolpathingStrategyMap();
                            if (masterTemplates.textTemplates.CurrentStrategy == null)
                            {
                                masterTemplates.textTemplates.CurrentStrategy = new ToolpathingStrategy();
                            }
                            masterTemplates.threadMillingTemplates = new ToolpathingStrategyMap();
                            if (masterTemplates.threadMillingTemplates.CurrentStrategy == null)
                            {
                                masterTemplates.threadMillingTemplates.CurrentStrategy = new ToolpathingStrategy();
                                masterTemplates.threadMillingTemplates.CurrentStrategy.ThreadMilling = true;
                            }
                            masterTemplates.toolpathingTemplates = new ToolpathingStrategyMap();
                            if (masterTemplates.toolpathingTemplates.CurrentStrategy == null)
                            {
                                masterTemplates.toolpathingTemplates.CurrentStrategy = new ToolpathingStrategy();
                            }
                            masterTemplates.diamondCutTemplates = new EngravingStrategyMap();
                            masterTemplates.diamondCutTemplates.EngravingType = EngravingType.DiamondCut;
                            if (masterTemplates.diamondCutTemplates.CurrentStrategy == null)
                            {
                                masterTemplates.diamondCutTemplates.CurrentStrategy = new EngravingStrategy();
                            }
                        }
                    }
                    // The flag holds whatever the latest LoadMasterTemplates call set, so loads
                    // started by the per-category Save helpers fail without a dialog. The message
                    // joins resource text with the exception's type name and message.
                    if (showMsgBoxOnError)
                    {
                        ArtMessageBox.MessageBoxEx.Show(
                            Globals.MdiParent,
                            Resources.Errors.FailedToLoadTemplates +
                                e.Error.GetType().Name +
                                Resources.Errors.ErrorSuffix +
                                Environment.NewLine +
                                e.Error.Message,
                            Resources.Errors.LoadTemplatesFailed,
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
                // Cleared on success and failure alike; this is the signal that ends the waiting
                // loop in LoadMasterTemplates.
                internalProcessing = false;
            }
        }

        /// <summary>
        /// Static state shared by every load: internalProcessing is true from just before the
        /// worker starts until the completion handler ends, and showMsgBoxOnError carries the
        /// caller's choice to that handler. Being static, neither is part of the serialized data.
        /// </summary>
        [OptionalField]
        private static bool internalProcessing = false;
        [OptionalField]
        private static bool showMsgBoxOnError = false;

        /// <summary> Write out the data in AllTemplates to the master template file. </summary>
        public static void SaveMasterTemplates()
        {
            // A save before any load first loads with message boxes enabled, unlike the
            // per-category Save helpers, which load with them suppressed.
            if (masterTemplates == null)
            {
                LoadMasterTemplates();
            }
            if (masterTemplates != null)
            {
                // Initialize legacy Templates if not already
                if (masterTemplates.CentrelineTemplates == null)
                {
                    // Each category is checked in two steps, map then current strategy, so a map
                    // read without a current strategy also gets one; after this block no category
                    // map or current strategy in the cache is null.
                    masterTemplates.CentrelineTemplates = new ToolpathingStrategyMap();
                }
                if (masterTemplates.CentrelineTemplates.CurrentStrategy == null)
                {
                    masterTemplates.CentrelineTemplates.CurrentStrategy = new ToolpathingStrategy();
                }
                if (masterTemplates.DrillTemplates == null)
                {
                    masterTemplates.DrillTemplates = new ToolpathingStrategyMap();
                }
                if (masterTemplates.DrillTemplates.CurrentStrategy == null)
                {
                    masterTemplates.DrillTemplates.CurrentStrategy = new ToolpathingStrategy();
                }
                // Only a newly created fills map is tagged EngravingType.None; an existing map
                // keeps whatever type it carries.
                if (masterTemplates.FillsTemplates == null)
                {
                    masterTemplates.FillsTemplates = new EngravingStrategyMap();
                    masterTemplates.FillsTemplates.EngravingType = EngravingType.None;
                }
                if (masterTemplates.FillsTemplates.CurrentStrategy == null)
                {
                    masterTemplates.FillsTemplates.CurrentStrategy = new EngravingStrategy();
                }
                if (masterTemplates.NestingTemplates == null)
                {
                    masterTemplates.NestingTemplates = new QuataTia.NestingStrategyMap();
                }
                if (masterTemplates.NestingTemplates.CurrentStrategy == null)
                {
                    masterTemplates.NestingTemplates.CurrentStrategy = new QuataTia.SearchStrategy();
                }
                if (masterTemplates.TextTemplates == null)
                {
                    masterTemplates.TextTemplates = new ToolpathingStrategyMap();
                }
                if (masterTemplates.TextTemplates.CurrentStrategy == null)
                {
                    masterTemplates.TextTemplates.CurrentStrategy = new ToolpathingStrategy();
                }
                if (masterTemplates.ThreadMillingTemplates == null)
                {
                    masterTemplates.ThreadMillingTemplates = new ToolpathingStrategyMap();
                }
                // A thread-milling strategy created here gets the ThreadMilling flag; an existing
                // one is left unchanged.
                if (masterTemplates.ThreadMillingTemplates.CurrentStrategy == null)
                {
                    masterTemplates.ThreadMillingTemplates.CurrentStrategy = new ToolpathingStrategy();
                    masterTemplates.ThreadMillingTemplates.CurrentStrategy.ThreadMilling = true;
                }
                if (masterTemplates.ToolpathingTemplates == null)
                {
                    masterTemplates.ToolpathingTemplates = new ToolpathingStrategyMap();
                }
                if (masterTemplates.ToolpathingTemplates.CurrentStrategy == null)
                {
                    masterTemplates.ToolpathingTemplates.CurrentStrategy = new ToolpathingStrategy();
                }
                // Only a newly created diamond-cut map is tagged EngravingType.DiamondCut here.
                if (masterTemplates.DiamondCutTemplates == null)
                {
                    masterTemplates.DiamondCutTemplates = new EngravingStrategyMap();
                    masterTemplates.DiamondCutTemplates.EngravingType = EngravingType.DiamondCut;
                }
                if (masterTemplates.DiamondCutTemplates.CurrentStrategy == null)
                {
                    masterTemplates.DiamondCutTemplates.CurrentStrategy = new EngravingStrategy();
                }

                // Save master file
                using (FileStream fs = File.Open(Globals.GetFullPath(Globals.TemplateFile), System.IO.FileMode.Create))
                {
                    // FileMode.Create overwrites any existing master file. Serializing triggers
                    // the OnSerializing callback, which copies the nesting templates into
                    // nestingTemplatesSaveFormat, since nestingTemplates itself is not serialized.
                    System.Runtime.Serialization.Formatters.Soap.SoapFormatter b = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
                    b.Serialize(fs, masterTemplates);
                }
            }
        }

        #endregion // Public Methods

        #region Private Methods
        /// <summary>
        ///     This function loads in the templates for the toolpathing strategy.
        /// </summary>
        static private ToolpathingStrategyMap LoadTemplateFile(string path)
        {
            // A missing file is not an error; the caller gets an empty map.
            if (!File.Exists(path)) { return new ToolpathingStrategyMap(); }
            try
            {
                object savedData;
                using (FileStream fileStream = File.Open(path, FileMode.Open))
                {
                    System.Runtime.Serialization.Formatters.Soap.SoapFormatter sf = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
                    sf.Binder = new GenericArtSerializationBinder();
                    savedData = sf.Deserialize(fileStream);
                }
                // The file may hold either a ToolpathingStrategyMap or a Hashtable in an older
                // layout, which the legacy reader converts; any other object type falls through to
                // an empty map.
                ToolpathingStrategyMap tpsPtrToLoad = savedData as ToolpathingStrategyMap;
                if (tpsPtrToLoad != null) { return tpsPtrToLoad; }
                else
                {
                    Hashtable savedTemplatesMap = savedData as Hashtable;
                    if (savedTemplatesMap != null)
                    {
                        // An InvalidCastException from the legacy parse is swallowed and gives an
                        // empty map; IO and serialization errors do the same, while other
                        // exception types propagate and, during loading, reach
                        // bgw_RunWorkerCompleted as e.Error.
                        try { return SettingsData.Toolpathing.Legacy.ToolShopReader_Pre_1_4_1.ParseStrategies(savedTemplatesMap); }
                        catch (InvalidCastException) { }
                    }
                }
            }
            catch (IOException) { }
            catch (System.Runtime.Serialization.SerializationException) { }
            return new ToolpathingStrategyMap();
        }
        /// <summary>
        /// Same approach as LoadTemplateFile for engraving maps, without the Hashtable form:
        /// anything other than an EngravingStrategyMap, or an IO or serialization error, yields a
        /// new map from the parameterless constructor.
        /// </summary>
        static private EngravingStrategyMap LoadEngraveTemplateFile(string path)
        {
            if (!File.Exists(path)) { return new EngravingStrategyMap(); }
            try
            {
                object savedData;
                using (FileStream fileStream = File.Open(path, FileMode.Open))
                {
                    System.Runtime.Serialization.Formatters.Soap.SoapFormatter sf = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
                    sf.Binder = new GenericArtSerializationBinder();
                    savedData = sf.Deserialize(fileStream);
                }
                EngravingStrategyMap tpsPtrToLoad = savedData as EngravingStrategyMap;
                if (tpsPtrToLoad != null) { return tpsPtrToLoad; }
            }
            catch (IOException) { }
            catch (System.Runtime.Serialization.SerializationException) { }
            return new EngravingStrategyMap();
        }
        static private QuataTia.NestingStrategyMap LoadNestingTemplatesFile(string path)
        {
            // Every path returns a map with a non-null Strategies dictionary; the missing-file and
            // error paths also give it a fresh SearchStrategy as current strategy.
            if (File.Exists(path) == false)
            {
                QuataTia.NestingStrategyMap ret = new QuataTia.NestingStrategyMap();
                ret.CurrentStrategy = new QuataTia.SearchStrategy();
                ret.Strategies = new Dictionary<string, QuataTia.SearchStrategy>();
                return ret;
            }
            try
            {
                // The separate nesting file is read through the SearchStrategyTemplates_1_4_0
                // type, then its current strategy and entries are copied into a new
                // NestingStrategyMap; that current strategy may be null if the file held none.
                QuataTia.SaveFileTypes.SearchStrategyTemplates_1_4_0 templatesManager = (QuataTia.SaveFileTypes.SearchStrategyTemplates_1_4_0.DeSerialize(path));
                QuataTia.NestingStrategyMap ret = new QuataTia.NestingStrategyMap();
                ret.CurrentStrategy = templatesManager.CurrentStrategy;
                ret.Strategies = new Dictionary<string, QuataTia.SearchStrategy>();
                // Entries are added as whole pairs through the dictionary's ICollection interface,
                // which stores each pair under its key.
                foreach (KeyValuePair<string, QuataTia.SearchStrategy> nss in templatesManager.Templates)
                {
                    ((ICollection<KeyValuePair<string, QuataTia.SearchStrategy>>)ret.Strategies).Add(nss);
                }

                return ret;
            }
            //If we encounter any errors, default to an empty set
            catch (IOException) { }
            catch (System.Runtime.Serialization.SerializationException) { }
            QuataTia.NestingStrategyMap result = new QuataTia.NestingStrategyMap();
            result.CurrentStrategy = new QuataTia.SearchStrategy();
            result.Strategies = new Dictionary<string, QuataTia.SearchStrategy>();
            return result;
        }
        #endregion // Private Methods
        /// <summary> Stores the nesting templates in the 1.4.0 save format before serializing. </summary>
        [OnSerializing]
        void UpdateTemplateForFileFormatVersion_1_4_0(System.Runtime.Serialization.StreamingContext context)
        {
            // Because nestingTemplates is NonSerialized, this wrapper is the only form in which
            // nesting templates reach the file, and it is rebuilt on every save so it reflects the
            // current map.
            nestingTemplatesSaveFormat = new QuataTia.SaveFileTypes.SearchStrategyTemplates_1_4_0(nestingTemplates);
        }
        /// <summary> Updates master templates that come from an older file version (1.4.0 introduced strategy type specific strategy maps) </summary>
        [OnDeserialized]
        void UpdateFromFileFormatVersion_1_4_0(System.Runtime.Serialization.StreamingContext context)
        {
            //If we had an old template save format, load templates data.
            if (nestingTemplatesSaveFormat != null)
            {
                // The wrapper's current strategy and entries are copied into a new map, with a
                // null current strategy replaced by a default SearchStrategy.
                nestingTemplates = new QuataTia.NestingStrategyMap();
                nestingTemplates.CurrentStrategy = nestingTemplatesSaveFormat.CurrentStrategy;
                if (nestingTemplates.CurrentStrategy == null)
                    nestingTemplates.CurrentStrategy = new QuataTia.SearchStrategy();
                nestingTemplates.Strategies = new Dictionary<string, QuataTia.SearchStrategy>();
                foreach (KeyValuePair<string, QuataTia.SearchStrategy> item in nestingTemplatesSaveFormat.Templates)
                {
                    // Entries go through Add, so a duplicate key in the stored entries would raise
                    // ArgumentException out of deserialization.
                    nestingTemplates.Strategies.Add(item.Key, item.Value);
                }

                // Dropping the wrapper leaves nestingTemplates as the only in-memory copy until
                // the next save recreates it.
                nestingTemplatesSaveFormat = null;
            }

            // Categories the file lacks are created with defaults, so every category map is
            // non-null once deserialization completes.
            if (centrelineTemplates == null)
            {
                centrelineTemplates = new ToolpathingStrategyMap();
                if (centrelineTemplates.CurrentStrategy == null)
                {
                    centrelineTemplates.CurrentStrategy = new ToolpathingStrategy();
                }
            }
            // The diamond-cut default gets its EngravingType but no current strategy here;
            // SaveMasterTemplates adds one before the next write.
            if (diamondCutTemplates == null)
            {
                diamondCutTemplates = new EngravingStrategyMap();
                diamondCutTemplates.EngravingType = EngravingType.DiamondCut;
            }
            if (drillTemplates == null)
            {
                drillTemplates = new ToolpathingStrategyMap();
                if (drillTemplates.CurrentStrategy == null)
                {
                    drillTemplates.CurrentStrategy = new ToolpathingStrategy();
                }
            }
            if (fillsTemplates == null)
            {
                fillsTemplates = new EngravingStrategyMap();
                if (fillsTemplates.CurrentStrategy == null)
                {
                    fillsTemplates.CurrentStrategy = new EngravingStrategy();
                }
            }

            // Reached when the file carried no nesting wrapper at all.
            if (nestingTemplates == null)
            {
                nestingTemplates = new QuataTia.NestingStrategyMap();
                if (nestingTemplates.CurrentStrategy == null)
                {
                    nestingTemplates.CurrentStrategy = new QuataTia.SearchStrategy();
                }
            }
            if (textTemplates == null)
            {
                textTemplates = new ToolpathingStrategyMap();
                if (textTemplates.CurrentStrategy == null)
                {
                    textTemplates.CurrentStrategy = new ToolpathingStrategy();
                }
            }
            if (threadMillingTemplates == null)
            {
                threadMillingTemplates = new ToolpathingStrategyMap();
                if (threadMillingTemplates.CurrentStrategy == null)
                {
                    threadMillingTemplates.CurrentStrategy = new ToolpathingStrategy();
                }
                // This sits outside the inner null check, so ThreadMilling is set even when the
                // map's constructor already supplied a current strategy.
                threadMillingTemplates.CurrentStrategy.ThreadMilling = true;
            }
            if (toolpathingTemplates == null)
            {
                toolpathingTemplates = new ToolpathingStrategyMap();
                if (toolpathingTemplates.CurrentStrategy == null)
                {
                    toolpathingTemplates.CurrentStrategy = new ToolpathingStrategy();
                }
            }
        }
    }
}
