/*
 * Redirects the assembly and type names that a formatter reads from a stream to names that resolve
 * in the running program. BindToType matches the stored assembly identity against anchored
 * patterns for SettingsData, QuataTia, ArtDataSet and ArtGeometry, versions 1.4.0 through 1.6.0
 * with any revision. It rewrites a matching identity to version 1.6.0 using the revision cached by
 * GetCurrentMinorRevision, and renames some type names into Legacy namespaces. It then resolves
 * the combined name with Type.GetType, and names that match no pattern pass through unchanged.
 */
using System;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Runtime.Serialization;

using SettingsData.Toolpathing.Legacy;
using SettingsData.Toolpathing.SaveFileTypes;

namespace SettingsData
{
	/// <summary>
	/// Maps types saved by earlier assembly versions onto the current ones.
	/// </summary>
	public class GenericArtSerializationBinder : SerializationBinder
	{
		/// <summary>
		/// Cached minor revision of the executing assembly, shared by every binder instance; it is
		/// null until GetCurrentMinorRevision first runs and is reused for every later bind.
		/// </summary>
		static int? minorRevision = null;
		/// <summary>
		/// When overridden in a derived class, controls the binding of a serialized object to a type.
		/// </summary>
		/// <param name="assemblyName">Specifies the <see cref="T:System.Reflection.Assembly"/> name of the serialized object.</param>
		/// <param name="typeName">Specifies the <see cref="T:System.Type"/> name of the serialized object.</param>
		/// <returns>
		/// The type of the object the formatter creates a new instance of.
		/// </returns>
		public override Type BindToType(string assemblyName, string typeName)
		{
			// Read once per call before any pattern is tested, so the revision is fetched even
			// when no branch matches and both names pass through as given.
			int rev = GetCurrentMinorRevision();

			// Version 1.4.0 gets its own branch because it also renames a type; the patterns are
			// anchored, so name, culture and token must match exactly, while \d+ accepts any
			// revision number.
			if (Regex.IsMatch(assemblyName, @"^SettingsData, Version=1\.4\.0\.\d+, Culture=neutral, PublicKeyToken=e09ef948b944d54f$"))
			{
				assemblyName = "SettingsData, Version=1.6.0." + rev + ", Culture=neutral, PublicKeyToken=e09ef948b944d54f";

				switch (typeName)
				{
					case "SettingsData.Toolpathing.SaveFileTypes.ToolChangerSaveFormat_1_4_0":
						// The type is declared in the SettingsData.Toolpathing.Legacy namespace,
						// so the stored SaveFileTypes name is swapped for that type's full name;
						// other 1.4.0 type names keep their stored name.
						typeName = typeof(ToolChangerSaveFormat_1_4_0).FullName;	
						break;
				}

			}
			else if (Regex.IsMatch(assemblyName, @"^SettingsData, Version=1\.4\.1\.\d+, Culture=neutral, PublicKeyToken=e09ef948b944d54f$") ||
			         Regex.IsMatch(assemblyName, @"^SettingsData, Version=1\.5\.0\.\d+, Culture=neutral, PublicKeyToken=e09ef948b944d54f$") ||
			         Regex.IsMatch(assemblyName, @"^SettingsData, Version=1\.5\.1\.\d+, Culture=neutral, PublicKeyToken=e09ef948b944d54f$") ||
			         Regex.IsMatch(assemblyName, @"^SettingsData, Version=1\.6\.0\.\d+, Culture=neutral, PublicKeyToken=e09ef948b944d54f$"))
			{
				// Versions 1.4.1 to 1.6.0 need only the version change, and the type name is kept.
				assemblyName = "SettingsData, Version=1.6.0." + rev + ", Culture=neutral, PublicKeyToken=e09ef948b944d54f";
			}

			else if (Regex.IsMatch(assemblyName, @"^QuataTia, Version=1\.4\.0\.\d+, Culture=neutral, PublicKeyToken=a9196d8b577e3a97$") ||
			         Regex.IsMatch(assemblyName, @"^QuataTia, Version=1\.4\.1\.\d+, Culture=neutral, PublicKeyToken=a9196d8b577e3a97$") ||
			         Regex.IsMatch(assemblyName, @"^QuataTia, Version=1\.5\.0\.\d+, Culture=neutral, PublicKeyToken=a9196d8b577e3a97$") ||
			         Regex.IsMatch(assemblyName, @"^QuataTia, Version=1\.5\.1\.\d+, Culture=neutral, PublicKeyToken=a9196d8b577e3a97$") ||
			         Regex.IsMatch(assemblyName, @"^QuataTia, Version=1\.6\.0\.\d+, Culture=neutral, PublicKeyToken=a9196d8b577e3a97$"))
			{
				// QuataTia identities are moved onto the SettingsData identity, including its
				// token, so a type stored under QuataTia is looked up in SettingsData under the
				// same type name.
				assemblyName = "SettingsData, Version=1.6.0." + rev + ", Culture=neutral, PublicKeyToken=e09ef948b944d54f";
			}
			else if
			(Regex.IsMatch(assemblyName, @"^ArtDataSet, Version=1\.4\.0\.\d+, Culture=neutral, PublicKeyToken=6ee25df775247a0e$") ||
			         Regex.IsMatch(assemblyName, @"^ArtDataSet, Version=1\.4\.1\.\d+, Culture=neutral, PublicKeyToken=6ee25df775247a0e$") ||
			         Regex.IsMatch(assemblyName, @"^ArtDataSet, Version=1\.5\.0\.\d+, Culture=neutral, PublicKeyToken=6ee25df775247a0e$"))
			{
				// ArtDataSet keeps its own name and token; only its version changes, and it takes
				// the revision of the assembly running this binder.
				assemblyName = "ArtDataSet, Version=1.6.0." + rev + ", Culture=neutral, PublicKeyToken=6ee25df775247a0e";

				switch (typeName)
				{
					// Both the 1.4.1 and 1.5.0 database formats resolve to the single Legacy 1.5.0
					// type; the other cases keep their version suffix and only move into the
					// Legacy namespace.
					case "ArtDataSet.SaveFileTypes.SaveDatabaseFormat_1_4_1":
					case "ArtDataSet.SaveFileTypes.SaveDatabaseFormat_1_5_0":
						typeName = "ArtDataSet.SaveFileTypes.Legacy.SaveDatabaseFormat_1_5_0";
						break;
					case "ArtDataSet.SaveFileTypes.EntityData_1_4_1":
						typeName = "ArtDataSet.SaveFileTypes.Legacy.EntityData_1_4_1";
						break;
					case "ArtDataSet.SaveFileTypes.ClosedShapeData_1_4_1":
						typeName = "ArtDataSet.SaveFileTypes.Legacy.ClosedShapeData_1_4_1";
						break;
					case "ArtDataSet.SaveFileTypes.OpenContourData_1_4_1":
						typeName = "ArtDataSet.SaveFileTypes.Legacy.OpenContourData_1_4_1";
						break;
					case "ArtDataSet.SaveFileTypes.ToolPathData_1_4_1":
						typeName = "ArtDataSet.SaveFileTypes.Legacy.ToolPathData_1_4_1";
						break;
					case "ArtDataSet.SaveFileTypes.ClosedToolpathData_1_4_1":
						typeName = "ArtDataSet.SaveFileTypes.Legacy.ClosedToolpathData_1_4_1";
						break;
				}
			}
			else if (Regex.IsMatch(assemblyName, @"^ArtDataSet, Version=1\.5\.1\.\d+, Culture=neutral, PublicKeyToken=6ee25df775247a0e$") ||
			         Regex.IsMatch(assemblyName, @"^ArtDataSet, Version=1\.6\.0\.\d+, Culture=neutral, PublicKeyToken=6ee25df775247a0e$"))
			{
				// From ArtDataSet 1.5.1 onward, type names are used exactly as stored.
				assemblyName = "ArtDataSet, Version=1.6.0." + rev + ", Culture=neutral, PublicKeyToken=6ee25df775247a0e";
			}
			else if (Regex.IsMatch(assemblyName, @"^ArtGeometry, Version=1\.4\.0\.\d+, Culture=neutral, PublicKeyToken=4fb4553c49191854$") ||
			         Regex.IsMatch(assemblyName, @"^ArtGeometry, Version=1\.4\.1\.\d+, Culture=neutral, PublicKeyToken=4fb4553c49191854$") ||
			         Regex.IsMatch(assemblyName, @"^ArtGeometry, Version=1\.5\.0\.\d+, Culture=neutral, PublicKeyToken=4fb4553c49191854$") ||
			         Regex.IsMatch(assemblyName, @"^ArtGeometry, Version=1\.5\.1\.\d+, Culture=neutral, PublicKeyToken=4fb4553c49191854$") ||
			         Regex.IsMatch(assemblyName, @"^ArtGeometry, Version=1\.6\.0\.\d+, Culture=neutral, PublicKeyToken=4fb4553c49191854$"))
			{
				assemblyName = "ArtGeometry, Version=1.6.0." + rev + ", Culture=neutral, PublicKeyToken=4fb4553c49191854";
			}

			return Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
		}

		static int GetCurrentMinorRevision()
		{
			// The ?? assignment stores the value on the first call only; Version.MinorRevision is
			// the low 16 bits of the fourth version part, so a revision of 5 yields 5 and the
			// rebuilt names end in 1.6.0.5.
			return minorRevision ?? (minorRevision = Assembly.GetExecutingAssembly().GetName().Version.MinorRevision).Value;
		}
	}
}
