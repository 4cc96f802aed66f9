/*
 * Wraps one material string and returns that same constructor value from both MaterialValue and
 * MaterialString.
 */
using CaldaRen;
using System.Xml.Serialization;

namespace SettingsData
{
    public class MaterialItem
    {
        private string mString;
        private string mValue;
        public MaterialItem(string material)
        {
            this.mString = material;
            this.mValue = material;
        }
        public string MaterialValue
        {
            get { return mValue; }

        }

        public string MaterialString
        {
            get { return mString; }
        }

    }
}
