using System;
using System.ComponentModel;

namespace SettingsData.Toolpathing
{
    public partial class LeadinParameters
    {
        [NonSerialized]
        private bool isForThreadMilling;

        /// <summary>
        /// Set by the owning strategy when it mills threads.
        /// </summary>
        [Browsable(false)]
        public bool IsForThreadMilling
        {
            get { return isForThreadMilling; }
            set { isForThreadMilling = value; }
        }
    }

    public partial class LeadoutParameters
    {
        [NonSerialized]
        private bool isForThreadMilling;

        /// <summary>
        /// Set by the owning strategy when it mills threads.
        /// </summary>
        [Browsable(false)]
        public bool IsForThreadMilling
        {
            get { return isForThreadMilling; }
            set { isForThreadMilling = value; }
        }
    }
}
