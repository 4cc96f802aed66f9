using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CaldaRen.UITypeEditing
{
    [AttributeUsage(AttributeTargets.Property)]
    public class MinimumAttribute : Attribute
    {
        /// <summary>
        /// Read by TrackBarTypeEditor; when missing, the low end is 0.
        /// </summary>
        public MinimumAttribute(double value) { Value = value; }
        public double Value { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class MaximumAttribute : Attribute
    {
        /// <summary>
        /// Read by TrackBarTypeEditor; when missing, the high end is 100.
        /// </summary>
        public MaximumAttribute(double value) { Value = value; }
        public double Value { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class IncrementAttribute : Attribute
    {
        /// <summary>
        /// Read by TrackBarTypeEditor; when missing or not positive, the step is 1.
        /// </summary>
        public IncrementAttribute(double value) { Value = value; }
        public double Value { get; private set; }
    }

    /// <summary>
    /// The labels shown along a track bar, '|' between them, from its low end to its high end.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class StringAttribute : Attribute
    {
        public StringAttribute(string value) { Value = value; }
        public string Value { get; private set; }
    }

    /// <summary>
    /// Edits a number with a drop-down track bar running from the property's Minimum to its
    /// Maximum in steps of its Increment.
    /// </summary>
    public class TrackBarTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without an editor service or a property descriptor, the value is returned unchanged.
            IWindowsFormsEditorService service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (service == null || context == null || context.PropertyDescriptor == null)
                return value;
            AttributeCollection attributes = context.PropertyDescriptor.Attributes;
            MinimumAttribute minimum = (MinimumAttribute)attributes[typeof(MinimumAttribute)];
            MaximumAttribute maximum = (MaximumAttribute)attributes[typeof(MaximumAttribute)];
            IncrementAttribute increment = (IncrementAttribute)attributes[typeof(IncrementAttribute)];
            double step = increment != null && increment.Value > 0 ? increment.Value : 1;
            double low = minimum != null ? minimum.Value : 0;
            double high = maximum != null ? maximum.Value : 100;
            using (TrackBar trackBar = new TrackBar())
            {
                // Track bar positions count steps from low: position n stands for low + n * step.
                // For example, low 0.5, high 2 and step 0.25 give Maximum 6.
                trackBar.Minimum = 0;
                trackBar.Maximum = (int)Math.Round((high - low) / step);
                double current = Convert.ToDouble(value);
                // TrackBar.Value throws outside its range, so the current value is snapped to the
                // nearest step and clamped. In the example above, 1.2 rounds to position 3.
                trackBar.Value = Math.Max(trackBar.Minimum, Math.Min(trackBar.Maximum, (int)Math.Round((current - low) / step)));
                service.DropDownControl(trackBar);
                // The result is always low plus a whole number of steps, even if the user never
                // moves the bar: 1.2 comes back as 1.25. It is then converted to the property's
                // own type.
                return Convert.ChangeType(low + trackBar.Value * step, context.PropertyDescriptor.PropertyType);
            }
        }
    }
}
