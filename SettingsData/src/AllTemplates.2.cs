/*
 * Keeps every template map (drills, fills, nesting, plasma or routing, centreline and text) in one
 * serializable object, with one cached process-wide instance backed by the file
 * Globals.GetFullPath gives for Templates.soap. The static Load methods fill that cache on first
 * use through LoadMasterTemplates, which deserializes Templates.soap or, when it is absent,
 * assembles the object from separate per-category files. The static Save methods swap one map into
 * the cache and rewrite the whole file. GetAllTemplates and GetMachiningTemplates flatten the maps
 * into TemplateMapItem rows keyed by category and name. The nesting map is not serialized itself;
 * serialization callbacks convert it to and from a separate save-format field.
 */
using System;
using System.IO;
using QuataTia;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.ComponentModel;
using System.Windows.Forms;
using SettingsData.Toolpathing.Legacy;
using QuataTia.SaveFileTypes;
using SettingsData.Engraving;
using SettingsData.Toolpathing;

namespace SettingsData
{
  /// <summary>
  /// Instances are written and read whole by SoapFormatter. Fields marked OptionalField may be
  /// missing from a file, and OnDeserialized fills any of them left null.
  /// </summary>
  [Serializable]
  public class AllTemplates
  {
    [OptionalField]
    private ToolpathingStrategyMap toolpathingTemplates;
    [OptionalField]
    private ToolpathingStrategyMap textTemplates;
    [OptionalField]
    private ToolpathingStrategyMap drillTemplates;
    [OptionalField]
    private ToolpathingStrategyMap centrelineTemplates;
    [OptionalField]
    private EngravingStrategyMap fillsTemplates;
    /// <summary>
    /// The formatter skips this field. OnSerializing copies it into nestingTemplatesSaveFormat, and
    /// OnDeserialized rebuilds it from that field and then clears the field again.
    /// </summary>
    [NonSerialized]
    private NestingStrategyMap nestingTemplates;
    [OptionalField]
    private SearchStrategyTemplates_1_4_0 nestingTemplatesSaveFormat;

    #region Properties
    public ToolpathingStrategyMap ToolpathingTemplates
    {
      get
      {
        return toolpathingTemplates;
      }
      set
      {
        toolpathingTemplates = value;
      }
    }
    public ToolpathingStrategyMap TextTemplates
    {
      get
      {
        return textTemplates;
      }
      set
      {
        textTemplates = value;
      }
    }
    public ToolpathingStrategyMap DrillTemplates
    {
      get
      {
        return drillTemplates;
      }
      set
      {
        drillTemplates = value;
      }
    }
    public EngravingStrategyMap FillsTemplates
    {
      get
      {
        return fillsTemplates;
      }
      set
      {
        fillsTemplates = value;
      }
    }
    public NestingStrategyMap NestingTemplates
    {
      get
      {
        return nestingTemplates;
      }
      set
      {
        nestingTemplates = value;
      }
    }
    public ToolpathingStrategyMap CentrelineTemplates
    {
      get
      {
        return centrelineTemplates;
      }
      set
      {
        centrelineTemplates = value;
      }
    }
    #endregion Properties

    #region Misc
    private const string DefaultNameSuffix = " Default Template";
    /// <summary>
    /// Process-wide cache shared by every static Load and Save method. It stays null until the
    /// first LoadMasterTemplates call. Each Save replaces one map in it and then writes the whole
    /// object back.
    /// </summary>
    private static AllTemplates masterTemplates;
    /// <summary>
    /// True while a background load is running. LoadMasterTemplates spins on it both before
    /// starting a load and while waiting for one, and the completion handler clears it.
    /// </summary>
    [OptionalField]
    private static bool internalProcessing;
    /// <summary>
    /// Set by every LoadMasterTemplates call and read by the completion handler to decide whether a
    /// load error is shown in a message box.
    /// </summary>
    [OptionalField]
    private static bool showMsgBoxOnError;
    #endregion Misc

    /// <summary>
    /// Compares the upper-cased, trimmed name against every row of the cached templates, so "
    /// deep_drill " matches a row named "DEEP_DRILL". Default rows have a null Name, which the
    /// predicate turns into an empty string. An empty or blank name therefore matches them whenever
    /// the list is non-empty. This may trigger the first load, with errors shown in a message box.
    /// </summary>
    public static bool IsTemplateDefined(string templateName)
    {
      if (templateName == null)
        throw new ArgumentNullException("templateName");

      TemplateMapItem found = null;
      Predicate<TemplateMapItem> pred = delegate(TemplateMapItem candidate)
      {
        string candidateName = (candidate.Name == null) ? "" : candidate.Name.ToUpper().Trim();
        string matchString = templateName.ToUpper().Trim();
        return (candidateName == matchString);
      };
      // The cast holds because GetAllTemplates builds a List. If any category map in the cache is
      // null, that list is empty and the answer is false.
      found = ((List<TemplateMapItem>)LoadMasterTemplates().GetAllTemplates()).Find(pred);

      if (found == null)
        return false;

      return true;
    }

    #region GetAllTemplates

    /// <summary>
    /// Returns one row per template across all six categories, in the fixed order Drills, Fills,
    /// Nesting, PlasmaOrRouting, Centreline, Text. Each category starts with a default row whose
    /// Name is null and whose Template is that map's CurrentStrategy. One row follows for each
    /// named entry, in the map's own enumeration order. If any of the six maps is null, the result
    /// is an empty list rather than a partial one.
    /// </summary>
    public IList<TemplateMapItem> GetAllTemplates()
    {
      List<TemplateMapItem> retval = new List<TemplateMapItem>();
      if ((drillTemplates != null) && (fillsTemplates != null) && (nestingTemplates != null) &&
        (toolpathingTemplates != null) && (centrelineTemplates != null) && (textTemplates != null))
      {
        // Begin by adding the drills templates (having the default strategy first).
        string catName = CategoryName(TemplateCategory.Drills); // "DRILLS"
        // In the default row, CategorizedName carries the suffix instead of a key, and the null
        // Name marks the current strategy rather than a stored entry.
        TemplateMapItem item = new TemplateMapItem();
        item.CategorizedName = catName + DefaultNameSuffix; // "DRILLS Default Template"
        item.Category = TemplateCategory.Drills;
        item.Name = null;
        item.Template = drillTemplates.CurrentStrategy;
        retval.Add(item);

        foreach (KeyValuePair<string, ToolpathingStrategy> pair in drillTemplates.Templates)
        {
          item = new TemplateMapItem();
          item.CategorizedName = catName + ": " + pair.Key; // "DRILLS: deep_drill"
          item.Category = TemplateCategory.Drills;
          item.Name = pair.Key;
          item.Template = pair.Value;
          retval.Add(item);
        }

        // Next add the engraving templates (having the default strategy first).
        catName = CategoryName(TemplateCategory.Fills); // FILLS
        item = new TemplateMapItem();
        item.CategorizedName = catName + DefaultNameSuffix; // "FILLS Default Template"
        item.Category = TemplateCategory.Fills;
        item.Name = null;
        item.Template = fillsTemplates.CurrentStrategy;
        retval.Add(item);

        foreach (KeyValuePair<string, EngravingStrategy> pair in fillsTemplates.Templates)
        {
          item = new TemplateMapItem();
          item.CategorizedName = catName + ": " + pair.Key; // "FILLS: custom_fill"
          item.Category = TemplateCategory.Fills;
          item.Name = pair.Key;
          item.Template = pair.Value;
          retval.Add(item);
        }

        // Then the nesting templates (having the default strategy first).
        catName = CategoryName(TemplateCategory.Nesting); // NESTING
        item = new TemplateMapItem();
        item.CategorizedName = catName + DefaultNameSuffix; // NESTING Default Template
        item.Category = TemplateCategory.Nesting;
        item.Name = null;
        item.Template = nestingTemplates.CurrentStrategy;
        retval.Add(item);

        // Nesting entries come from Strategies, a list of key/value pairs, rather than Templates.
        // Each pair becomes a row, so repeated keys give repeated rows.
        foreach (KeyValuePair<string, SearchStrategy> pair in nestingTemplates.Strategies)
        {
          item = new TemplateMapItem();
          item.CategorizedName = catName + ": " + pair.Key; // "NESTING: Custom nesting"
          item.Category = TemplateCategory.Nesting;
          item.Name = pair.Key;
          item.Template = pair.Value;
          retval.Add(item);
        }

        // Toolpathing or plasma templates
        catName = CategoryName(TemplateCategory.PlasmaOrRouting);
        item = new TemplateMapItem();
        item.CategorizedName = catName + DefaultNameSuffix;
        item.Category = TemplateCategory.PlasmaOrRouting;
        item.Name = null;
        item.Template = toolpathingTemplates.CurrentStrategy;
        retval.Add(item);

        foreach (KeyValuePair<string, ToolpathingStrategy> pair in toolpathingTemplates.Templates)
        {
          item = new TemplateMapItem();
          item.CategorizedName = catName + ": " + pair.Key;
          item.Category = TemplateCategory.PlasmaOrRouting;
          item.Name = pair.Key;
          item.Template = pair.Value;
          retval.Add(item);
        }

        // Centreline templates
        catName = CategoryName(TemplateCategory.Centreline);
        item = new TemplateMapItem();
        item.CategorizedName = catName + DefaultNameSuffix;
        item.Category = TemplateCategory.Centreline;
        item.Name = null;
        item.Template = centrelineTemplates.CurrentStrategy;
        retval.Add(item);

        foreach (KeyValuePair<string, ToolpathingStrategy> pair in centrelineTemplates.Templates)
        {
          item = new TemplateMapItem();
          item.CategorizedName = catName + ": " + pair.Key;
          item.Category = TemplateCategory.Centreline;
          item.Name = pair.Key;
          item.Template = pair.Value;
          retval.Add(item);
        }

        // Text Templates
        catName = CategoryName(TemplateCategory.Text);
        item = new TemplateMapItem();
        item.CategorizedName = catName + DefaultNameSuffix;
        item.Category = TemplateCategory.Text;
        item.Name = null;
        item.Template = textTemplates.CurrentStrategy;
        retval.Add(item);

        foreach (KeyValuePair<string, ToolpathingStrategy> pair in textTemplates.Templates)
        {
          item = new TemplateMapItem();
          item.CategorizedName = catName + ": " + pair.Key;
          item.Category = TemplateCategory.Text;
          item.Name = pair.Key;
          item.Template = pair.Value;
          retval.Add(item);
        }
      }

      return retval;
    }
    #endregion GetAllTemplates

    #region GetJobFormTemplates
    /// <summary>
    /// Builds the same rows as GetAllTemplates without the Nesting category: Drills, Fills,
    /// PlasmaOrRouting, Centreline, Text. Nesting is neither listed nor checked, so a null nesting
    /// map does not empty this list. A null in any of the other five maps does.
    /// </summary>
    public IList<TemplateMapItem> GetMachiningTemplates() // tool/drill plasma/router, engrave
    {
      List<TemplateMapItem> retval = new List<TemplateMapItem>();
      if ((drillTemplates != null) && (fillsTemplates != null) && (toolpathingTemplates != null) &&
        (centrelineTemplates != null) && (textTemplates != null))
      {
        // Begin by adding the drills templates (having the default strategy first).
        string catName = CategoryName(TemplateCategory.Drills); // "DRILLS"
        TemplateMapItem item = new TemplateMapItem();
        item.CategorizedName = catName + DefaultNameSuffix; // "DRILLS Default Template"
        item.Category = TemplateCategory.Drills;
        item.Name = null;
        item.Template = drillTemplates.CurrentStrategy;
        retval.Add(item);

        foreach (KeyValuePair<string, ToolpathingStrategy> pair in drillTemplates.Templates)
        {
          item = new TemplateMapItem();
          item.CategorizedName = catName + ": " + pair.Key; // "DRILLS: deep_drill"
          item.Category = TemplateCategory.Drills;
          item.Name = pair.Key;
          item.Template = pair.Value;
          retval.Add(item);
        }

        // Next add the engraving templates (having the default strategy first).
        catName = CategoryName(TemplateCategory.Fills); // FILLS
        item = new TemplateMapItem();
        item.CategorizedName = catName + DefaultNameSuffix; // "FILLS Default Template"
        item.Category = TemplateCategory.Fills;
        item.Name = null;
        item.Template = fillsTemplates.CurrentStrategy;
        retval.Add(item);

        foreach (KeyValuePair<string, EngravingStrategy> pair in fillsTemplates.Templates)
        {
          item = new TemplateMapItem();
          item.CategorizedName = catName + ": " + pair.Key; // "FILLS: custom_fill"
          item.Category = TemplateCategory.Fills;
          item.Name = pair.Key;
          item.Template = pair.Value;
          retval.Add(item);
        }

        // Toolpathing or plasma templates
        catName = CategoryName(TemplateCategory.PlasmaOrRouting);
        item = new TemplateMapItem();
        item.CategorizedName = catName + DefaultNameSuffix;
        item.Category = TemplateCategory.PlasmaOrRouting;
        item.Name = null;
        item.Template = toolpathingTemplates.CurrentStrategy;
        retval.Add(item);

        foreach (KeyValuePair<string, ToolpathingStrategy> pair in toolpathingTemplates.Templates)
        {
          item = new TemplateMapItem();
          item.CategorizedName = catName + ": " + pair.Key;
          item.Category = TemplateCategory.PlasmaOrRouting;
          item.Name = pair.Key;
          item.Template = pair.Value;
          retval.Add(item);
        }

        // Centreline templates
        catName = CategoryName(TemplateCategory.Centreline);
        item = new TemplateMapItem();
        item.CategorizedName = catName + DefaultNameSuffix;
        item.Category = TemplateCategory.Centreline;
        item.Name = null;
        item.Template = centrelineTemplates.CurrentStrategy;
        retval.Add(item);

        foreach (KeyValuePair<string, ToolpathingStrategy> pair in centrelineTemplates.Templates)
        {
          item = new TemplateMapItem();
          item.CategorizedName = catName + ": " + pair.Key;
          item.Category = TemplateCategory.Centreline;
          item.Name = pair.Key;
          item.Template = pair.Value;
          retval.Add(item);
        }

        // Text Templates
        catName = CategoryName(TemplateCategory.Text);
        item = new TemplateMapItem();
        item.CategorizedName = catName + DefaultNameSuffix;
        item.Category = TemplateCategory.Text;
        item.Name = null;
        item.Template = textTemplates.CurrentStrategy;
        retval.Add(item);

        foreach (KeyValuePair<string, ToolpathingStrategy> pair in textTemplates.Templates)
        {
          item = new TemplateMapItem();
          item.CategorizedName = catName + ": " + pair.Key;
          item.Category = TemplateCategory.Text;
          item.Name = pair.Key;
          item.Template = pair.Value;
          retval.Add(item);
        }
      }

      return retval;
    }
    #endregion GetJobFormTemplates

    /// <summary>
    /// Uses the enum member's own name upper-cased, so Centreline gives "CENTRELINE". Any value
    /// outside the listed members, such as an integer cast to the enum, throws ArgumentException.
    /// </summary>
    public static string CategoryName(TemplateCategory category)
    {
      switch (category)
      {
        case TemplateCategory.Drills:
        case TemplateCategory.PlasmaOrRouting:
        case TemplateCategory.Centreline:
        case TemplateCategory.Fills:
        case TemplateCategory.Text:
        case TemplateCategory.Nesting:
        case TemplateCategory.Unknown:
          return category.ToString().ToUpper();

        default:
          throw new ArgumentException("No Such Category", "category");
      }
    }

    #region Save Operations
    /// <summary>
    /// Loads the cache quietly first, so a load failure shows no message box. It then replaces the
    /// toolpathing map (null becomes a new empty map) and rewrites Templates.soap with every
    /// category, not just this one.
    /// </summary>
    public static void SaveToolpathingTemplates(ToolpathingStrategyMap tpsm)
    {
      if (masterTemplates == null)
        LoadMasterTemplates(false); // load quietly... just keep going without all templates.

      if (masterTemplates != null)
      {
        // The map is stored by reference, so later changes the caller makes to tpsm show up in the
        // cache and in the next save.
        masterTemplates.toolpathingTemplates = (tpsm == null) ? new ToolpathingStrategyMap() : tpsm;
        SaveMasterTemplates();
      }
    }

    /// <summary>
    /// Same quiet-load, replace and rewrite pattern as SaveToolpathingTemplates, applied to the
    /// text map.
    /// </summary>
    public static void SaveTextTemplates(ToolpathingStrategyMap tpsm)
    {
      if (masterTemplates == null)
        LoadMasterTemplates(false); // load quietly... just keep going without all templates.

      if (masterTemplates != null)
      {
        masterTemplates.textTemplates = (tpsm == null) ? new ToolpathingStrategyMap() : tpsm;
        SaveMasterTemplates();
      }
    }

    /// <summary>
    /// Same quiet-load, replace and rewrite pattern, applied to the drill map.
    /// </summary>
    public static void SaveDrillPointTemplates(ToolpathingStrategyMap tpsm)
    {
      if (masterTemplates == null)
        LoadMasterTemplates(false); // load quietly... just keep going without all templates.

      if (masterTemplates != null)
      {
        masterTemplates.drillTemplates = (tpsm == null) ? new ToolpathingStrategyMap() : tpsm;
        SaveMasterTemplates();
      }
    }
    /// <summary>
    /// Same quiet-load, replace and rewrite pattern, applied to the centreline map.
    /// </summary>
    public static void SaveCentrelineTemplates(ToolpathingStrategyMap tpsm)
    {
      if (masterTemplates == null)
        LoadMasterTemplates(false); // load quietly... just keep going without all templates.

      if (masterTemplates != null)
      {
        masterTemplates.centrelineTemplates = (tpsm == null) ? new ToolpathingStrategyMap() : tpsm;
        SaveMasterTemplates();
      }
    }
    #endregion Save Operations

    #region Load Operations
    /// <summary>
    /// Each Load method returns the live map held in the cache, not a copy. Each may trigger the
    /// first load, with errors shown in a message box.
    /// </summary>
    public static ToolpathingStrategyMap LoadToolpathingTemplates()
    {
      return LoadMasterTemplates().ToolpathingTemplates;
    }
    public static ToolpathingStrategyMap LoadTextTemplates()
    {
      return LoadMasterTemplates().TextTemplates;
    }
    public static ToolpathingStrategyMap LoadDrillPointTemplates()
    {
      return LoadMasterTemplates().DrillTemplates;
    }
    public static ToolpathingStrategyMap LoadCentrelineTemplates()
    {
      return LoadMasterTemplates().CentrelineTemplates;
    }
    #endregion Load Operations

    #region Fills Operations
    /// <summary>
    /// Same quiet-load, replace and rewrite pattern for the fills map. A null argument becomes a
    /// new EngravingStrategyMap, and no current strategy is assigned to it here or in
    /// SaveMasterTemplates.
    /// </summary>
    public static void SaveFillsTemplates(EngravingStrategyMap esm)
    {
      if (masterTemplates == null)
        LoadMasterTemplates(false); // load quietly... just keep going without all templates.

      if (masterTemplates != null)
      {
        masterTemplates.fillsTemplates = (esm == null) ? new EngravingStrategyMap() : esm;
        SaveMasterTemplates();
      }
    }

    public static EngravingStrategyMap LoadFillsTemplates()
    {
      return LoadMasterTemplates().FillsTemplates;
    }
    #endregion Fills Templates

    #region Nesting Operations
    /// <summary>
    /// The nesting map reaches the file only through OnSerializing, which copies its
    /// CurrentStrategy and Strategies into the save-format field.
    /// </summary>
    public static void SaveNestingTemplates(NestingStrategyMap nsm)
    {
      if (masterTemplates == null)
        LoadMasterTemplates(false); // load quietly... just keep going without all templates.

      if (masterTemplates != null)
      {
        masterTemplates.nestingTemplates = (nsm == null) ? new NestingStrategyMap() : nsm;
        SaveMasterTemplates();
      }
    }
    public static NestingStrategyMap LoadNestingTemplates()
    {
      return LoadMasterTemplates().NestingTemplates;
    }
    #endregion Nesting Templates

    #region Master Operations

    /// <summary>
    /// Loads with error message boxes enabled. After the first successful call the cached instance
    /// is returned without reading the file again.
    /// </summary>
    public static AllTemplates LoadMasterTemplates()
    {
      return LoadMasterTemplates(true);
    }

    /// <summary>
    /// Only a call that finds the cache empty reads anything. The load runs on a BackgroundWorker
    /// while this thread pumps Windows messages with Application.DoEvents. The method returns only
    /// after the completion handler has cleared internalProcessing. showMsgBoxOnError is
    /// overwritten even when the cache is already filled.
    /// </summary>
    private static AllTemplates LoadMasterTemplates(bool showError)
    {
      showMsgBoxOnError = showError;
      if (masterTemplates == null)
      {
        // Waits for a load already in progress, such as one begun by a re-entrant call during
        // DoEvents, before starting another.
        while (internalProcessing)
          Application.DoEvents();

        internalProcessing = true;
        BackgroundWorker bw = new BackgroundWorker();
        bw.DoWork += new DoWorkEventHandler(LoadMasterTemplatesInternal);
        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadMasterTemplatesInternal_Completed);
        // LoadMasterTemplatesInternal runs on the worker. The completion handler clears
        // internalProcessing whether or not loading threw, which ends the wait below.
        bw.RunWorkerAsync(showMsgBoxOnError);

        while (internalProcessing) // Wait synchronously till the file has been loaded.
          Application.DoEvents();

        bw.DoWork -= new DoWorkEventHandler(LoadMasterTemplatesInternal);
        bw.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(LoadMasterTemplatesInternal_Completed);
      }
      return masterTemplates;
    }

    /// <summary>
    /// Runs on the worker and fills masterTemplates directly. If Templates.soap exists, it
    /// deserializes the whole object and OnDeserialized fills any gaps. Otherwise it assembles a
    /// new object from separate per-category files, and each reader returns an empty map when its
    /// file is missing or unreadable. Exceptions those readers do not catch end the work and reach
    /// the completion handler as e.Error. The assembled object stays in memory only; it reaches
    /// Templates.soap on the next save.
    /// </summary>
    private static void LoadMasterTemplatesInternal(object sender, DoWorkEventArgs e)
    {
      if (File.Exists(Globals.GetFullPath("Templates.soap")) == false)
      {
        AllTemplates migrated = new AllTemplates();
        migrated.DrillTemplates = LoadOlderToolpathingTemplates(Globals.GetFullPath("DrillPointTemplates.soap"));
        migrated.FillsTemplates = LoadOlderFillsTemplates(Globals.GetFullPath("EngravingTemplates.soap"));
        migrated.NestingTemplates = LoadOlderNestingTemplates(Globals.GetFullPath("SearchStrategies.soap"));
        migrated.TextTemplates = LoadOlderToolpathingTemplates(Globals.GetFullPath("TextToolpathingTemplates.soap"));
        // Toolpathing has one more fallback. Without ToolpathingTemplates.soap, toolpathconfig.xml
        // is parsed by ToolShopReader_Pre_1_4_1, and with neither file the map starts empty.
        if (File.Exists(Globals.GetFullPath("ToolpathingTemplates.soap")) == false) {
          string pre_1_4_2_filepath = Globals.GetFullPath("toolpathconfig.xml");
          if (File.Exists(pre_1_4_2_filepath)) {
            migrated.ToolpathingTemplates = ToolShopReader_Pre_1_4_1.Parse_Pre_1_4_0(pre_1_4_2_filepath);
          } else {
            migrated.ToolpathingTemplates = new ToolpathingStrategyMap();
          }
        }
        else
          migrated.ToolpathingTemplates = LoadOlderToolpathingTemplates(Globals.GetFullPath("ToolpathingTemplates.soap"));
        // No per-category file is read for centreline templates, so that map always starts new,
        // given a fresh current strategy if it has none.
        migrated.centrelineTemplates = new ToolpathingStrategyMap();
        if (migrated.centrelineTemplates.CurrentStrategy == null)
          migrated.centrelineTemplates.CurrentStrategy = new ToolpathingStrategy();
        // Assigned last, so an exception earlier in the assembly leaves the cache null for the
        // completion handler to fill.
        masterTemplates = migrated;
      }
      else
      {
        using (FileStream fs = File.Open(Globals.GetFullPath("Templates.soap"), FileMode.Open))
        using (BufferedStream bs = new BufferedStream(fs))
        {
          SoapFormatter sf = new SoapFormatter();
          // Deserialization here and in the per-category readers goes through
          // GenericArtSerializationBinder, while SaveMasterTemplates sets no binder when writing.
          sf.Binder = new GenericArtSerializationBinder();
          masterTemplates = (AllTemplates)sf.Deserialize(bs);
        }
      }
    }

    /// <summary>
    /// Runs after the worker finishes. On error, if nothing was loaded, the cache gets fresh maps
    /// for all six categories, each with a new current strategy except fills, so callers get an
    /// object rather than null. A message box appears only if the latest LoadMasterTemplates call
    /// asked for one. internalProcessing is cleared in every case, which releases the waiting loop.
    /// </summary>
    private static void LoadMasterTemplatesInternal_Completed(object sender, RunWorkerCompletedEventArgs e)
    {
      if (e.Error != null)
      {
        if (masterTemplates == null)
        {
          masterTemplates = new AllTemplates();
          masterTemplates.centrelineTemplates = new ToolpathingStrategyMap();
          if (masterTemplates.centrelineTemplates.CurrentStrategy == null)
            masterTemplates.centrelineTemplates.CurrentStrategy = new ToolpathingStrategy();
          masterTemplates.drillTemplates = new ToolpathingStrategyMap();
          if (masterTemplates.drillTemplates.CurrentStrategy == null)
            masterTemplates.drillTemplates.CurrentStrategy = new ToolpathingStrategy();
          masterTemplates.fillsTemplates = new EngravingStrategyMap();
          masterTemplates.nestingTemplates = new NestingStrategyMap();
          if (masterTemplates.nestingTemplates.CurrentStrategy == null)
            masterTemplates.nestingTemplates.CurrentStrategy = new QuataTia.SearchStrategy();
          masterTemplates.textTemplates = new ToolpathingStrategyMap();
          if (masterTemplates.textTemplates.CurrentStrategy == null)
            masterTemplates.textTemplates.CurrentStrategy = new ToolpathingStrategy();
          masterTemplates.toolpathingTemplates = new ToolpathingStrategyMap();
          if (masterTemplates.toolpathingTemplates.CurrentStrategy == null)
            masterTemplates.toolpathingTemplates.CurrentStrategy = new ToolpathingStrategy();
        }
        // Owned by Globals.MdiParent; the text names the exception type and its message.
        if (showMsgBoxOnError)
          MessageBox.Show(Globals.MdiParent, "An error occurred when loading 'Templates.soap'. (" + e.Error.GetType().Name + ")" +
            Environment.NewLine + e.Error.Message, "ToolShop", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      internalProcessing = false;
    }

    /// <summary>
    /// Makes sure every category map exists, and that each one except fills has a current strategy,
    /// before writing. OnSerializing dereferences the nesting map and would throw on null.
    /// FileMode.Create creates or truncates Templates.soap, so the file holds the full object.
    /// Unlike the Save helpers, the load here may show an error message box.
    /// </summary>
    public static void SaveMasterTemplates()
    {
      if (masterTemplates == null)
        LoadMasterTemplates();

      if (masterTemplates != null)
      {
        if (masterTemplates.CentrelineTemplates == null)
          masterTemplates.CentrelineTemplates = new ToolpathingStrategyMap();
        if (masterTemplates.CentrelineTemplates.CurrentStrategy == null)
          masterTemplates.CentrelineTemplates.CurrentStrategy = new ToolpathingStrategy();
        if (masterTemplates.DrillTemplates == null)
          masterTemplates.DrillTemplates = new ToolpathingStrategyMap();
        if (masterTemplates.DrillTemplates.CurrentStrategy == null)
          masterTemplates.DrillTemplates.CurrentStrategy = new ToolpathingStrategy();
        if (masterTemplates.FillsTemplates == null)
          masterTemplates.FillsTemplates = new EngravingStrategyMap();
        if (masterTemplates.NestingTemplates == null)
          masterTemplates.NestingTemplates = new NestingStrategyMap();
        if (masterTemplates.NestingTemplates.CurrentStrategy == null)
          masterTemplates.NestingTemplates.CurrentStrategy = new QuataTia.SearchStrategy();
        if (masterTemplates.TextTemplates == null)
          masterTemplates.TextTemplates = new ToolpathingStrategyMap();
        if (masterTemplates.TextTemplates.CurrentStrategy == null)
          masterTemplates.TextTemplates.CurrentStrategy = new ToolpathingStrategy();
        if (masterTemplates.ToolpathingTemplates == null)
          masterTemplates.ToolpathingTemplates = new ToolpathingStrategyMap();
        if (masterTemplates.ToolpathingTemplates.CurrentStrategy == null)
          masterTemplates.ToolpathingTemplates.CurrentStrategy = new ToolpathingStrategy();

        using (FileStream fs = File.Open(Globals.GetFullPath("Templates.soap"), FileMode.Create))
        {
          SoapFormatter sf = new SoapFormatter();
          // Serializing triggers OnSerializing first, which copies the nesting map into its
          // save-format field.
          sf.Serialize(fs, masterTemplates);
        }
      }
    }

    #endregion Master Operations

    #region LoadOlder...Templates

    /// <summary>
    /// Reads one per-category toolpathing file. A stored ToolpathingStrategyMap is returned as is.
    /// A stored Hashtable is converted by ToolShopReader_Pre_1_4_1, and an InvalidCastException
    /// during that conversion is treated as a file of another shape. A missing file, an IOException
    /// or a SerializationException all give an empty map; other exceptions propagate to the caller.
    /// </summary>
    private static ToolpathingStrategyMap LoadOlderToolpathingTemplates(string filename)
    {
      if (File.Exists(filename) == false)
        return new ToolpathingStrategyMap();

      try
      {
        object view;
        using (FileStream fs = File.Open(filename, FileMode.Open))
        {
          SoapFormatter sf = new SoapFormatter();
          sf.Binder = new GenericArtSerializationBinder();
          view = sf.Deserialize(fs);
        }
        ToolpathingStrategyMap tsm = view as ToolpathingStrategyMap;
        if (tsm != null)
          return tsm;
        else
        {
          System.Collections.Hashtable methods = view as System.Collections.Hashtable;
          if (methods != null)
          {
            try
            {
              return ToolShopReader_Pre_1_4_1.ConvertHashtable_1_4_0(methods);
            }
            catch (InvalidCastException) { /* all the good casts were not met so it's not that type of file */ }
          }
        }
      }
      catch (IOException)
      {
      }
      catch (SerializationException)
      {
      }

      return new ToolpathingStrategyMap();
    }

    /// <summary>
    /// Works like the toolpathing reader but has no Hashtable path. Anything other than a stored
    /// EngravingStrategyMap gives an empty map, as do a missing file and IO or serialization
    /// failures.
    /// </summary>
    private static EngravingStrategyMap LoadOlderFillsTemplates(string filename)
    {
      if (File.Exists(filename) == false)
        return new EngravingStrategyMap();

      try
      {
        object view;
        using (FileStream fs = File.Open(filename, FileMode.Open))
        {
          SoapFormatter sf = new SoapFormatter();
          sf.Binder = new GenericArtSerializationBinder();
          view = sf.Deserialize(fs);
        }
        {
          EngravingStrategyMap esm = view as EngravingStrategyMap;
          if (esm != null)
            return esm;
        }
      }
      catch (IOException)
      {
      }
      catch (SerializationException)
      {
      }

      return new EngravingStrategyMap();
    }

    /// <summary>
    /// Starts from a default map with a new current strategy and an empty list. That default is
    /// returned unchanged when the file is missing or DeSerialize throws IOException or
    /// SerializationException. On success, the file's current strategy and list replace both
    /// defaults, so either can end up null if the file held null.
    /// </summary>
    private static NestingStrategyMap LoadOlderNestingTemplates(string filename)
    {
      NestingStrategyMap retval = new NestingStrategyMap();
      retval.CurrentStrategy = new QuataTia.SearchStrategy();
      retval.Strategies = new List<KeyValuePair<string, QuataTia.SearchStrategy>>();
      
      if (File.Exists(filename) == false)
        return retval;

      try
      {
        SearchStrategyTemplates_1_4_0 sst = SearchStrategyTemplates_1_4_0.DeSerialize(filename);
        retval.CurrentStrategy = sst.CurrentStrategy;
        retval.Strategies = sst.Templates;
        return retval;
      }
      catch (IOException)
      {
        return retval;
      }
      catch (SerializationException)
      {
        return retval;
      }
    }

    #endregion LoadOlder...Templates

    #region Serialization Handlers
    /// <summary>
    /// Runs just before the formatter writes this object and copies the nesting state into the
    /// serializable save format. nestingTemplates must be non-null here, which SaveMasterTemplates
    /// ensures for the cached instance.
    /// </summary>
    [OnSerializing]
    private void OnSerializing(StreamingContext context)
    {
      this.nestingTemplatesSaveFormat = new SearchStrategyTemplates_1_4_0(this.nestingTemplates.CurrentStrategy,
        this.nestingTemplates.Strategies);
    }

    /// <summary>
    /// Runs after the object graph is read. It rebuilds the non-serialized nesting map from the
    /// save format and clears that field. It then gives every map the file lacked a new instance,
    /// with a new current strategy where one is missing; fills only gets a new map.
    /// </summary>
    [OnDeserialized]
    private void OnDeserialized(StreamingContext context)
    {
      if (this.nestingTemplatesSaveFormat != null)
      {
        // A null current strategy from the file is replaced, but the Strategies list is taken as
        // stored, even if null.
        this.nestingTemplates = new NestingStrategyMap();
        this.nestingTemplates.CurrentStrategy = this.nestingTemplatesSaveFormat.CurrentStrategy;
        if (this.nestingTemplates.CurrentStrategy == null)
          this.nestingTemplates.CurrentStrategy = new QuataTia.SearchStrategy();
        this.nestingTemplates.Strategies = this.nestingTemplatesSaveFormat.Templates;
        this.nestingTemplatesSaveFormat = null;
      }
      // Only maps missing entirely are replaced. A map read from the file with a null current
      // strategy keeps it until SaveMasterTemplates fills it.
      if (this.centrelineTemplates == null)
      {
        this.centrelineTemplates = new ToolpathingStrategyMap();
        if (this.centrelineTemplates.CurrentStrategy == null)
          this.centrelineTemplates.CurrentStrategy = new ToolpathingStrategy();
      }
      if (this.drillTemplates == null)
      {
        this.drillTemplates = new ToolpathingStrategyMap();
        if (this.drillTemplates.CurrentStrategy == null)
          this.drillTemplates.CurrentStrategy = new ToolpathingStrategy();
      }
      if (this.fillsTemplates == null)
      {
        this.fillsTemplates = new EngravingStrategyMap();
      }
      if (this.nestingTemplates == null)
      {
        this.nestingTemplates = new NestingStrategyMap();
        if (this.nestingTemplates.CurrentStrategy == null)
          this.nestingTemplates.CurrentStrategy = new QuataTia.SearchStrategy();
      }
      if (this.textTemplates == null)
      {
        this.textTemplates = new ToolpathingStrategyMap();
        if (this.textTemplates.CurrentStrategy == null)
          this.textTemplates.CurrentStrategy = new ToolpathingStrategy();
      }
      if (this.toolpathingTemplates == null)
      {
        this.toolpathingTemplates = new ToolpathingStrategyMap();
        if (this.toolpathingTemplates.CurrentStrategy == null)
          this.toolpathingTemplates.CurrentStrategy = new ToolpathingStrategy();
      }
    }
    #endregion Serialization Handlers
  }
}
