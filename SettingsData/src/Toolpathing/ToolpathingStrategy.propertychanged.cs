/*
 * Implements INotifyPropertyChanged and INotifyPropertyChanging with NonSerialized backing
 * delegates, and supplies factories for handlers that re-raise a nested object's change on this
 * object under a dotted name such as "Leadin.X". Property setters in the other parts call
 * OnPropertyChanging and OnPropertyChanged around each write and attach these handlers to child
 * objects.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SettingsData.Toolpathing
{
    public partial class ToolpathingStrategy : ISerializable, INotifyPropertyChanged, INotifyPropertyChanging
    {
        [NonSerialized]
        PropertyChangedEventHandler _propertyChanged;
        [NonSerialized]
        PropertyChangingEventHandler _propertyChanging;

        protected void OnPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Each call returns a new delegate that captures propertyName; callers store it, because a
        /// fresh delegate would not match when removed with -=.
        /// </summary>
        protected PropertyChangedEventHandler OnNestedPropertiesChangedEventHandler(String propertyName)
        {
            return new PropertyChangedEventHandler(
                                    (object sender, PropertyChangedEventArgs e) =>
                                    {
                                        OnPropertyChanged(propertyName + "." + e.PropertyName);
                                    });
        }

        /// <summary>
        /// Used for tool events that carry no property name; the nested name is fixed when the
        /// handler is made, so the event args are ignored.
        /// </summary>
        protected EventHandler OnNestedPropertiesChangedEventHandler(String propertyName, String nestedPropertyName)
        {
            return new EventHandler(
                                    (object sender, EventArgs e) =>
                                    {
                                        OnPropertyChanged(propertyName + "." + nestedPropertyName);
                                    });

        }
        #region Difinition of PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }

        #endregion
        #region Definiton of PropertyChanging

        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                _propertyChanging += value;
            }
            remove
            {
                _propertyChanging -= value;
            }
        }

        public void OnPropertyChanging(String propertyName)
        {
            if (_propertyChanging != null)
            {
                _propertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Example: a lead-in raising PropertyChanging for "Length" makes this strategy raise
        /// PropertyChanging for "Leadin.Length".
        /// </summary>
        protected PropertyChangingEventHandler OnNestedPropertiesChangingEventHandler(String propertyName)
        {
            return new PropertyChangingEventHandler(
                                    (object sender, PropertyChangingEventArgs e)=>
                                    {
                                        OnPropertyChanging(propertyName + "." + e.PropertyName);
                                    });
        }

        #endregion

    }
}
