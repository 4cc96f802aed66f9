/*
 * Pairs a UnitType with two display strings: its description text, and a short form that is "mm",
 * "cm" or "m" for the three metric units and the description text for every other unit.
 */
using System;
using CaldaRen;

namespace SettingsData
{
    public class UnitItem
    {
        UnitType _unit;
        string _unitstring;
        string _oldstring;

        public UnitItem(UnitType unit)
        {
            this._unit = unit;
            this._unitstring = Enum<UnitType>.Description(unit);
            // The switch covers exactly the units this condition admits, so _oldstring is set for
            // every value; e.g. Centimeters gives OldString "cm" while UnitString stays the
            // description.
            if (unit == UnitType.Millimeters || unit == UnitType.Centimeters || unit == UnitType.Meters)
                switch (unit)
                {
                    case UnitType.Millimeters:
                        _oldstring = "mm";
                        break;
                    case UnitType.Centimeters:
                        _oldstring = "cm";
                        break;
                    case UnitType.Meters:
                        _oldstring = "m";
                        break;
                    default:
                        break;
                }
            else
                this._oldstring = Enum<UnitType>.Description(unit);
        }

        public UnitType UnitValue
        {
            get
            {
                return _unit;
            }
        }

        public string UnitString
        {
            get
            {
                return _unitstring;
            }
        }

        public string OldString
        {
            get
            {
                return _oldstring;
            }
        }
    }
}
