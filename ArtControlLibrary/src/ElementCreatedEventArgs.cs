/*
 * Event data that names a newly created element and carries it as a plain object; Name can be
 * changed afterwards, but Element cannot.
 */
using System;

namespace ArtControlLibrary
{
    public class ElementCreatedEventArgs : EventArgs
    {
        private object _element;
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public object Element {
            get { return _element; }
        }

        /// <summary>
        /// Leaves Name and Element null.
        /// </summary>
        public ElementCreatedEventArgs ()
        {
            
        }

        public ElementCreatedEventArgs(string name, object element)
        {
            _name = name;
            _element = element;
        }
       
    }
}
