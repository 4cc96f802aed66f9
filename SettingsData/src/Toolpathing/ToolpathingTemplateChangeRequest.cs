/*
 * Holds the details of one toolpathing template change (kind of change, template name, strategy,
 * tool) and passes the whole request to a strategy map, which carries the change out.
 */
using System.Diagnostics;

namespace SettingsData.Toolpathing
{
    public class ToolpathingTemplateChangeRequest
    {
        private ToolpathingTemplateChangeType _type;
        private string _templateName;
        private ToolpathingStrategy _strategy;
        /// <summary>
        /// Typed as object, so any kind of tool value can be stored, and a caller must cast it
        /// back.
        /// </summary>
        private object _tool;
        private ToolpathingStrategyMap _toolpathingSourceMap;

        public object Tool
        {
            // DebuggerStepThrough makes the debugger step over these simple accessors.
            [DebuggerStepThrough]
            get
            {
                return _tool;
            }
            [DebuggerStepThrough]
            set
            {
                _tool = value;
            }
        }
        public ToolpathingStrategy Strategy
        {
            [DebuggerStepThrough]
            get
            {
                return _strategy;
            }
            [DebuggerStepThrough]
            set
            {
                _strategy = value;
            }
        }

        public string TemplateName
        {
            [DebuggerStepThrough]
            get
            {
                return _templateName;
            }
            [DebuggerStepThrough]
            set
            {
                _templateName = value;
            }
        }

        public ToolpathingStrategyMap ToolpathingSourceMap
        {
            // These accessors lack DebuggerStepThrough, so the debugger can stop inside them.
            get
            {
                return _toolpathingSourceMap;
            }
            set
            {
                _toolpathingSourceMap = value;
            }
        }

        public ToolpathingTemplateChangeType Type
        {
            [DebuggerStepThrough]
            get
            {
                return _type;
            }
            [DebuggerStepThrough]
            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// Set ToolpathingSourceMap and the other properties before calling this, since the map is
        /// given the whole request as it stands at the time of the call.
        /// </summary>
        public void EnactChange()
        {
            ToolpathingSourceMap.EnactChange( this );
        }
    }
}
