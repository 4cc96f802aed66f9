/*
 * Keeps the default settings of one toolpathing pattern as three lists that share one index: the
 * parameter definitions, their normal-mode values, and their prepiercing values. The constructors
 * keep the three lists the same length and order, and every other member relies on that alignment.
 * Static members load and save all patterns through a shared cache, rebuild defaults from a tool
 * object's properties by reflection, and build a generated proxy object whose property-change
 * events write edits back into the lists. ToolNumberConverter fills a drop-down with the tool
 * changer's numbers as "N: name" text, filtered by the edited strategy's mode, and parses that
 * text back to an int.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Runtime.Serialization;

namespace SettingsData.Toolpathing
{
  /// <summary>
  /// The value lists are untyped objects whose runtime type follows each parameter's ParameterType:
  /// bool, double, int or string.
  /// </summary>
  [Serializable]
  public class ToolDefaults : ISerializable
  {
    #region Members
    /// <summary>
    /// Filled by the first constructor only; the Name getter rebuilds it from the ToolName slot
    /// when it is null.
    /// </summary>
    private string _name;
    private IList<ToolParameter> _parameters = new List<ToolParameter>();
    private IList<object> _normalParams = new List<object>();
    /// <summary>
    /// Holds null where the parameter is not a prepiercing option, so the list stays the same
    /// length as _parameters.
    /// </summary>
    private IList<object> _prepiercingParams = new List<object>();
    /// <summary>
    /// Shared by all instances; stays null until a load succeeds or SaveDefaults runs.
    /// </summary>
    private static IDictionary<string, ToolDefaults> _cache;
    #endregion Members

    #region Interface
    public ToolDefaults(string name, IEnumerable<ToolParameter> parameters)
    {
      _name = name;
      // The ToolName slot stores the pattern name in both value lists, which is how Name can later
      // recover it.
      bool hasNameParameter = false;
      foreach (ToolParameter param in parameters)
      {
        // construct duplicates for ToolDefaults' copy of each parameter since these properties as well as any subclasses will be modified before being bound to a specific patron
        this._parameters.Add(new ToolParameter(param));
        object value;
        if (param.Name == ToolParameter.ToolName.Name)
        {
          hasNameParameter = true;
          _normalParams.Add(name);
          _prepiercingParams.Add(name);
          continue;
        }
        // Any other ParameterType aborts construction, so a new instance never holds a value of an
        // unknown kind.
        switch (param.ParameterType)
        {
          case ParameterTypes.Boolean: value = param.DefaultB; break;
          case ParameterTypes.FloatingPoint: value = param.DefaultD; break;
          case ParameterTypes.Integer: value = param.DefaultI; break;
          case ParameterTypes.None: value = string.Empty; break;
          case ParameterTypes.Text: value = param.DefaultS; break;
          default: throw new InvalidOperationException("The ToolParameter's ParameterType was not one of the expected ParameterTypes");
        }
        _normalParams.Add(value);
        if (param.IsPrepiercingOption)
        {
          _prepiercingParams.Add(value);
        }
        else
        {
          _prepiercingParams.Add(null);
        }
      }
      // Checked after the loop, so every parameter has been copied before the exception is thrown.
      if (!hasNameParameter)
      {
        throw new InvalidOperationException("A ToolDefaults (ie: toolpathing strategy) must have a ToolName parameter.");
      }
    }

    /// <summary>
    /// Does not set _name; Name derives it on first use from the copied ToolName value. The value
    /// objects themselves are shared, not cloned.
    /// </summary>
    public ToolDefaults(ToolDefaults other)
    {
      if (other == null)
      {
        throw new ArgumentNullException("other");
      }
      foreach (ToolParameter ptr in other.Parameters)
      {
        this.Parameters.Add(new ToolParameter(ptr)); // this makes it independent of other
      }
      foreach (object norm in other.NormalDefaults)
      {
        this.NormalDefaults.Add(norm);
      }
      foreach (object piercing in other.PrepiercingDefaults)
      {
        this.PrepiercingDefaults.Add(piercing);
      }
    }

    /// <summary>
    /// Reads the three lists under the keys GetObjectData writes; an entry that is not a
    /// ToolParameter makes the cast throw InvalidCastException.
    /// </summary>
    protected ToolDefaults(SerializationInfo info, StreamingContext context)
    {
      ArrayList list = (ArrayList)info.GetValue("_parameters", typeof(ArrayList));
      foreach (object p in list)
      {
        _parameters.Add((ToolParameter)p);
      }
      list = (ArrayList)info.GetValue("_normalParams", typeof(ArrayList));
      foreach (object o in list)
      {
        _normalParams.Add(o);
      }
      list = (ArrayList)info.GetValue("_prepiercingParams", typeof(ArrayList));
      foreach (object o in list)
      {
        _prepiercingParams.Add(o);
      }
    }
    #endregion Interface

    #region Object Overrides
    public override bool Equals(object obj)
    {
      if (object.ReferenceEquals(this, obj)) { return true; }
      ToolDefaults other = obj as ToolDefaults;
      if (other == null)
      {
        return false;
      }

      // Compares position by position, so the same parameters in a different order count as
      // unequal.
      if (other.Parameters.Count != this.Parameters.Count)
      {
        return false;
      }

      for (int i = 0; i < this.Parameters.Count; i++)
      {
        if (!this.Parameters[i].Equals(other.Parameters[i]))
        {
          return false;
        }

        if (!(this.Parameters[i].PrepiercingOnly && this.Parameters[i].IsPrepiercingOption)) // don't compare normal parameters if the parameter is a prepiercing parameter
        {
          // XOR is true when exactly one side is null, which settles that case before Equals is
          // called on a non-null value.
          if (this.NormalDefaults[i] == null ^ other.NormalDefaults[i] == null)
          {
            return false;
          }
          if (this.NormalDefaults[i] != null && !this.NormalDefaults[i].Equals(other.NormalDefaults[i]))
          {
            return false;
          }
        }

        // Non-prepiercing slots hold null on both sides after construction, so skipping them
        // avoids comparing those placeholders.
        if (this.Parameters[i].IsPrepiercingOption) // don't compare prepiercing parameters if this isn't a twostage parameter
        {
          if (this.PrepiercingDefaults[i] == null ^ other.PrepiercingDefaults[i] == null)
          {
            return false;
          }
          if (this.PrepiercingDefaults[i] != null && !this.PrepiercingDefaults[i].Equals(other.PrepiercingDefaults[i]))
          {
            return false;
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Hashes the lazily derived Name; if no ToolName parameter exists, Name is null and this
    /// throws NullReferenceException.
    /// </summary>
    public override int GetHashCode()
    {
      return Name.GetHashCode();
    }
    #endregion Object Overrides

    #region Properties
    public string Name
    {
      get
      {
        if (_name == null)
        {
          // The loop does not stop at a match, so the last ToolName slot wins; with none, _name
          // stays null and the search repeats on each call.
          for (int i = 0; i < _parameters.Count; i++)
          {
            if (_parameters[i].Name == ToolParameter.ToolName.Name)
            {
              _name = (string)(_normalParams[i]);
            }
          }
        }
        return _name;
      }
    }

    public IList<ToolParameter> Parameters
    {
      get
      {
        return this._parameters;
      }
      set
      {
        this._parameters = value;
      }
    }

    public IList<object> NormalDefaults
    {
      get { return _normalParams; }
      set { _normalParams = value; }
    }

    public IList<object> PrepiercingDefaults
    {
      get { return _prepiercingParams; }
      set { _prepiercingParams = value; }
    }
    #endregion Properties

    #region ISerializable Members
    /// <summary>
    /// Copies each list into an ArrayList under a fixed key; _name is not written because Name
    /// rebuilds it after deserialization.
    /// </summary>
    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      if (info == null)
      {
        throw new ArgumentNullException("info");
      }
      ArrayList list = new ArrayList();
      foreach (ToolParameter p in _parameters)
      {
        list.Add(p);
      }
      info.AddValue("_parameters", list);
      list = new ArrayList();
      foreach (object o in _normalParams)
      {
        list.Add(o);
      }
      info.AddValue("_normalParams", list);
      list = new ArrayList();
      foreach (object o in _prepiercingParams)
      {
        list.Add(o);
      }
      info.AddValue("_prepiercingParams", list);
    }
    #endregion ISerializable Members

    #region Static methods
    /// <summary>
    /// Parameters with both a normal and a prepiercing role appear twice on the proxy: once in
    /// category 1 and once, renamed, in category 2.
    /// </summary>
    public static object GenerateToolDefaultsProxy(ToolDefaults td)
    {
      List<ToolParameter> tallarenParameters = new List<ToolParameter>();
      List<ToolParameter> twoStageParameters = new List<ToolParameter>();
      List<int> tallarenIndexes = new List<int>();
      List<int> twoStageIndexes = new List<int>();
      int i = 0;
      foreach (ToolParameter param in td.Parameters)
      {
        // Skipped parameters still advance i, so the recorded indexes point into td's lists. For
        // parameters [A (no default), B, C], B maps to 1 and C to 2.
        if (!param.CanHaveDefault)
        {
          i++;
          continue;
        }
        if (!param.PrepiercingOnly) // doesn't go in normal tallaren parameters if it is exclusive to two stage
        {
          ToolParameter duplicated = new ToolParameter(param);
          duplicated.Category = TwoStageLocalizer.ResourceStrings.GetString("NormalAndIpierced").Categorize();
          duplicated.CategoryNumber = 1;
          duplicated.SharedSettingOnly = false;
          tallarenParameters.Add(duplicated);
          tallarenIndexes.Add(i);
        }
        if (param.IsPrepiercingOption) // goes in two stage parameters if it is a two stage parameter
        {
          ToolParameter duplicated = new ToolParameter(param);
          duplicated.Category = TwoStageLocalizer.ResourceStrings.GetString("Ipierced").Categorize();
          duplicated.CategoryNumber = 2;
          // Keeps the visible label equal to the original name, because the Name of this duplicate
          // is changed just below.
          if ((param.DisplayName != null) && (param.DisplayName != string.Empty))
          {
            duplicated.DisplayName = param.DisplayName;
          }
          else
          {
            duplicated.DisplayName = duplicated.Name;
          }
          duplicated.Name = TwoStageLocalizer.ResourceStrings.GetString(string.Empty) + duplicated.Name;
          duplicated.SharedSettingOnly = false;
          twoStageParameters.Add(duplicated);
          twoStageIndexes.Add(i);
        }
        i++;
      }

      List<ToolParameter> allParams = new List<ToolParameter>(tallarenParameters);
      allParams.AddRange(twoStageParameters);
      // Normal entries come first, then the two-stage ones; the generated type is built from this
      // combined list.
      Type proxyType = ToolTypeBuilder.GenerateToolType(allParams, ToolOwner.tallaren);

      object proxy = Activator.CreateInstance(proxyType);
      for (int j = 0; j < tallarenParameters.Count; j++)
      {
        object value = td.NormalDefaults[tallarenIndexes[j]];
        // A null stored value leaves the proxy property at whatever value the generated type
        // starts with.
        if (value != null)
        {
          proxyType.GetProperty(tallarenParameters[j].Name).GetSetMethod().Invoke(proxy, new object[] { value });
        }

        // A C# for-loop variable is shared by all iterations, so without this copy every handler
        // would read the final j (equal to Count) and index past the list.
        int tempIndex = j;
        EventHandler assignValue = (first, second) =>
          {
            object v = proxyType.GetProperty(tallarenParameters[tempIndex].Name).GetGetMethod().Invoke(proxy, new object[0]);
            // Removing and inserting at the same index replaces the value while keeping the three
            // lists aligned.
            td.NormalDefaults.RemoveAt(tallarenIndexes[tempIndex]);
            td.NormalDefaults.Insert(tallarenIndexes[tempIndex], v);
          };

        // GetEvent returns null when no event named "<property>OnValueChange" exists, and this
        // call then throws NullReferenceException.
        proxyType.GetEvent(tallarenParameters[tempIndex].Name + "OnValueChange").AddEventHandler(proxy, assignValue);
      }
      
      for (int j = 0; j < twoStageParameters.Count; j++)
      {
        object value = td.PrepiercingDefaults[twoStageIndexes[j]];
        if (value != null)
        {
          proxyType.GetProperty(twoStageParameters[j].Name).GetSetMethod().Invoke(proxy, new object[] { value });
        }

        int tempIndex = j;
        // Captures the renamed property name so the handler reads the category-2 property, not the
        // normal one.
        string parameterName = twoStageParameters[tempIndex].Name;
        EventHandler assignValue = (first, second) =>
        {
          object v = proxyType.GetProperty(parameterName).GetGetMethod().Invoke(proxy, new object[0]);
          td.PrepiercingDefaults.RemoveAt(twoStageIndexes[tempIndex]);
          td.PrepiercingDefaults.Insert(twoStageIndexes[tempIndex], v);
        };

        proxyType.GetEvent(parameterName + "OnValueChange").AddEventHandler(proxy, assignValue);
      }

      return proxy;
    }

    public static IDictionary<string, ToolDefaults> GetDefaults()
    {
      // Returns a new dictionary so callers can add or remove keys without touching the cache; the
      // ToolDefaults objects inside are still shared.
      if (_cache != null)
      {
        return new Dictionary<string, ToolDefaults>(_cache);
      }

      try
      {
        // The cache is filled only when deserialization succeeds, and the caller still receives a
        // copy.
        return new Dictionary<string, ToolDefaults>(_cache = SaveFileTypes.ToolDefaultsSaveFormat_1_4_0.DeSerialize(Globals.GetFullPath("ToolDefaults.dat")).Defaults);
      }

      catch (FileNotFoundException) { }
      catch (XmlException) { }
      catch (SerializationException) { }
      catch (InvalidCastException) { }

      // After a failed read _cache stays null, so the next call tries the file again.
      return new Dictionary<string, ToolDefaults>();
    }

    public static void SaveDefaults(IDictionary<string, ToolDefaults> toolDefaults)
    {
      if (toolDefaults == null)
      {
        throw new ArgumentNullException("toolDefaults");
      }

      // The cache is replaced before writing, so an IO or serialization failure, which is
      // swallowed, still leaves the new values in memory for GetDefaults.
      _cache = new Dictionary<string, ToolDefaults>(toolDefaults);

      try
      {
        SaveFileTypes.ToolDefaultsSaveFormat_1_4_0.Serialize(toolDefaults, Globals.GetFullPath("ToolDefaults.dat"));
      }
      catch (IOException) { }
      catch (SerializationException) { }
    }

    /// <summary>
    /// Converts a tool to a defaults object for a toolpathing pattern.  Useable for subclasses of Fusion's 
    /// Tool class, but designed only for tools with TallaRen property names.
    /// </summary>
    /// <param name="tool">Tool to be decompiled into defaults.</param>
    /// <returns>A default object for a toolpathing pattern representing the tool.</returns>
    public static ToolDefaults Decompile(object tool)
    {
      PropertyInfo toolNumberProperty = null;
      int toolNumber = 0;

      // The tool number stays 0 if the property is missing, ambiguous or not boxed as an int; for
      // example, a long value makes the unboxing cast fail.
      try
      {
        toolNumberProperty = tool.GetType().GetProperty(ToolParameter.ToolNumber.Name);
        if (toolNumberProperty != null)
        {
          toolNumber = (int)toolNumberProperty.GetValue(tool, null);
        }
      }
      catch (AmbiguousMatchException) { }
      catch (InvalidCastException) { }

      IDictionary<int, ToolChangerType> toolChanger = ToolChangerType.GetToolChanger();
      // Returns null when the tool changer has no entry for the number.
      if (!toolChanger.ContainsKey(toolNumber))
      {
        return null;
      }

      // Works on a copy so the writes below do not change the defaults stored in the tool changer.
      ToolDefaults created = new ToolDefaults(toolChanger[toolNumber].ToolDefaults);
      // Only normal values are taken from the tool; prepiercing values stay as the tool changer
      // defines them. The property's value is stored without a type check.
      for (int i = 0; i < created._parameters.Count; i++)
      {
        try
        {
          PropertyInfo parameterProperty = tool.GetType().GetProperty(created._parameters[i].Name);
          if (parameterProperty != null)
          {
            created._normalParams[i] = parameterProperty.GetValue(tool, null);
          }
        }
        catch (AmbiguousMatchException) { }
        catch (InvalidCastException) { }
      }

      return created;
    }

    /// <summary>
    /// Attempts to assign the value of the parameter to the default, comparing against the parameter's restrictions 
    /// (if the defaults for the parameter have restrictions) before assigning the value.
    /// </summary>
    /// <param name="parameterName">The name of the parameter to be assigned.</param>
    /// <param name="value">The new default value for the parameter.</param>
    /// <returns>True if the parameter was assigned the new value, false otherwise. (Indicates out of range, or a null defaults collection)</returns>
    public bool TryAssign(string parameterName, object value)
    {
      if (parameterName == null)
      {
        return false;
      }
      if (_parameters == null)
      {
        return false;
      }

      // Only the first parameter with a matching name is assigned.
      for (int i = 0; i < _parameters.Count; i++)
      {
        if (_parameters[i].Name == parameterName)
        {
          switch (_parameters[i].ParameterType)
          {
            case ParameterTypes.Boolean:
              // The check needs the exact runtime type, with no conversion: a boxed int 5 is
              // rejected for a FloatingPoint parameter, while 5.0 passes.
              if (value == null || value.GetType() != typeof(bool))
              {
                return false;
              }
              break;
            case ParameterTypes.FloatingPoint:
              if (value == null || value.GetType() != typeof(double))
              {
                return false;
              }
              double d = (double)value;
              // With MinimumD 0 and MaximumD 10, 12.5 returns false. NaN needs its own test
              // because every comparison with NaN is false.
              if (d < _parameters[i].MinimumD || d > _parameters[i].MaximumD || double.IsNaN(d))
              {
                return false;
              }
              break;
            case ParameterTypes.Integer:
              if (value == null || value.GetType() != typeof(int))
              {
                return false;
              }
              int x = (int)value;
              if (x < _parameters[i].MinimumI || x > _parameters[i].MaximumI)
              {
                return false;
              }
              break;
            case ParameterTypes.Text:
            case ParameterTypes.None:
              // Text and None parameters also accept null as a value.
              if (value != null && value.GetType() != typeof(string))
              {
                return false;
              }
              break;
            default:
              return false;
          }
          // A parameter that is not a prepiercing option keeps its prepiercing slot unchanged.
          _normalParams[i] = value;
          if (_parameters[i].IsPrepiercingOption)
          {
            _prepiercingParams[i] = value;
          }
          return true;
        }
      }
      return false;
    }

    public ToolDefaults ConvertTo(IEnumerable<ToolParameter> parameters)
    {
      // Seeds the result with the new parameters' own defaults; the constructor throws if the new
      // set has no ToolName parameter.
      ToolDefaults newDefaults = new ToolDefaults(_name, parameters);

      for (int i = 0; i < _parameters.Count; i++) // for every parameter in the source, if dest has it, copy value over
      {
        // Values are matched by name. Destination parameters missing from the source keep their
        // seeded defaults, and source parameters missing from the destination are dropped. Both
        // slots are copied as they are, including null prepiercing slots.
        int indexOfDestParameter = newDefaults.IndexOf(_parameters[i].Name);
        if (indexOfDestParameter >= 0)
        {
          newDefaults.PrepiercingDefaults.RemoveAt(indexOfDestParameter);
          newDefaults.PrepiercingDefaults.Insert(indexOfDestParameter, this.PrepiercingDefaults[i]);
          newDefaults.NormalDefaults.RemoveAt(indexOfDestParameter);
          newDefaults.NormalDefaults.Insert(indexOfDestParameter, this.NormalDefaults[i]);
        }
      }

      return newDefaults;
    }

    /// <summary>
    /// Returns the first position whose name matches, compared with ordinal ==, or -1 when there is
    /// none.
    /// </summary>
    public int IndexOf(string parameterName)
    {
      for (int i = 0; i < Parameters.Count; i++)
      {
        if (Parameters[i].Name == parameterName)
        {
          return i;
        }
      }
      return -1;
    }
    #endregion Static methods
  }

  /// <summary>
  /// Shows a tool-number property as a fixed drop-down of "N: name" entries taken from the tool
  /// changer, and converts between that text and the int.
  /// </summary>
  public class ToolNumberConverter : Int32Converter
  {
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    /// <summary>
    /// Strategy flags are tested in a fixed order (text, drill point, thread milling, prepiercing
    /// category, then the rest), and the first match picks the list. An instance that is not a
    /// ToolpathingStrategy gets every tool.
    /// </summary>
    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      ArrayList toolNumbers = new ArrayList();
      ToolpathingStrategy strategy = context.Instance as ToolpathingStrategy;

      if (strategy != null)
      {
        if (strategy.TextToolPathing)
        {
          toolNumbers = GetLaserTools();
        }
        else if (strategy.DrillPointToolPathing)
        {
          toolNumbers = GetAllMillingTools();
        }
        else if (strategy.ThreadMilling)
        {
          toolNumbers = GetThreadMillingTools();
        }
        else if (context.PropertyDescriptor.Category.EndsWith(TwoStageLocalizer.ResourceStrings.GetString("Prepiercing")))
        {
          toolNumbers = GetPrepiercingalTools();
        }
        else
        {
          toolNumbers = GetAllMillingTools();
        }
      }
      else
      {
        toolNumbers = GetAllTools();
      }
      // Sorting the boxed ints lists the tools in ascending number order.
      toolNumbers.Sort();
      ArrayList list = new ArrayList();
      foreach (int i in toolNumbers)
      {
        // For example, tool 7 is listed as "7: " followed by its ToolName.
        list.Add(i.ToString() + ": " + ToolChangerType.GetToolChanger()[i].ToolName);
      }

      return new StandardValuesCollection(list);
    }

    /// <summary>
    /// Excludes tools whose defaults include a printer-text, drilling-tool or thread-milling-tool
    /// parameter; only the parameter's presence counts, not its value.
    /// </summary>
    private static ArrayList GetPrepiercingalTools()
    {
      ArrayList ret = new ArrayList();

      foreach (KeyValuePair<int, ToolChangerType> pair in ToolChangerType.GetToolChanger())
      {
        bool excluded = false;
        foreach (ToolParameter param in pair.Value.ToolDefaults.Parameters)
        {
          if (param.Name == ToolParameter.PrinterText.Name)
          {
            excluded = true;
            break;
          }
          if (param.Name == ToolParameter.IsDrillingTool.Name)
          {
            excluded = true;
            break;
          }
          if (param.Name == ToolParameter.IsThreadMillingTool.Name)
          {
            excluded = true;
            break;
          }
        }
        if (!excluded)
        {
          ret.Add(pair.Key);
        }
      }

      return ret;
    }

    /// <summary>
    /// Keeps tools that have neither a printer-text nor a thread-milling-tool parameter; drilling
    /// tools are included.
    /// </summary>
    private static ArrayList GetAllMillingTools()
    {
      ArrayList ret = new ArrayList();

      foreach (KeyValuePair<int, ToolChangerType> pair in ToolChangerType.GetToolChanger())
      {
        bool isLaser = false;
        bool isThreadMill = false;
        foreach (ToolParameter param in pair.Value.ToolDefaults.Parameters)
        {
          if (param.Name == ToolParameter.PrinterText.Name)
          {
            isLaser = true;
            break;
          }
          else if (param.Name == ToolParameter.IsThreadMillingTool.Name)
          {
            isThreadMill = true;
          }
        }
        if (!isLaser && !isThreadMill)
        {
          ret.Add(pair.Key);
        }
      }

      return ret;
    }

    /// <summary>
    /// A tool counts as a laser tool when its defaults contain the printer-text parameter.
    /// </summary>
    private static ArrayList GetLaserTools()
    {
      ArrayList ret = new ArrayList();

      foreach (KeyValuePair<int, ToolChangerType> pair in ToolChangerType.GetToolChanger())
      {
        bool isLaser = false;
        foreach (ToolParameter param in pair.Value.ToolDefaults.Parameters)
        {
          if (param.Name == ToolParameter.PrinterText.Name)
          {
            isLaser = true;
            break;
          }
        }
        if (isLaser)
        {
          ret.Add(pair.Key);
        }
      }

      return ret;
    }

    /// <summary>
    /// A tool counts as a thread-milling tool when its defaults contain the thread-milling-tool
    /// parameter.
    /// </summary>
    private static ArrayList GetThreadMillingTools()
    {
      ArrayList ret = new ArrayList();

      foreach (KeyValuePair<int, ToolChangerType> pair in ToolChangerType.GetToolChanger())
      {
        bool isThreadMill = false;
        foreach (ToolParameter param in pair.Value.ToolDefaults.Parameters)
        {
          if (param.Name == ToolParameter.IsThreadMillingTool.Name)
          {
            isThreadMill = true;
            break;
          }
        }
        if (isThreadMill)
        {
          ret.Add(pair.Key);
        }
      }

      return ret;
    }

    private static ArrayList GetAllTools()
    {
      ArrayList temp = new ArrayList();
      foreach (int num in ToolChangerType.GetToolChanger().Keys)
      {
        temp.Add(num);
      }
      return temp;
    }

    /// <summary>
    /// Returning true limits the property to the listed values.
    /// </summary>
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return true;
    }

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      if (sourceType == typeof(string))
      {
        return true;
      }
      else if (sourceType == typeof(int))
      {
        return true;
      }
      else
      {
        return base.CanConvertFrom(context, sourceType);
      }
    }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      if (destinationType == typeof(string))
      {
        return true;
      }
      else if (destinationType == typeof(int))
      {
        return true;
      }
      else
      {
        return base.CanConvertTo(context, destinationType);
      }
    }

    /// <summary>
    /// Reads only the leading digits: "12: End Mill" gives 12, while "-3", "abc" and "" give null.
    /// A digit run too large for an int makes int.Parse throw OverflowException.
    /// </summary>
    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
      if (value == null)
      {
        return null;
      }
      else if (value.GetType() == typeof(string))
      {
        string ret = string.Empty;

        foreach (char c in ((string)value).ToCharArray())
        {
          if (!Char.IsDigit(c))
          {
            break;
          }
          ret += c.ToString();
        }

        if (ret.Length > 0)
        {
          return int.Parse(ret);
        }
        else
        {
          return null;
        }
      }
      else if (value.GetType() == typeof(int))
      {
        return value;
      }
      else
      {
        return base.ConvertFrom(context, culture, value);
      }
    }

    /// <summary>
    /// A string is returned unchanged. An int becomes "N: name" when the tool changer knows it and
    /// plain "N" otherwise; in both cases the result is a string whatever destinationType is.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
    {
      if (value == null)
      {
        return null;
      }
      else if (value.GetType() == typeof(string))
      {
        return value;
      }
      else if (value.GetType() == typeof(int))
      {
        IDictionary<int, ToolChangerType> changer = ToolChangerType.GetToolChanger();

        if (changer.ContainsKey((int)value))
        {
          return value.ToString() + ": " + changer[(int)value].ToolName;
        }
        else
        {
          return value.ToString();
        }
      }
      else
      {
        return base.ConvertTo(context, culture, value, destinationType);
      }
    }
  }
}
