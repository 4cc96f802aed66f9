/*
 * Exposes a single stored object as a named property descriptor. It keeps the value itself and
 * does not read it from the component. ComponentType comes from the parent object.
 */
using System;
using System.ComponentModel;

namespace CaldaRen;

public class TypeToPropertyDescriptor : PropertyDescriptor
{
    private object? _instance;
    private object _parent;
    public bool ReadOnly { get; set; }

    public TypeToPropertyDescriptor(object? instance, object parent, string name, Attribute[]? attributes)
        : base(name, attributes)
    {
        _instance = instance;
        _parent = parent;
    }

    public override Type ComponentType => _parent.GetType();
    public override bool IsReadOnly => ReadOnly;    
    /// <summary>
    /// The type is taken from the current value, so a null value makes this throw.
    /// </summary>
    public override Type PropertyType => _instance!.GetType();
    public override bool CanResetValue(object component) => false;
    public override object? GetValue(object? component) => _instance;
    public override void ResetValue(object component) { }
    /// <summary>
    /// The component argument is ignored, and replacing the value can change PropertyType.
    /// </summary>
    public override void SetValue(object? component, object? value) => _instance = value;
    public override bool ShouldSerializeValue(object component) => false;
}
