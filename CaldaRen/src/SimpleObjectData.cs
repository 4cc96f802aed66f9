using System;
using System.Collections.Generic;
using System.Reflection;

namespace CaldaRen
{
    /// <summary>
    /// Represents a storable template from a class instance.
    /// </summary>
    /// <seealso cref="SimpleObjectDataCollection"/>
    public class SimpleObjectData
    {
        #region private members

        private Dictionary<string, object> _values = new Dictionary<string, object>();

        #endregion private members

        #region properties

        /// <summary>
        /// Gets the dictionary of name/value pairs.
        /// </summary>
        /// <value>
        /// The dictionary of name/value pairs.
        /// </value>
        /// <remarks>
        /// Name specifies the name of the property or field in the source object.
        /// </remarks>
        public Dictionary<string, object> Values
        {
            get
            {
                return _values;
            }
        }

        #endregion properties

        #region constractor

        /// <summary>
        /// The object value by which to initialize the dictionary is passed.
        /// </summary>
        /// <param name="source">The initializing object.</param>
        public SimpleObjectData(Object source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("o");
            }

            // Get the PropertyInfo of the properties of the source class.
            PropertyInfo[] pis = source.GetType().GetProperties();

            // Get the value of each property of the source class and store it in the dictionary.
            MethodInfo mi;
            Object val;
            foreach (PropertyInfo pi in pis)
            {
                mi = pi.GetGetMethod();
                val = mi.Invoke(source, null);
                _values.Add(pi.Name, val);
            }
        }

        #endregion constractor

        #region public methods

        /// <summary>
        /// Update the dictionary contents to the field of the instance given as an argument.
        /// </summary>
        /// <param name="target">Target instance to be updated..</param>
        public void Update(object target)
        {
            Type t = target.GetType();
            MethodInfo mi;
            foreach (KeyValuePair<string, object> e in Values)
            {
                mi = t.GetProperty(e.Key).GetSetMethod();
                if (mi != null) mi.Invoke(target, new object[] { e.Value });
            }
        }

        #endregion public methods
    }
}
