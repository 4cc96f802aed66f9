/*
 * Builds the 1.3.x tool type table, a new dictionary with three entries keyed by the default,
 * plasma and flame names held in the static fields. Each key maps to its own list of thirteen
 * ToolParameter objects, built in the same order with the same digit, prepiercing and sequence
 * settings. Every call creates new dictionaries, lists and parameters, so a caller can change what
 * it gets back without affecting the next call.
 */
using System.Collections.Generic;

namespace SettingsData.Toolpathing.Legacy
{
	/// <summary>
	/// Tool types container holding the default, plasma and flame tool
	/// parameter tables used by 1.3.x releases.
	/// </summary>
	public static class ToolTypes1_3
	{
		#region Members

		/// <summary>
		/// Gets the tool types.
		/// </summary>
		/// <returns></returns>
		public static IDictionary<string, System.Collections.Generic.IList<ToolParameter>> GetToolTypes()
		{
			//
			// Populate an initial tool table with the default set.
			//
			Dictionary<string, System.Collections.Generic.IList<ToolParameter>>
				toolTable = new Dictionary<string, System.Collections.Generic.IList<ToolParameter>>();

			// Each table gets its own ToolParameter instances, so editing a parameter in one table
			// never changes the same parameter in another table.
			List<ToolParameter> tableDefault = new List<ToolParameter>();
			tableDefault.Add(new ToolParameter(ToolParameter.ToolName));
			tableDefault.Add(new ToolParameter(ToolParameter.ToolNumber));
			tableDefault.Add(new ToolParameter(ToolParameter.CutWidth));
			// The index follows insertion order: index 2 is CutWidth because it is the third Add,
			// so inserting or reordering earlier Adds moves this setting onto a different
			// parameter.
			tableDefault[2].NumDigits = "Three";
			tableDefault.Add(new ToolParameter(ToolParameter.XYFeedRate));
			tableDefault.Add(new ToolParameter(ToolParameter.ArcVolts));
			tableDefault.Add(new ToolParameter(ToolParameter.Overburn));
			// Index 5 is Overburn, and the later indexes 6 and 8 are PrepierceOffset and
			// PierceHeight; all three positional settings must stay in step with the Add order.
			tableDefault[5].NumDigits = "Three";
			tableDefault.Add(new ToolParameter(ToolParameter.PrepierceOffset));
			tableDefault[6].NumDigits = "Three";
			// PrepierceOffset is the only parameter in the table marked as prepiercing-only.
			tableDefault[6].PrepiercingOnly = true;
			tableDefault.Add(new ToolParameter(ToolParameter.PierceDelay));
			tableDefault.Add(new ToolParameter(ToolParameter.PierceHeight));
			tableDefault[8].NumDigits = "Three";
			tableDefault.Add(new ToolParameter(ToolParameter.SharpCorners));
			tableDefault.Add(new ToolParameter(ToolParameter.MaxCornerLength));
			tableDefault.Add(new ToolParameter(ToolParameter.HasLeadin));
			tableDefault.Add(new ToolParameter(ToolParameter.HasLeadout));
			// Sequence numbers run from 1 in list order, so ToolName gets 1, PierceHeight 9 and
			// HasLeadout 13; because the loop runs after all Adds, any appended parameter is
			// numbered too.
			for (int i = 0; i < tableDefault.Count; i++)
				tableDefault[i].SequenceNumber = i + 1;

			// Dictionary.Add throws ArgumentException when the key is already present, so the
			// three type names must stay distinct.
			toolTable.Add(DefaultTypeName, tableDefault);

			// The plasma table repeats the default table's parameters, digit settings and
			// numbering exactly.
			List<ToolParameter> tablePlasma = new List<ToolParameter>();
			tablePlasma.Add(new ToolParameter(ToolParameter.ToolName));
			tablePlasma.Add(new ToolParameter(ToolParameter.ToolNumber));
			tablePlasma.Add(new ToolParameter(ToolParameter.CutWidth));
			tablePlasma[2].NumDigits = "Three";
			tablePlasma.Add(new ToolParameter(ToolParameter.XYFeedRate));
			tablePlasma.Add(new ToolParameter(ToolParameter.ArcVolts));
			tablePlasma.Add(new ToolParameter(ToolParameter.Overburn));
			tablePlasma[5].NumDigits = "Three";
			tablePlasma.Add(new ToolParameter(ToolParameter.PrepierceOffset));
			tablePlasma[6].NumDigits = "Three";
			tablePlasma[6].PrepiercingOnly = true;
			tablePlasma.Add(new ToolParameter(ToolParameter.PierceDelay));
			tablePlasma.Add(new ToolParameter(ToolParameter.PierceHeight));
			tablePlasma[8].NumDigits = "Three";
			tablePlasma.Add(new ToolParameter(ToolParameter.SharpCorners));
			tablePlasma.Add(new ToolParameter(ToolParameter.MaxCornerLength));
			tablePlasma.Add(new ToolParameter(ToolParameter.HasLeadin));
			tablePlasma.Add(new ToolParameter(ToolParameter.HasLeadout));
			for (int i = 0; i < tablePlasma.Count; i++)
				tablePlasma[i].SequenceNumber = i + 1;

			toolTable.Add(PlasmaTypeName, tablePlasma);

			// The flame table is built the same way, and a change to one table's layout does not
			// carry into the other two.
			List<ToolParameter> tableFlame = new List<ToolParameter>();
			tableFlame.Add(new ToolParameter(ToolParameter.ToolName));
			tableFlame.Add(new ToolParameter(ToolParameter.ToolNumber));
			tableFlame.Add(new ToolParameter(ToolParameter.CutWidth));
			tableFlame[2].NumDigits = "Three";
			tableFlame.Add(new ToolParameter(ToolParameter.XYFeedRate));
			tableFlame.Add(new ToolParameter(ToolParameter.ArcVolts));
			tableFlame.Add(new ToolParameter(ToolParameter.Overburn));
			tableFlame[5].NumDigits = "Three";
			tableFlame.Add(new ToolParameter(ToolParameter.PrepierceOffset));
			tableFlame[6].NumDigits = "Three";
			tableFlame[6].PrepiercingOnly = true;
			tableFlame.Add(new ToolParameter(ToolParameter.PierceDelay));
			tableFlame.Add(new ToolParameter(ToolParameter.PierceHeight));
			tableFlame[8].NumDigits = "Three";
			tableFlame.Add(new ToolParameter(ToolParameter.SharpCorners));
			tableFlame.Add(new ToolParameter(ToolParameter.MaxCornerLength));
			tableFlame.Add(new ToolParameter(ToolParameter.HasLeadin));
			tableFlame.Add(new ToolParameter(ToolParameter.HasLeadout));
			for (int i = 0; i < tableFlame.Count; i++)
				tableFlame[i].SequenceNumber = i + 1;

			toolTable.Add(FlameTypeName, tableFlame);

			return toolTable;
		}

		#endregion

		/// <summary>
		/// These names are public, static and writable, and GetToolTypes reads them on each call;
		/// reassigning one changes the key used from then on, and a null name makes the Add throw
		/// ArgumentNullException.
		/// </summary>
		public static string DefaultTypeName = "ToolShop 1.3.x default tool type";
		public static string PlasmaTypeName = "ToolShop 1.3.x plasma tool type";
		public static string FlameTypeName = "ToolShop 1.3.x flame tool type";

	}
}
