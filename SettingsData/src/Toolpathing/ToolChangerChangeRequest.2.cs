namespace SettingsData.Toolpathing
{
	/// <summary>
	/// Represents a request for the operator to change a tool.  This request can
	/// be sent manually by code, through a communication link, or via a recall of
	/// the request through the ToolPathingObject.
	/// 
	/// NOTE: This is to be used internally by ToolPathing until a future release.
	/// </summary>
	public class ToolChangerChangeRequest
	{
		/// <summary>
		/// Gets or sets the tool defaults.
		/// </summary>
		/// <value>The tool defaults.</value>
		public ToolDefaults ToolDefaults { get; set; }

		/// <summary>
		/// Gets or sets the name of the tool.
		/// </summary>
		/// <value>The name of the tool.</value>
		public string ToolName { get; set; }

		/// <summary>
		/// Gets or sets the position ID.
		/// </summary>
		/// <value>The position ID.</value>
		public int PositionID { get; set; }

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value>The type.</value>
		public ToolChangerChangeType Type { get; set; }
	}
}
