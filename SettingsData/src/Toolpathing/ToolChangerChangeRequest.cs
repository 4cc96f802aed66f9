using System;
using System.Diagnostics;

namespace SettingsData.Toolpathing
{
    /// <summary>
    /// Plain mutable holder with no validation. Any pocket number and any null name or defaults are
    /// accepted as set.
    /// </summary>
    public class ToolChangerChangeRequest
    {


        private ToolChangerChangeType type;
        /// <summary>
        /// Gets or sets the <see cref="SettingsData.Toolpathing.ToolChangerChangeType">ToolChangerChangeType</see> of 
        /// this change request.
        /// </summary>
        public ToolChangerChangeType Type { [DebuggerStepThrough] get { return type; } [DebuggerStepThrough] set { type = value; } }


        private int positionId;
        /// <summary>
        /// Gets or sets the pocket number the tool is currently in or will be placed in.
        /// </summary>
        public int PositionID { [DebuggerStepThrough] get { return positionId; } [DebuggerStepThrough] set { positionId = value; } }


        private string toolName;
        public string ToolName { get { return toolName; } set { toolName = value; } }


        private ToolDefaults toolDefaults;
        public ToolDefaults ToolDefaults { [DebuggerStepThrough] get { return toolDefaults; } [DebuggerStepThrough] set { toolDefaults = value; } }
    }
}
