/*
 * Marks a member with a flag, read back through Value, saying whether its number shows thousands
 * separators; allowed once per target and not inherited.
 */
using System;

namespace CaldaRen.UITypeEditing
{
    /// <summary>
    /// 标记数值是否显示千位分隔符
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = false)]
    public sealed class ThousandsSeparatorAttribute : Attribute
    {
        private readonly bool _value;

        public ThousandsSeparatorAttribute(bool value)
        {
            _value = value;
        }

        public bool Value
        {
            get { return _value; }
        }
    }
}
