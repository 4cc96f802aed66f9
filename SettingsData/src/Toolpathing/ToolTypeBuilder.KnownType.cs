using System;

namespace SettingsData.Toolpathing
{
    public static partial class ToolTypeBuilder
    {
        /// <summary>
        /// Throws unless the tool is an instance of a type this builder generated at run time.
        /// </summary>
        internal static void assertKnownType(object tool)
        {
            if (tool == null)
                throw new ArgumentNullException("tool");
            if (!tool.GetType().Assembly.IsDynamic)
                throw new ArgumentException("Not a generated tool type: " + tool.GetType().FullName, "tool");
        }
    }
}
