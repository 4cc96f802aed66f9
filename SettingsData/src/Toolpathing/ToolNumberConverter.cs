/*
 * Type converter for tool-number properties. It offers a drop-down of "number: name" entries from
 * the tool changer and turns that text back into the number. The tools offered depend on the
 * ToolpathingStrategy being edited. Text toolpathing gets tools with a printer-text parameter.
 * Drill-point toolpathing, and categories other than cutting settings, get tools without one.
 * Cutting-settings properties get tools with neither a printer-text nor a drilling parameter, and
 * any other object gets every tool. Each list and each conversion reads
 * ToolChangerType.GetToolChanger, so the entries reflect the most recently loaded or saved
 * changer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace SettingsData.Toolpathing {
    public class ToolNumberConverter : Int32Converter {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            ArrayList retValue = new ArrayList();
            ArrayList choices;
            ToolpathingStrategy strat = context.Instance as ToolpathingStrategy;
            if (strat != null) {
                if (strat.TextToolPathing) {
                    choices = GetPrintingTools();
                } else if (strat.DrillPointToolPathing) {
                    choices = GetNonPrintingTools();
                } else if (context.PropertyDescriptor.Category.EndsWith(Strings.CategoryCuttingSettings)) {
                    choices = GetMachiningTools();
                } else {
                    choices = GetNonPrintingTools();
                }
            } else {
                choices = GetAllTools();
            }
            // Sorting is numeric, because the list holds ints, so 2 comes before 10.
            choices.Sort();
            foreach (int toolNumber in choices) {
                // GetToolChanger returns a new dictionary on every call, and a number is only
                // listed here if it came from that changer.
                retValue.Add(toolNumber.ToString() + ": " + ToolChangerType.GetToolChanger()[toolNumber].ToolName);
            }
            return new StandardValuesCollection(retValue);
        }

        /// <summary>
        /// Unlike GetNonPrintingTools, this list also excludes tools with a drilling parameter; the
        /// isPrintingTool flag covers both cases.
        /// </summary>
        private static ArrayList GetMachiningTools() {
            ArrayList retValue = new ArrayList();
            bool isPrintingTool;
            foreach (KeyValuePair<int, ToolChangerType> item in ToolChangerType.GetToolChanger()) {
                isPrintingTool = false;
                foreach (ToolParameter parameter in item.Value.ToolDefaults.Parameters) {
                    if (parameter.Name == ToolParameter.PrinterText.Name) {
                        isPrintingTool = true;
                        break;
                    }
                    if (parameter.Name == ToolParameter.IsDrillingTool.Name) {
                        isPrintingTool = true;
                        break;
                    }
                }
                if (!isPrintingTool) {
                    retValue.Add(item.Key);
                }
            }
            return retValue;
        }

        private static ArrayList GetNonPrintingTools() {
            ArrayList retValue = new ArrayList();
            bool isPrintingTool;
            foreach (KeyValuePair<int, ToolChangerType> item in ToolChangerType.GetToolChanger()) {
                isPrintingTool = false;
                foreach (ToolParameter parameter in item.Value.ToolDefaults.Parameters) {
                    if (parameter.Name == ToolParameter.PrinterText.Name) {
                        isPrintingTool = true;
                        break;
                    }
                }
                if (!isPrintingTool) {
                    retValue.Add(item.Key);
                }
            }
            return retValue;
        }

        private static ArrayList GetPrintingTools() {
            ArrayList retValue = new ArrayList();
            bool isPrintingTool;
            foreach (KeyValuePair<int, ToolChangerType> item in ToolChangerType.GetToolChanger()) {
                isPrintingTool = false;
                foreach (ToolParameter parameter in item.Value.ToolDefaults.Parameters) {
                    if (parameter.Name == ToolParameter.PrinterText.Name) {
                        isPrintingTool = true;
                        break;
                    }
                }
                if (isPrintingTool) {
                    retValue.Add(item.Key);
                }
            }
            return retValue;
        }

        private static ArrayList GetAllTools() {
            ArrayList retValue = new ArrayList();
            foreach (int toolNumber in ToolChangerType.GetToolChanger().Keys) {
                retValue.Add(toolNumber);
            }
            return retValue;
        }

        /// <summary>
        /// The value set is exclusive, so the property editor offers only the listed entries.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
            return true;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(string)) {
                return true;
            }
            if (sourceType == typeof(Int32)) {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            if (destinationType == typeof(string)) {
                return true;
            }
            if (destinationType == typeof(Int32)) {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Keeps the leading run of digits and parses it, so "12: Drill" gives 12. Text that does
        /// not start with a digit, including "" or "-3", gives null. A digit run too large for
        /// Int32 makes Int32.Parse throw OverflowException.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            if (value == null) {
                return null;
            }
            if (value.GetType() == typeof(string)) {
                string number = "";
                char[] chars = ((string)value).ToCharArray();
                foreach (char c in chars) {
                    if (!char.IsDigit(c)) {
                        break;
                    }
                    number += c.ToString();
                }
                if (number.Length <= 0) {
                    return null;
                }
                return Int32.Parse(number);
            }
            if (value.GetType() == typeof(Int32)) {
                return value;
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// String and int values are handled the same way whatever destinationType is. An int
        /// becomes "n: name" when the changer has that position and a plain number string
        /// otherwise; strings pass through unchanged.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (value == null) {
                return null;
            }
            if (value.GetType() == typeof(string)) {
                return value;
            }
            if (value.GetType() == typeof(Int32)) {
                IDictionary<int, ToolChangerType> changer = ToolChangerType.GetToolChanger();
                if (changer.ContainsKey((Int32)value)) {
                    return value.ToString() + ": " + changer[(Int32)value].ToolName;
                }
                return value.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
