/*
 * Carries one engraving template change: its kind, the template name, and the affected strategy
 * and tool. These are exposed as plain get and set properties with no checks.
 */
using System;
using System.Diagnostics;

namespace SettingsData.Engraving
{
	public class EngravingTemplateChangeRequest
	{
		private EngravingTemplateChangeType type;
		private string templateName;
		private EngravingStrategy strategy;
		/// <summary>
		/// Typed as object, so any tool instance can be carried.
		/// </summary>
		private object tool;

		public object Tool
		{
			[DebuggerStepThrough()]
			get { return tool; }
			[DebuggerStepThrough()]
			set { tool = value; }
		}




		public EngravingStrategy Strategy
		{
			[DebuggerStepThrough()]
			get { return strategy; }
			[DebuggerStepThrough()]
			set { strategy = value; }
		}




		public string TemplateName
		{
			[DebuggerStepThrough()]
			get { return templateName; }
			[DebuggerStepThrough()]
			set { templateName = value; }
		}




		public EngravingTemplateChangeType Type
		{
			[DebuggerStepThrough()]
			get { return type; }
			[DebuggerStepThrough()]
			set { type = value; }
		}
	}
}
