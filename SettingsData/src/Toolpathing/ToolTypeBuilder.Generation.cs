using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.Reflection.Emit;
using System.ComponentModel;
using CaldaRen.CustomTypeConverters;
using System.Runtime.Serialization.Formatters.Soap;
using System.IO;
using CaldaRen.DelegateTypes;
using System.Runtime.Serialization;
using System.Diagnostics;
using CaldaRen;
using SettingsData.Toolpathing.SaveFileTypes;

namespace SettingsData.Toolpathing
{
    public static partial class ToolTypeBuilder
    {
        #region ToolTypeCache Class
        private class ToolTypeCacheElement
        {
            // cache properties
            private List<ToolParameter> parameters;
            private bool displayOnly;
            private int minSequenceNumber;
            // cache value
            private Type cachedType;
            public Type CachedType { [DebuggerStepThrough] get { return cachedType; } }
            // Equals Method
            public bool Equals(IEnumerable<ToolParameter> parameters, bool displayOnly, int minSequenceNumber)
            {
                // Make sure cache conditions are same.
                if (this.displayOnly != displayOnly || this.minSequenceNumber != minSequenceNumber)
                {
                    return false;
                }
                // Count number of parameters in second argument.  If it's the same as the number
                // in the first argument, they are equal so don't return false
                int count = 0;
                foreach (ToolParameter nextParam in parameters)
                {
                    if (++count > this.parameters.Count)
                    {
                        return false;
                    }
                    // Look for an equivalent parm in the first argument parameter list
                    bool found = false;
                    foreach (ToolParameter testParam in this.parameters)
                    {
                        if (nextParam.Equals(testParam))
                        {
                            found = true;
                            break;
                        }
                    }
                    // If it's not found, return false
                    if (!found)
                    {
                        return false;
                    }
                }
                return count == this.parameters.Count;
            }
            // Constructor
            public ToolTypeCacheElement(IEnumerable<ToolParameter> parameters, bool displayOnly, int minSequenceNumber, Type cachedType)
            {
                // Once the cache already exists, don't risk changes to the parameter list elsewhere,
                // so make an internal copy
                this.parameters = new List<ToolParameter>();
                foreach (ToolParameter next in parameters)
                {
                    this.parameters.Add(new ToolParameter(next));
                }

                // Save other args
                this.displayOnly = displayOnly;
                this.minSequenceNumber = minSequenceNumber;

                // Remember this type for future calls
                this.cachedType = cachedType;

            }
        }
        #endregion

        #region Non-Public Members

        #region Variables

        private static List<ToolTypeCacheElement> ToolTypeCache;
        private static IDictionary<string, IEnumerable<string>> IncompatibleParameters;

        private static ToolTypes currentToolTypes = null;
        #endregion

        #region Methods
        // This method will generate a tool type to use to pass tool parameters to other
        // methods.  This method calls the other overload specifying false for the displayOnly
        // arg.  This was done to simplify the call and default it to false.  displayOnly is used
        // to make read only versions of a tool only string which can be used as an accurately 
        // typed argument that by attributing as ReadOnly will be displayed in the grid.
        public static Type GenerateToolType(IEnumerable<ToolParameter> parameters, int minSequenceNumber)
        {
            // Call other overload with false as second arg
            return GenerateToolType(parameters, false, minSequenceNumber);
        }

        // This method will generate a tool type on the fly, the params are specified in a list
        // of Tool Parameters the properties have been attributed and are ready to be displayed using reflection
        // in a property grid custom name, group, etc.
        public static Type GenerateToolType(IEnumerable<ToolParameter> parameters, bool displayOnly, int minSequenceNumber)
        {
            // If cache does not exist, create it
            if (ToolTypeCache == null)
            {
                ToolTypeCache = new List<ToolTypeCacheElement>();
            }

            // search cache
            foreach (ToolTypeCacheElement testElement in ToolTypeCache)
            {
                if (testElement.Equals(parameters, displayOnly, minSequenceNumber))
                {
                    return testElement.CachedType;
                }
            }

            // if not found in cache, try to create
            Type retVal = CreateToolTypeHelper(parameters, displayOnly, minSequenceNumber);
            ToolTypeCache.Add(new ToolTypeCacheElement(parameters, displayOnly, minSequenceNumber, retVal));
            return retVal;
        }

        #region CreateToolTypeHelper Method
        private static Type CreateToolTypeHelper(IEnumerable<ToolParameter> parameters, bool displayOnly, int minSequenceNumber)
        {
            // Create a new AssemblyName
            AssemblyName aName = new AssemblyName("TempAssembly");
            aName.Version = new Version(1, 0, 0, 0);

            //Create an assembly with Run access
            AssemblyBuilder toolAssembly = AppDomain.CurrentDomain.DefineDynamicAssembly(
                aName, AssemblyBuilderAccess.RunAndSave);

            // Mark assembly as debuggable
            toolAssembly.SetCustomAttribute(new CustomAttributeBuilder(
               // Get constructor using reflection
                typeof(DebuggableAttribute).GetConstructor(
                    // Specify debugging modes
                    new Type[] {typeof(DebuggableAttribute.DebuggingModes)}),
                new object[] { DebuggableAttribute.DebuggingModes.Default 
                    | DebuggableAttribute.DebuggingModes.DisableOptimizations}));

            // Create a new module in the assembly
            ModuleBuilder toolModule = toolAssembly.DefineDynamicModule(
                "MyModule", aName.Name + ".dll", true);

            // Create a new type in the module
            TypeBuilder tb = toolModule.DefineType("TempAssembly.MyType",
                TypeAttributes.Public);

            // Add SerializableAttribute to type definition
            ConstructorInfo ci =
                typeof(SerializableAttribute).GetConstructor(Type.EmptyTypes);
            CustomAttributeBuilder cab = new CustomAttributeBuilder(ci, new object[] { });
            tb.SetCustomAttribute(cab);

            // Implement properties in type definition
            // Make Sequence number of parameters increasing
            List<ToolParameter> modifiedParameters = new List<ToolParameter>(parameters);
            int maxOrderNumber = SortSequenceNumbers(modifiedParameters, minSequenceNumber);
            foreach (ToolParameter nextParameter in modifiedParameters)
            {
                AddCustomParameter(displayOnly, tb, nextParameter, maxOrderNumber);
            }

            // create the type
            Type retVal = tb.CreateType();
            return retVal;
        }

        private static int SortSequenceNumbers(
            IEnumerable<ToolParameter> paramList, 
            int minSequenceNumber)
        {
            // minSequenceNumber valid values: 1 through infinity
            if (minSequenceNumber < 1)
            {
                throw new ArgumentOutOfRangeException("minSequenceNumber");
            }

            // Initialize maximum to one to ensure letters generated correctly
            int maxGroupSize = 1; 

            // Key: category name.
            // Value: non-consecutive list of parameters 
            //        having that category name.
            Dictionary<String, List<ToolParameter>> sortMap = 
                new Dictionary<string,List<ToolParameter>>();

            // Populate sortMap from paramList
            foreach (ToolParameter param in paramList)
            {
                // Give empty category some non-null name
                if (param.Category == null)
                {
                    param.Category = "";
                }
                
                // Make sure there are grouping buckets to hold all params.
                // (using sortMap with copy of param list)
                if (!sortMap.ContainsKey(param.Category))
                {
                    sortMap.Add(param.Category, new List<ToolParameter>());
                }

                // Put each param in the appropriate parameter group.
                // (not a copy)
                sortMap[param.Category].Add(param);
            }

            // For every parameter group (or category)
            foreach (List<ToolParameter> group in sortMap.Values)
            {
                // Parallel array of params and sequence numbers
                ToolParameter[] paramArray = group.ToArray();
                int[] seqNumbers = new int[paramArray.Length];
                for (int i = 0; i < seqNumbers.Length; i++)
                {
                    seqNumbers[i] = paramArray[i].SequenceNumber;
                }

                // Sort params by their sequence numbers
                Array.Sort(seqNumbers, paramArray);

                // Make sure integers are increasing sequenece 
                // (minSequenceNumber upwards)
                for (int i = 0; i < paramArray.Length; i++)
                {
                    // Assign actual sequence number
                    paramArray[i].SequenceNumber = i + minSequenceNumber;
                }

                // Update largest size (for initial creation of display labels)
                if (paramArray.Length > maxGroupSize)
                {
                    maxGroupSize = paramArray.Length;
                }
            }
            return maxGroupSize;
        }
        #endregion

        #endregion

        #region Non-Custom Type Generation
        public delegate void SetToolDefaults(object tool);

        public static object GenerateTool(ToolDefaults defaults, bool isPrepiercingTool)
        {
            // In the case that a prepiercing tool is generated, the arrays of defaults given 
            // to the parameters must be presorted and preisolated.
            if (isPrepiercingTool)
            {
                // To preisolate, sorted and sorted and add to a temp list
                OrderedDictionary<int, IList<KeyValuePair<ToolParameter, int>>> preSortedPrepiercingParameters =
                    new OrderedDictionary<int, IList<KeyValuePair<ToolParameter, int>>>();
                for (int nextParamNum = 0; nextParamNum < defaults.Parameters.Count; ++nextParamNum)
                {
                    // Only use those that have prepiercing settings...
                    if (defaults.Parameters[nextParamNum].IsPrepiercingOption 
                        || defaults.Parameters[nextParamNum].PrepiercingOnly)
                    {
                        // Copy the param to ensure values don't get bashed when changing seq numbers.
                        ToolParameter nextParam = new ToolParameter(defaults.Parameters[nextParamNum]);
                        // All sorted params go into categorically ordered chunks
                        if (!preSortedPrepiercingParameters.ContainsKey(nextParam.CategoryNumber))
                        {
                            preSortedPrepiercingParameters.Add(nextParam.CategoryNumber,
                                new List<KeyValuePair<ToolParameter, int>>());
                        }
                        preSortedPrepiercingParameters[nextParam.CategoryNumber].Add(
                            new KeyValuePair<ToolParameter, int>(nextParam, nextParamNum));
                    }
                }

                // Sort chunks into sequential order
                List<ToolParameter> parametersToCreate = new List<ToolParameter>();
                List<int> parameterNumbers = new List<int>();
                int previousMax = 0;
                foreach (IList<KeyValuePair<ToolParameter, int>> orderedCategorySegment in 
                    preSortedPrepiercingParameters.Values)
                {
                    int maxSequenceNumber = 0;
                    foreach (KeyValuePair<ToolParameter, int> param in orderedCategorySegment)
                    {
                        maxSequenceNumber = Math.Max(maxSequenceNumber, param.Key.SequenceNumber);
                        param.Key.SequenceNumber += previousMax;
                        param.Key.CategoryNumber = 4;
                        param.Key.Category = "Pre-Piercing";
                        parametersToCreate.Add(param.Key);
                        parameterNumbers.Add(param.Value);
                    }
                    previousMax += maxSequenceNumber;
                }

                // Create parameters, pass defaults, and return.
                object tool = null;
                if (parametersToCreate.Count > 0)
                {
                    Type createdType = ToolTypeBuilder.GenerateToolType(parametersToCreate, 2);
                    tool = Activator.CreateInstance(createdType);
                    for (int nextParmNum = 0; nextParmNum < parametersToCreate.Count; ++nextParmNum)
                    {
                        if (!defaults.Parameters[parameterNumbers[nextParmNum]].PrepiercingOnly)
                        {
                            MethodInfo mi = createdType.GetProperty(
                                parametersToCreate[nextParmNum].Name).GetSetMethod();
                            mi.Invoke(tool, new object[] { defaults.PrepiercingDefaults[parameterNumbers[nextParmNum]] });
                        }
                    }
                }
                return tool;
            }
            else
            {
                // Clone parameters, pass defaults, and return.
                List<ToolParameter> createParameterList = new List<ToolParameter>();
                foreach (ToolParameter param in defaults.Parameters)
                {
                    if (!param.IsPrepiercingOption || !param.PrepiercingOnly)
                    {
                        ToolParameter newParam = new ToolParameter(param);
                        createParameterList.Add(newParam);
                    }
                }

                Type createdType = GenerateToolType(createParameterList, 1);
                {
                    object tool = Activator.CreateInstance(createdType);
                    {
                        for (int nextNum = 0; nextNum < defaults.Parameters.Count; ++nextNum)
                        {
                            if (!defaults.Parameters[nextNum].IsPrepiercingOption || !defaults.Parameters[nextNum].PrepiercingOnly)
                            {
                                MethodInfo mi = createdType.GetProperty(
                                defaults.Parameters[nextNum].Name).GetSetMethod();
                                mi.Invoke(tool, new object[] { defaults.NormalDefaults[nextNum] });
                            }
                        }
                        return tool;
                    }
                }
            }
        }
        #endregion

        #region Methods to Add Properties

        // Adds a property of the specified type to the specified Type Builder.
        private static void AddCustomParameter(bool displayOnly, TypeBuilder tb, 
            ToolParameter toolParam, int maxOrderNumber)
        {
            // Obtain the type of the parameter to be added
            Type parameterType = ExtractParameterType(toolParam);


            // Add custom events
            MethodBuilder onChangedMethod = AddChangedEvent(tb, toolParam);
            MethodBuilder onChangingMethod = AddChangingEvent(tb, toolParam, parameterType);

            // Define a private field for the property
            FieldBuilder fb = tb.DefineField("_" + toolParam.Name, 
                parameterType, FieldAttributes.Private);

            // Mark backing field as OptionalField to prevent SerializationExceptions
            ConstructorInfo optionalConstructor = 
                typeof(OptionalFieldAttribute).GetConstructor(Type.EmptyTypes);
            CustomAttributeBuilder optionalDefinition = 
                new CustomAttributeBuilder(optionalConstructor, new object[]{});
            fb.SetCustomAttribute(optionalDefinition);

            // Add a new property to the type
            PropertyBuilder pb = tb.DefineProperty(toolParam.Name, PropertyAttributes.None, 
                parameterType, Type.EmptyTypes);

            // Add custom attributes to Property
            AddCustomAttributes(displayOnly, toolParam, pb, maxOrderNumber);

            // Add get accessor method
            AddGetAccessor(tb, toolParam, parameterType, fb, pb);

            // Add set accessor method
            AddSetAccessor(
                tb, 
                toolParam, 
                parameterType, 
                onChangedMethod, 
                onChangingMethod,
                fb,
                pb);
        }

        private static void AddCustomAttributes(bool displayOnly, ToolParameter toolParam, 
            PropertyBuilder pb, int highestOrderNumber)
        {

            switch (toolParam.ParameterType)
            {
                // Special things can be done to various types of paramters:
                case ParameterTypes.Text:
                    // Standard name called "Description" can't be changed by user.
                    if (toolParam.Name == ToolParameter.ToolName.Name)
                    {
                        pb.SetCustomAttribute(new CustomAttributeBuilder(
                             typeof(ReadOnlyAttribute).GetConstructor(new Type[] { typeof(bool) }),
                            new object[] {true}));
                    }
                    break;
                case ParameterTypes.Integer:
                    // Tool number is checked elsewhere for duplication using a TypeConverter
                    if (toolParam.Name == ToolParameter.ToolNumber.Name)
                    {
                        pb.SetCustomAttribute(new CustomAttributeBuilder(
                            typeof(TypeConverterAttribute).GetConstructor(new Type[] { typeof(Type) }),
                            new object[] { typeof(ToolNumberConverter) }));
                    }
                    break;
                case ParameterTypes.FloatingPoint:
                    // For real values, number of digits can be specified.
                    switch (toolParam.NumDigits)
                    {
                        case "Two":
                            pb.SetCustomAttribute(new CustomAttributeBuilder(
                                typeof(TypeConverterAttribute).GetConstructor(new Type[] { typeof(Type) }),
                                new object[] { typeof(TwoDigitConverter) }));
                            break;
                        case "Three":
                            pb.SetCustomAttribute(new CustomAttributeBuilder(
                                typeof(TypeConverterAttribute).GetConstructor(new Type[] { typeof(Type) }),
                                new object[] { typeof(ThreeDigitConverter) }));
                            break;
                    }
                    break;
                case ParameterTypes.Boolean:
                    // Special case for Reverse Direction check box.
                    if (toolParam.Name == ToolParameter.ReverseDirection.Name)
                    {
                        pb.SetCustomAttribute(new CustomAttributeBuilder(
                            typeof(TypeConverterAttribute).GetConstructor(new Type[] { typeof(Type) }),
                            new object[] { typeof(ReverseDirectionConverter) }));
                    }
                    else
                    {
                        // Bools are usually displayed as Yes/No instead of True/False.
                        // The ReverseDirection parameter is the only bool
                        // that doesn't follow this rule.
                        pb.SetCustomAttribute(new CustomAttributeBuilder(
                            typeof(TypeConverterAttribute).GetConstructor(new Type[] { typeof(Type) }),
                            new object[] { typeof(YesNoConverter) }));
                    }
                    break;
                case ParameterTypes.None:
                    // None of the previous options apply.
                    break;
            }


            // Standard parameter value (no value to enter and parameter doesn't get sent to controller).
            if (toolParam.ParameterType == ParameterTypes.None || toolParam.SharedSettingOnly)
            {
                pb.SetCustomAttribute(new CustomAttributeBuilder(
                    typeof(BrowsableAttribute).GetConstructor(new Type[] { typeof(bool) }),
                    new object[] { false }));
            }
            
            // Display Only Custom Attribute
            if (displayOnly)
            {
                pb.SetCustomAttribute(new CustomAttributeBuilder(
                    typeof(ReadOnlyAttribute).GetConstructor(new Type[] { typeof(bool) }),
                    new object[] {true}));
            }
            
            // Description Custom Attibute (user selected)
            if (toolParam.Description != null && toolParam.Description.Length > 0)
            {
                pb.SetCustomAttribute(new CustomAttributeBuilder(
                    typeof(DescriptionAttribute).GetConstructor(new Type[] { typeof(string) }),
                    new object[] { toolParam.Description } ));
            }
            
            // Category Custom attribute (user selected)
            if (toolParam.Category != null && toolParam.Category.Length > 0)
            {
                pb.SetCustomAttribute(new CustomAttributeBuilder(
                    typeof(CategoryAttribute).GetConstructor(new Type[] { typeof(string) }),
                    new object[] { toolParam.CategoryNumber + ". " 
                        + toolParam.Category }));
            }

            // Display Name Custom Attibute (user selected)
            if (toolParam.DisplayName == null || toolParam.DisplayName == "")
            {
                pb.SetCustomAttribute(new CustomAttributeBuilder(
                    typeof(DisplayNameAttribute).GetConstructor(new Type[] { typeof(string) }),
                    new object[] { 
                        LetterLabelNumber(toolParam.SequenceNumber, highestOrderNumber) + ". "
                        + toolParam.Name }));
            }
            else
            {
                pb.SetCustomAttribute(new CustomAttributeBuilder(
                    typeof(DisplayNameAttribute).GetConstructor(new Type[] { typeof(string) }),
                    new object[] { 
                        LetterLabelNumber(toolParam.SequenceNumber, highestOrderNumber) + ". "
                        + toolParam.DisplayName }));
            }

            // Code Custom Attribute (user selected)
            pb.SetCustomAttribute(new CustomAttributeBuilder(
                    typeof(CodeAttribute).GetConstructor(new Type[] {typeof(string) }),
                    new object[] { toolParam.Code }));

            // Location Custom Attribute (user selected)
            pb.SetCustomAttribute(new CustomAttributeBuilder(
                    typeof(SequenceLocationAttribute).GetConstructor(new Type[] { typeof(SequenceLocations) }),
                    new object[] { toolParam.SequenceLocation }));

        }

        private static string LetterLabelNumber(int orderNumber, int maxOrderNumber)
        {
            if (orderNumber < 1)
            {
                throw new ArgumentException("orderNumber has a minimum of 1", "orderNumber");
            }
            int groupSize = ((orderNumber - 1) / 26) + 1;
            int maxGroupSize = ((maxOrderNumber - 1) / 26) + 1;
            char letter = (char) ('a' + ((orderNumber - 1) % 26));
            StringBuilder ret = new StringBuilder();
            for (int i = 0; i < groupSize; ++i)
            {
                ret.Append(letter);
            }
            ret.Insert(0, '(');
            ret.Append(')');
            while (ret.Length < maxGroupSize + 2)
            {
                ret.Insert(0, ' ');
            }
            return ret.ToString();
        }

        #endregion

        #region Methods to Add Events

        private static MethodBuilder AddChangedEvent(
            TypeBuilder tb, 
            ToolParameter toolParam)
        {
            // Define Event
            string eventName = toolParam.Name + "Changed";
            EventBuilder evb = tb.DefineEvent(eventName, EventAttributes.None, typeof(EventHandler));

            // Define private delegate field that holds event handlers
            FieldBuilder fb = tb.DefineField(eventName, typeof(EventHandler), FieldAttributes.Private);

            // Mark event field as NonSerialized to prevent SerializationExceptions
            ConstructorInfo nonSerializable = 
                typeof(NonSerializedAttribute).GetConstructor(Type.EmptyTypes);
            CustomAttributeBuilder nonSerializableBuilder = 
                new CustomAttributeBuilder(nonSerializable, new object[] { });
            fb.SetCustomAttribute(nonSerializableBuilder);


            // Add common add method
            AddAddEventMethod(tb, eventName, evb, fb);

            // Add common remove method
            AddRemoveEventMethod(tb, eventName, evb, fb);

            // Add event invokation method
            MethodBuilder changedMethod = AddOnChangedMethod(tb, eventName, fb);

            // return that method
            return changedMethod;
        }

        private static MethodBuilder AddChangingEvent(TypeBuilder tb, 
            ToolParameter toolParam, Type parameterType) 
        {
            // Define Event
            string eventName = toolParam.Name + "Changing";
            Type delType = typeof(EventHandler<>).MakeGenericType(
                new Type[] { 
                    typeof(ValueChangingEventArgs<>).MakeGenericType(new Type[] {
                        parameterType})});
            EventBuilder evb = tb.DefineEvent(eventName, EventAttributes.None, delType);

            // Define private delegate field that holds event handlers
            FieldBuilder fb = tb.DefineField(eventName, delType, FieldAttributes.Private);

            // Mark event field as NonSerialized to prevent SerializationExceptions
            ConstructorInfo nonSerializable =
                typeof(NonSerializedAttribute).GetConstructor(Type.EmptyTypes);
            CustomAttributeBuilder nonSerializableBuilder =
                new CustomAttributeBuilder(nonSerializable, new object[] { });
            fb.SetCustomAttribute(nonSerializableBuilder);

            // Add common add method
            AddAddEventMethod(tb, eventName, evb, fb);

            // Add common remove method
            AddRemoveEventMethod(tb, eventName, evb, fb);

            // Add event invokation method
            MethodBuilder changingMethod = AddOnChangingMethod(tb, eventName, fb, parameterType);

            // return that method
            return changingMethod;
        }
        #endregion

        #region Methods to Add Get and set Accessors

        private static Type ExtractParameterType(ToolParameter toolParam)
        {
            switch (toolParam.ParameterType)
            {
                case ParameterTypes.FloatingPoint:
                    return typeof(double);
                case ParameterTypes.Integer:
                    return typeof(int);
                case ParameterTypes.Text:
                    return typeof(string);
                case ParameterTypes.None:
                    return typeof(string);
                case ParameterTypes.Boolean:
                    return typeof(bool);
                default:
                    throw new InvalidOperationException("Invalid type of Parameter");
            }
        }

        private static void AddSetAccessor(TypeBuilder tb, ToolParameter toolParam, Type parameterType,
            MethodBuilder onChangedMethod, MethodBuilder onChangingMethod, FieldBuilder fb, PropertyBuilder pb)
        {
            // Define the HideBySig set accessor method for the property.
            MethodBuilder mb = tb.DefineMethod(
                "set_" + toolParam.Name,
                MethodAttributes.Public | MethodAttributes.SpecialName
                    | MethodAttributes.HideBySig | MethodAttributes.Family
                    | MethodAttributes.FamANDAssem,
                null, new Type[] { parameterType });

            // Specify a new local variable to hold our value (used for comparison)
            ILGenerator ilgen = mb.GetILGenerator();
            LocalBuilder lb = ilgen.DeclareLocal(parameterType);
            Label setMethodEnd = ilgen.DefineLabel();

            // Check for min and max key words and replace that value with something OK instead...
            ilgen.Emit(OpCodes.Ldarg_1);
            switch (toolParam.ParameterType)
            {
                case ParameterTypes.FloatingPoint:
                    ilgen.Emit(OpCodes.Ldc_R8, toolParam.MinimumD);
                    ilgen.Emit(OpCodes.Call, typeof(Math).GetMethod("Max", new Type[] { typeof(double), typeof(double) }));
                    ilgen.Emit(OpCodes.Ldc_R8, toolParam.MaximumD);
                    ilgen.Emit(OpCodes.Call, typeof(Math).GetMethod("Min", new Type[] { typeof(double), typeof(double) }));
                    break;
                case ParameterTypes.Integer:
                    ilgen.Emit(OpCodes.Ldc_I4, toolParam.MinimumI);
                    ilgen.Emit(OpCodes.Call, typeof(Math).GetMethod("Max", new Type[] { typeof(int), typeof(int) }));
                    ilgen.Emit(OpCodes.Ldc_I4, toolParam.MaximumI);
                    ilgen.Emit(OpCodes.Call, typeof(Math).GetMethod("Min", new Type[] { typeof(int), typeof(int) }));
                    break;
            }
            ilgen.Emit(OpCodes.Stloc_0);

            // Emits code to call the Changing Event Handler
            ilgen.Emit(OpCodes.Ldarg_0);
            ilgen.Emit(OpCodes.Ldloc_0);
            ilgen.Emit(OpCodes.Call, onChangingMethod);
            ilgen.Emit(OpCodes.Brtrue, setMethodEnd);
            
            // Emits code to set the backing field to the value parameter.
            ilgen.Emit(OpCodes.Ldarg_0);
            ilgen.Emit(OpCodes.Ldloc_0);
            ilgen.Emit(OpCodes.Stfld, fb);

            // Emits code to call the Changed Event Handler
            ilgen.Emit(OpCodes.Ldarg_0);
            ilgen.Emit(OpCodes.Call, onChangedMethod);

            // End of Method
            ilgen.MarkLabel(setMethodEnd);
            ilgen.Emit(OpCodes.Ret);

            // Map the method defined for the set accessor to the property.
            pb.SetSetMethod(mb);
        }

        private static void AddGetAccessor(TypeBuilder tb, ToolParameter toolParam, Type parameterType,
            FieldBuilder fb, PropertyBuilder pb)
        {
            // Define the HideBySig get accessor method for the property.
            MethodBuilder mb = tb.DefineMethod(
                "get_" + toolParam.Name,
                MethodAttributes.Public | MethodAttributes.SpecialName
                    | MethodAttributes.HideBySig | MethodAttributes.Family
                    | MethodAttributes.FamANDAssem,
                parameterType, Type.EmptyTypes);

            // Emits code to put the value of the field onto the stack and return it...
            ILGenerator methodIL = mb.GetILGenerator();
            methodIL.Emit(OpCodes.Ldarg_0);
            methodIL.Emit(OpCodes.Ldfld, fb);
            methodIL.Emit(OpCodes.Ret);

            // Map the method defined for the get accessor to the property.
            pb.SetGetMethod(mb);
        }
        #endregion

        #region Methods to Add Events

        private static MethodBuilder AddOnChangingMethod(TypeBuilder tb, string eventHandlerName,
            FieldBuilder eventField, Type parameterType)
        {
            // define method to call event handler
            MethodBuilder onChangingMethod = tb.DefineMethod("On"+eventHandlerName,
                 MethodAttributes.Private | MethodAttributes.HideBySig, 
                 typeof(bool), new Type[] { parameterType });

            // C# Code emitter 
            ILGenerator ilgen = onChangingMethod.GetILGenerator();

            // Define local variable for argument
            Type eventArgsType = typeof(ValueChangingEventArgs<>).MakeGenericType(parameterType);
            LocalBuilder eventArg = ilgen.DeclareLocal(eventArgsType);

            // Set Value of changing parameter
            Label dontInvoke = ilgen.DefineLabel();
            ilgen.Emit(OpCodes.Newobj, eventArgsType.GetConstructor(Type.EmptyTypes));
            ilgen.Emit(OpCodes.Stloc_0);
            ilgen.Emit(OpCodes.Ldloc_0);
            ilgen.Emit(OpCodes.Ldarg_1);
            ilgen.Emit(OpCodes.Callvirt, eventArgsType.GetProperty("Value",
                parameterType).GetSetMethod());

            // Only invoke method if there is an event handler attached
            ilgen.Emit(OpCodes.Ldarg_0);
            ilgen.Emit(OpCodes.Ldfld, eventField);
            ilgen.Emit(OpCodes.Ldnull);
            ilgen.Emit(OpCodes.Ceq);
            ilgen.Emit(OpCodes.Brtrue, dontInvoke);

            // Invoke event
            ilgen.Emit(OpCodes.Ldarg_0);
            ilgen.Emit(OpCodes.Ldfld, eventField);
            // Pass args
            ilgen.Emit(OpCodes.Ldarg_0);
            ilgen.Emit(OpCodes.Ldloc_0);
            ilgen.Emit(OpCodes.Callvirt, typeof(EventHandler<>).MakeGenericType(eventArgsType)
                .GetMethod("Invoke",
                new Type[] { typeof(object), eventArgsType }));

            // Return event's cancel parameter
            ilgen.MarkLabel(dontInvoke);
            ilgen.Emit(OpCodes.Ldloc_0);
            ilgen.Emit(OpCodes.Callvirt,
                eventArgsType.GetProperty("Cancel", typeof(bool)).GetGetMethod());
            ilgen.Emit(OpCodes.Ret);

            return onChangingMethod;
        }

        private static void AddAddEventMethod(TypeBuilder tb, string eventHandlerName, EventBuilder eb, FieldBuilder eventField)
        {
            // Create add method
            MethodBuilder eventAdder = tb.DefineMethod("add_" + eventHandlerName,
                MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | 
                MethodAttributes.SpecialName, 
                typeof(void), new Type[] { eventField.FieldType });
            eventAdder.SetImplementationFlags(MethodImplAttributes.Synchronized);

            // C# Code emitter 
            ILGenerator ilgen = eventAdder.GetILGenerator();

            // Adds new event to Enent Field.
            ilgen.Emit(OpCodes.Ldarg_0);
            ilgen.Emit(OpCodes.Ldarg_0);
            ilgen.Emit(OpCodes.Ldfld, eventField);
            ilgen.Emit(OpCodes.Ldarg_1);
            ilgen.Emit(OpCodes.Call, typeof(Delegate).GetMethod("Combine", new Type[] { typeof(Delegate), typeof(Delegate) }));
            ilgen.Emit(OpCodes.Castclass, eventField.FieldType);           
            ilgen.Emit(OpCodes.Stfld, eventField);

            
            // Return
            ilgen.Emit(OpCodes.Ret);

            // Add add method to event
            eb.SetAddOnMethod(eventAdder);
        }

        private static void AddRemoveEventMethod(TypeBuilder tb, string eventHandlerName, EventBuilder eb, FieldBuilder eventField)
        {
            // Create remove method
            MethodBuilder eventAdder = tb.DefineMethod("remove_" + eventHandlerName,
                MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig |
                MethodAttributes.SpecialName,
                typeof(void), new Type[] { eventField.FieldType });
            eventAdder.SetImplementationFlags(MethodImplAttributes.Synchronized);

            // C# Code emitter 
            ILGenerator ilgen = eventAdder.GetILGenerator();

            // Removes event from Event Field.
            ilgen.Emit(OpCodes.Ldarg_0);
            ilgen.Emit(OpCodes.Ldarg_0);
            ilgen.Emit(OpCodes.Ldfld, eventField);
            ilgen.Emit(OpCodes.Ldarg_1);
            ilgen.Emit(OpCodes.Call, typeof(Delegate).GetMethod("Remove", new Type[] { typeof(Delegate), typeof(Delegate) }));
            ilgen.Emit(OpCodes.Castclass, eventField.FieldType);
            ilgen.Emit(OpCodes.Stfld, eventField);


            // Return
            ilgen.Emit(OpCodes.Ret);

            // Add remove method to event
            eb.SetRemoveOnMethod(eventAdder);
        }

        private static MethodBuilder AddOnChangedMethod(TypeBuilder tb, string eventHandlerName, 
            FieldBuilder eventField)
        {
            // define method to call event handler
            MethodBuilder onChangedMethod = tb.DefineMethod(
                "On"+eventHandlerName,
                MethodAttributes.Private | MethodAttributes.HideBySig,
                null, Type.EmptyTypes);

            // C# Code emitter 
            ILGenerator ilgen = onChangedMethod.GetILGenerator();

            // Only invoke method if there is an event handler attached
            Label dontInvoke = ilgen.DefineLabel();
            ilgen.Emit(OpCodes.Ldarg_0);
            ilgen.Emit(OpCodes.Ldfld, eventField);
            ilgen.Emit(OpCodes.Ldnull);
            ilgen.Emit(OpCodes.Ceq);
            ilgen.Emit(OpCodes.Brtrue, dontInvoke);

            // Invoke event
            ilgen.Emit(OpCodes.Ldarg_0);
            ilgen.Emit(OpCodes.Ldfld, eventField);
            ilgen.Emit(OpCodes.Ldarg_0);
            ilgen.Emit(OpCodes.Ldsfld, typeof(EventArgs).GetField("Empty"));
            ilgen.Emit(OpCodes.Callvirt, typeof(EventHandler).GetMethod("Invoke",
                new Type[] { typeof(object), typeof(EventArgs) }));

            // End method
            ilgen.MarkLabel(dontInvoke);
            ilgen.Emit(OpCodes.Ret);
            return onChangedMethod;
        }
        #endregion

        #endregion

        #region Public Methods
        #region Duplicate Method
        /// <summary>
        /// Deep copy of tool (actually clone).  For example, used to restore a tool to it's defaults (not reference defaults).
        /// </summary>
        /// <param name="original">orginal tool to be copied</param>
        /// <returns>copy</returns>
        internal static object Duplicate(object original)
        {
            // Check arg
            if (original == null)
            {
                throw new ArgumentNullException("original");
            }

            // Create new tool of same type
            Type type = original.GetType();
            object copy = Activator.CreateInstance(type);

            // Set all properties to same values
            foreach (PropertyInfo propinfo in type.GetProperties())
            {
                MethodInfo get = propinfo.GetGetMethod();
                MethodInfo set = propinfo.GetSetMethod();
                set.Invoke(copy, new object[] { get.Invoke(original, new object[] { }) });
            }

            // Return the new copy
            return copy;
        }
        #endregion Duplicate Method
        #region GenerateWarnings Method

        public static IList<string> GenerateWarnings(IList<ToolParameter> currentToolParameterList)
        {
            List<string> warnings = new List<string>();

            // Check for required standard parameters.
            string[] nameList = new string[] { ToolParameter.ToolName.Name, 
                ToolParameter.ToolNumber.Name, 
                ToolParameter.CutWidth.Name };
            foreach (string name in nameList)
            {
                string warning = CheckIfParameterExists(currentToolParameterList, name);
                if (warning != null)
                {
                    warnings.Add(warning);
                }
            }



            foreach (ToolParameter toolParameter in currentToolParameterList)
            {
                // Check if parameter with same name is a standard one and whether properties were correctly reset.
                warnings.AddRange(CheckIfStandardParameter(toolParameter));

                // Validation Checks (if these ever throw an exception, a standard exception should be made instead).
                warnings.AddRange(CheckIfValidParameter(toolParameter));
            }

            // Check for duplicate names
            warnings.AddRange(CheckForDuplicates(currentToolParameterList));

            // Check for incompatible parameters
            warnings.AddRange(CheckForIncompatibilities(currentToolParameterList));

            return warnings;
        }

        private static IEnumerable<string> CheckIfValidParameter(ToolParameter toolParameter)
        {
            if (toolParameter.PrepiercingOnly && !toolParameter.IsPrepiercingOption)
            {
                yield return "\"" + toolParameter.Name + "\" has \"Can be used in Pre-Piercing\" set false " +
                    "but \"Pre-Piercing Only\" set true.";
            }
            switch (toolParameter.ParameterType)
            {
                case ParameterTypes.FloatingPoint:
                    if (Double.IsNaN(toolParameter.MaximumD))
                    {
                        yield return "\"Maximum Value\" is set to NaN. This may lead to unpredictable behaviour.";
                    }
                    if (Double.IsNaN(toolParameter.MinimumD))
                    {
                        yield return "\"Minimum Value\" is set to NaN. This may lead to unpredictable behaviour.";
                    }
                    if (toolParameter.MinimumD > toolParameter.MaximumD)
                    {
                        yield return "\"Minimum Value\" is set larger than \"Maximum Value\". " +
                            "This may lead to unpredictable behaviour.";
                    }
                    break;
                case ParameterTypes.Integer:
                    if (toolParameter.MinimumI > toolParameter.MaximumI)
                    {
                        yield return "\"Minimum Value\" is set larger than \"Maximum Value\". " +
                            "This may lead to unpredictable behaviour.";
                    }
                    break;
                case ParameterTypes.None:
                    if (toolParameter.CanHaveDefault)
                    {
                        yield return "\"" + toolParameter.Name + 
                            "\" has \"Parameter Type\" set to \"None\" " +
                            "but \"Can Have a Default Value\" set true.";
                    }
                    break;
            }
        }

        private static IEnumerable<string> CheckForIncompatibilities(IList<ToolParameter> currentToolParameterList)
        {
            Dictionary<string, string> parametersFound = new Dictionary<string, string>();
            foreach (ToolParameter next in currentToolParameterList)
            {
                if (!parametersFound.ContainsKey(next.Name))
                {
                    parametersFound.Add(next.Name, null);
                }
            }
            foreach (ToolParameter tp in currentToolParameterList)
            {
                if (IncompatibleParameters.ContainsKey(tp.Name))
                {
                    foreach (string testParamName in IncompatibleParameters[tp.Name])
                    {
                        if (parametersFound.ContainsKey(testParamName))
                        {
                            yield return "\"" + tp.Name + "\" and \"" + testParamName + 
                                "\" may not be compatible.";
                        }
                    }
                }
            }
        }

        private static IEnumerable<string> CheckForDuplicates(IList<ToolParameter> currentToolParameterList)
        {
            // Check for multiple tool parameters being named the same thing
            Dictionary<string, string> toolDictionary = new Dictionary<string, string>();
            Dictionary<string, string> prepierceToolDictionary = new Dictionary<string, string>();
            foreach (ToolParameter param in currentToolParameterList)
            {
                bool duplicateFound = false;
                if (!param.PrepiercingOnly)
                {
                    if (toolDictionary.ContainsKey(param.Name))
                    {
                        duplicateFound = true;
                    }
                    else
                    {
                        toolDictionary.Add(param.Name, null);
                    }
                }
                if (param.IsPrepiercingOption)
                {
                    if (prepierceToolDictionary.ContainsKey(param.Name))
                    {
                        duplicateFound = true;
                    }
                    else
                    {
                        prepierceToolDictionary.Add(param.Name, null);
                    }
                }
                if (duplicateFound)
                {
                    yield return "Multiple parameters are named \"" + param.Name + 
                        "\" and may cause unpredicable results.";
                }
            }
            // Check for multiple tool parameters being displays as the same thing.
            toolDictionary.Clear();
            prepierceToolDictionary.Clear();
            foreach (ToolParameter param in currentToolParameterList)
            {
                bool duplicateFound = false;
                string dispName = (param.DisplayName == null || param.DisplayName == "") ? param.Name : param.DisplayName;
                // Using job's tool dictionary
                if (!param.PrepiercingOnly)
                {
                    if (toolDictionary.ContainsKey(dispName))
                    {
                        duplicateFound = true;
                    }
                    else
                    {
                        toolDictionary.Add(dispName, null);
                    }
                }

                // Using override tool dictionary
                if (param.IsPrepiercingOption)
                {
                    if (prepierceToolDictionary.ContainsKey(dispName))
                    {
                        duplicateFound = true;
                    }
                    else
                    {
                        prepierceToolDictionary.Add(dispName, null);
                    }
                }
                if (duplicateFound)
                {
                    yield return "Multiple parameters will be displayed as \"" + dispName
                        + "\" and may cause confusion.";
                }
            }
        }

        private static IEnumerable<string> CheckIfStandardParameter(ToolParameter toolParameter)
        {
            if (toolParameter != null)
            {
                // Search for parameter with same name
                ToolParameter standardParam = null;
                foreach (FieldInfo testField in typeof(ToolParameter).GetFields(
                    BindingFlags.Public | BindingFlags.Static))
                {
                    ToolParameter testParam = testField.GetValue(null) as ToolParameter;
                    if (testParam != null && testParam.Name.Equals(toolParameter.Name))
                    {
                        standardParam = testParam;
                        break;
                    }
                }
                // Continue checks
                if (standardParam == null)
                {
                    yield return toolParameter.Name + " is not a standard parameter.";
                }
                else
                {
                    foreach (PropertyInfo nextProp in typeof(ToolParameter).GetProperties(
                        BindingFlags.Public | BindingFlags.Instance))
                    {
                        switch (nextProp.Name)
                        {
                            // Ignore nonpertinent properties.
                            case "MaximumD":
                            case "MinimumD":
                            case "DefaultD":
                                if (toolParameter.ParameterType != ParameterTypes.FloatingPoint)
                                {
                                    continue;
                                }
                                break;
                            case "MaximumI":
                            case "MinimumI":
                            case "DefaultI":
                                if (toolParameter.ParameterType != ParameterTypes.Integer)
                                {
                                    continue;
                                }
                                break;
                            case "DefaultS":
                                if (toolParameter.ParameterType != ParameterTypes.Text)
                                {
                                    continue;
                                }
                                break;
                            case "DefaultB":
                                if (toolParameter.ParameterType != ParameterTypes.Boolean)
                                {
                                    continue;
                                }
                                break;
                            case "SequenceNumber":
                                continue;
                            case "DisplayName":
                                continue;
                        }
                        MethodInfo getMethod = nextProp.GetGetMethod();
                        if (getMethod != null)
                        {
                            object testVal = getMethod.Invoke(toolParameter, null);
                            object targetVal = getMethod.Invoke(standardParam, null);

                            if ((testVal == null && targetVal != null)
                                || (testVal != null && !testVal.Equals(targetVal)))
                            {
                                // Find Display name of property
                                string displayName;
                                object[] attributes = nextProp.GetCustomAttributes(
                                    typeof(DisplayNameAttribute), false);
                                if (attributes != null && attributes.Length > 0)
                                {
                                    displayName = ((DisplayNameAttribute)attributes[0]).DisplayName;
                                }
                                else
                                {
                                    displayName = nextProp.Name;
                                }
                                yield return "Property '" + displayName + "' on parameter '"
                                    + toolParameter.Name + "' has a non-standard value '"
                                    + testVal + "'." + Environment.NewLine
                                    + "The standard value is '" + targetVal + "'.";
                            }
                        }
                    }
                }
            }

        }

        private static string CheckIfParameterExists(IEnumerable<ToolParameter> parameterList, string parameterName)
        {
            if (DelegateFunctions.Contains(parameterList, (tp) => tp != null && tp.Name == parameterName))
            {
                return null;
            }
            else
            {
                return "The parameter '" + parameterName + "' is missing.";
            }
        }

        #endregion GenerateWarnings Method
        #region IncompatibleParameters Access
        static ToolTypeBuilder()
        {
            IncompatibleParameters = new Dictionary<string, IEnumerable<string>>();

            // Corner Start
            List<string> incompatibleWithCornerStart = new List<string>();
            incompatibleWithCornerStart.Add(ToolParameter.ArcVolts.Name);
            incompatibleWithCornerStart.Add(ToolParameter.ContinuousSpiral.Name);
            incompatibleWithCornerStart.Add(ToolParameter.HasLeadin.Name);
            incompatibleWithCornerStart.Add(ToolParameter.MaxCornerLength.Name);
            incompatibleWithCornerStart.Add(ToolParameter.Overburn.Name);
            incompatibleWithCornerStart.Add(ToolParameter.PierceDelay.Name);
            incompatibleWithCornerStart.Add(ToolParameter.PierceHeight.Name);
            incompatibleWithCornerStart.Add(ToolParameter.RampLeadin.Name);
            incompatibleWithCornerStart.Add(ToolParameter.ReverseDirection.Name);
            incompatibleWithCornerStart.Add(ToolParameter.SharpCorners.Name);
            incompatibleWithCornerStart.Add(ToolParameter.XYFeedRate.Name);
            IncompatibleParameters.Add(ToolParameter.IsDrillingTool.Name, incompatibleWithCornerStart);
            IncompatibleParameters.Add(ToolParameter.RedrawHeight.Name, incompatibleWithCornerStart);
            // Drilling Start
            List<string> incompatibleWithDrillingStart = new List<string>();
            incompatibleWithDrillingStart.Add(ToolParameter.ContinuousSpiral.Name);
            incompatibleWithDrillingStart.Add(ToolParameter.Depth.Name);
            incompatibleWithDrillingStart.Add(ToolParameter.Dwell.Name);
            incompatibleWithDrillingStart.Add(ToolParameter.MaxZFeedRate.Name);
            incompatibleWithDrillingStart.Add(ToolParameter.NumberOfPasses.Name);
            incompatibleWithDrillingStart.Add(ToolParameter.RampLeadin.Name);
            incompatibleWithDrillingStart.Add(ToolParameter.ReverseDirection.Name);
            incompatibleWithDrillingStart.Add(ToolParameter.ZFeedRate.Name);
            IncompatibleParameters.Add(ToolParameter.ArcVolts.Name, incompatibleWithDrillingStart);
            IncompatibleParameters.Add(ToolParameter.PierceDelay.Name, incompatibleWithDrillingStart);
            IncompatibleParameters.Add(ToolParameter.PierceHeight.Name, incompatibleWithDrillingStart);
        }
        #endregion

        #region Tool Types ToolPath Methods

        #region GetToolTypes Methods
        public static ToolTypes GetToolTypes()
        {
            // Return or initialize
            if (currentToolTypes != null)
            {
                return currentToolTypes;
            }
            else
            {
                currentToolTypes = GetToolTypes(Globals.GetFullPath("ToolTypes.soap"));
                return currentToolTypes;
            }
        }

        public static ToolTypes GetToolTypes(string fileName)
        {
            ToolTypes retVal = null;
            // Needs to be resaved?
            bool reSave = false;
            // Open the stream and read it back.
            using (FileStream fs = new FileStream(fileName, FileMode.Open))
            {
                // Use a SoapFormatter to deserialize the data.
                SoapFormatter formatter = new SoapFormatter();
                formatter.Binder = new GenericArtSerializationBinder();
                // Deserialize
                object deserialized = formatter.Deserialize(fs);
                // Is there a saved file?
                IToolTypesSaveFormat iSaveFormat = deserialized as IToolTypesSaveFormat;
                if (iSaveFormat == null)
                {
                    throw new SerializationException("Invalid File Type");
                }
                // Which one is it?
                ToolTypesSaveFormat_1_6_5 saveFormatNew = iSaveFormat as ToolTypesSaveFormat_1_6_5;
                if (saveFormatNew != null)
                {
                    retVal = saveFormatNew.Decode();
                }
                else
                {
                    ToolTypesSaveFormat_1_4_0 saveFormatOld = iSaveFormat as ToolTypesSaveFormat_1_4_0;
                    if (saveFormatOld != null)
                    {
                        // Decode
                        Dictionary<string, IList<ToolParameter>> newToolTypes = new Dictionary<string, IList<ToolParameter>>();
                        saveFormatOld.Decode(newToolTypes);
                        // Return
                        retVal = new ToolTypes(newToolTypes);
                        // Need to save immediately
                        reSave = true;
                    }
                    else
                    {
                        throw new SerializationException("Invalid File Type");
                    }
                }
            }
            // re-save the data if necessary
            if (reSave)
            {
                SaveToolTypes(retVal);
            }
            return retVal;
        }

        /// <summary>
        /// Saves the tool types to the default SOAP file.
        /// </summary>
        /// <param name="table">Tool types to be saved.</param>
        public static void SaveToolTypes(ToolTypes table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            SaveToolTypes(Globals.GetFullPath("ToolTypes.soap"), table);
        }

        // Serialize the passed in tool types to disk.
        public static void SaveToolTypes(string path, ToolTypes table)
        {
            FileStream fs = null;
            try
            {
                // Open a file/stream to serialize the passed in table to.
                fs = new FileStream(path, FileMode.Create);
                // Use a SoapFormatter to serialize the data.
                SoapFormatter formatter = new SoapFormatter();

                // Serialize to temp table
                ToolTypesSaveFormat_1_6_5 info = new ToolTypesSaveFormat_1_6_5(); info.Encode(table);
                // Serialize Temp Table
                formatter.Serialize(fs, info);
            }
            catch
            {
                throw;
            }
            finally
            {
                // Clean up.
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }
        }
        #endregion GetToolTypes Methods

        #region EquivalentTemplates Method
        public static bool EquivalentTemplates(IEnumerable<ToolParameter> list1, IEnumerable<ToolParameter> list2)
        {
            if (list1 == null)
            {
                throw new ArgumentNullException("list1");
            }
            if (list2 == null)
            {
                throw new ArgumentNullException("list2");
            }

            if (new List<ToolParameter>(list1).Count !=
                new List<ToolParameter>(list2).Count)
            {
                return false;
            }

            try
            {
                return IsSubset(list1, list2);
            }
            catch
            {
                return false;
            }
        }
        #endregion EquivalentTemplates Method
        #region CanConvertTo Method
        public static bool CanConvertTo(IEnumerable<ToolParameter> testList, IEnumerable<ToolParameter> targetList)
        {
            if (testList == null)
            {
                throw new ArgumentNullException("list1");
            }
            if (targetList == null)
            {
                throw new ArgumentNullException("list2");
            }

            try
            {
                return IsSubset(testList, targetList);
            }
            catch
            {
                return false;
            }
        }
        private static bool IsSubset(IEnumerable<ToolParameter> testList, IEnumerable<ToolParameter> targetList)
        {
            Dictionary<string, ToolParameter> unique1 = new Dictionary<string, ToolParameter>();
            if (testList != null)
            {
                foreach (ToolParameter tp in testList)
                {
                    if (tp != null)
                    {
                        unique1.Add(tp.Name, tp);
                    }
                }
            }
            Dictionary<string, ToolParameter> unique2 = new Dictionary<string, ToolParameter>();
            if (targetList != null)
            {
                foreach (ToolParameter tp in targetList)
                {
                    if (tp != null)
                    {
                        unique2.Add(tp.Name, tp);
                    }
                }
            }
            foreach (KeyValuePair<string, ToolParameter> kvp in unique1)
            {
                if (!unique2.ContainsKey(kvp.Key))
                {
                    return false;
                }
                if (!kvp.Value.Equals(unique2[kvp.Key]))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion CanConvertTo Method

        #region EqualTools Method

        public static bool EqualTools(object tool1, object tool2)
        {
            PropertyInfo[] propertyList = tool1.GetType().GetProperties();
            if (propertyList.Length != tool2.GetType().GetProperties().Length)
            {
                return false;
            }

            foreach (PropertyInfo property1 in propertyList)
            {
                // Check that the parameter exists in other tool and is of the same type
                PropertyInfo property2 = tool2.GetType().GetProperty(property1.Name);
                // Ignore this Property (which is the unchangeable text).
                if (property1.Name == ToolParameter.PrinterText.Name)
                {
                    continue;
                }
                if (property2 == null)
                {
                    return false;
                }

                // Check that the values are equal.
                object value1 = property1.GetValue(tool1, null);
                object value2 = property2.GetValue(tool2, null);
                if (value1 == null ? value2 != null : !value1.Equals(value2))
                {
                    return false;
                }
            }

            return true;
        }
        #endregion EqualTools Method
        #endregion Tool Types ToolPath Methods
        #endregion
    }


}
