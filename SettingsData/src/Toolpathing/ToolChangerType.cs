/*
 * Represents one tool-changer slot: a position number, a tool name and its own ToolDefaults. It
 * also keeps a cache, shared by all instances, of the whole changer as a dictionary keyed by
 * position. GetToolChanger loads that cache from the XML file on first use and returns copies of
 * the dictionary. SaveToolChanger drops empty slots, replaces the cache and writes the file.
 * EnactChange applies add, remove and replace requests to a caller's dictionary. Several kinds of
 * load and save failure are caught and not rethrown.
 */
namespace SettingsData.Toolpathing {
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Diagnostics;
	using CaldaRen.DelegateTypes;
	using SaveFileTypes;
	using System.Xml;
	using System.IO;
	using System.Runtime.Serialization;

	[Serializable]
	public class ToolChangerType {
		/// <summary>
		/// A new ToolDefaults is built from the given one rather than storing it. It is assigned
		/// through the ToolDefaults setter, which stamps toolNumber into it, so toolNumber must be
		/// set first.
		/// </summary>
		public ToolChangerType(int toolNumber, string currentName, ToolDefaults defaults) {
			this.toolNumber=toolNumber;
			toolName=currentName;

			if (defaults!=null) {
				ToolDefaults=new ToolDefaults(defaults);
			}
		}

		/// <summary>
		/// Same order as the other constructor: toolNumber is copied before ToolDefaults is
		/// assigned, so the setter stamps the right number.
		/// </summary>
		public ToolChangerType(ToolChangerType other) {
			toolNumber=other.toolNumber;
			toolName=other.toolName;

			if (other.ToolDefaults!=null) {
				ToolDefaults=new ToolDefaults(other.ToolDefaults);
			}
		}

		[Browsable(false)]
		public ToolDefaults ToolDefaults {
			[DebuggerStepThrough]
			get {
				return toolDefaults;
			}
			set {
				toolDefaults=value;

				// Writes toolNumber into the NormalDefaults and PrepiercingDefaults slots of the
				// first parameter named like ToolParameter.ToolNumber. If no parameter matches,
				// the assigned object is left unchanged.
				if (toolDefaults!=null) {
					//set the tool number
					for (int a=0; a<toolDefaults.Parameters.Count; a++) {
						if (toolDefaults.Parameters[a].Name==ToolParameter.ToolNumber.Name) {
							toolDefaults.NormalDefaults[a]=toolNumber;
							toolDefaults.PrepiercingDefaults[a]=toolNumber;
							break;
						}
					}
				}
			}
		}

		[DisplayName("Tool Name")]
		[TypeConverter(typeof(ToolChangerTypeToolNameTypeConverter))]
		public string ToolName {
			get {
				return toolName;
			}
			set {
				// OnToolNameChanging returns true when a handler cancels, and then the old name
				// stays and ToolNameChanged is not raised.
				if (!OnToolNameChanging(value)) {
					toolName=value;
					OnToolNameChanged();
				}
			}
		}

		[DisplayName("Tool Number")]
		public int ToolNumber {
			get {
				return toolNumber;
			}
		}

		/// <summary>
		/// The events are not serialized, so subscribers are not saved with the slot.
		/// </summary>
		[Browsable(false)]
		[field: NonSerialized]
		public event EventHandler<ValueChangingEventArgs<string>> ToolNameChanging;

		[Browsable(false)]
		[field: NonSerialized]
		public event EventHandler ToolNameChanged;

		public object GetTool(bool isPrepiercing) {
			return ToolTypeBuilder.GenerateTool(ToolDefaults, isPrepiercing);
		}

		/// <summary>
		/// All handlers share one args object, so whatever Cancel holds after the last handler runs
		/// is returned.
		/// </summary>
		bool OnToolNameChanging(string value) {
			ValueChangingEventArgs<string> e=new ValueChangingEventArgs<string>();

			e.Value=value;

			if (ToolNameChanging!=null) {
				ToolNameChanging.Invoke(this, e);
			}

			return e.Cancel;
		}

		void OnToolNameChanged() {
			if (ToolNameChanged!=null) {
				ToolNameChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Equal only when number, name and defaults all match; two null defaults count as a match.
		/// </summary>
		public override bool Equals(object obj) {
			ToolChangerType other=obj as ToolChangerType;

			if (other!=null) {
				if (toolNumber==other.toolNumber
				&&  toolName==other.toolName) {
					if (toolDefaults!=null) {
						return toolDefaults.Equals(other.toolDefaults);
					}
					else {
						return other.toolDefaults==null;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Hashes the same three fields that Equals compares.
		/// </summary>
		public override int GetHashCode() {
			return new KeyValuePair<int, KeyValuePair<string, ToolDefaults>>(
					toolNumber,
					new KeyValuePair<string, ToolDefaults>(
						toolName, toolDefaults)).GetHashCode();
		}

		/// <summary>
		/// After a failed load the cache becomes an empty dictionary, so later calls do not read
		/// the file again. Callers get a new dictionary, but its ToolChangerType values are the
		/// same objects held in the cache.
		/// </summary>
		public static IDictionary<int, ToolChangerType> GetToolChanger() {
			if (currentToolChanger==null) {
				try {
					currentToolChanger=ToolChangerSaveFormat_1_4_1.DeSerialize(Globals.GetFullPath(Strings.ToolChangerXmlPath)).ToolChanger;

					return new Dictionary<int, ToolChangerType>(currentToolChanger);
				}
				catch (XmlException) {
					//this version does not have this file
				}
				catch (ArgumentException) {
					//the file is bad, create a new version
				}
				catch (System.Security.SecurityException) {
					//the program does not have access rights to the file
				}
				catch (IOException) {
					//an unexpected IO error occurred
				}
				catch (SerializationException) {
				}
				catch (InvalidCastException) { }

				currentToolChanger=new Dictionary<int, ToolChangerType>();
			}

			return new Dictionary<int, ToolChangerType>(currentToolChanger);
		}

		public static void SaveToolChanger(IDictionary<int, ToolChangerType> toolChanger) {
			if (toolChanger==null) {
				throw new ArgumentNullException(Strings.ToolChangerArgumentName);
			}

			// The keys are copied to a list first, because removing entries while enumerating Keys
			// would throw. This edits the caller's dictionary too.
			foreach (int key in new List<int>(toolChanger.Keys)) {
				if (toolChanger[key]==null || toolChanger[key].ToolDefaults==null) {
					toolChanger.Remove(key);
				}
			}

			// The cache gets its own dictionary so later edits by the caller do not change it.
			currentToolChanger=new Dictionary<int, ToolChangerType>(toolChanger);

			SaveToolChanger(toolChanger, Globals.GetFullPath(Strings.ToolChangerXmlPath));
		}

		/// <summary>
		/// Write errors of the caught types are ignored, so a failed save is silent even though the
		/// cache was already replaced by the overload above.
		/// </summary>
		public static void SaveToolChanger(IDictionary<int, ToolChangerType> toolChanger, string path) {
			try {
				ToolChangerSaveFormat_1_4_1.Serialize(toolChanger, path);
			}
			catch (ArgumentException) {
				//do not save
				return;
			}
			catch (System.Security.SecurityException) {
				//do not save since the program does not have sufficient access rights
			}
			catch (IOException) {
				//do not save
			}
			catch (SerializationException) {
			}
			catch (InvalidCastException) { }
		}

		public static void EnactChange(IDictionary<int, ToolChangerType> toolChanger, ToolChangerChangeRequest cr) {
			if (cr==null) {
				throw new ArgumentNullException("cr");
			}

			switch (cr.Type) {
				case ToolChangerChangeType.Add:
					AddToolToChanger(toolChanger, cr.PositionID, cr.ToolName, cr.ToolDefaults);
					break;
				case ToolChangerChangeType.Remove:
					RemoveToolFromChanger(toolChanger, cr.PositionID);
					break;
				case ToolChangerChangeType.Replace:
					ReplaceToolInChanger(toolChanger, cr.PositionID, cr.ToolName, cr.ToolDefaults);
					break;
				case ToolChangerChangeType.None:
				default:
					// None is not a real change, so it is rejected along with unknown types.
					throw new ArgumentException(Strings.ToolChangerTypeError, "cr");
			}
		}

		/// <summary>
		/// Does nothing if the position is empty. Otherwise the slot is rebuilt with the new name
		/// and defaults.
		/// </summary>
		public static void ReplaceToolInChanger(IDictionary<int, ToolChangerType> toolChanger, int positionID, string toolName, ToolDefaults toolDefaults) {
			if (!toolChanger.ContainsKey(positionID)) {
				return;
			}

			RemoveToolFromChanger(toolChanger, positionID);
			AddToolToChanger(toolChanger, positionID, toolName, toolDefaults);
		}

		public static void RemoveToolFromChanger(IDictionary<int, ToolChangerType> toolChanger, int positionID) {
			if (toolChanger.ContainsKey(positionID)) {
				toolChanger.Remove(positionID);
			}
		}

		/// <summary>
		/// The position also becomes the tool number, so adding at position 3 stamps 3 into the
		/// tool-number parameter of the new defaults.
		/// </summary>
		public static void AddToolToChanger(IDictionary<int, ToolChangerType> toolChanger, int positionID, string toolName, ToolDefaults toolDefaults) {
			if (toolChanger.ContainsKey(positionID)) {
				throw new ArgumentException(Strings.ToolChangerPositionInUseException, Strings.ToolChangerPositionIDArgumentName);
			}

			toolChanger.Add(positionID, new ToolChangerType(positionID, toolName, toolDefaults));
		}

		string toolName;
		int toolNumber;
		ToolDefaults toolDefaults;

		static IDictionary<int, ToolChangerType> currentToolChanger;
	}
}
