using System.Collections.Generic;

namespace SettingsData.Toolpathing
{
	/// <summary>
	/// Holds the current tool types and their upgrade paths.
	/// </summary>
	public class ToolTypes
	{
		#region Members

		IDictionary<string, IList<ToolParameter>> currentToolTypes;
		/// <summary>
		/// A list of pairs of parameter lists. The setter accepts null.
		/// </summary>
		IList<KeyValuePair<IList<ToolParameter>, IList<ToolParameter>>> upgradePaths;

		/// <summary>
		/// Gets or sets the upgrade paths.
		/// </summary>
		/// <value>The upgrade paths.</value>
		public IList<KeyValuePair<IList<ToolParameter>, IList<ToolParameter>>> UpgradePaths
		{
			get { return upgradePaths; }
			set { upgradePaths = value; }
		}

		/// <summary>
		/// Gets or sets the current tool types.
		/// </summary>
		/// <value>The current tool types.</value>
		public IDictionary<string, IList<ToolParameter>> CurrentToolTypes
		{
			get { return currentToolTypes; }
			set { currentToolTypes = value; }
		}

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolTypes"/> class.
		/// </summary>
		public ToolTypes()
		{
			// Both collections start empty and non-null until a setter replaces them.
			currentToolTypes = new Dictionary<string, IList<ToolParameter>>();
			upgradePaths = new List<KeyValuePair<IList<ToolParameter>, IList<ToolParameter>>>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolTypes"/> class.
		/// </summary>
		/// <param name="oldTable">The old table.</param>
		public ToolTypes( IDictionary<string, IList<ToolParameter>> oldTable )
		{
			// A shallow copy: the dictionary is new, but the parameter lists are shared with
			// oldTable. A null oldTable throws ArgumentNullException.
			currentToolTypes = new Dictionary<string, IList<ToolParameter>>(oldTable);
			upgradePaths = new List<KeyValuePair<IList<ToolParameter>, IList<ToolParameter>>>();
		}
	}
}
