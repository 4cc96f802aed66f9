/*
 * Builds strategies in three ways (copying another strategy, from tool defaults, or from
 * serialized data) and writes them through ISerializable. Writing flattens each tool and parameter
 * object into entries named by a prefix plus a property name. Reading reverses this: it matches
 * the prefix and sets each property by reflection, converting through TypeDescriptor when the
 * types differ. Lead-in, lead-out and cleanup values are restored in the constructor, but the
 * tools are only rebuilt in DeserializeTools on the first tool read; that method looks up the
 * saved changer numbers in the tool changer and records tools that cannot be rebuilt in
 * Globals.MissingTools.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Reflection;
using CaldaRen.CustomTypeConverters;

namespace SettingsData.Toolpathing
{
    public partial class ToolpathingStrategy : ISerializable, INotifyPropertyChanging
	{
        #region Construction

        public ToolpathingStrategy(){}

        public ToolpathingStrategy(ToolpathingStrategy other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }

            // Copies go through the public setters, so nested forwarding and tool event wiring are
            // set up on this instance's own objects.
            HasPrePiercing = other.HasPrePiercing;

            // copy cutting parameters
            OpenContourOffset = other.OpenContourOffset;

            // copy toolpaths
            ToolpathOpenContours = other.ToolpathOpenContours;

			TextToolPathing = other.TextToolPathing;
			DrillPointToolPathing = other.DrillPointToolPathing;
			CentreLineEngraving = other.CentreLineEngraving;

            // Reading other.MainTool may first run the other strategy's pending tool rebuild.
            if (other.MainTool != null)
            {
                // The tool is duplicated rather than shared, so handlers attach to this strategy's
                // own instance and do not react to changes in the other.
                MainTool = ToolTypeBuilder.Duplicate(other.MainTool);
            }
            // Set after the tool, through the setter; a value equal to the current field returns
            // early.
            MainToolChangerNumber = other.MainToolChangerNumber;

            if (other.PrepiercingTool != null)
            {
                PrepiercingTool = ToolTypeBuilder.Duplicate(other.PrepiercingTool);
            }
            PrepiercingToolChangerNumber = other.PrepiercingToolChangerNumber;

            // If other has no lead-in, lead-out or cleanup object, this copy keeps its own: null
            // lead-in and lead-out, and the cleanup instance from the field initializer.
            if (other.Leadin != null)
            {
                Leadin = new LeadinParameters(other.Leadin);
            }

            if (other.Leadout != null)
            {
                Leadout = new LeadoutParameters(other.Leadout);
            }

            if (other.CleanupPassParameters != null)
            {
                CleanupPassParameters = new CleanupPassParameters(other.cleanupParams);
            }

            HasInlay = other.HasInlay;
            InlayChamferRadius = other.InlayChamferRadius;
            InlayOverlap = other.InlayOverlap;
        }

        public ToolpathingStrategy(ToolDefaults defaults)
        {
            if (defaults == null)
            {
                throw new ArgumentNullException("defaults");
            }

            HasPrePiercing = false;

            // copy cutting parameters
            OpenContourOffset = ToolpathOffset.Centre;

            // copy toolpaths
            ToolpathOpenContours = true;


            // Both tools come from the same defaults; the boolean argument is false for the main
            // tool and true for the pre-piercing tool.
            MainTool = ToolTypeBuilder.GenerateTool(defaults, false);

            PrepiercingTool = ToolTypeBuilder.GenerateTool(defaults, true);

            bool foundNumber = false;
            int number = -1;
            // Parameters and NormalDefaults are read in parallel by index. Example: if index 2 is
            // named "Tool Number" and NormalDefaults[2] holds a boxed int 7, both changer numbers
            // become 7; a non-int or null value there is skipped.
            for (int i = 0; i < defaults.Parameters.Count; i++)
            {
                if (defaults.Parameters[i].Name == "Tool Number" &&
                    defaults.NormalDefaults[i] != null &&
                    defaults.NormalDefaults[i].GetType() == typeof(int))
                {
                    foundNumber = true;
                    number = (int)defaults.NormalDefaults[i];
                    break;
                }
            }
            if (foundNumber)
            {
                // The fields are written directly, bypassing the setters, so no veto or change
                // event runs.
                mainToolChangerNumber = number;
                prepiercingToolChangerNumber = number;
            }
            else
            {
                // Throws after both tools have been generated, so defaults without an int tool
                // number cannot produce a strategy.
                throw new InvalidOperationException("Tool does not have a number");
            }

            Leadin = new LeadinParameters();
            Leadout = new LeadoutParameters();

        }
        #endregion

        #region ISerializable

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            #region Deserialization Start Up

            // send the previously serialized information
            // while the tools are still awaiting deserialization
            if (needsDeserialization)
            {
                // The entries go out exactly as they were read, including tool entries not yet
                // turned into objects; fields changed since loading are not written in this
                // branch.
                foreach (SerializationEntry entry in this.serializedData)
                {
                    info.AddValue(entry.Name, entry.Value);
                }

                return;
            }

            #endregion

            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            #region Tool Parameters

            // These names must match the ones the deserialization constructor reads; renaming
            // either side stops those values from loading.
            info.AddValue("_hasPrePiercing", _hasPrePiercing);

            info.AddValue("_toolpathOpenContours", _toolpathOpenContours);

            info.AddValue("_openContourOffset", this._openContourOffset);

			info.AddValue("textToolPathing", this.textToolPathing);
			info.AddValue("drillPointToolPathing", this.drillPointToolPathing);
            info.AddValue("centrelineEngraving", this.centrelineEngraving);
            
            info.AddValue("mainToolChangerNumber", mainToolChangerNumber);
            info.AddValue("prepiercingToolChangerNumber", prepiercingToolChangerNumber);

            info.AddValue("inlay", this.inlay);
            info.AddValue("inlayChamferRadius", this.inlayChamferRadius);
            info.AddValue("inlayOverlap", this.inlayOverlap);

            #region add the tool parameters

            // Each public property of the tool's runtime type is read by invoking its getter and
            // stored under the prefix plus the property name, so the set of entries depends on the
            // tool type.
            if (mainTool != null)
            {
                foreach (PropertyInfo prop in mainTool.GetType().GetProperties())
                {
                    info.AddValue(ToolpathingStrategy.mainToolPrefix + prop.Name, prop.GetGetMethod().Invoke(mainTool, new object[] { }));
                }
            }

            if (prepiercingTool != null)
            {
                foreach (PropertyInfo prop in prepiercingTool.GetType().GetProperties())
                {
                    info.AddValue(ToolpathingStrategy.prepiercingToolPrefix + prop.Name, prop.GetGetMethod().Invoke(prepiercingTool, new object[] { }));
                }
            }

            #endregion

            #region add leadin parameters

            // Lead-in, lead-out and cleanup objects are flattened the same way; a null object
            // writes no entries for its prefix.
            if (_leadin != null)
            {
                foreach (PropertyInfo prop in _leadin.GetType().GetProperties())
                {
                    info.AddValue(ToolpathingStrategy.leadinPrefix + prop.Name, prop.GetGetMethod().Invoke(_leadin, new object[] { }));
                }
            }

            #endregion

            #region add the leadout parameters

            if (_leadout != null)
            {
                foreach (PropertyInfo prop in _leadout.GetType().GetProperties())
                {
                    info.AddValue(ToolpathingStrategy.leadoutPrefix + prop.Name, prop.GetGetMethod().Invoke(_leadout, new object[] { }));
                }
            }
            #endregion

            #region add the cleanup pass parameters

            if (cleanupParams != null)
            {
                foreach (PropertyInfo prop in cleanupParams.GetType().GetProperties())
                {
                    info.AddValue(ToolpathingStrategy.cleanupPrefix + prop.Name, prop.GetGetMethod().Invoke(cleanupParams, new object[] { }));
                }
            }
            #endregion

            #endregion
        }

        #region Deserialization constructor

        /// <summary>
        /// Lead-in and lead-out are assigned through the properties so their forwarding
        /// handlers exist; they are replaced below through the properties as well.
        /// </summary>
        public ToolpathingStrategy(SerializationInfo info, StreamingContext context)
        {
            #region Null initializations

            // Assigning through the setters creates the nested forwarding handlers on this new
            // instance before any stored value is read.
            Leadin = new LeadinParameters();
            Leadout = new LeadoutParameters();

            #endregion

            #region Tool Parameters

            // Required entries: GetBoolean, GetValue and GetInt32 throw SerializationException
            // when a name is missing, so data without these entries cannot load.
            _hasPrePiercing = info.GetBoolean("_hasPrePiercing");

            _toolpathOpenContours = info.GetBoolean("_toolpathOpenContours");

            _openContourOffset =
                (ToolpathOffset)
                info.GetValue("_openContourOffset", typeof(ToolpathOffset));

            #region Optional parameters for new functionality

            // Optional entries: a missing name throws SerializationException, which is swallowed,
            // leaving the field at false or 0.
            try { this.textToolPathing = info.GetBoolean("textToolPathing"); }
            catch (SerializationException) { }
            try { this.drillPointToolPathing = info.GetBoolean("drillPointToolPathing"); }
            catch (SerializationException) { }
            try { this.centrelineEngraving = info.GetBoolean("centrelineEngraving"); }
            catch (SerializationException) { }

            try { this.inlay = info.GetBoolean("inlay"); }
            catch (SerializationException) { }
            try { this.inlayChamferRadius = info.GetDouble("inlayChamferRadius"); }
            catch (SerializationException) { }
            try { this.inlayOverlap = info.GetDouble("inlayOverlap"); }
            catch (SerializationException) { }

            #endregion

            // Kept as keys for the later tool rebuild in DeserializeTools.
            mainToolChangerNumber = info.GetInt32("mainToolChangerNumber");
            prepiercingToolChangerNumber = info.GetInt32("prepiercingToolChangerNumber");

            #endregion

            // From here on, reading either tool getter rebuilds the tools from info.
            needsDeserialization = true;
            this.serializedData = info;

            #region Initalize Linked Parameters

            // These replace the objects just assigned through the properties, so the nested
            // property forwarding is set up on the new ones.
            Leadin = new LeadinParameters();
            Leadout = new LeadoutParameters();
            // cleanupParams is assigned to the field, so no nested forwarding handlers are
            // attached to it; only the HasCleanupPassChanged link below is added.
            cleanupParams = new CleanupPassParameters();

            // These calls must follow the assignments above, because each helper subscribes to
            // whatever object its field holds at that moment.
            AddLeadinTypeChangedEventHandler();
            AddLeadoutTypeChangedEventHandler();
            AddHasCleanupChangedEventHandler();

            // The boolean results are ignored: if matching stops partway, the entries applied
            // before the failure stay applied and the rest keep their defaults.
            DeserializeFromPrefix(ToolpathingStrategy.leadinPrefix, Leadin, info);
            DeserializeFromPrefix(ToolpathingStrategy.leadoutPrefix, Leadout, info);
            DeserializeFromPrefix(ToolpathingStrategy.cleanupPrefix, cleanupParams, info);

            #endregion

            // Defer deserialization of tools until later to avoid unwanted initialization in WPF
            // More importantly the database lookups need to be deferred until the caller has a
            // chance to review the potentially corrupt file and make decisions what the actual
            // tool has to be.

        }

        private void DeserializeTools()
        {
            // Cleared first so that the MainTool and PrepiercingTool getters used below do not
            // start the rebuild again.
            needsDeserialization = false;

            // Keys are changer numbers; a saved number that is not in the map skips rebuilding
            // that tool.
            IDictionary<int, ToolChangerType> changer = ToolChangerType.GetToolChanger();

            // Main Tool
            if (changer.ContainsKey(mainToolChangerNumber))
            {
                // The tool is generated from the changer's defaults and the saved values are then
                // laid over it; assigning through MainTool detaches any earlier tool first.
                MainTool = ToolTypeBuilder.GenerateTool(changer[mainToolChangerNumber].ToolDefaults, false);
                mainTool.GetType();
                // If any saved main-tool entry cannot be matched or converted, the whole tool is
                // dropped.
                if (!DeserializeFromPrefix(ToolpathingStrategy.mainToolPrefix, mainTool, serializedData))
                {
                    MainTool = null;
                }
                OnMainToolChanged();
            }
            // A tool that was not rebuilt is recorded once per changer number, with the saved tool
            // name if one exists or null otherwise.
            if (MainTool == null && Globals.ListMissingTools && !Globals.MissingTools.ContainsKey(mainToolChangerNumber))
            {
                Object name = null;
                // The lookup is guarded because the name entry may be absent, and GetValue throws
                // SerializationException in that case.
                try
                {
                    if (serializedData != null)
                    {
                        name = serializedData.GetValue(ToolpathingStrategy.mainToolPrefix + ToolParameter.ToolName.Name, typeof(String));
                    }
                }
                catch (SerializationException) { }
                Globals.MissingTools.Add(mainToolChangerNumber, name);
            }

            // Prepiercing Tool
            if (changer.ContainsKey(prepiercingToolChangerNumber))
            {
                PrepiercingTool = ToolTypeBuilder.GenerateTool(changer[prepiercingToolChangerNumber].ToolDefaults, true);
                if (!DeserializeFromPrefix(ToolpathingStrategy.prepiercingToolPrefix, prepiercingTool, serializedData))
                {
                    PrepiercingTool = null;
                }
                OnPrePiercingToolChanged();
            }
            // Unlike the main tool, a missing pre-piercing tool is recorded only when pre-piercing
            // is switched on.
            if (HasPrePiercing && PrepiercingTool == null && Globals.ListMissingTools && !Globals.MissingTools.ContainsKey(prepiercingToolChangerNumber))
            {
                Object name = null;
                try
                {
                    if (serializedData != null)
                    {
                        name = serializedData.GetValue(ToolpathingStrategy.prepiercingToolPrefix + ToolParameter.ToolName.Name, typeof(String));
                    }
                }
                catch (SerializationException) { }
                Globals.MissingTools.Add(prepiercingToolChangerNumber, name);
            }
        }

        // return false if failed
        private bool DeserializeFromPrefix(string prefix, Object target, SerializationInfo info)
        {
            // Sets properties on target from every entry whose name starts with prefix, using the
            // rest of the name as the property name (for example "`leadin`Angle" sets Angle); a
            // null target returns false.
            if (target == null) return false;

            Type t = target.GetType();
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name.StartsWith(prefix))
                {
                    PropertyInfo prop = t.GetProperty(entry.Name.Substring(prefix.Length));
                    // Stops at the first unknown property, leaving the entries already applied in
                    // place.
                    if (prop == null) return false;  // Property does not exist in this version - deserialization failing is acceptible
                    Object value;
                    // When the stored and declared types differ, the property type's TypeConverter
                    // is tried. It refuses only when the converter cannot take the stored type and
                    // either the property is a value type or the value is non-null, so a null for
                    // a reference-type property still reaches ConvertFrom.
                    if (entry.ObjectType != prop.PropertyType)
                    {
                        if (!TypeDescriptor.GetConverter(prop.PropertyType).CanConvertFrom(entry.ObjectType) &&
                            (prop.PropertyType.IsValueType || entry.Value != null))
                        {
                            return false;
                        }
                        try
                        {
                            value = TypeDescriptor.GetConverter(prop.PropertyType).ConvertFrom(entry.Value);
                        }
                        catch (NotSupportedException)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        value = entry.Value;
                    }
                    // The setter is invoked by reflection, so any logic or events in the target's
                    // setters run for each entry.
                    prop.GetSetMethod().Invoke(target, new object[] { value });
                }
            }

            return true;
        }
        #endregion

        #endregion

        /// <summary>
        /// Runs after the object graph has finished deserializing; it uses the property setters so
        /// any replacement objects get forwarding handlers.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // Leadout was added after initial data structure design, set default value to handle
            // older files.
            if (this._leadout == null)
            {
                this.Leadout = new LeadoutParameters();
            }
            // Cleanup parameters also added after initial data structure design, set default
            // value for older files.
            if (this.cleanupParams == null)
            {
                this.CleanupPassParameters = new CleanupPassParameters();
            }
        }

	}
}
