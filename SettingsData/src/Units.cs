/*
 * Converts lengths between millimetres and either the unit in the UIUnits setting or an explicit
 * UnitType, and turns them into and out of text. Going out multiplies by FindUnitScale's factor
 * and coming back divides by it, with the UI factor cached behind Scale. The conversion and
 * formatting methods each come with an object overload that dispatches on the boxed runtime type
 * to double, float, decimal or int versions, falling back to parsing the value's text as a double.
 * Parsing takes a bare number in a default unit or a number followed by a unit postfix.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;

namespace SettingsData
{
    public static class Units
    {
        /// <summary>
        /// Starts at Millimeters with factor 1, matching FindUnitScale(Millimeters), so the cached
        /// pair agrees before the first refresh.
        /// </summary>
        static UnitType current = UnitType.Millimeters;
        static double _scale = 1d;

        public static double Scale
        {
            get
            {
                // Recomputes only when the UIUnits setting differs from the cached unit, so a
                // changed setting takes effect on the next read without any notification.
                if (current != SettingsData.Properties.Settings.Default.UIUnits)
                {
                    current = SettingsData.Properties.Settings.Default.UIUnits;
                    double fns = FindUnitScale(SettingsData.Properties.Settings.Default.UIUnits);
                    _scale = fns;
                    return fns;
                }
                else
                    return _scale;
            }
        }

        #region Scale Factors

            /// <summary>
            /// Factors are units per millimetre: a millimetre value is multiplied by the factor to
            /// convert out and a unit value divided by it to convert in, e.g. 25 mm × 0.1 = 2.5 cm
            /// and 2.5 cm ÷ 0.1 = 25 mm. Unlisted values fall back to 1, treating the value as
            /// millimetres.
            /// </summary>
            public static double FindUnitScale(UnitType unit)
        {
            switch (unit)
            {
                case UnitType.Millimeters:
                    return 1d;
                case UnitType.Centimeters:
                    return 0.1;
                case UnitType.Meters:
                    return 0.001;
                case UnitType.Microinches:
                    return 39370.078740158;
                case UnitType.Inches:
                    return 0.039370078740157;
                case UnitType.Feet:
                    return 0.0032808399;
                default:
                    return 1d;
            }
        }

        public static int GetDefaultDecimals(UnitType unit)
        {
            // For the unit currently shown in the UI the count comes from Globals.UIUnitsDecimals
            // instead of this table, so the same unit can get different counts depending on the
            // setting.
            if (unit == SettingsData.Properties.Settings.Default.UIUnits)
                return Globals.UIUnitsDecimals;
            else
                switch (unit)
                {
                    case UnitType.Millimeters:
                        return 2;
                    case UnitType.Centimeters:
                        return 4;
                    case UnitType.Meters:
                        return 8;
                    case UnitType.Microinches:
                        return 0;
                    case UnitType.Inches:
                        return 4;
                    case UnitType.Feet:
                        return 5;
                    default:
                        return 2;
                }
        }

        #endregion

        #region From MM

        public static object fromMM(object mm)
        {
            // The checks match the exact runtime type of the boxed value, so a long or short takes
            // the ToString and double.Parse path, which reads with the current culture; a null
            // argument throws at mm.ToString().
            if (mm is double)
                return fromMM((double)mm);
            else if (mm is float)
                return fromMM((float)mm);
            else if (mm is decimal)
                return fromMM((decimal)mm);
            else if (mm is int)
                return fromMM((int)mm);
            else
                return fromMM(double.Parse(mm.ToString()));
        }

        public static double fromMM(double mm)
        {
            return mm * Scale;
        }

        public static float fromMM(float mm)
        {
            return mm * (float)Scale;
        }

        public static decimal fromMM(decimal mm)
        {
            return mm * (decimal)(double)Scale;
        }

        public static int fromMM(int mm)
        {
            // The product is computed in double and the cast truncates toward zero, e.g. 25 mm
            // with centimetres shown gives 2.5 and returns 2.
            return (int)(mm * Scale);
        }

        /// <summary>
        /// Same dispatch as the single-argument overload, but converts to the given unit instead of
        /// the UI unit and leaves Scale's cache untouched.
        /// </summary>
        public static object fromMM(object mm, UnitType type)
        {
            if (mm is double)
                return fromMM((double)mm, type);
            else if (mm is float)
                return fromMM((float)mm, type);
            else if (mm is decimal)
                return fromMM((decimal)mm, type);
            else if (mm is int)
                return fromMM((int)mm, type);
            else
                return fromMM(double.Parse(mm.ToString()), type);
        }

        public static double fromMM(double mm, UnitType type)
        {
            return mm * FindUnitScale(type);
        }

        public static float fromMM(float mm, UnitType type)
        {
            return mm * (float)FindUnitScale(type);
        }

        public static decimal fromMM(decimal mm, UnitType type)
        {
            return mm * (decimal)(double)FindUnitScale(type);
        }

        public static int fromMM(int mm, UnitType type)
        {
            return (int)(mm * FindUnitScale(type));
        }

        #endregion

        #region To MM

        /// <summary>
        /// Unlike fromMM, the floating-point toMM overloads round to 11 decimals to clear the noise
        /// left by dividing by an inexact factor; the extra Round on the fallback path leaves an
        /// already rounded value unchanged.
        /// </summary>
        public static object toMM(object unit)
        {
            if (unit is double)
                return toMM((double)unit);
            else if (unit is float)
                return toMM((float)unit);
            else if (unit is decimal)
                return toMM((decimal)unit);
            else if (unit is int)
                return toMM((int)unit);
            else
                return Round(toMM(double.Parse(unit.ToString())));
        }

        /// <summary>Converts from a unit to MM.</summary>
        public static double toMM(double unit)
        {
            // E.g. with inches shown, 1 / 0.039370078740157 gives a value a hair off 25.4 that
            // Round brings to 25.4.
            double result = unit / Scale;
            return Round(result);
        }

        /// <summary>Converts from a unit to MM.</summary>
        public static float toMM(float unit)
        {
            float result = unit / (float)Scale;
            return Round(result);
        }

        public static decimal toMM(decimal unit)
        {
            decimal result = unit / (decimal)Scale;
            return Round(result);
        }

        public static int toMM(int unit)
        {
            // No rounding here: the quotient is truncated toward zero, e.g. 1 inch with inches
            // shown is just over 25.4 and returns 25.
            return (int)(unit / Scale);
        }

        public static double toMM(string unit)
        {
            // double.Parse uses the current culture and throws on anything that is not a plain
            // number; unit postfixes are accepted only by TryParse.
            return Round(double.Parse(unit) / Scale);
        }

        public static object toMM(object unit, UnitType type)
        {
            if (unit is double)
                return toMM((double)unit, type);
            else if (unit is float)
                return toMM((float)unit, type);
            else if (unit is decimal)
                return toMM((decimal)unit, type);
            else if (unit is int)
                return toMM((int)unit, type);
            else
                return Round(toMM(double.Parse(unit.ToString()), type));
        }

        public static double toMM(double unit, UnitType type)
        {
            // Every branch of FindUnitScale returns a non-zero factor, so this division is defined
            // for any UnitType.
            double scalefactor = FindUnitScale(type);
            return Round(unit / scalefactor);
        }

        public static float toMM(float unit, UnitType type)
        {
            float scalefactor = (float)FindUnitScale(type);

            return Round(unit / scalefactor);
        }

        public static decimal toMM(decimal unit, UnitType type)
        {
            decimal scalefactor = (decimal)(double)FindUnitScale(type);

            return Round(unit / scalefactor);
        }

        static double Round(double a)
        {
            // Math.Round with no MidpointRounding argument rounds halves to even.
            return Math.Round(a, 11);
        }

        static float Round(float a)
        {
            return (float)Math.Round(a, 11);
        }

        static decimal Round(decimal a)
        {
            return Math.Round(a, 11);
        }

        public static int toMM(int unit, UnitType type)
        {
            double scalefactor = FindUnitScale(type);
            // Truncates like toMM(int), e.g. 2 inches gives 2 / 0.039370078740157, about 50.8, and
            // returns 50.
            return (int)(unit / scalefactor);
        }

        public static double toMM(string unit, UnitType type)
        {
            return Round(double.Parse(unit) / FindUnitScale(type));
        }

        #endregion

        #region GetString(double)

        /// <summary>
        /// The decimal branch is formatted as a double, whereas GetNumberString(object) keeps it as
        /// decimal.
        /// </summary>
        public static string GetString(object mm)
        {
            if (mm is double)
                return GetString((double)mm);
            else if (mm is float)
                return GetString((float)mm);
            else if (mm is decimal)
                return GetString((double)(decimal)mm);
            else if (mm is int)
                return GetString((int)mm);
            else
                return GetString(double.Parse(mm.ToString()));
        }

        public static string GetString(double mm)
        {
            // The custom format "0." plus one '#' per UIUnitsDecimals keeps at most that many
            // decimals and drops trailing zeros, e.g. with 2 decimals and centimetres shown, 12.5
            // mm gives "1.25" and 10 mm gives "1". With 0 decimals the format is "0." and the
            // value is rounded to a whole number.
            return fromMM(mm).ToString("0." + new string('#', SettingsData.Properties.Settings.Default.UIUnitsDecimals));
        }

        public static string GetString(double mm, int numberOfDecimals)
        {
            return fromMM(mm).ToString("0." + new string('#', numberOfDecimals));
        }

        public static string GetString(float mm)
        {
            return fromMM(mm).ToString("0." + new string('#', SettingsData.Properties.Settings.Default.UIUnitsDecimals));
        }

        public static string GetString(int mm)
        {
            // fromMM(int) has already truncated, so the text is a whole number, e.g. 25 mm with
            // centimetres shown gives "2".
            return fromMM(mm).ToString("0.");
        }

        #endregion

        #region GetNumberString (NumberFormatInfo)

        /// <summary>
        /// Same formats as the UI-decimal overloads but written with the supplied provider, e.g.
        /// CultureInfo.InvariantCulture writes '.' as the decimal separator.
        /// </summary>
        public static string GetNumberString(object mm, IFormatProvider formatter)
        {
            if (mm is double)
                return GetNumberString((double)mm, formatter);
            else if (mm is float)
                return GetNumberString((float)mm, formatter);
            else if (mm is decimal)
                return GetNumberString((decimal)mm, formatter);
            else if (mm is int)
                return GetNumberString((int)mm, formatter);
            else
                return GetNumberString(double.Parse(mm.ToString()), formatter);
        }

        public static string GetNumberString(double mm, IFormatProvider formatter)
        {
            return fromMM(mm).ToString("0." + new string('#', SettingsData.Properties.Settings.Default.UIUnitsDecimals), formatter);
        }

        public static string GetNumberString(float mm, IFormatProvider formatter)
        {
            return fromMM(mm).ToString("0." + new string('#', SettingsData.Properties.Settings.Default.UIUnitsDecimals), formatter);
        }

        public static string GetNumberString(decimal mm, IFormatProvider formatter)
        {
            return fromMM(mm).ToString("0." + new string('#', SettingsData.Properties.Settings.Default.UIUnitsDecimals), formatter);
        }

        public static string GetNumberString(int mm, IFormatProvider formatter)
        {
            return fromMM(mm).ToString("0.", formatter);
        }

        #endregion

        #region GetNumberString (UnitType)

        public static string GetNumberString(object mm, UnitType unit)
        {
            if (mm is double)
                return GetNumberString((double)mm, unit);
            else if (mm is float)
                return GetNumberString((float)mm, unit);
            else if (mm is decimal)
                return GetNumberString((decimal)mm, unit);
            else if (mm is int)
                return GetNumberString((int)mm, unit);
            else
                return GetNumberString(double.Parse(mm.ToString()), unit);
        }

        /// <summary>
        /// Both the target unit and the decimal count follow the argument: 1234.5678 mm in metres,
        /// when metres are not the UI unit, becomes 1.2345678 under an 8-place format, giving
        /// "1.2345678".
        /// </summary>
        public static string GetNumberString(double mm, UnitType unit)
        {
            return fromMM(mm, unit).ToString("0." + new string('#', GetDefaultDecimals(unit)));
        }

        public static string GetNumberString(float mm, UnitType unit)
        {
            return fromMM(mm, unit).ToString("0." + new string('#', GetDefaultDecimals(unit)));
        }

        public static string GetNumberString(decimal mm, UnitType unit)
        {
            return fromMM(mm, unit).ToString("0." + new string('#', GetDefaultDecimals(unit)));
        }

        public static string GetNumberString(int mm, UnitType unit)
        {
            // The int result has no fractional part, so the '#' places show no digits.
            return fromMM(mm, unit).ToString("0." + new string('#', GetDefaultDecimals(unit)));
        }

        #endregion

        #region GetNumberString

        /// <summary>
        /// Matches GetString except that decimal input stays decimal and the int overload uses the
        /// UI decimal format, which still prints a whole number because fromMM(int) truncates.
        /// </summary>
        public static string GetNumberString(object mm)
        {
            if (mm is double)
                return GetNumberString((double)mm);
            else if (mm is float)
                return GetNumberString((float)mm);
            else if (mm is decimal)
                return GetNumberString((decimal)mm);
            else if (mm is int)
                return GetNumberString((int)mm);
            else
                return GetNumberString(double.Parse(mm.ToString()));
        }

        public static string GetNumberString(double mm)
        {
            return fromMM(mm).ToString("0." + new string('#', SettingsData.Properties.Settings.Default.UIUnitsDecimals));
        }

        public static string GetNumberString(float mm)
        {
            return fromMM(mm).ToString("0." + new string('#', SettingsData.Properties.Settings.Default.UIUnitsDecimals));
        }

        public static string GetNumberString(decimal mm)
        {
            return fromMM(mm).ToString("0." + new string('#', SettingsData.Properties.Settings.Default.UIUnitsDecimals));
        }

        public static string GetNumberString(int mm)
        {
            return fromMM(mm).ToString("0." + new string('#', SettingsData.Properties.Settings.Default.UIUnitsDecimals));
        }

        #endregion

        #region GetFString
        public static string GetFString(object mm)
        {
            if (mm is double)
                return GetFString((double)mm);
            else if (mm is float)
                return GetFString((float)mm);
            else if (mm is decimal)
                return GetFString((double)(decimal)mm);
            else if (mm is int)
                return GetFString((int)mm);
            else
                return GetFString(double.Parse(mm.ToString()));
        }

        /// <summary>
        /// "F" plus a count is fixed-point and keeps trailing zeros, e.g. with 2 decimals and
        /// centimetres shown, 10 mm gives "1.00" where GetString gives "1".
        /// </summary>
        public static string GetFString(double mm)
        {
            return fromMM(mm).ToString("F" + SettingsData.Properties.Settings.Default.UIUnitsDecimals);
        }

        public static string GetFString(double mm, UnitType type)
        {
            // Converts to the given unit but still takes its decimal count from the UI setting,
            // not from GetDefaultDecimals.
            return fromMM(mm, type).ToString("F" + SettingsData.Properties.Settings.Default.UIUnitsDecimals);
        }

        public static string GetFString(float mm)
        {
            return fromMM(mm).ToString("F" + SettingsData.Properties.Settings.Default.UIUnitsDecimals);
        }

        public static string GetFString(int mm)
        {
            // The int is widened to double first, so the scaled value is not truncated; plain "F"
            // uses the current culture's NumberDecimalDigits, e.g. 25 mm in centimetres gives
            // "2.50" under a culture with two digits.
            return fromMM((double)mm).ToString("F");
        }
        #endregion

        public static double FromUnitString(string unitString)
        {
            // Returns millimetres, or NaN when the text cannot be read, so callers test with
            // double.IsNaN rather than a flag.
            if (TryParse(unitString, out double mm))

                return mm;
            else
                return double.NaN;

        }

        public static bool TryParse(string s, out double result)
        {
            // A bare number is read with the current culture and taken in the UI unit, e.g. "2"
            // with inches shown becomes about 50.8 mm. A postfix is looked for only when this
            // fails, and on overall failure result keeps the 0 set by double.TryParse.
            if (double.TryParse(s, out result))
            {
                result = toMM(result);
                return true;
            }


            KeyValuePair<double, string> p = ExtractUnits(s);
            // ExtractUnits returns a default pair whose Value is null when nothing matches, so
            // null is the failure signal. A recognised postfix overrides the UI unit, e.g. "2 in"
            // maps to Inches and gives about 50.8 mm.
            if (p.Value != null)
            {
                result = toMM(p.Key, TypeFromPostfix(p.Value));
                return true;
            }
            return false;
        }

        public static bool TryParse(string s, UnitType defaultType, out double result)
        {
            // Same as TryParse above except that a bare number is taken in defaultType; text with
            // a postfix still uses the postfix's unit.
            if (double.TryParse(s, out result))
            {
                result = toMM(result, defaultType);
                return true;
            }


            KeyValuePair<double, string> p = ExtractUnits(s);
            if (p.Value != null)
            {
                result = toMM(p.Key, TypeFromPostfix(p.Value));
                return true;
            }
            return false;
        }

        /// <summary>Tries to pull a unit string [1.4inch] out of a string.</summary>
        /// <returns>Returns the value and the postfix seperatRated</returns>
        public static KeyValuePair<double, string> ExtractUnits(string unitNpostfix)
        {
            unitNpostfix = unitNpostfix.Trim();

            Match m;
            // Accepts numbers such as "-.5", "5", "5." and "1e3", then optional spaces and a unit,
            // ignoring case. Only the end is anchored, so the match is the trailing number and
            // unit. The number has a decimal point, so it is read in the invariant culture.
            m = Regex.Match(unitNpostfix, @"([-+]?\.\d+|[-+]?\d+(\.\d*)?([eE][-+]?\d+)?)(\s*)(mm|cm|m|mil|thou|in|inch|inches|ft|feet)$", RegexOptions.IgnoreCase);

            if (m.Success)
                return new KeyValuePair<double, string>(double.Parse(m.Groups[1].Value.ToString(), CultureInfo.InvariantCulture), m.Groups[5].Value.ToString());
            else
            {
                return new KeyValuePair<double, string>();
            }
        }

        public static UnitType TypeFromPostfix(string Postfix)
        {
            // Lowercasing follows the current culture. "mil" and "thou" map to Microinches; "th"
            // and "mi" are accepted too, though ExtractUnits' pattern does not produce them. Any
            // other text falls back to Globals.UIUnits instead of failing.
            switch (Postfix.ToLower())
            {
                case ("mm"):
                    return UnitType.Millimeters;
                case ("cm"):
                    return UnitType.Centimeters;
                case ("m"):
                    return UnitType.Meters;
                case ("mil"):
                case ("thou"):
                case ("th"):
                case ("mi"):
                    return UnitType.Microinches;
                case ("in"):
                case ("inch"):
                case ("inches"):
                    return UnitType.Inches;
                case ("ft"):
                case ("feet"):
                    return UnitType.Feet;
                default:
                    return Globals.UIUnits;
            }
        }

        /// <summary>Returns the Postfix of the current UI Unit</summary>
        public static string UnitPostfix
        {
            get
            {
                // Each postfix returned here is one that ExtractUnits matches and TypeFromPostfix
                // maps back to the same unit; a UIUnits value outside these six gives an empty
                // string.
                switch (SettingsData.Properties.Settings.Default.UIUnits)
                {
                    case (UnitType.Millimeters):
                        return "mm";
                    case (UnitType.Centimeters):
                        return "cm";
                    case (UnitType.Meters):
                        return "m";
                    case (UnitType.Microinches):
                        return "thou";
                    case (UnitType.Inches):
                        return "inches";
                    case (UnitType.Feet):
                        return "feet";
                }
                return string.Empty;
            }
        }
    }
}
