/*
 * Builds runtime classes for tool settings. For a list of ToolParameter definitions it uses
 * Reflection.Emit to create a serializable type with one clamped property per parameter and a
 * hidden OutputOption property. Each property has a private backing field and a pair of Changing
 * and Changed events, and carries component-model attributes that control how it is displayed.
 * Generated types are cached in a static list keyed by the parameter list, the display-only flag
 * and the minimum sequence number, so equal requests reuse one type. GenerateTool turns
 * ToolDefaults into a populated instance for either the normal or the prepiercing parameter set.
 * The class also turns parameter lists into warning strings, compares templates and tool
 * instances, and loads and saves the ToolTypes collection as SOAP files, keeping the first loaded
 * collection in a second static field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.ComponentModel;
using CaldaRen;
using CaldaRen.CustomTypeConverters;
using CaldaRen.DelegateTypes;
using SettingsData.Toolpathing.SaveFileTypes;

namespace SettingsData.Toolpathing
{
	/// <summary>
	/// Builds the custom tool parameter classes.
	/// </summary>
	public static class ToolTypeBuilder
	{
		/// <summary>
		/// Every type generated so far, together with the inputs it came from; GenerateToolType
		/// creates the list on first use and searches it linearly.
		/// </summary>
		private static List<GeneratedTypeEntry> generatedTypes;

		/// <summary>
		/// For a parameter name, the names of the parameters that must not be used together with it.
		/// </summary>
		private static IDictionary<string, IEnumerable<string>> conflictingParametersTable;

		/// <summary>
		/// The list of tool types defined by the new tool properties list.
		/// </summary>
		private static ToolTypes toolTypes;

		/// <summary>
		/// Fills the conflict table read by GenerateChecksForConflictingParameters. IsDrillingTool
		/// and RedrawHeight map to the first list, and ArcVolts, PierceDelay and PierceHeight map
		/// to the second. Keys that share a list share one List object, so changing it changes it
		/// for every such key. Only keys raise warnings: a list holding IsDrillingTool and
		/// XYFeedRate gives one warning, from the IsDrillingTool entry, because XYFeedRate is not a
		/// key.
		/// </summary>
		static ToolTypeBuilder()
		{
			conflictingParametersTable = new Dictionary<string, IEnumerable<string>>();

			List<string> cuttingParameters = new List<string>();
			cuttingParameters.Add(ToolParameter.ArcVolts.Name);
			cuttingParameters.Add(ToolParameter.ContinuousSpiral.Name);
			cuttingParameters.Add(ToolParameter.HasLeadin.Name);
			cuttingParameters.Add(ToolParameter.MaxCornerLength.Name);
			cuttingParameters.Add(ToolParameter.Overburn.Name);
			cuttingParameters.Add(ToolParameter.PierceDelay.Name);
			cuttingParameters.Add(ToolParameter.PierceHeight.Name);
			cuttingParameters.Add(ToolParameter.RampLeadin.Name);
			cuttingParameters.Add(ToolParameter.ReverseDirection.Name);
			cuttingParameters.Add(ToolParameter.SharpCorners.Name);
			cuttingParameters.Add(ToolParameter.XYFeedRate.Name);
			conflictingParametersTable.Add(ToolParameter.IsDrillingTool.Name, cuttingParameters);
			conflictingParametersTable.Add(ToolParameter.RedrawHeight.Name, cuttingParameters);

			List<string> drillingParameters = new List<string>();
			drillingParameters.Add(ToolParameter.ContinuousSpiral.Name);
			drillingParameters.Add(ToolParameter.Depth.Name);
			drillingParameters.Add(ToolParameter.Dwell.Name);
			drillingParameters.Add(ToolParameter.MaxZFeedRate.Name);
			drillingParameters.Add(ToolParameter.NumberOfPasses.Name);
			drillingParameters.Add(ToolParameter.RampLeadin.Name);
			drillingParameters.Add(ToolParameter.ReverseDirection.Name);
			drillingParameters.Add(ToolParameter.ZFeedRate.Name);
			// ArcVolts, PierceDelay and PierceHeight are keys here and also members of the first
			// list. So a list holding IsDrillingTool, ArcVolts and Depth yields two warnings:
			// IsDrillingTool with ArcVolts, and ArcVolts with Depth.
			conflictingParametersTable.Add(ToolParameter.ArcVolts.Name, drillingParameters);
			conflictingParametersTable.Add(ToolParameter.PierceDelay.Name, drillingParameters);
			conflictingParametersTable.Add(ToolParameter.PierceHeight.Name, drillingParameters);
		}

		/// <summary>
		/// Generates the tool type from the parameter list.
		/// </summary>
		public static Type GenerateToolType(IEnumerable<ToolParameter> parameters, int minSequenceNumber)
		{
			// Forwards with displayOnly false, so it shares the cache with the three-argument
			// overload but only matches entries built with displayOnly false.
			return GenerateToolType(parameters, false, minSequenceNumber);
		}

		/// <summary>
		/// Generates the tool type from the parameter list, or returns the type that was
		/// already generated for an equivalent parameter list.
		/// </summary>
		/// <param name="parameters">The tool parameters.</param>
		/// <param name="displayOnly"><see langword="true"/> if the properties of the tool are
		/// read only, <see langword="false"/> otherwise.</param>
		/// <param name="minSequenceNumber">The lowest sequence number of a tool parameter in the
		/// list of customizable tool parameters.</param>
		/// <returns>The generated <see cref="Type"/>.</returns>
		public static Type GenerateToolType(IEnumerable<ToolParameter> parameters, bool displayOnly, 
			int minSequenceNumber)
		{
			// Determine if the tool has already been generated:
			if(generatedTypes == null)
			{
				// Created on the first call; entries are added below and never removed, so the
				// list lasts for the life of the process.
				generatedTypes = new List<GeneratedTypeEntry>();
			}

			foreach(GeneratedTypeEntry typeEntry in generatedTypes)
			{
				// The first entry whose flag, minimum sequence number and parameter set all match
				// is returned; the order of the parameters does not affect the match.
				if(typeEntry.EquivalentSignature(parameters, displayOnly,
					minSequenceNumber))
				{
					return typeEntry.GetGeneratedType();
				}
			}

			// If this point is reached, a new type needs to be generated:
			Type newType = GenerateNewToolType(parameters, displayOnly, minSequenceNumber);
			// The entry is recorded after GenerateNewToolType has run. Its copies therefore carry
			// the sequence numbers and empty-string categories that SortAndReorderSequenceNumbers
			// wrote into the caller's parameter objects.
			generatedTypes.Add(new GeneratedTypeEntry(parameters, displayOnly, minSequenceNumber, newType));

			return newType;
		}

		/// <summary>
		/// Emits one class per call. A new dynamic assembly with the same name and version is
		/// defined each time, so every generated type lives in its own assembly. The assembly is
		/// defined with RunAndSave access.
		/// </summary>
		private static Type GenerateNewToolType(IEnumerable<ToolParameter> parameters, bool displayOnly, 
			int minSequenceNumber)
		{
			AssemblyName aName = new AssemblyName("SettingsData.Toolpathing.DynamicAssembly");
			aName.Version = new Version(1, 0, 0, 0);
			AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(
				aName, AssemblyBuilderAccess.RunAndSave);

			// DebuggableAttribute with Default plus DisableOptimizations stops the JIT from
			// optimizing the emitted methods.
			ab.SetCustomAttribute(new CustomAttributeBuilder(typeof(DebuggableAttribute).GetConstructor(
				new Type[] { typeof(DebuggableAttribute.DebuggingModes)}), new object[]{
				DebuggableAttribute.DebuggingModes.Default | DebuggableAttribute.DebuggingModes.DisableOptimizations}));

			// The module name and file name both derive from the assembly name, and the last
			// argument turns on symbol emission.
			ModuleBuilder mb = ab.DefineDynamicModule(aName.Name, aName.Name + ".dll", true);
			TypeBuilder tb = mb.DefineType("DynamicToolType", TypeAttributes.Public);

			// Serializable lets instances go through formatter serialization. The event backing
			// fields are marked NonSerialized, so attached handlers are not written along with the
			// values.
			tb.SetCustomAttribute(new CustomAttributeBuilder(typeof(SerializableAttribute).GetConstructor(
				Type.EmptyTypes), new object[] { }
				));

			// The hidden OutputOption members are defined before any parameter property.
			BuildCustomPropertyAttributes(tb, displayOnly);

			/* Generate the properties, backing fields, and changed events
			 * ***************************************************************/

			List<ToolParameter> sortedParameters =
					new List<ToolParameter>(parameters);

			// The new list holds the caller's own ToolParameter objects, so the renumbering is
			// visible to the caller. The list order is left unchanged, so properties are emitted
			// in input order, and the DisplayName prefixes carry the display order.
			int maxSequenceNumber =
				SortAndReorderSequenceNumbers(sortedParameters,
				minSequenceNumber);

			foreach(ToolParameter item in sortedParameters)
			{
				// maxSequenceNumber is the size of the largest category; MakeIndex uses it to pad
				// every display prefix to one width.
				GeneratePropertyBuilder(displayOnly, tb, item, maxSequenceNumber);
			}

			// Added after all properties exist; the attribute names
			// ToolTypeTypeDescriptionProvider as the type description provider for this type.
			tb.SetCustomAttribute(new CustomAttributeBuilder(
				typeof(TypeDescriptionProviderAttribute).GetConstructor(new System.Type[] { typeof(Type) }),
				new object[] { typeof(ToolTypeTypeDescriptionProvider) }
				));
			// CreateType finalizes the type, and the TypeBuilder accepts no further members after
			// this.
			return tb.CreateType();
		}

		/// <summary>
		/// Generates the hidden output option property with its field and events.
		/// </summary>
		/// <param name="tb">The type being built.</param>
		/// <param name="displayOnly"><see langword="true"/> if the tool is display only.</param>
		private static void BuildCustomPropertyAttributes(TypeBuilder tb, bool displayOnly)
		{
			// Emits the whole OutputOption member set: Changed and Changing events, an
			// m_OutputOption field of type OutputOptionsModeList, and a get/set property hidden
			// from browsing. The ToolParameter built here supplies the name used for those
			// members.
			ToolParameter outputOptionToolParameter = new ToolParameter();
			outputOptionToolParameter.Name = "OutputOption";
			Type outputOptionModeListType = typeof(OutputOptionsModeList);

			MethodBuilder outputOptionChangedEventMethodBuilder =
				GenerateMethodForChangedEvent(tb, outputOptionToolParameter);
			MethodBuilder outputOptionChangingEventMethodBuilder =
				GenerateMethodForChangingEvent(tb, outputOptionToolParameter, outputOptionModeListType);

			/* Generate the OutputOption field, change event, and property: 
					 * ************************************************************************/

			FieldBuilder fieldBuilder = tb.DefineField("m_" +
				outputOptionToolParameter.Name,
				outputOptionModeListType, FieldAttributes.Private);

			// OptionalField lets serialized data that lacks this field still deserialize into the
			// type.
			fieldBuilder.SetCustomAttribute(new CustomAttributeBuilder(
				typeof(OptionalFieldAttribute).GetConstructor(
				Type.EmptyTypes), new object[] { }
				));

			PropertyBuilder propertyBuilder =
				tb.DefineProperty(outputOptionToolParameter.Name,
				PropertyAttributes.None,
				outputOptionModeListType, Type.EmptyTypes);

			GeneratePropertyMethodWithoutEventForParameterType(
				tb, outputOptionToolParameter,
				outputOptionModeListType, fieldBuilder,
				propertyBuilder);

			// The setter uses the same emitter as ordinary parameters, so it raises the Changing
			// event, can be cancelled, and then raises Changed.
			GeneratePropertySetMethodForType(tb, outputOptionToolParameter,
				outputOptionModeListType, outputOptionChangedEventMethodBuilder,
				outputOptionChangingEventMethodBuilder, fieldBuilder,
				propertyBuilder);

			PropertyBuilder property = propertyBuilder;
			// Browsable(false) keeps the property out of property browsers, while code can still
			// read and set it.
			property.SetCustomAttribute(
				new CustomAttributeBuilder(
				typeof(BrowsableAttribute).GetConstructor(
				new Type[] { typeof(bool) }),
				new object[] { false })
				);
		}

		/// <summary>
		/// The method used to sort the parameters by their sequence number and 
		/// reorder the minimum to be at least the value of <paramref name="minSequenceNumber"/>.
		/// </summary>
		/// <param name="sortedParameterList">The parameters to sort and reorder.</param>
		/// <param name="minSequenceNumber">The minimum sequence number that any parameter will
		/// have after it is reordered.</param>
		/// <returns>The max sequence number after the reordering.</returns>
		private static int SortAndReorderSequenceNumbers(IEnumerable<ToolParameter> sortedParameterList,
			int minSequenceNumber)
		{
			// Zero and negative values are rejected before any parameter is touched, so a bad
			// argument leaves the list unchanged.
			if(minSequenceNumber < 1)
				throw new ArgumentOutOfRangeException(Resources.ArgumentMustBePositive);

			// Starts at 1, so an empty list still yields 1 and MakeIndex receives a positive
			// width.
			int maxSequenceNumberAfterSort = 1;

			Dictionary<String, List<ToolParameter>> categoryToListTable
				= new Dictionary<string, List<ToolParameter>>();

			// Parse all of the tool parameters into their categories:
			foreach(ToolParameter parameter in sortedParameterList)
			{
				// A null category is replaced on the parameter object itself, so after this call
				// no parameter has a null Category. Such parameters group with those whose
				// category is already empty.
				if(parameter.Category == null)
				{
					parameter.Category = String.Empty;
				}
				if(!categoryToListTable.ContainsKey(parameter.Category))
				{
					categoryToListTable.Add(parameter.Category, new List<ToolParameter>());
				}

				categoryToListTable[parameter.Category].Add(parameter);
			}

			// Sort each Category and assign the sequence numbers incrementally:
			foreach(List<ToolParameter> currentCategory in categoryToListTable.Values)
			{
				// Sequence numbers are copied into a key array so that Array.Sort can reorder the
				// parameters by them. Parameters with equal numbers can end up in either relative
				// order.
				ToolParameter[] paramArray = currentCategory.ToArray();
				int[] sequenceNumbers = new int[paramArray.Length];
				for(int i = 0; i < sequenceNumbers.Length; i++)
				{
					sequenceNumbers[i] = paramArray[i].SequenceNumber;
				}

				// sort this section:
				Array.Sort(sequenceNumbers, paramArray);

				// reorder the sequence numbers:
				for(int j = 0; j < paramArray.Length; j++)
				{
					// Numbering restarts for each category. With minSequenceNumber 2 and a
					// category holding 5, 9 and 7, the parameters sorted as 5, 7, 9 become 2, 3
					// and 4.
					paramArray[j].SequenceNumber = j + minSequenceNumber;
				}

				// determine the max sequence number in this category:
				if(paramArray.Length > maxSequenceNumberAfterSort)
				{
					// Tracks the largest category size, which is a count and not a renumbered
					// value. With minSequenceNumber 2 and a largest category of 3, the return is 3
					// while the numbers run up to 4.
					maxSequenceNumberAfterSort = paramArray.Length;
				}
			}

			return maxSequenceNumberAfterSort;
		}

		/// <summary>
		/// Generates a tool instance from the type generated by one of the
		/// <see cref="ToolTypeBuilder.GenerateToolType(IEnumerable{ToolParameter}, int)"/> methods.
		/// </summary>
		/// <param name="defaults">The tool defaults.</param>
		/// <param name="isPrepiercingTool"><see langword="true"/> if the tool is
		/// a prepiercing tool, <see langword="false"/> otherwise.</param>
		/// <returns>The tool as an instance of <see cref="Object"/>.</returns>
		public static Object GenerateTool(ToolDefaults defaults, bool isPrepiercingTool)
		{
			// Stays null when the prepiercing branch finds no prepiercing parameters; no type is
			// generated then, and null is returned.
			object instance = null;

			// get the type of the tool used by the current settings:
			if(isPrepiercingTool)
			{
				// organize the prepiercing categories as they are seen in the 
				// prepiercing dialog:
				OrderedDictionary<int, IList<KeyValuePair<ToolParameter, int>>> orderedByCategory =
					new OrderedDictionary<int, IList<KeyValuePair<ToolParameter, int>>>();
				// Copies are collected instead of the defaults' own objects, because their
				// sequence numbers and categories are overwritten below and during type
				// generation.
				for(int i = 0; i < defaults.Parameters.Count; i++)
				{
					if(defaults.Parameters[i].IsPrepiercingOption ||
						defaults.Parameters[i].PrepiercingOnly)
					{
						ToolParameter tempParam = new ToolParameter(defaults.Parameters[i]);

						// Each group is keyed by the copy's CategoryNumber. Each entry stores the
						// copy with its index in defaults.Parameters, which later locates its
						// value in PrepiercingDefaults.
						if(!orderedByCategory.ContainsKey(tempParam.CategoryNumber))
						{
							orderedByCategory.Add(tempParam.CategoryNumber, new List<KeyValuePair<ToolParameter, int>>());
						}
						orderedByCategory[tempParam.CategoryNumber].Add(
							new KeyValuePair<ToolParameter, int>(tempParam, i));
					}
				}

				// resort the parameters by sequence number
				List<ToolParameter> prepParams = new List<ToolParameter>();
				List<int> mainParameterLocations = new List<int>();
				int newSequenceValue = 0;
				// Each group's sequence numbers are shifted by the running total of earlier
				// groups' highest numbers, so the groups follow one another. A first group
				// numbered 1, 2, 3 and a second numbered 1, 2 become 1, 2, 3 and 4, 5.
				foreach(IList<KeyValuePair<ToolParameter, int>> categoryList in orderedByCategory.Values)
				{
					int maxValue = 0;
					foreach(KeyValuePair<ToolParameter, int> pair in categoryList)
					{
						maxValue = Math.Max(maxValue, pair.Key.SequenceNumber);

						pair.Key.SequenceNumber += newSequenceValue;
						// Every copy is moved into one category: number 4, named by the
						// prepiercing resource.
						pair.Key.CategoryNumber = 4;
						pair.Key.Category = Resources.Prepiercing;
						prepParams.Add(pair.Key);
						mainParameterLocations.Add(pair.Value);
					}
					// maxValue is the highest original number in the group, taken before the shift
					// was applied.
					newSequenceValue += maxValue;
				}

				if(prepParams.Count > 0)
				{
					// Minimum sequence number 2 makes the renumbering of the single merged
					// category start at 2, following the shifted order.
					Type t = GenerateToolType(prepParams, 2);
					instance = Activator.CreateInstance(t);

					// prepParams and mainParameterLocations were filled in step, so index i pairs
					// each property with its original position. PrepiercingOnly parameters are
					// skipped, which leaves their backing field at its type's default.
					for(int i = 0; i < prepParams.Count; i++)
					{
						if(!defaults.Parameters[mainParameterLocations[i]].PrepiercingOnly)
						{
							MethodInfo setMethod =
								t.GetProperty(prepParams[i].Name).GetSetMethod();
							// Values go through the generated setter, so they are clamped to the
							// parameter's limits and raise the Changing and Changed events, which
							// have no handlers yet.
							setMethod.Invoke(instance, new object[] { defaults.PrepiercingDefaults[
								mainParameterLocations[i]] });
						}
					}
				}
			}
			else
			{
				//create the copy without the prepiercing OnlyParameters
				List<ToolParameter> nonPrepParams = new List<ToolParameter>();
				foreach(ToolParameter p in defaults.Parameters)
				{
					// Keeps every parameter except those flagged both as a prepiercing option and
					// as prepiercing only.
					if(!p.IsPrepiercingOption || !p.PrepiercingOnly)
					{
						ToolParameter temp = new ToolParameter(p);
						nonPrepParams.Add(temp);
					}
				}
				// The normal set is generated with minimum sequence number 1.
				Type t = GenerateToolType(nonPrepParams, 1);
				instance = Activator.CreateInstance(t);

				// Walks defaults.Parameters again with the same test, so i indexes NormalDefaults
				// by the parameter's original position.
				for(int i = 0; i < defaults.Parameters.Count; i++)
				{
					if(!defaults.Parameters[i].IsPrepiercingOption ||
						!defaults.Parameters[i].PrepiercingOnly)
					{
						MethodInfo setMethod =
							t.GetProperty(defaults.Parameters[i].Name).GetSetMethod();
						setMethod.Invoke(instance, new object[] { defaults.NormalDefaults[i] });
					}
				}
			}

			//add the event handlers for drill tools:
			if(instance != null)
			{
				// Drill handlers are attached only when the type has the matching Changed event,
				// named from the parameter name plus the Changed resource, the same way
				// GenerateMethodForChangedEvent names it. They are attached after the defaults are
				// set, so setting the defaults does not run them.
				System.Reflection.EventInfo ev =
					instance.GetType().GetEvent(ToolParameter.MaxDepthPerPass.Name + Resources.Changed);
				if(ev != null)
				{
					ev.AddEventHandler(instance,
						new EventHandler(
						ToolParameter.MaxDepthPerPassChanged));
				}
				ev = instance.GetType().GetEvent(ToolParameter.Depth.Name + Resources.Changed);

				if(ev != null)
				{
					ev.AddEventHandler(instance,
						new EventHandler(
						ToolParameter.DepthChanged));

				}
			}

			return instance;
		}

		private static void GeneratePropertyBuilder(bool displayOnly, TypeBuilder tb, 
			ToolParameter parameter, int maxSequenceNumber)
		{
			// Members are created in this order for each parameter: Changed event, Changing event,
			// m_ backing field, property with its attributes, getter, then setter. The setter
			// needs both notifier methods and the field, so those are created first.
			Type propertyType = GetPropertyType(parameter);

			MethodBuilder changedMethodBuilder =
				GenerateMethodForChangedEvent(tb, parameter);
			MethodBuilder changingMethodBuilder =
				GenerateMethodForChangingEvent(tb, parameter, propertyType);

			FieldBuilder fieldBuilder = tb.DefineField("m_" +
				parameter.Name,
				propertyType, FieldAttributes.Private);

			fieldBuilder.SetCustomAttribute(new CustomAttributeBuilder(
				typeof(OptionalFieldAttribute).GetConstructor(
				Type.EmptyTypes), new object[] { }
				));

			PropertyBuilder propertyBuilder =
				tb.DefineProperty(parameter.Name,
				PropertyAttributes.None,
				propertyType, Type.EmptyTypes);

			// SequenceNumber here is the value written by SortAndReorderSequenceNumbers, not the
			// caller's original number.
			BuildPropertyAttributesForParameter(displayOnly, parameter, propertyBuilder, maxSequenceNumber);

			GeneratePropertyMethodWithoutEventForParameterType(
				tb, parameter,
				propertyType, fieldBuilder,
				propertyBuilder);

			GeneratePropertySetMethodForType(tb, parameter,
				propertyType, changedMethodBuilder,
				changingMethodBuilder, fieldBuilder,
				propertyBuilder);
		}

		#region Warning generation
		/// <summary>
		/// Generates the warnings for a list of tool parameters.
		/// </summary>
		/// <param name="currentToolParameterList">The list of the current <see cref="ToolParameter"/> objects.</param>
		/// <returns>The warnings.</returns>
		public static IList<String> GenerateWarnings(IList<ToolParameter> currentToolParameterList)
		{
			// Warnings come in a fixed order: missing required parameters, then per-parameter
			// standard and limit checks in list order, then duplicate names, then conflicts. The
			// helper iterators are lazy, and AddRange runs each one to completion.
			List<String> warnings = new List<string>();

			// A list lacking all three of these produces three separate missing-parameter
			// warnings, one per name.
			string[] requiredVariables =
				new string[] {ToolParameter.ToolName.Name, 
					ToolParameter.ToolNumber.Name, ToolParameter.CutWidth.Name};

			foreach(String required in requiredVariables)
			{
				String warning = GenerateMissingVarWarning(currentToolParameterList, required);
				if(warning != null)
				{
					warnings.Add(warning);
				}
			}

			foreach(ToolParameter p in currentToolParameterList)
			{
				warnings.AddRange(GenerateStandardParameterWarnings(p));
				warnings.AddRange(GenerateChecksForMissingNumLimitValues(p));
			}

			warnings.AddRange(GenerateDuplicateNameWarnings(currentToolParameterList));
			warnings.AddRange(GenerateChecksForConflictingParameters(currentToolParameterList));

			return warnings;
		}

		/// <summary>
		/// Generates the warnings for prepiercing only parameters and for missing or invalid limit values.
		/// </summary>
		/// <param name="param">The parameter to check.</param>
		/// <returns>The warnings.</returns>
		private static IEnumerable<string> GenerateChecksForMissingNumLimitValues(ToolParameter param)
		{
			// A parameter marked prepiercing only but not marked as a prepiercing option is
			// reported by name.
			if(param.PrepiercingOnly)
			{
				if(!param.IsPrepiercingOption)
				{
					yield return
						Resources.W_S + param.Name +
						Resources.W_Ar;
				}
			}

			// For floating point, each missing limit is reported separately. A NaN limit makes the
			// comparison below false, so missing MinimumD with MaximumD 5 gives only the
			// missing-minimum warning.
			if(param.ParameterType == ParameterTypes.FloatingPoint)
			{
				if(Double.IsNaN(param.MaximumD))
				{
					yield return Resources.W_MaximumMissing;
				}
                if(Double.IsNaN(param.MinimumD))
                {
                    yield return Resources.W_MinimumMissing;
                }
				if(param.MinimumD > param.MaximumD)
				{
					yield return Resources.MaxLessThanMin;
				}
			}
			else if(param.ParameterType == ParameterTypes.Integer)
			{
				// Integer limits have no missing value to detect, only the ordering check:
				// MinimumI 10 with MaximumI 5 gives one warning.
				if(param.MinimumI > param.MaximumI)
				{
					yield return Resources.MaxLessThanMin;
				}
			}
			else if(param.ParameterType == ParameterTypes.None && param.CanHaveDefault)
			{
				// A None-typed parameter that allows a default is reported by name;
				// GetPropertyType still maps None to a string property.
				yield return
					Resources.W_S + param.Name + Resources.W_W12;
			}
		}

		/// <summary>
		/// Generates the warnings for a parameter that is not one of the standard
		/// <see cref="ToolParameter"/> definitions or whose values differ from it.
		/// </summary>
		/// <param name="param">The parameter to check.</param>
		/// <returns>The warnings.</returns>
		private static IEnumerable<string> GenerateStandardParameterWarnings(ToolParameter param)
		{
			// A null entry yields no warnings from this check.
			if(param == null)
			{
				yield break;
			}

			ToolParameter standardParameter = null;
			// The standard definition is the first public static ToolParameter field whose Name
			// equals this name, compared case-sensitively.
			foreach(FieldInfo field in typeof(ToolParameter).GetFields(BindingFlags.Static | BindingFlags.Public))
			{
				ToolParameter candidate = field.GetValue(null) as ToolParameter;
				if(candidate != null && candidate.Name.Equals(param.Name))
				{
					standardParameter = candidate;
					break;
				}
			}

			if(standardParameter == null)
			{
				// An unknown name yields only this warning, and no property comparison is
				// attempted.
				yield return param.Name + Resources.W_NotStandardParameter;
				yield break;
			}

			// The three arrays list properties that are always skipped, or skipped unless the
			// parameter is floating point or integer. These resource names must match
			// ToolParameter property names exactly to have any effect.
			string[] ignoredProperties = new string[]
				{ Resources.CompareIgnored1, Resources.CompareIgnored2, Resources.CompareIgnored3 };
			string[] floatingPointProperties = new string[]
				{ Resources.CompareFloatingPoint1, Resources.CompareFloatingPoint2, Resources.CompareFloatingPoint3 };
			string[] integerProperties = new string[]
				{ Resources.CompareInteger1, Resources.CompareInteger2, Resources.CompareInteger3 };

			foreach(PropertyInfo property in typeof(ToolParameter).GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				string propertyName = property.Name;
				if(Array.IndexOf(ignoredProperties, propertyName) >= 0)
				{
					continue;
				}
				if(Array.IndexOf(floatingPointProperties, propertyName) >= 0 &&
					param.ParameterType != ParameterTypes.FloatingPoint)
				{
					continue;
				}
				if(Array.IndexOf(integerProperties, propertyName) >= 0 &&
					param.ParameterType != ParameterTypes.Integer)
				{
					continue;
				}
				// Likewise, the resource-named text and boolean properties are compared only for
				// parameters of that type.
				if(propertyName == Resources.CompareText &&
					param.ParameterType != ParameterTypes.Text)
				{
					continue;
				}
				if(propertyName == Resources.CompareBoolean &&
					param.ParameterType != ParameterTypes.Boolean)
				{
					continue;
				}

				MethodInfo getMethod = property.GetGetMethod();
				if(getMethod == null)
				{
					continue;
				}

				// Values are compared with Equals on the boxed results. Two nulls count as equal,
				// and a null on only one side is reported.
				object value = getMethod.Invoke(param, null);
				object standardValue = getMethod.Invoke(standardParameter, null);
				if((value == null && standardValue == null) || (value != null && value.Equals(standardValue)))
				{
					continue;
				}

				// The warning uses the property's DisplayName attribute when present, and its code
				// name otherwise.
				string displayName;
				object[] attributes = property.GetCustomAttributes(typeof(DisplayNameAttribute), false);
				if(attributes != null && attributes.Length > 0)
				{
					displayName = ((DisplayNameAttribute) attributes[0]).DisplayName;
				}
				else
				{
					displayName = property.Name;
				}

				// One warning per differing property, with the parameter's value on one line and
				// the standard value on the next.
				yield return String.Concat(new object[] {
					Resources.W_D1, displayName, Resources.W_D2, param.Name,
					Resources.W_D3, value, Resources.W_D4, Environment.NewLine,
					Resources.W_D5, standardValue, Resources.W_D4 });
			}
		}

		/// <summary>
		/// Generates the warnings for parameters whose names or display names are used more than once.
		/// </summary>
		/// <param name="currentToolParameterList">The current tool parameters.</param>
		/// <returns>The warnings.</returns>
		private static IEnumerable<string> GenerateDuplicateNameWarnings(
			IList<ToolParameter> currentToolParameterList)
		{
			// Only the keys matter; every value stored is null.
			Dictionary<string, string> normalNames = new Dictionary<string, string>();
			Dictionary<string, string> prepiercingNames = new Dictionary<string, string>();

			foreach(ToolParameter p in currentToolParameterList)
			{
				// Normal and prepiercing names are tracked separately, so a parameter in both sets
				// is checked against each. A parameter that duplicates in both sets still gives
				// one warning: two parameters named Speed, neither prepiercing only and both
				// prepiercing options, produce one warning for the second.
				bool duplicate = false;
				if(!p.PrepiercingOnly)
				{
					if(normalNames.ContainsKey(p.Name))
					{
						duplicate = true;
					}
					else
					{
						normalNames.Add(p.Name, null);
					}
				}
				if(p.IsPrepiercingOption)
				{
					if(prepiercingNames.ContainsKey(p.Name))
					{
						duplicate = true;
					}
					else
					{
						prepiercingNames.Add(p.Name, null);
					}
				}

				if(duplicate)
				{
					yield return Resources.W_DuplicateName + p.Name + Resources.W_DuplicateNameEnd;
				}
			}

			// The same sets are reused for the display-name pass. It repeats the rules with
			// DisplayName, falling back to Name when DisplayName is null or empty, so two
			// same-named parameters without display names are reported twice, once per pass.
			normalNames.Clear();
			prepiercingNames.Clear();

			foreach(ToolParameter p in currentToolParameterList)
			{
				bool duplicate = false;
				string displayName;
				if(p.DisplayName != null && p.DisplayName != string.Empty)
				{
					displayName = p.DisplayName;
				}
				else
				{
					displayName = p.Name;
				}

				if(!p.PrepiercingOnly)
				{
					if(normalNames.ContainsKey(displayName))
					{
						duplicate = true;
					}
					else
					{
						normalNames.Add(displayName, null);
					}
				}
				if(p.IsPrepiercingOption)
				{
					if(prepiercingNames.ContainsKey(displayName))
					{
						duplicate = true;
					}
					else
					{
						prepiercingNames.Add(displayName, null);
					}
				}

				if(duplicate)
				{
					yield return Resources.W_DuplicateDisplayName + displayName + Resources.W_DuplicateDisplayNameEnd;
				}
			}
		}

		/// <summary>
		/// Generates the warnings for parameters that are used together with parameters they conflict with.
		/// </summary>
		/// <param name="currentToolParameterList">The current tool parameters.</param>
		/// <returns>The warnings.</returns>
		private static IEnumerable<string> GenerateChecksForConflictingParameters(
			IList<ToolParameter> currentToolParameterList)
		{
			// A set of the names present; a repeated name is added once.
			Dictionary<string, string> presentNames = new Dictionary<string, string>();
			foreach(ToolParameter p in currentToolParameterList)
			{
				if(!presentNames.ContainsKey(p.Name))
				{
					presentNames.Add(p.Name, null);
				}
			}

			foreach(ToolParameter p in currentToolParameterList)
			{
				// Only parameters that are keys in the conflict table are checked. Each
				// conflicting name present yields its own warning, and a key that appears twice in
				// the list repeats its warnings.
				if(!ToolTypeBuilder.conflictingParametersTable.ContainsKey(p.Name))
				{
					continue;
				}

				foreach(string conflictingParameterName in
					ToolTypeBuilder.conflictingParametersTable[p.Name])
				{
					if(presentNames.ContainsKey(conflictingParameterName))
					{
						yield return Resources.W_S + p.Name
							+ Resources.W_R + conflictingParameterName +
							Resources.W_S1;
					}
				}
			}
		}

		/// <summary>
		/// Generates the warning for a required parameter that is missing.
		/// </summary>
		/// <param name="currentToolParameterList">The current tool parameters.</param>
		/// <param name="parameterName">The name of the required parameter.</param>
		/// <returns>The warning, or <see langword="null"/> if the parameter is present.</returns>
		private static string GenerateMissingVarWarning(
			IEnumerable<ToolParameter> currentToolParameterList,
			string parameterName)
		{
			// Null entries are ignored. Returns null when any entry has exactly this name, and
			// otherwise a warning built around the name.
			if(CaldaRen.DelegateTypes.DelegateFunctions.Contains<ToolParameter>(
				currentToolParameterList,
				delegate(ToolParameter p){
				return p != null && p.Name == parameterName;}))
			{
				return null;
			}

			return Resources.S + parameterName + Resources.W_M;
		}
		#endregion

		#region Create Type definition helpers...
		/// <summary>
		/// Maps the parameter kind to the CLR type used for the field, the getter's return and the
		/// setter's argument. None is stored as a string, and any other value throws.
		/// </summary>
		private static Type GetPropertyType(ToolParameter param)
		{
			//return type for getter
			switch(param.ParameterType)
			{
				case ParameterTypes.FloatingPoint:
					return typeof(Double);
				case ParameterTypes.Integer:
					return typeof(Int32);
				case ParameterTypes.Text:
				case ParameterTypes.None:
					return typeof(String);
				case ParameterTypes.Boolean:
					return typeof(Boolean);
			}

			throw new InvalidOperationException(Resources.InvalidParameterType);
		}

		/// <summary>
		/// Needs a public parameterless constructor on obj's type, which generated tool types get
		/// by default. The values are then copied from obj into the new instance by
		/// ObjectMethods.RecursiveCopy.
		/// </summary>
		internal static object InternalCloneObj(object obj)
		{
			if(obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			Type t = obj.GetType();
			object clone = Activator.CreateInstance(t);

			ObjectMethods.RecursiveCopy(clone, obj, true);
			return clone;
		}

		/// <summary>
		/// Templates are equivalent when they hold the same number of entries and every non-null
		/// parameter of list1 has a same-named parameter in list2 that it Equals. Both lists are
		/// enumerated more than once.
		/// </summary>
		public static bool EquivalentTemplates(IEnumerable<ToolParameter> list1, 
			IEnumerable<ToolParameter> list2)
		{
			if(list1 == null)
			{
				throw new ArgumentNullException("list1");
			}
			if(list2 == null)
			{
				throw new ArgumentNullException("list2");
			}

			// Null entries count toward this length check but are skipped during the comparison.
			if(new List<ToolParameter>(list1).Count != 
				new List<ToolParameter>(list2).Count)
			{
				return false;
			}

			// Any exception during the comparison, such as a repeated name making Dictionary.Add
			// throw, yields false.
			try
			{
				return ToolParameterCollectionEquals(list1, list2);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// testList converts when each of its non-null parameters has a same-named target parameter
		/// that it IsCompatibleWith, and the target may hold extra parameters. Unlike
		/// EquivalentTemplates, there is no count check; exceptions again give false.
		/// </summary>
		public static bool CanConvertTo(IEnumerable<ToolParameter> testList,
			IEnumerable<ToolParameter> targetList)
		{
			if(testList == null)
			{
				throw new ArgumentNullException("testList");
			}
			if(targetList == null)
			{
				throw new ArgumentNullException("targetList");
			}

			try
			{
				return ToolParameterCollectionConvertsTo(testList, targetList);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Both sides are indexed by Name. Only coll1 is walked, so coll2 may hold extra names;
		/// EquivalentTemplates relies on its count check to rule those out.
		/// </summary>
		private static bool ToolParameterCollectionEquals(
			IEnumerable<ToolParameter> coll1, IEnumerable<ToolParameter> coll2)
		{
			ToolParameter currentParam1;

			Dictionary<String, ToolParameter> coll1Table = 
				new Dictionary<string, ToolParameter>();
			foreach(ToolParameter p in coll1)
			{
				if(null == (currentParam1 = p)) continue;
				coll1Table.Add(currentParam1.Name, currentParam1);
			}

			Dictionary<String, ToolParameter> coll2Table =
				new Dictionary<string, ToolParameter>();
			foreach(ToolParameter p in coll2)
			{
				if(null == p) continue;
				coll2Table.Add(p.Name, p);
			}

			foreach(KeyValuePair<String, ToolParameter> table1KVPair in coll1Table)
			{
				if(!coll2Table.ContainsKey(table1KVPair.Key))
				{
					return false;
				}
				else if(!table1KVPair.Value.Equals(coll2Table[table1KVPair.Key]))
				{
					return false;
				}
			}

			return true;
		}

		private static bool ToolParameterCollectionConvertsTo(
			IEnumerable<ToolParameter> testCollection, IEnumerable<ToolParameter> targetCollection)
		{
			ToolParameter currentParam1;

			Dictionary<String, ToolParameter> coll1Table =
				new Dictionary<string, ToolParameter>();
			foreach(ToolParameter p in testCollection)
			{
				if(null == (currentParam1 = p)) continue;
				coll1Table.Add(currentParam1.Name, currentParam1);
			}

			Dictionary<String, ToolParameter> coll2Table =
				new Dictionary<string, ToolParameter>();
			foreach(ToolParameter p in targetCollection)
			{
				if(p != null)
					coll2Table.Add(p.Name, p);
			}

			foreach(KeyValuePair<String, ToolParameter> table1KVPair in coll1Table)
			{
				if(!coll2Table.ContainsKey(table1KVPair.Key))
				{
					return false;
				}
				else if(!table1KVPair.Value.IsCompatibleWith(
					coll2Table[table1KVPair.Key]))
				{
					return false;
				}
			}

			return true;
		}
		#endregion

		#region Methods for defining the ToolParameter Properties In ILGenerator
		/// <summary>
		/// The getter loads this, loads the backing field and returns it; reading raises no event.
		/// </summary>
		private static void GeneratePropertyMethodWithoutEventForParameterType(
			TypeBuilder tb, ToolParameter parameter, Type propertyType,
			FieldBuilder backingFieldBuilder,
			PropertyBuilder propertyBuilder)
		{
			MethodBuilder getMethod =
				tb.DefineMethod("get_" + parameter.Name,
				MethodAttributes.Public | MethodAttributes.SpecialName |
				MethodAttributes.HideBySig,
				propertyType, Type.EmptyTypes);

			ILGenerator getIL = getMethod.GetILGenerator();

			getIL.Emit(OpCodes.Ldarg_0);
			getIL.Emit(OpCodes.Ldfld, backingFieldBuilder);
			getIL.Emit(OpCodes.Ret);

			propertyBuilder.SetGetMethod(getMethod);
		}

		/// <summary>
		/// The emitted setter clamps the argument and stores it in local 0. It then calls the
		/// Changing notifier with that value; when the notifier returns true, the store and the
		/// Changed notifier are skipped. Changed is raised only when the value is stored.
		/// </summary>
		private static void GeneratePropertySetMethodForType(TypeBuilder tb, 
			ToolParameter parameter, Type parameterType, MethodBuilder changedNotifier, 
			MethodBuilder changingNotifier,
			FieldBuilder property_field, PropertyBuilder property)
		{
			//for setting value
			//public void set_PropertyName(VALUE)
			MethodBuilder setMethod =
				tb.DefineMethod("set_" + parameter.Name,
					MethodAttributes.Public | MethodAttributes.SpecialName |
						MethodAttributes.HideBySig,
					typeof(void),
					new Type[] { parameterType });
			ILGenerator setIL = setMethod.GetILGenerator();
			setIL.DeclareLocal(parameterType);
			Label skipSetLabel = setIL.DefineLabel();

			// setting and limiting the property value

			//*************************************************
			//set new value based on min and max if they exist

			//following should set the value within the bounds of the min and max,
			//else keep its value the same, then continue with the rest of the code
			setIL.Emit(OpCodes.Ldarg_1);
			// Floating-point and integer values are clamped as Math.Min(Math.Max(value, minimum),
			// maximum), with the limits baked into the IL as constants when the type is built. For
			// example, minimum 0, maximum 10 and argument 12 give Max 12, then Min 10, so 10 is
			// stored. Text, Boolean and other kinds pass through unchanged.
			switch(parameter.ParameterType)
			{
				case ParameterTypes.FloatingPoint:
					setIL.Emit(OpCodes.Ldc_R8, parameter.MinimumD);
					setIL.Emit(OpCodes.Call, typeof(System.Math).GetMethod("Max", 
						new Type[] { typeof(double), typeof(double) }));

					setIL.Emit(OpCodes.Ldc_R8, parameter.MaximumD);
					setIL.Emit(OpCodes.Call, typeof(System.Math).GetMethod("Min", 
						new Type[] { typeof(double), typeof(double) }));
					break;
				case ParameterTypes.Integer:
					setIL.Emit(OpCodes.Ldc_I4, parameter.MinimumI);
					setIL.Emit(OpCodes.Call, typeof(System.Math).GetMethod("Max", 
						new Type[] { typeof(int), typeof(int) }));
					setIL.Emit(OpCodes.Ldc_I4, parameter.MaximumI);
					setIL.Emit(OpCodes.Call, typeof(System.Math).GetMethod("Min", 
						new Type[] { typeof(int), typeof(int) }));
					break;
			}
			//at this point the top of the stack is reset to a bound adjusted
			//version of the arg_1 passed in...
			setIL.Emit(OpCodes.Stloc_0);

			//fire the changing event, a cancelled change keeps the old value
			setIL.Emit(OpCodes.Ldarg_0);
			setIL.Emit(OpCodes.Ldloc_0);
			setIL.Emit(OpCodes.Call, changingNotifier);
			// The Changing notifier returns the event args' cancel flag, and true skips the
			// assignment and the Changed event.
			setIL.Emit(OpCodes.Brtrue, skipSetLabel);

			//setting new property value
			setIL.Emit(OpCodes.Ldarg_0);
			setIL.Emit(OpCodes.Ldloc_0);
			setIL.Emit(OpCodes.Stfld, property_field);

			//fire property changed event
			setIL.Emit(OpCodes.Ldarg_0);
			// Changed is raised even when the stored value equals the previous one, because the
			// setter does not compare the old and new values.
			setIL.Emit(OpCodes.Call, changedNotifier);
			setIL.MarkLabel(skipSetLabel);

			//return statement
			setIL.Emit(OpCodes.Ret);

			property.SetSetMethod(setMethod);
		}

		/// <summary>
		/// Defines a public EventHandler event named from the parameter name plus the Changed
		/// resource, a private delegate field with the same name, and synchronized add and remove
		/// accessors over that field. Returns the private method that raises the event.
		/// </summary>
		private static MethodBuilder GenerateMethodForChangedEvent(
			TypeBuilder tb, ToolParameter parameter)
		{
			string name = parameter.Name + Resources.Changed;

			// Generate a backing event for the new changedEvent
			EventBuilder backingEvent = tb.DefineEvent(name,
				EventAttributes.None, typeof(EventHandler));

			// Continue generating the field, event accessor methods, and field get method.
			FieldBuilder backingField = tb.DefineField(name,
				typeof(EventHandler), FieldAttributes.Private);

			// NonSerialized keeps subscribers out of serialized tool data.
			backingField.SetCustomAttribute(
				new CustomAttributeBuilder(
				typeof(NonSerializedAttribute).GetConstructor(
					Type.EmptyTypes), new object[] { })
				);

			GenerateChangedEventAdd(tb, name,
				backingEvent, backingField);

			GenerateChangedEventRemove(tb, name,
				backingEvent, backingField);

			return GenerateChildNotifier(tb, name,
				backingField);
		}

		/// <summary>
		/// Works like the Changed event, but the event type is EventHandler of
		/// ValueChangingEventArgs of the property type, so handlers see the proposed value. Its
		/// raiser returns a bool.
		/// </summary>
		private static MethodBuilder GenerateMethodForChangingEvent(TypeBuilder tb,
			ToolParameter parameter, Type parameterType)
		{
			// Generate a backing event for the new ChangingEvent
			string name = parameter.Name + Resources.edit_changing;
			Type eventHandlerType = typeof(EventHandler<>).MakeGenericType(
				typeof(ValueChangingEventArgs<>).MakeGenericType(parameterType));

			EventBuilder ChangingEvent =
				tb.DefineEvent(name, EventAttributes.None, eventHandlerType);

			FieldBuilder changingEventField =
				tb.DefineField(name, eventHandlerType, FieldAttributes.Private);

			changingEventField.SetCustomAttribute(
				new CustomAttributeBuilder(
				typeof(NonSerializedAttribute).GetConstructor(
					Type.EmptyTypes), new object[] { })
				);

			GenerateChangedEventAdd(tb, name, ChangingEvent, changingEventField);
			GenerateChangedEventRemove(tb, name, ChangingEvent, changingEventField);

			return GenerateTypedChildNotifier(tb, name, changingEventField,
				parameterType);
		}

		/// <summary>
		/// for raising a property changed event
		/// </summary>
		/// <param name="tb">The type being built.</param>
		/// <param name="eventName">The name of the event.</param>
		/// <param name="field">The backing field of the event.</param>
		/// <returns>The method that raises the event.</returns>
		private static MethodBuilder GenerateChildNotifier(TypeBuilder tb, String eventName,
			FieldBuilder field)
		{
			// The emitted body returns at once when the delegate field is null. Otherwise it
			// invokes the delegate with this as sender and the EventArgs static field looked up by
			// a resource-held name. The field is read twice: once for the test and once for the
			// call.
			MethodBuilder m_childNotifier = tb.DefineMethod("OnChild" + eventName,
				MethodAttributes.Private | MethodAttributes.HideBySig, typeof(void), Type.EmptyTypes);

			//private void OnChildChanged()
			ILGenerator notifierIL = m_childNotifier.GetILGenerator();
			Label elseChild = notifierIL.DefineLabel();

			notifierIL.Emit(OpCodes.Ldarg_0);
			notifierIL.Emit(OpCodes.Ldfld, field);
			notifierIL.Emit(OpCodes.Ldnull);
			notifierIL.Emit(OpCodes.Ceq);
			notifierIL.Emit(OpCodes.Brtrue, elseChild);

			notifierIL.Emit(OpCodes.Ldarg_0);
			notifierIL.Emit(OpCodes.Ldfld, field);
			notifierIL.Emit(OpCodes.Ldarg_0);
			notifierIL.Emit(OpCodes.Ldsfld, typeof(EventArgs).GetField(Resources.Empty));
			notifierIL.Emit(OpCodes.Callvirt, typeof(EventHandler).GetMethod(Resources.Invoke,
				new Type[] { typeof(Object), typeof(EventArgs) }));

			notifierIL.MarkLabel(elseChild);
			notifierIL.Emit(OpCodes.Ret);

			return m_childNotifier;
		}

		/// <summary>
		/// For raising a property changing event; the generated method returns
		/// <see langword="true"/> if a handler cancelled the change.
		/// </summary>
		private static MethodBuilder GenerateTypedChildNotifier(TypeBuilder tb, 
			String eventName, FieldBuilder field, Type type)
		{
			// The emitted body creates a ValueChangingEventArgs of the property type and sets its
			// value property from the argument. It invokes the handlers when the field is
			// non-null, then returns the args' cancel property. With no handlers, the result is
			// that property's initial value on the new args object.
			MethodBuilder typedChildNotifier = tb.DefineMethod("OnChild" + eventName,
				MethodAttributes.Private | MethodAttributes.HideBySig, typeof(bool), new Type[] { type });

			Type eventArgsType = typeof(ValueChangingEventArgs<>).MakeGenericType(type);

			ILGenerator notifierIL = typedChildNotifier.GetILGenerator();
			notifierIL.DeclareLocal(eventArgsType);
			Label noHandlerLabel = notifierIL.DefineLabel();

			notifierIL.Emit(OpCodes.Newobj,
					eventArgsType.GetConstructor(Type.EmptyTypes));
			notifierIL.Emit(OpCodes.Stloc_0);
			notifierIL.Emit(OpCodes.Ldloc_0);
			notifierIL.Emit(OpCodes.Ldarg_1);
			notifierIL.Emit(OpCodes.Callvirt,
				eventArgsType.GetProperty(Resources.NewValue, type).GetSetMethod());
			notifierIL.Emit(OpCodes.Ldarg_0);
			notifierIL.Emit(OpCodes.Ldfld, field);
			notifierIL.Emit(OpCodes.Ldnull);
			notifierIL.Emit(OpCodes.Ceq);
			notifierIL.Emit(OpCodes.Brtrue, noHandlerLabel);
			notifierIL.Emit(OpCodes.Ldarg_0);
			notifierIL.Emit(OpCodes.Ldfld, field);
			notifierIL.Emit(OpCodes.Ldarg_0);
			notifierIL.Emit(OpCodes.Ldloc_0);
			notifierIL.Emit(OpCodes.Callvirt,
				typeof(EventHandler<>).MakeGenericType(eventArgsType).GetMethod(Resources.Invoke,
					new Type[] { typeof(Object), eventArgsType }));

			notifierIL.MarkLabel(noHandlerLabel);
			notifierIL.Emit(OpCodes.Ldloc_0);
			notifierIL.Emit(OpCodes.Callvirt, eventArgsType.GetProperty(
				Resources.Cancel, typeof(bool)).GetGetMethod());
			notifierIL.Emit(OpCodes.Ret);

			return typedChildNotifier;
		}

		/// <summary>
		/// The add accessor stores Delegate.Combine of the current field and the argument back into
		/// the field, cast to the field's delegate type.
		/// </summary>
		private static void GenerateChangedEventAdd(TypeBuilder tb, String name, EventBuilder backingEvent,
			FieldBuilder field)
		{
			// Generate the Event Accessor Add method
			MethodBuilder addMethod = tb.DefineMethod(
				Resources.AddMethod + name, MethodAttributes.Public | MethodAttributes.SpecialName |
				MethodAttributes.HideBySig,
				typeof(void), new Type[] { field.FieldType });

			// Synchronized makes the accessor lock the instance while it runs, so two adds on one
			// instance cannot interleave the read and write of the field.
			addMethod.SetImplementationFlags(MethodImplAttributes.Synchronized);

			ILGenerator addMethodIL = addMethod.GetILGenerator();

			addMethodIL.Emit(OpCodes.Ldarg_0);
			addMethodIL.Emit(OpCodes.Ldarg_0);
			addMethodIL.Emit(OpCodes.Ldfld, field);
			addMethodIL.Emit(OpCodes.Ldarg_1);
			addMethodIL.Emit(OpCodes.Call, typeof(Delegate).GetMethod(
				Resources.Combine, new Type[] { typeof(Delegate), typeof(Delegate) }));
			// Combine returns Delegate, so the cast restores the field's type before the store.
			addMethodIL.Emit(OpCodes.Castclass, field.FieldType);
			addMethodIL.Emit(OpCodes.Stfld, field);

			addMethodIL.Emit(OpCodes.Ret);

			backingEvent.SetAddOnMethod(addMethod);
		}

		/// <summary>
		/// Mirrors the add accessor using Delegate.Remove. Removing the last handler leaves the
		/// field null, which the notifiers treat as having no subscribers.
		/// </summary>
		private static void GenerateChangedEventRemove(TypeBuilder tb, String name,
			EventBuilder backingEvent, FieldBuilder field)
		{
			// Generate the Event Accessor Remove Method
			MethodBuilder removeMethod =
				tb.DefineMethod(
				Resources.RemoveMethod + name,
				MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig,
				typeof(void), new Type[] { field.FieldType });

			removeMethod.SetImplementationFlags(MethodImplAttributes.Synchronized);

			ILGenerator remMethodIL = removeMethod.GetILGenerator();

			remMethodIL.Emit(OpCodes.Ldarg_0);
			remMethodIL.Emit(OpCodes.Ldarg_0);
			remMethodIL.Emit(OpCodes.Ldfld, field);
			remMethodIL.Emit(OpCodes.Ldarg_1);
			remMethodIL.Emit(OpCodes.Call, typeof(Delegate).GetMethod(
				Resources.Remove, new Type[] { typeof(Delegate), typeof(Delegate) }));
			remMethodIL.Emit(OpCodes.Castclass, field.FieldType);
			remMethodIL.Emit(OpCodes.Stfld, field);

			remMethodIL.Emit(OpCodes.Ret);

			backingEvent.SetRemoveOnMethod(removeMethod);
		}
		#endregion

		#region Generate custom attributes for each property...
		/// <summary>
		/// Chooses the type converter and the other component-model attributes for one property.
		/// The metric branch covers the names listed below, parameters already flagged IsMetric,
		/// and a name equal to the board-width resource once backquotes are trimmed from its ends.
		/// Those parameters get ConvertToUnits whatever their ParameterType, so none of the
		/// type-specific converters below. The flag is written back to IsMetric on the parameter
		/// object.
		/// </summary>
		private static void BuildPropertyAttributesForParameter(bool displayOnly,
			ToolParameter param, PropertyBuilder property, int maxSequenceNumber)
		{
			string trimmedName = param.Name.Trim('`');
			if( param.IsMetric ||
				param.Name == ToolParameter.Depth.Name ||
				param.Name == ToolParameter.CutWidth.Name ||
				param.Name == ToolParameter.ExactStart.Name ||
				param.Name == ToolParameter.MaxCornerLength.Name ||
				param.Name == ToolParameter.MaxDepthPerPass.Name ||
				param.Name == ToolParameter.MaxZFeedRate.Name ||
				param.Name == ToolParameter.MaxDepthPerPass.Name ||
				param.Name == ToolParameter.Overburn.Name ||
				param.Name == ToolParameter.PierceHeight.Name ||
				param.Name == ToolParameter.PrepierceOffset.Name ||
				param.Name == ToolParameter.RedrawHeight.Name ||
				param.Name == ToolParameter.TrailingOffset.Name ||
				param.Name == ToolParameter.XOffset.Name ||
				param.Name == ToolParameter.XYFeedRate.Name ||
				param.Name == ToolParameter.YOffset.Name ||
				param.Name == ToolParameter.ZFeedRate.Name ||
				param.Name == ToolParameter.ZOffset.Name ||
				trimmedName == Resources.BoardWidth)
			{
				param.IsMetric = true;

				property.SetCustomAttribute(
					new CustomAttributeBuilder(
						typeof(TypeConverterAttribute).GetConstructor(
						new Type[] { typeof(Type) }),
						new object[] { typeof(ConvertToUnits) }));
			}
			else
			{
				// Only non-metric parameters reach this switch. ToolName becomes read-only and
				// ToolNumber gets ToolNumberConverter, while other text and integer parameters get
				// no converter.
				switch(param.ParameterType)
				{
					case ParameterTypes.Text:
						//get/setting the ToolName once fired is not allowed
						if(param.Name == ToolParameter.ToolName.Name)
						{
							property.SetCustomAttribute(
								new CustomAttributeBuilder(typeof(ReadOnlyAttribute).GetConstructor(
								new Type[] { typeof(bool) }),
								new object[] { true }));
						}
						break;
					case ParameterTypes.Integer:
						//get/setting the ToolNumber once fired is not allowed
						if(param.Name == ToolParameter.ToolNumber.Name)
						{
							property.SetCustomAttribute(new CustomAttributeBuilder(typeof(TypeConverterAttribute)
									.GetConstructor(new Type[] { typeof(Type) }), 
									new object[] { typeof(ToolNumberConverter) }));
						}
						break;
					case ParameterTypes.FloatingPoint:
						// The digit count is compared as a string against two resource values; any
						// other NumDigits leaves the property without a converter.
						if(param.NumDigits == Resources.TwoDecimalsAsDelimited)
						{
							property.SetCustomAttribute(new CustomAttributeBuilder(typeof(TypeConverterAttribute)
								.GetConstructor(new Type[] { typeof(Type) }),
								new object[] { typeof(TwoDigitConverter) }));
						}
						else if(param.NumDigits == Resources.ThreeDecimalsAsDelimited)
						{
							property.SetCustomAttribute(new CustomAttributeBuilder(typeof(TypeConverterAttribute)
								.GetConstructor(new Type[] { typeof(Type) }),
								new object[] { typeof(ThreeDigitConverter) }));
						}
						break;
					case ParameterTypes.Boolean:
						// ReverseDirection gets its own converter only when DisplayName is null;
						// an empty DisplayName counts as set here. Every other boolean gets
						// YesNoConverter.
						if(param.Name == ToolParameter.ReverseDirection.Name &&
							param.DisplayName == null)
						{
							property.SetCustomAttribute(new CustomAttributeBuilder(typeof(TypeConverterAttribute)
								.GetConstructor(new Type[] { typeof(Type) }),
								new object[] { typeof(ReverseDirectionConverter) }));
						}
						else
						{
							property.SetCustomAttribute(new CustomAttributeBuilder(typeof(TypeConverterAttribute)
								.GetConstructor(new Type[] { typeof(Type) }),
								new object[] { typeof(YesNoConverter) }));
						}
						break;
				}
			}

			// None-typed and shared-setting-only parameters stay on the type but are hidden from
			// browsing.
			if(param.ParameterType == ParameterTypes.None || param.SharedSettingOnly)
			{
				property.SetCustomAttribute(new CustomAttributeBuilder(typeof(BrowsableAttribute).GetConstructor(
					new Type[] { typeof(bool) }),
					new object[] { false })
					);
			}

			// In a display-only type every parameter property is marked read-only; OutputOption is
			// not handled by this method.
			if(displayOnly)
			{
				property.SetCustomAttribute(new CustomAttributeBuilder(typeof(ReadOnlyAttribute).GetConstructor(
					new Type[] { typeof(bool) }),
					new object[] { true })
					);
			}

			if(param.Description != null && param.Description.Length > 0)
			{
				property.SetCustomAttribute(new CustomAttributeBuilder(typeof(DescriptionAttribute).GetConstructor(
					new Type[] { typeof(string) }),
					new object[] { param.Description })
					);
			}

			// The category text is the CategoryNumber, the delimiter resource and then the name,
			// so the number leads the category text.
			if(param.Category != null && param.Category.Length > 0)
			{
				property.SetCustomAttribute(new CustomAttributeBuilder(typeof(CategoryAttribute).GetConstructor(
					new Type[] { typeof(string) }),
					new object[] { param.CategoryNumber + Resources.CategoryDelimiter + param.Category })
					);
			}

			// The display name is prefixed with MakeIndex's letter tag and the delimiter; a null
			// or empty DisplayName falls back to Name.
			if(param.DisplayName == null || param.DisplayName == string.Empty)
			{
				property.SetCustomAttribute(new CustomAttributeBuilder(typeof(DisplayNameAttribute).GetConstructor(
					new Type[] { typeof(string) }),
					new object[] { MakeIndex(param.SequenceNumber, maxSequenceNumber) +
						Resources.CategoryDelimiter + param.Name })
					);
			}
			else
			{
				property.SetCustomAttribute(new CustomAttributeBuilder(typeof(DisplayNameAttribute).GetConstructor(
					new Type[] { typeof(string) }),
					new object[] { MakeIndex(param.SequenceNumber, maxSequenceNumber) +
						Resources.CategoryDelimiter + param.DisplayName })
					);
			}

			// CodeAttribute and SequenceLocationAttribute are added to every parameter property,
			// whatever their values.
			property.SetCustomAttribute(new CustomAttributeBuilder(typeof(CodeAttribute)
					.GetConstructor(
					new Type[] { typeof(string) }),
					new object[] { param.Code })
					);

			property.SetCustomAttribute(new CustomAttributeBuilder(typeof(SequenceLocationAttribute)
					.GetConstructor(
					new Type[] { typeof(SequenceLocations) }),
					new object[] { param.SequenceLocation })
					);

			// Defaults are attached only when CanHaveDefault is set. A text default needs a
			// non-null DefaultS; the other kinds always attach their value, and None gets no
			// default.
			if(param.CanHaveDefault)
			{
				switch(param.ParameterType)
				{
					case ParameterTypes.Text:
						if(param.DefaultS != null)
						{
							property.SetCustomAttribute(
								new CustomAttributeBuilder(
								typeof(DefaultValueAttribute).GetConstructor(
								new Type[] { typeof(string) }),
								new object[] { param.DefaultS })
								);
						}
						break;
					case ParameterTypes.Integer:
						property.SetCustomAttribute(
							new CustomAttributeBuilder(
							typeof(DefaultValueAttribute).GetConstructor(
							new Type[] { typeof(int) }),
							new object[] { param.DefaultI })
							);
						break;
					case ParameterTypes.FloatingPoint:
						property.SetCustomAttribute(
							new CustomAttributeBuilder(
							typeof(DefaultValueAttribute).GetConstructor(
							new Type[] { typeof(double) }),
							new object[] { param.DefaultD })
							);
						break;
					case ParameterTypes.Boolean:
						property.SetCustomAttribute(
							new CustomAttributeBuilder(
							typeof(DefaultValueAttribute).GetConstructor(
							new Type[] { typeof(bool) }),
							new object[] { param.DefaultB })
							);
						break;
				}
			}
		}

		/// <summary>
		/// Builds a bracketed letter tag from a 1-based index. The letter cycles a to z and is
		/// repeated once per full block of 26, so 1 gives (a), 26 gives (z), 27 gives (aa) and 28
		/// gives (bb). The tag is left-padded with spaces to the width needed for maxIndex: two
		/// brackets plus (maxIndex - 1) / 26 + 1 letters. For example, usedIndex 1 with maxIndex 30
		/// gives " (a)", four characters wide like "(bb)".
		/// </summary>
		private static string MakeIndex(int usedIndex, int maxIndex)
		{
			// Zero or negative indexes throw. maxIndex is not checked, and a tag wider than the
			// padding width is returned unpadded.
			if(usedIndex < 1)
			{
				throw new ArgumentException(
					Resources.ArgumentMustBePositive, "usedIndex");
			}
			int leftSideLength = (usedIndex - 1)/26 + 1;
			int rightSideLength = (maxIndex - 1)/26 + 1;

			char secondSide = (char) ('a' + ((usedIndex - 1) % 26));

			StringBuilder builder = new StringBuilder();
			for(int i = 0; i < leftSideLength; i++)
			{
				builder.Append(secondSide);
			}
			builder.Insert(0, '(');
			builder.Append(')');

			while(builder.Length < rightSideLength + 2)
			{
				builder.Insert(0, ' ');
			}

			return builder.ToString();
		}
		#endregion

		#region Loading And Saving the ToolTypes: First Step
		/// <summary>
		/// Loads from the default file only on the first call; later calls return that same object.
		/// </summary>
		public static ToolTypes GetToolTypes()
		{
			if(toolTypes == null)
			{
				toolTypes = GetToolTypes(Globals.GetFullPath(Resources.RecentToolTypesFile));
			}
			return toolTypes;
		}

		/// <summary>
		/// Reads a SOAP file in either save format. FileMode.Open throws when the file is missing,
		/// and any object other than the two known formats throws SerializationException. Files in
		/// the older format are decoded into a name-to-parameter-list dictionary and then saved
		/// again in the current format.
		/// </summary>
		public static ToolTypes GetToolTypes(string fileName)
		{
			ToolTypes returnValue = null;
			bool convertFromOldFileSaveType = false;

			using(FileStream fs = new FileStream(fileName, FileMode.Open))
			{
				SoapFormatter s = new SoapFormatter();
				// The custom binder takes part in mapping serialized type names to types during
				// deserialization.
				s.Binder = new GenericArtSerializationBinder();
				object deserialized = s.Deserialize(fs);

				IToolTypesSaveFormat saveFormat = deserialized as IToolTypesSaveFormat;

				if(saveFormat == null)
				{
					throw new SerializationException(
						Resources.ErrorWhileLoadingTemplateData);
				}
				else if(saveFormat is ToolTypesSaveFormat_1_6_5)
				{
					// This is the format SaveToolTypes writes, so it decodes directly into a
					// ToolTypes.
					returnValue =
						(saveFormat as ToolTypesSaveFormat_1_6_5).Decode();
				}
				else if(saveFormat is ToolTypesSaveFormat_1_4_0)
				{
					Dictionary<String, IList<ToolParameter>> typesDict =
						new Dictionary<string, IList<ToolParameter>>();
					(saveFormat as ToolTypesSaveFormat_1_4_0).Decode(typesDict);
					returnValue =
						new ToolTypes(typesDict);
					convertFromOldFileSaveType = true;
				}
				else
				{
					throw new SerializationException(
						Resources.ErrorWhileLoadingTemplateData);
				}
			}

			//if the save type was old convert it...
			if(convertFromOldFileSaveType)
			{
				// The rewrite happens after the using block has closed the stream, and it goes to
				// the default tool types path, not to fileName.
				SaveToolTypes(returnValue);
			}

			return returnValue;
		}

		/// <summary>
		/// Saves to the default tool types path; null is rejected before any file is touched.
		/// </summary>
		public static void SaveToolTypes(ToolTypes table)
		{
			if(table == null)
			{
				throw new ArgumentNullException(
					"table");
			}
			SaveToolTypes(Globals.GetFullPath(Resources.RecentToolTypesFile), table);
		}

		/// <summary>
		/// Writes with a backup. An existing file is renamed to the path plus the duplicate suffix,
		/// replacing any older backup; then the new file is written, and the backup is deleted on
		/// success. Failures while making the backup are ignored, and saving continues without one.
		/// </summary>
		public static void SaveToolTypes(string path, ToolTypes table)
		{
			FileStream fs = null;

			try
			{
				if(File.Exists(path))
				{
					try
					{
						File.Delete(path + Resources.Duplicate);
						File.Move(path, path + Resources.Duplicate);
					}
					catch
					{
					}
				}
				// FileMode.Create creates the file or truncates an existing one, and the table is
				// wrapped in the current save format before serialization.
				fs = new FileStream(path, FileMode.Create);
				SoapFormatter s = new SoapFormatter();
				s.Serialize(fs, new ToolTypesSaveFormat_1_6_5(table));
				File.Delete(path + Resources.Duplicate);
			}
			catch
			{
				// On any failure the stream is closed first so the partial file can be deleted.
				// The backup is then moved back into place when it exists, and the original
				// exception is rethrown.
				if(fs != null)
				{
					fs.Close();
					fs = null;
				}
				File.Delete(path);
				if(File.Exists(path + Resources.Duplicate))
				{
					File.Move(path + Resources.Duplicate, path);
				}
				throw;
			}
			finally
			{
				if(fs != null)
				{
					fs.Close();
					fs = null;
				}
			}
		}
		#endregion

		#region Tool Generation here
		/// <summary>
		/// Compares two tool instances property by property through reflection. The property counts
		/// must match, every property of tool1 except PrinterText must exist on tool2 by name, and
		/// the values must be equal. Neither tool may be null.
		/// </summary>
		public static bool EqualTools(object tool1, object tool2)
		{
			PropertyInfo[] propInfoArr = tool1.GetType().GetProperties();
			if(propInfoArr.Length != tool2.GetType().GetProperties().Length)
			{
				return false;
			}
			foreach(PropertyInfo pInfo in propInfoArr)
			{
				PropertyInfo tool2Prop = tool2.GetType().GetProperty(pInfo.Name);
				if(pInfo.Name.Equals(ToolParameter.PrinterText.Name))
				{
					continue;
				}
				if(tool2Prop == null)
				{
					return false;
				}
				Object tool1Val = pInfo.GetValue(tool1, null);
				Object tool2Val = tool2Prop.GetValue(tool2, null);

				// Mode lists compare as sets: null and empty count as equal, order is ignored, and
				// each side's items must all appear in the other. For example, [A, B] equals [B,
				// A], and [A, A] equals [A].
				if(pInfo.PropertyType == typeof(OutputOptionsModeList) &&
					tool2Prop.PropertyType == typeof(OutputOptionsModeList))
				{
					OutputOptionsModeList tool1Modes = (OutputOptionsModeList) tool1Val,
						tool2Modes = (OutputOptionsModeList) tool2Val;
					if(tool1Modes == null || tool1Modes.Count == 0)
					{
						if(tool2Modes != null && tool2Modes.Count != 0)
						{
							return false;
						}
					}
					else if(tool2Modes == null || tool2Modes.Count == 0)
					{
						return false;
					}
						//existing modes in tool1Modes are missing in tool2Modes
					else if(tool1Modes.Exists(delegate(OutputOptionsMode opt)
					{
						return !tool2Modes.Contains(opt);
					}))
					{
						return false;
					}
						//existing modes in tool2Modes are missing in tool1Modes
					else if(tool2Modes.Exists(delegate(OutputOptionsMode opt)
					{
						return !tool1Modes.Contains(opt);
					}))
					{
						return false;
					}
				}
				else
				{
					// Other values compare with Equals on the boxed values, and null matches only
					// null.
					if(tool1Val == null)
					{
						if(tool2Val != null)
						{
							return false;
						}
					}
					else if(!tool1Val.Equals(tool2Val))
					{
						return false;
					}
				}
			}

			return true;
		}
		#endregion

		/// <summary>
		/// A generated tool type together with copies of the parameters it was generated from.
		/// </summary>
		private sealed class GeneratedTypeEntry
		{
			/// <summary>
			/// Copies of the parameters the type was generated from, so later changes to the
			/// caller's objects leave the cache key as it was.
			/// </summary>
			private List<ToolParameter> parameters;
			private bool displayOnly;
			private int minSequenceNumber;
			private Type generatedType;

			public GeneratedTypeEntry(IEnumerable<ToolParameter> parameters, bool displayOnly,
				int minSequenceNumber, Type generatedType)
			{
				this.parameters = new List<ToolParameter>();
				foreach(ToolParameter parameter in parameters)
				{
					this.parameters.Add(new ToolParameter(parameter));
				}
				this.displayOnly = displayOnly;
				this.minSequenceNumber = minSequenceNumber;
				this.generatedType = generatedType;
			}

			/// <summary>
			/// DebuggerStepThrough makes the debugger step over this accessor.
			/// </summary>
			[DebuggerStepThrough]
			public Type GetGeneratedType()
			{
				return generatedType;
			}

			/// <summary>
			/// Matches when displayOnly and minSequenceNumber are equal, the counts are equal, and
			/// each incoming parameter Equals some stored one, in any order. The count check inside
			/// the loop stops as soon as the incoming list is longer than the stored one.
			/// </summary>
			public bool EquivalentSignature(IEnumerable<ToolParameter> parameters, bool displayOnly,
				int minSequenceNumber)
			{
				if(this.displayOnly != displayOnly || this.minSequenceNumber != minSequenceNumber)
				{
					return false;
				}

				int count = 0;
				foreach(ToolParameter parameter in parameters)
				{
					if(++count > this.parameters.Count)
					{
						return false;
					}

					bool found = false;
					foreach(ToolParameter storedParameter in this.parameters)
					{
						if(parameter.Equals(storedParameter))
						{
							found = true;
							break;
						}
					}
					if(!found)
					{
						return false;
					}
				}

				// Rejects an incoming list that is shorter than the stored one.
				return count == this.parameters.Count;
			}
		}
	}
}
