using System;
using System.ComponentModel;

namespace SettingsData
{
    /// <summary>
    /// Shows a property of an object held inside the component (a strategy's tool, lead-in and
    /// the like) as if it were the component's own. OuterTypeConverter, when set, replaces the
    /// nested property's converter.
    /// </summary>
    public class NestedFieldPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// The component passed to every member is ignored for reads and writes. Values always go
        /// to nestedObject, so each instance is bound to the one nested object given at
        /// construction.
        /// </summary>
        private readonly Type componentType;
        private readonly object nestedObject;
        private readonly PropertyDescriptor nestedDescriptor;

        /// <summary>
        /// base(nestedDescriptor) copies the nested property's name and attributes, so the shown
        /// property keeps its name, category and display name.
        /// </summary>
        public NestedFieldPropertyDescriptor(Type componentType, object nestedObject, PropertyDescriptor nestedDescriptor)
            : base(nestedDescriptor)
        {
            this.componentType = componentType;
            this.nestedObject = nestedObject;
            this.nestedDescriptor = nestedDescriptor;
        }

        public TypeConverter OuterTypeConverter { get; set; }

        public override TypeConverter Converter
        {
            get { return OuterTypeConverter ?? nestedDescriptor.Converter; }
        }

        /// <summary>
        /// Reports the outer type rather than the nested object's type, so the property is listed
        /// as belonging to the component.
        /// </summary>
        public override Type ComponentType { get { return componentType; } }

        public override bool IsReadOnly { get { return nestedDescriptor.IsReadOnly; } }

        public override Type PropertyType { get { return nestedDescriptor.PropertyType; } }

        public override bool CanResetValue(object component) { return nestedDescriptor.CanResetValue(nestedObject); }

        public override object GetValue(object component) { return nestedDescriptor.GetValue(nestedObject); }

        public override void ResetValue(object component) { nestedDescriptor.ResetValue(nestedObject); }

        public override void SetValue(object component, object value)
        {
            nestedDescriptor.SetValue(nestedObject, value);
            // Raised for the outer component after the write, so handlers added through
            // AddValueChanged on the component hear the change.
            OnValueChanged(component, EventArgs.Empty);
        }

        public override bool ShouldSerializeValue(object component) { return nestedDescriptor.ShouldSerializeValue(nestedObject); }
    }

    /// <summary>
    /// A property shown as it is, except for the category, display name or converter set on it.
    /// </summary>
    public class OverridablePropertyDescriptor : PropertyDescriptor
    {
        private readonly PropertyDescriptor inner;
        private string category;
        private string displayName;
        private TypeConverter converter;

        public OverridablePropertyDescriptor(PropertyDescriptor descriptor)
            : base(descriptor)
        {
            inner = descriptor;
        }

        /// <summary>
        /// Passing null to any of these overrides drops it, since each getter falls back to the
        /// inner descriptor's value.
        /// </summary>
        public void OverrideCategory(string newCategory) { category = newCategory; }

        public void OverrideDisplayName(string newDisplayName) { displayName = newDisplayName; }

        public void OverrideConverter(TypeConverter newConverter) { converter = newConverter; }

        public override string Category { get { return category ?? inner.Category; } }

        public override string DisplayName { get { return displayName ?? inner.DisplayName; } }

        public override TypeConverter Converter { get { return converter ?? inner.Converter; } }

        public override Type ComponentType { get { return inner.ComponentType; } }

        public override bool IsReadOnly { get { return inner.IsReadOnly; } }

        public override Type PropertyType { get { return inner.PropertyType; } }

        public override bool CanResetValue(object component) { return inner.CanResetValue(component); }

        public override object GetValue(object component) { return inner.GetValue(component); }

        public override void ResetValue(object component) { inner.ResetValue(component); }

        public override void SetValue(object component, object value) { inner.SetValue(component, value); }

        public override bool ShouldSerializeValue(object component) { return inner.ShouldSerializeValue(component); }

        /// <summary>
        /// Subscriptions go to the inner descriptor, so change notices come from it rather than
        /// from this wrapper.
        /// </summary>
        public override void AddValueChanged(object component, EventHandler handler) { inner.AddValueChanged(component, handler); }

        public override void RemoveValueChanged(object component, EventHandler handler) { inner.RemoveValueChanged(component, handler); }
    }
}
