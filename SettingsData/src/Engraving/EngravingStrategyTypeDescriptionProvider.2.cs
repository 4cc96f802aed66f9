/*
 * Supplies a type description provider for EngravingStrategy that rebuilds the property list
 * according to the state of the instance being described. The provider wraps the default provider
 * and hands each request to a nested descriptor that keeps the instance. GetProperties walks the
 * base properties and flattens the Tool and CleanupPassParameters objects into nested field
 * descriptors. It drops some entries and holds others back, then appends the held-back cleanup and
 * inlay entries last, but only when the tool's type and the instance's flags allow them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CaldaRen;
using SettingsData.Toolpathing;
using System.Drawing.Design;

namespace SettingsData.Engraving
{
	public class EngravingStrategyTypeDescriptionProvider : TypeDescriptionProvider
	{
		/// <summary>
		/// Default provider for EngravingStrategy, captured in the constructor so the default
		/// metadata can be filtered here.
		/// </summary>
		private TypeDescriptionProvider _baseProvider;

		public EngravingStrategyTypeDescriptionProvider()
		{
			_baseProvider = TypeDescriptor.GetProvider(typeof(EngravingStrategy));
		}

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			// A null instance passes through as null, and GetProperties then hides every entry
			// that depends on the instance.
			return new EngravingStrategyTypeDescriptor(_baseProvider.GetTypeDescriptor(objectType, instance), (EngravingStrategy) instance);
		}
		
		private class EngravingStrategyTypeDescriptor : CustomTypeDescriptor
		{
			private EngravingStrategy _instance;

			public EngravingStrategyTypeDescriptor(ICustomTypeDescriptor descriptor, EngravingStrategy instance) : base(descriptor)
			{
				if (descriptor == null)
				{
					throw new ArgumentNullException("descriptor");
				}
				_instance = instance;
			}

			#region ICustomTypeDescriptor Members

			public override PropertyDescriptorCollection GetProperties()
			{
				return GetProperties(null);
			}

			public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
			{
				List<PropertyDescriptor> collection = new List<PropertyDescriptor>();
				// These collect entries whose display depends on the tool type and flags; they are
				// appended after the loop, so they always end the list.
				PropertyDescriptorCollection cleanupPasses = new PropertyDescriptorCollection(null);
				PropertyDescriptorCollection excludedCleanupPasses = new PropertyDescriptorCollection(null);
				PropertyDescriptor hasInlayProperty = null;
				PropertyDescriptorCollection inlayProperties = new PropertyDescriptorCollection(null);

				// A missing instance or missing cleanup parameters counts as no cleanup pass.
				bool hasCleanup = (_instance != null && _instance.CleanupPassParameters != null) ? _instance.CleanupPassParameters.HasCleanupPass : false;
				bool hasInlay = (_instance != null) ? _instance.HasInlay : false;

				foreach (PropertyDescriptor descriptor in base.GetProperties(attributes))
				{
					switch (descriptor.Name)
					{
						case "Tool":
							// Without an instance or tool, the tool parameters are hidden
							// entirely, because the nested descriptors need the live tool object.
							if (_instance == null) continue;
							object obj = descriptor.GetValue(_instance);
							if (obj == null) continue;
							// Each kept tool parameter becomes a nested descriptor bound to the
							// current tool, so it shows inline rather than under a Tool entry.
							foreach (PropertyDescriptor subDesc in TypeDescriptor.GetProvider(obj).GetTypeDescriptor(obj).GetProperties(attributes))
							{
								if (subDesc.Name == ToolParameter.RampLeadin.Name || subDesc.Name == ToolParameter.Overburn.Name)
								{
									continue;
								}
								else if (subDesc.Name == ToolParameter.ToolNumber.Name)
								{
									NestedFieldPropertyDescriptor nested = new NestedFieldPropertyDescriptor(descriptor.PropertyType,
									                                                                         descriptor.GetValue(_instance), subDesc);
									// Lets the tool number be shown with its tool name and picked
									// only from the tool changer list.
									nested.OuterTypeConverter = new ToolNumberConverter();
									collection.Add(nested);
								}
								else if (subDesc.Name == ToolParameter.ContinuousSpiral.Name)
								{
									continue;
								}
								else
								{
									collection.Add(new NestedFieldPropertyDescriptor(
										descriptor.PropertyType, descriptor.GetValue(_instance), subDesc));
								}
							}
							break;
						case "EngravingAngle":
							// The angle only matters for the Raster pattern.
							if (_instance == null || _instance.EngravingPattern != EngravingPattern.Raster) continue;
							collection.Add(descriptor);
							break;
						case "RampSlope":
							if (_instance == null || _instance.HasRamping == false) continue;
							collection.Add(descriptor);
							break;
						case "CleanupPassParameters":
							if (_instance == null) continue;
							object obj2 = descriptor.GetValue(_instance);
							if (obj2 == null) continue;
							foreach (PropertyDescriptor subDesc in TypeDescriptor.GetProvider(obj2).GetTypeDescriptor(obj2).GetProperties(attributes))
							{
								switch (subDesc.Name)
								{
									case "HasCleanupPass":
										// The HasCleanupPass toggle is kept apart, RemoveBridges
										// is never shown, and every other cleanup field is held
										// until the toggle is known to be on.
										cleanupPasses.Add(new NestedFieldPropertyDescriptor(
											descriptor.PropertyType, descriptor.GetValue(_instance), subDesc));
										break;
									case "RemoveBridges":
										break;
									default:
										excludedCleanupPasses.Add(new NestedFieldPropertyDescriptor(
											descriptor.PropertyType, descriptor.GetValue(_instance), subDesc));
										break;
								}
							}
							break;
						case "HasInlay":
							// Held aside so the toggle appears only for non-drilling tools.
							hasInlayProperty = descriptor;
							break;
						case "InlayChamferRadius":
						case "InlayOverlap":
							inlayProperties.Add(descriptor);
							break;
						default:
							collection.Add(descriptor);
							break;
					}
				}
				if (_instance != null && _instance.Tool != null)
				{
					// A reflection check on the tool's runtime type: cleanup entries appear only
					// if it has a NumberOfPasses property. For example, with that property present
					// and HasCleanupPass false, only the toggle is shown.
					if (_instance.Tool.GetType().GetProperty(ToolParameter.NumberOfPasses.Name) != null)
					{
						foreach (PropertyDescriptor descriptor in cleanupPasses)
						{
							collection.Add(descriptor);
						}
						if (hasCleanup == true)
						{
							foreach (PropertyDescriptor descriptor in excludedCleanupPasses)
							{
								collection.Add(descriptor);
							}
						}
					}
					// Inlay settings apply only to tool types without an IsDrillingTool property;
					// chamfer radius and overlap follow only when HasInlay is set.
					if (_instance.Tool.GetType().GetProperty(ToolParameter.IsDrillingTool.Name) == null && hasInlayProperty != null)
					{
						collection.Add(hasInlayProperty);
						if (hasInlay == true)
						{
							foreach (PropertyDescriptor descriptor in inlayProperties)
							{
								collection.Add(descriptor);
							}
						}
					}
				}
				return new PropertyDescriptorCollection(collection.ToArray());
			}
			
			#endregion
		}
	}
}
