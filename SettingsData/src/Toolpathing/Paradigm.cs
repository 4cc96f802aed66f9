/*
 * Serializable data holder that pairs a name with a FeedTypes value, each exposed as a plain
 * get/set property over a private field.
 */
using System;
using System.Xml.Serialization;

namespace SettingsData.Toolpathing
{
    [Serializable]
    public class Paradigm
    {
        private string _name;
        public string Name { 
            get { return _name; }
            set { _name = value; }
        }

        private FeedTypes _feedTypes;
        public FeedTypes FeedTypes
        {
            get { return _feedTypes; }
            set { _feedTypes = value; }
        }
    }
}
