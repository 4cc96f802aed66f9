/*
 * Redirects type lookups made while deserializing saved data. When the serialized assembly name
 * matches one of several name patterns, the assembly name (and for some types the type name) is
 * rewritten to a target built around the executing assembly's build number, and the result is
 * resolved with Type.GetType. BinderRevision reads that build number once and caches it in a
 * static field shared by all instances. Names that match no pattern pass through unchanged.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;
using SettingsData.Toolpathing.Legacy;

namespace SettingsData
{
    public class GenericArtSerializationBinder : SerializationBinder
    {
        /// <summary>
        /// Null until BinderRevision is first read, then holds the build number for the rest of the
        /// process.
        /// </summary>
        static int? _binderRevision;

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Read once per call so every branch below builds its target name from the same
            // revision.
            var settingsAssembly = BinderRevision;

            // The pattern is anchored only at the end, so any name ending in "CaldaRen" or
            // "CaldaRen.LegacyVersions" matches, including one with a longer prefix.
            if (Regex.IsMatch(assemblyName, @"CaldaRen(\.LegacyVersions)?$"))
            {
                assemblyName = "SettingsData, Version=1.3." + settingsAssembly + ".0, Culture=neutral, PublicKeyToken=969744bf35871575";

                switch (typeName)
                {
                    // Only this one type name is renamed; other types from the same source keep
                    // their name and only move assembly.
                    case "CaldaRen.SaveFormat1_7_0":
                        // ReSharper disable once PossibleNullReferenceException
                        typeName = typeof (ToolChangerSaveFormat_1_4_0).FullName;
                        break;
                }
            }
            else if (
                (Regex.IsMatch(assemblyName, @"ArtPath(\.LegacyVersions)?$")) ||
                (Regex.IsMatch(assemblyName, @"ArtPrint(\.LegacyVersions)?$")) ||
                (Regex.IsMatch(assemblyName, @"ArtModel(\.LegacyVersions)?$")) ||
                (Regex.IsMatch(assemblyName, @"ART Engraving(\.LegacyVersions)?$")))
            {
                assemblyName = "SettingsData, Version=1.3." + settingsAssembly + ".0, Culture=neutral, PublicKeyToken=969744bf35871575";
            }
            else if (
                (Regex.IsMatch(assemblyName, "ArtSettings(\\.LegacyVersions)?$")) ||
                (Regex.IsMatch(assemblyName, "ArtTouch(\\.LegacyVersions)?$")) ||
                (Regex.IsMatch(assemblyName, "ArtTouch_Tooling(\\.LegacyVersions)?$")) ||
                (Regex.IsMatch(assemblyName, "ArtNovaSetting(\\.LegacyVersions)?$")) ||
                (Regex.IsMatch(assemblyName, "ArtSetting(\\.LegacyVersions)?$")))
            {
                assemblyName = "SettingsData, Version=1.3." + settingsAssembly + ".0, Culture=neutral, PublicKeyToken=969744bf35871575";
            }
            else if (
                (Regex.IsMatch(assemblyName, "UNREADABLE_PATTERN_1")) ||
                (Regex.IsMatch(assemblyName, "UNREADABLE_PATTERN_2")) ||
                (Regex.IsMatch(assemblyName, "UNREADABLE_PATTERN_3")))
            {
                assemblyName = "UNREADABLE_ASSEMBLY_PREFIX_2" + settingsAssembly + "UNREADABLE_ASSEMBLY_SUFFIX_2";

                // Several source names can collapse onto one target, as the two stacked cases
                // show; names not listed keep their type name.
                switch (typeName)
                {
                    case "UNREADABLE_SOURCE_TYPE_1":
                    case "UNREADABLE_SOURCE_TYPE_2":
                        typeName = "UNREADABLE_TARGET_TYPE_1";
                        break;
                    case "UNREADABLE_SOURCE_TYPE_3":
                        typeName = "UNREADABLE_TARGET_TYPE_2";
                        break;
                    case "UNREADABLE_SOURCE_TYPE_4":
                        typeName = "UNREADABLE_TARGET_TYPE_3";
                        break;
                    case "UNREADABLE_SOURCE_TYPE_5":
                        typeName = "UNREADABLE_TARGET_TYPE_4";
                        break;
                    case "UNREADABLE_SOURCE_TYPE_6":
                        typeName = "UNREADABLE_TARGET_TYPE_5";
                        break;
                    case "UNREADABLE_SOURCE_TYPE_7":
                        typeName = "UNREADABLE_TARGET_TYPE_6";
                        break;
                }
            }
            else if (Regex.IsMatch(assemblyName, "ArtToolingData(\\.SI53Data)?(\\.IC8Data)?(\\.View)?(\\.SRData)?$") ||
                     Regex.IsMatch(assemblyName, "ArtCollections(\\.LegacyVersions)?$"))
            {
                // In this group the target assembly depends on the type: Tool moves into
                // SettingsData under a new name, while Tooling and every other type go to the
                // second target assembly.
                switch (typeName)
                {
                    case "ArtCollections.ToolingData.Tool":
                        typeName = "SettingsData.Toolpathing.Tool";
                        assemblyName = "SettingsData, Version=1.3." + settingsAssembly + ".0, Culture=neutral, PublicKeyToken=969744bf35871575";
                        break;
                    case "ArtCollections.ToolingData.Tooling":
                        typeName = "SettingsData.Toolpathing.Tooling";
                        assemblyName = "UNREADABLE_ASSEMBLY_PREFIX_2" + settingsAssembly + "UNREADABLE_ASSEMBLY_SUFFIX_2";
                        break;
                    default:
                        assemblyName = "UNREADABLE_ASSEMBLY_PREFIX_2" + settingsAssembly + "UNREADABLE_ASSEMBLY_SUFFIX_2";
                        break;
                }
            }
            else if (
                 (Regex.IsMatch(assemblyName, "ArtGeometry(\\.SI53Data)?(\\.View)?(\\.Calypso)?$")) ||
                 (Regex.IsMatch(assemblyName, "ArtegaProgram$")) || (Regex.IsMatch(assemblyName, "ArtGeometry(\\.LegacyVersions)?$")) ||
                 (Regex.IsMatch(assemblyName, "UNREADABLE_PATTERN_4")) ||
                 (Regex.IsMatch(assemblyName, "UNREADABLE_PATTERN_5")))
            {
                // This group only changes assembly; type names are kept as serialized.
                assemblyName = "UNREADABLE_ASSEMBLY_PREFIX_3" + settingsAssembly + "UNREADABLE_ASSEMBLY_SUFFIX_3";
            }
            // Builds an assembly-qualified name "type, assembly"; Type.GetType(string) returns
            // null rather than throwing when the type cannot be found.
            return Type.GetType(String.Format(@"{0}, {1}", typeName, assemblyName));
        }

        static int BinderRevision
        {
            get
            {
                // The ?? with assignment stores Version.Build on the first call; later calls
                // return the stored value without reading the assembly again.
                return (_binderRevision ?? (_binderRevision = Assembly.GetExecutingAssembly().GetName().Version.Build)).Value;
            }
        }
    }
}
