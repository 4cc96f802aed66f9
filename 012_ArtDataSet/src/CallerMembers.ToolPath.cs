using System;
using System.Collections.Generic;

namespace ArtDataSet
{
    public abstract partial class Entity
    {
        [NonSerialized]
        private Dictionary<string, object> properties;

        /// <summary>
        /// Named values other modules attach to the entity while the program runs (not saved). The
        /// toolpath module leaves entities marked "Grams" out of cut order sorting.
        /// </summary>
        public IDictionary<string, object> Properties
        {
            get
            {
                if (properties == null)
                    properties = new Dictionary<string, object>();
                return properties;
            }
        }
    }
}
