/*
 * Defines the parameter lists for the 1.3 tool types General, Plasma and Oxyfuel, which the legacy
 * converter passes to ToolDefaults. GetToolTypes builds a fresh dictionary on every call, keyed by
 * the three type-name fields. Each list holds the same thirteen parameters in the same order, with
 * identical digit and prepiercing settings, and sequence numbers starting at 1.
 */
using System.Collections.Generic;

namespace SettingsData.Toolpathing.Legacy
{
    public static class ToolTypes1_3
    {
        /// <summary>
        /// These public fields are not readonly. GetToolTypes uses them as dictionary keys and
        /// ConvertToolpathingStrategy uses them for lookups, and both read them at call time, so
        /// reassigning one changes both. Making two names equal would make ret.Add throw
        /// ArgumentException.
        /// </summary>
        public static string DefaultTypeName = "General";
        public static string PlasmaTypeName = "Plasma";
        public static string FlameTypeName = "Oxyfuel";

        /// <summary>
        /// Creates new lists and new ToolParameter objects on every call, so changes a caller makes
        /// to the result do not carry over to later calls.
        /// </summary>
        public static IDictionary<string, IList<ToolParameter>> GetToolTypes()
        {
            var ret = new Dictionary<string, IList<ToolParameter>>();

            List<ToolParameter> defaultType = new List<ToolParameter>();

            defaultType.Add(new ToolParameter(ToolParameter.ToolName));
            defaultType.Add(new ToolParameter(ToolParameter.ToolNumber));
            defaultType.Add(new ToolParameter(ToolParameter.CutWidth));
            // Settings are applied by list position: index 2 is CutWidth, 5 is Overburn, 6 is
            // PrepierceOffset and 8 is PierceHeight. Inserting a parameter before any of these
            // shifts the indexes, and the settings would land on the wrong parameter. NumDigits is
            // set as the string "3".
            defaultType[2].NumDigits = "3";
            defaultType.Add(new ToolParameter(ToolParameter.XYFeedRate));
            defaultType.Add(new ToolParameter(ToolParameter.ArcVolts));
            defaultType.Add(new ToolParameter(ToolParameter.Overburn));
            defaultType[5].NumDigits = "3";
            defaultType.Add(new ToolParameter(ToolParameter.PrepierceOffset));
            defaultType[6].NumDigits = "3";
            // Only PrepierceOffset is marked PrepiercingOnly.
            defaultType[6].PrepiercingOnly = true;
            defaultType.Add(new ToolParameter(ToolParameter.PierceDelay));
            defaultType.Add(new ToolParameter(ToolParameter.PierceHeight));
            defaultType[8].NumDigits = "3";
            defaultType.Add(new ToolParameter(ToolParameter.SharpCorners));
            defaultType.Add(new ToolParameter(ToolParameter.MaxCornerLength));
            defaultType.Add(new ToolParameter(ToolParameter.HasLeadin));
            defaultType.Add(new ToolParameter(ToolParameter.HasLeadout));

            for (int i = 0; i < defaultType.Count; i++)
            {
                // SequenceNumber is the 1-based position in the list, so ToolName is 1 and
                // HasLeadout is 13.
                defaultType[i].SequenceNumber = i + 1;
            }

            ret.Add(DefaultTypeName, defaultType);

            // The same thirteen parameters and settings as the general type, including ArcVolts.
            List<ToolParameter> plasmaType = new List<ToolParameter>();

            plasmaType.Add(new ToolParameter(ToolParameter.ToolName));
            plasmaType.Add(new ToolParameter(ToolParameter.ToolNumber));
            plasmaType.Add(new ToolParameter(ToolParameter.CutWidth));
            plasmaType[2].NumDigits = "3";
            plasmaType.Add(new ToolParameter(ToolParameter.XYFeedRate));
            plasmaType.Add(new ToolParameter(ToolParameter.ArcVolts));
            plasmaType.Add(new ToolParameter(ToolParameter.Overburn));
            plasmaType[5].NumDigits = "3";
            plasmaType.Add(new ToolParameter(ToolParameter.PrepierceOffset));
            plasmaType[6].NumDigits = "3";
            plasmaType[6].PrepiercingOnly = true;
            plasmaType.Add(new ToolParameter(ToolParameter.PierceDelay));
            plasmaType.Add(new ToolParameter(ToolParameter.PierceHeight));
            plasmaType[8].NumDigits = "3";
            plasmaType.Add(new ToolParameter(ToolParameter.SharpCorners));
            plasmaType.Add(new ToolParameter(ToolParameter.MaxCornerLength));
            plasmaType.Add(new ToolParameter(ToolParameter.HasLeadin));
            plasmaType.Add(new ToolParameter(ToolParameter.HasLeadout));

            for (int i = 0; i < plasmaType.Count; i++)
            {
                plasmaType[i].SequenceNumber = i + 1;
            }

            ret.Add(PlasmaTypeName, plasmaType);

            // Also identical to the general list, so the oxyfuel type includes ArcVolts as well.
            List<ToolParameter> flameType = new List<ToolParameter>();

            flameType.Add(new ToolParameter(ToolParameter.ToolName));
            flameType.Add(new ToolParameter(ToolParameter.ToolNumber));
            flameType.Add(new ToolParameter(ToolParameter.CutWidth));
            flameType[2].NumDigits = "3";
            flameType.Add(new ToolParameter(ToolParameter.XYFeedRate));
            flameType.Add(new ToolParameter(ToolParameter.ArcVolts));
            flameType.Add(new ToolParameter(ToolParameter.Overburn));
            flameType[5].NumDigits = "3";
            flameType.Add(new ToolParameter(ToolParameter.PrepierceOffset));
            flameType[6].NumDigits = "3";
            flameType[6].PrepiercingOnly = true;
            flameType.Add(new ToolParameter(ToolParameter.PierceDelay));
            flameType.Add(new ToolParameter(ToolParameter.PierceHeight));
            flameType[8].NumDigits = "3";
            flameType.Add(new ToolParameter(ToolParameter.SharpCorners));
            flameType.Add(new ToolParameter(ToolParameter.MaxCornerLength));
            flameType.Add(new ToolParameter(ToolParameter.HasLeadin));
            flameType.Add(new ToolParameter(ToolParameter.HasLeadout));

            for (int i = 0; i < flameType.Count; i++)
            {
                flameType[i].SequenceNumber = i + 1;
            }

            ret.Add(FlameTypeName, flameType);

            return ret;
        }
    }
}
