/*
 * Marks a property with one SequenceLocations value. AllowMultiple false limits each property to a
 * single instance, and Location stays writable after construction.
 */
using System;

namespace SettingsData.Toolpathing
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class SequenceLocationAttribute : System.Attribute
    {
        public SequenceLocationAttribute(SequenceLocations location)
        {
            this.location = location;
        }

        private SequenceLocations location;
        public SequenceLocations Location { get { return location; } set { location = value; } }
    }
}
