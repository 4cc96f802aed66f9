/*
 * Loads saved toolpathing strategies from two older file formats and turns them into the current
 * ToolpathingStrategyMap. Parse_1_4_0 deserializes a SOAP-formatted Hashtable from the tool shop
 * directory and passes it to ParseStrategies. ParseStrategies drops invalid entries, makes the
 * "__CurrentStrategy" entry the current strategy and adds every other entry as a named template.
 * Parse_Pre_1_4_0 instead reads the 1.3.x XML map and rebuilds each strategy through
 * ConvertToolpathingStrategy. That method copies the old flat fields into ToolDefaults for the
 * plasma, oxyfuel or general tool type from ToolTypes1_3, then generates a main tool and, if
 * needed, a prepiercing tool.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Xml;
using System.Xml.Serialization;
using SettingsData.Toolpathing.Legacy.ToolShop_1_3_x;

namespace SettingsData.Toolpathing.Legacy
{
    public static class ToolShopReader_Pre_1_4_1
    {
        /// <summary>
        /// Returns null in several cases: the file is missing, the content is not valid SOAP/XML,
        /// the root is not a Hashtable, a constructor invoked during deserialization throws, or the
        /// result is null. Callers must therefore treat null as "no usable data", which differs
        /// from an empty map.
        /// </summary>
        public static ToolpathingStrategyMap Parse_1_4_0(string fileName)
        {
            try
            {
                // fileName is combined with Globals.ToolShopDir. FileMode.Open throws
                // FileNotFoundException when the file is absent, and the handler below catches it.
                using (FileStream fs = new FileStream(Path.Combine(Globals.ToolShopDir, fileName), FileMode.Open))
                {
                    SoapFormatter formatter = new SoapFormatter();
                    // If the root object is not a Hashtable, this cast throws
                    // InvalidCastException, which is one of the caught cases.
                    Hashtable strategies = (Hashtable) formatter.Deserialize(fs);
                    if (!ReferenceEquals(strategies, null))
                    {
                        return ParseStrategies(strategies);
                    }
                }
            }
            catch (FileNotFoundException)
            {
            }
            catch (XmlException)
            {
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
            }
            catch (InvalidCastException)
            {
            }
            catch (System.Reflection.TargetInvocationException)
            {
            }

            // Reached after any caught exception, or when deserialization produced null.
            return null;
        }

        /// <summary>
        /// The casts require string keys and ToolpathingStrategy values. Any other entry throws
        /// InvalidCastException, which Parse_1_4_0 catches, so the whole file is discarded. Entries
        /// that fail IsStrategyValid are skipped silently, so the result may hold no templates. If
        /// no entry uses the reserved key, CurrentStrategy keeps whatever value a new map starts
        /// with.
        /// </summary>
        internal static ToolpathingStrategyMap ParseStrategies(Hashtable table)
        {
            ToolpathingStrategyMap map = new ToolpathingStrategyMap();

            foreach (DictionaryEntry entry in table)
            {
                string toolName = (string)entry.Key;
                ToolpathingStrategy strategy = (ToolpathingStrategy)entry.Value;

                if (!IsStrategyValid(strategy))
                {
                    continue;
                }

                if (toolName == "__CurrentStrategy")
                {
                    map.CurrentStrategy = strategy;
                }
                else
                {
                    // Hashtable enumeration order is unspecified, so templates are added in no
                    // guaranteed order. Keys are already unique because they come from a
                    // Hashtable.
                    map.AddTemplate(toolName, strategy);
                }
            }

            return map;
        }

        /// <summary>
        /// Rejects a strategy in three cases: it is null, it has no main tool, or it claims
        /// prepiercing but has no prepiercing tool. ParseStrategies skips any strategy rejected
        /// here.
        /// </summary>
        private static bool IsStrategyValid(ToolpathingStrategy strategy)
        {
            if (ReferenceEquals(strategy, null))
            {
                return false;
            }

            if (ReferenceEquals(strategy.MainTool, null))
            {
                return false;
            }

            if (strategy.HasPrePiercing && strategy.PrepiercingTool == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike Parse_1_4_0, this method catches nothing, so any exception from reading the 1.3.x
        /// XML reaches the caller. The current strategy is converted first, then each template is
        /// converted under its old name.
        /// </summary>
        public static ToolpathingStrategyMap Parse_Pre_1_4_0(string filename)
        {
            var oldMap = SettingsData.Toolpathing.Legacy.ToolShop_1_3_x.ToolpathingStrategyMap.ReadStrategies(filename);

            var newMap = new ToolpathingStrategyMap();

            newMap.CurrentStrategy = ConvertToolpathingStrategy(oldMap.CurrentStrategy);

            foreach (var keyValuePair in oldMap.Templates)
            {
                newMap.AddTemplate(keyValuePair.Key, ConvertToolpathingStrategy(keyValuePair.Value));
            }

            return newMap;
        }

        /// <summary>
        /// The tool type depends on which parameter block is present. Plasma parameters take
        /// precedence over flame parameters, and with neither the general type is used. For
        /// example, an old strategy that carries both PlasmaParameters and FlameParameters becomes
        /// a plasma tool and its flame values are ignored. The shared values are assigned after the
        /// branch, whichever type was chosen.
        /// </summary>
        private static SettingsData.Toolpathing.ToolpathingStrategy ConvertToolpathingStrategy(SettingsData.Toolpathing.Legacy.ToolShop_1_3_x.ToolpathingStrategy old)
        {
            var newStrat = new ToolpathingStrategy();
            newStrat.Leadin = new LeadinParameters();

            newStrat.Leadin.Length = old.LeadinLength;
            
            newStrat.OpenContourOffset = old.OpenContourOffset;
            newStrat.ToolpathOpenContours = old.ToolpathOpenContours;

            var toolTypes = ToolTypes1_3.GetToolTypes();

            ToolDefaults toolDefs;

            if (old.PlasmaParameters != null)
            {
                toolDefs = new ToolDefaults(old.ToolName, toolTypes[ToolTypes1_3.PlasmaTypeName]);

                toolDefs.TryAssign(ToolParameter.PierceDelay.Name, old.PlasmaParameters.PierceDelay);
                toolDefs.TryAssign(ToolParameter.PierceHeight.Name, old.PlasmaParameters.PierceHeight);
                toolDefs.TryAssign(ToolParameter.ArcVolts.Name, old.PlasmaParameters.Volts);
            }
            else if (old.FlameParameters != null)
            {
                toolDefs = new ToolDefaults(old.ToolName, toolTypes[ToolTypes1_3.FlameTypeName]);

                toolDefs.TryAssign(ToolParameter.PierceDelay.Name, old.FlameParameters.PierceDelay);
                toolDefs.TryAssign(ToolParameter.PierceHeight.Name, old.FlameParameters.PierceHeight);
            }
            else
            {
                toolDefs = new ToolDefaults(old.ToolName, toolTypes[ToolTypes1_3.DefaultTypeName]);
            }

            toolDefs.TryAssign(ToolParameter.CutWidth.Name, old.CutWidth);
            toolDefs.TryAssign(ToolParameter.MaxCornerLength.Name, old.MaxCornerLength);
            toolDefs.TryAssign(ToolParameter.SharpCorners.Name, old.SharpCorners);
            toolDefs.TryAssign(ToolParameter.ToolNumber.Name, old.ToolNumber);
            // The old feed rate is passed as a double, whatever numeric type it was stored as.
            toolDefs.TryAssign(ToolParameter.XYFeedRate.Name, (double)old.XYFeedRate);

            // The second argument is false for the main tool; the prepiercing tool below passes
            // true.
            newStrat.MainTool = ToolTypeBuilder.GenerateTool(toolDefs, false);
            
            newStrat.HasPrePiercing = old.HasPrePiercing;

            if (newStrat.HasPrePiercing)
            {
                // The prepiercing tool always uses the general type and reuses the main tool's
                // name. It receives only the old dwell (as pierce delay), pierce height and tool
                // number; no other old value is copied onto it.
                toolDefs = new ToolDefaults(old.ToolName, toolTypes[ToolTypes1_3.DefaultTypeName]);
                toolDefs.TryAssign(ToolParameter.PierceDelay.Name, old.PrePiercingDwell);
                toolDefs.TryAssign(ToolParameter.PierceHeight.Name, old.PrePiercingPierceHeight);
                toolDefs.TryAssign(ToolParameter.ToolNumber.Name, old.PrePiercingToolNumber);
                
                newStrat.PrepiercingTool = ToolTypeBuilder.GenerateTool(toolDefs, true);
            }

            return newStrat;
        }
    }
}
