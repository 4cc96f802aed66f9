using System;

namespace SettingsData.Toolpathing.Legacy.ToolShop_1_3_x
{
	/// <summary>
	/// Carries a proposed tool name and a ToolpathingStrategy. The setters store values unchecked,
	/// so either may be null.
	/// </summary>
	public class PrePiercingToolNameChangingEventArgs : EventArgs
	{
		private ToolpathingStrategy templateSettings;
		private string newName;

		/// <summary>
		/// The current tool database used by the application.
		/// </summary>
		public ToolpathingStrategy TemplateSettings
		{
			get { return templateSettings; }
			set { templateSettings = value; }
		}

		/// <summary>
		/// The new name to assign a tool.
		/// </summary>
		public string NewName
		{
			get { return newName; }
			set { newName = value; }
		}
	}
}
