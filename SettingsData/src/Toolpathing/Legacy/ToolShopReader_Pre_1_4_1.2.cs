/*
 * Converts tool-shop strategy maps from older formats into the current ToolpathingStrategyMap. One
 * path deserializes a SOAP hashtable of strategies, drops entries that fail VerifyStrategy and
 * routes the reserved current-strategy key. The other path reads a legacy map through the 1.3.x
 * classes and rebuilds each strategy with Convert_1_3, which maps its flat tool fields onto
 * ToolDefaults and generates tools from them.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Xml;
using SettingsData.Toolpathing.Legacy.ToolShop_1_3_x;

namespace SettingsData.Toolpathing.Legacy
{
	public static class ToolShopReader_Pre_1_4_1
	{
		public static ToolpathingStrategyMap Parse_1_4_0(string fileName)
		{
			try
			{
				// Reads ToolpathingTemplates.soap in Globals.ToolShopDir. A missing file,
				// malformed XML, a serialization failure, an entry of the wrong type or a
				// TargetInvocationException all end in the null return below; other exceptions
				// propagate.
				using (FileStream stream = new FileStream(Path.Combine(Globals.ToolShopDir, "ToolpathingTemplates.soap"), FileMode.Open))
				{
					SoapFormatter f = new SoapFormatter();
					Hashtable toolTemplatesDictionary = (Hashtable)f.Deserialize(stream);
					if (null != toolTemplatesDictionary)
					{
						ToolpathingStrategyMap newMap = ConvertHashtable_1_4_0(toolTemplatesDictionary);
						return newMap;
					}
				}
			}
			catch (FileNotFoundException)
			{
			}
			catch (XmlException)
			{
			}
			catch (SerializationException)
			{
			}
			catch (InvalidCastException)
			{
			}
			catch (TargetInvocationException)
			{
			}
			// Also reached when the deserialized hashtable is null, so callers must treat null as
			// no usable data.
			return null;
		}

		/// <summary>
		/// Every key must be a string and every value a ToolpathingStrategy, or the cast throws
		/// InvalidCastException, which Parse_1_4_0 catches. Entries failing VerifyStrategy are
		/// skipped. The key "__CurrentStrategy" sets CurrentStrategy, and every other key becomes a
		/// template.
		/// </summary>
		internal static ToolpathingStrategyMap ConvertHashtable_1_4_0(Hashtable toolTemplatesDictionary)
		{
			ToolpathingStrategyMap newStrategyMap = new ToolpathingStrategyMap();

			foreach (DictionaryEntry entry in toolTemplatesDictionary)
			{
				string key = (string)entry.Key;
				ToolpathingStrategy value = (ToolpathingStrategy)entry.Value;

				if (false == VerifyStrategy(value))
					continue;

				if (key == "__CurrentStrategy")
				{
					newStrategyMap.CurrentStrategy = value;
				}
				else
				{
					newStrategyMap.AddTemplate(key, value);
				}
			}

			return newStrategyMap;
		}

		/// <summary>
		/// Rejects a null strategy, one without a main tool, and one that enables pre-piercing but
		/// has no pre-piercing tool.
		/// </summary>
		private static bool VerifyStrategy(ToolpathingStrategy strategy)
		{
			if (null == strategy)
				return false;
			if (null == strategy.MainTool)
				return false;
			if (strategy.HasPrePiercing && null == strategy.PrepiercingTool)
				return false;
			return true;
		}

		/// <summary>
		/// Unlike Parse_1_4_0, this path catches no exceptions and verifies no strategy; the
		/// current strategy and every template go through Convert_1_3.
		/// </summary>
		public static ToolpathingStrategyMap Parse_Pre_1_4_0(string filename)
		{
			var oldToolshop = ToolShop_1_3_x.ToolpathingStrategyMap.ReadStrategies(filename);
			var newToolshop = new ToolpathingStrategyMap();
			newToolshop.CurrentStrategy = Convert_1_3(oldToolshop.CurrentStrategy);
			foreach (var entry in oldToolshop.Templates)
			{
				newToolshop.AddTemplate(entry.Key, Convert_1_3(entry.Value));
			}
			return newToolshop;
		}

		/// <summary>
		/// Carries over only the lead-in length, the open-contour settings and the tool fields. The
		/// tool type depends on which parameter set exists: plasma first, then flame, else the
		/// default type. A strategy carrying both plasma and flame settings is therefore treated as
		/// plasma.
		/// </summary>
		private static ToolpathingStrategy Convert_1_3(ToolShop_1_3_x.ToolpathingStrategy strategy)
		{
			ToolpathingStrategy newStrategy = new ToolpathingStrategy();
			newStrategy.Leadin = new LeadinParameters();
			newStrategy.Leadin.Length = strategy.LeadinLength;
			newStrategy.OpenContourOffset = strategy.OpenContourOffset;
			newStrategy.ToolpathOpenContours = strategy.ToolpathOpenContours;

			var toolTypes = ToolTypes1_3.GetToolTypes();
			ToolDefaults toolDefaults;

			if (null != strategy.PlasmaParameters)
			{
				toolDefaults = new ToolDefaults(strategy.ToolName,
					toolTypes[ToolTypes1_3.PlasmaTypeName]);
				toolDefaults.TryAssign(ToolParameter.PierceDelay.Name, strategy.PlasmaParameters.PierceDelay);
				toolDefaults.TryAssign(ToolParameter.PierceHeight.Name, strategy.PlasmaParameters.PierceHeight);
				toolDefaults.TryAssign(ToolParameter.ArcVolts.Name, strategy.PlasmaParameters.Volts);
			}
			else if (null != strategy.FlameParameters)
			{
				toolDefaults = new ToolDefaults(strategy.ToolName,
					toolTypes[ToolTypes1_3.FlameTypeName]);
				toolDefaults.TryAssign(ToolParameter.PierceDelay.Name, strategy.FlameParameters.PierceDelay);
				toolDefaults.TryAssign(ToolParameter.PierceHeight.Name, strategy.FlameParameters.PierceHeight);
			}
			else
			{
				toolDefaults = new ToolDefaults(strategy.ToolName,
					toolTypes[ToolTypes1_3.DefaultTypeName]);
			}

			// Fields common to all tool types are assigned after the type-specific ones, onto
			// whichever ToolDefaults was chosen above.
			toolDefaults.TryAssign(ToolParameter.CutWidth.Name, strategy.CutWidth);
			toolDefaults.TryAssign(ToolParameter.MaxCornerLength.Name, strategy.MaxCornerLength);
			toolDefaults.TryAssign(ToolParameter.SharpCorners.Name, strategy.SharpCorners);
			toolDefaults.TryAssign(ToolParameter.ToolNumber.Name, strategy.ToolNumber);
			toolDefaults.TryAssign(ToolParameter.XYFeedRate.Name, strategy.XYFeedRate);
			newStrategy.MainTool = ToolTypeBuilder.GenerateTool(toolDefaults, false);

			newStrategy.HasPrePiercing = strategy.HasPrePiercing;
			if (newStrategy.HasPrePiercing)
			{
				// The pre-piercing tool reuses the main tool's name with the default type; its own
				// dwell feeds PierceDelay, alongside its pierce height and tool number.
				toolDefaults = new ToolDefaults(strategy.ToolName,
					toolTypes[ToolTypes1_3.DefaultTypeName]);
				toolDefaults.TryAssign(ToolParameter.PierceDelay.Name, strategy.PrePiercingDwell);
				toolDefaults.TryAssign(ToolParameter.PierceHeight.Name, strategy.PrePiercingPierceHeight);
				toolDefaults.TryAssign(ToolParameter.ToolNumber.Name, strategy.PrePiercingToolNumber);
				newStrategy.PrepiercingTool = ToolTypeBuilder.GenerateTool(toolDefaults, true);
			}

			return newStrategy;
		}
	}
}
