/*
 * Compares two strategies on the settings that matter in their current mode.
 */
using System;

namespace SettingsData.Toolpathing
{
    public partial class ToolpathingStrategy
    {
        public static bool EqualStrategies(
            ToolpathingStrategy tps1,
            ToolpathingStrategy tps2)
        {
            // Returns false if either is null. If both use text toolpathing, nothing else is
            // compared. Otherwise the pre-piercing flags and main tools must match; the
            // pre-piercing tool, lead-in, lead-out and open-contour settings are compared only
            // when pre-piercing is on, and the offset only when open contours are on. Inlay,
            // cleanup and changer numbers are not compared, and reading the tools may trigger
            // their rebuild.
            return (
                tps1 != null &&
                tps2 != null &&
                tps1.textToolPathing == tps2.textToolPathing &&
                (
                    tps1.textToolPathing ||
                    (
                        tps1._hasPrePiercing == tps2._hasPrePiercing &&
                        (
                            !tps1._hasPrePiercing ||
                            (
                                ToolTypeBuilder.EqualTools(tps1.PrepiercingTool, tps2.PrepiercingTool) &&
                                ((tps1._leadin == null && tps2._leadin == null) || (tps1._leadin != null && tps1._leadin.Equals(tps2._leadin))) &&
                                ((tps1._leadout == null && tps2._leadout == null) || (tps1._leadout != null && tps1._leadout.Equals(tps2._leadout))) &&
                                tps1._toolpathOpenContours == tps2._toolpathOpenContours &&
                                (
                                    !tps1._toolpathOpenContours ||
                                    (
                                        tps1._openContourOffset == tps2._openContourOffset
                                    )
                                )
                            )
                        ) &&
                        ToolTypeBuilder.EqualTools(tps1.MainTool, tps2.MainTool)
                    )
                )
            );
        
        }
    }
}
