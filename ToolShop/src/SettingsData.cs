/*
 * Defines a configuration section that stores a toolbar's screen location, an integer container
 * value and a keyed collection of toolbar buttons. The section exposes the collection. When the
 * configuration system reads button entries, the collection creates ToolbarButton elements and
 * keys each one by its ButtonName, so string lookups go through that name.
 */
using System.Configuration;
using System.Drawing;


//*********************************************************
//	ToolbarButtonCollection Class
//*********************************************************
[ConfigurationCollection(typeof(ToolbarButton))]
public class ToolbarButtonCollection : ConfigurationElementCollection
{
     public void Add(ConfigurationElement element)
     {
         // BaseAdd gets the element's key from GetElementKey below, so the element must be a
         // ToolbarButton or the cast there fails.
         BaseAdd(element);
     }

     protected override ConfigurationElement CreateNewElement()
     {
         return new ToolbarButton();
     }

     protected override object GetElementKey(ConfigurationElement element)
     {
         // The key is the required buttonname attribute, which defaults to an empty string.
         return ((ToolbarButton) element).ButtonName;
     }

     public ToolbarButton this[int idx]
     {
         get { return (ToolbarButton) BaseGet(idx); }
     }

     /// <summary>
     /// The new modifier hides the base string indexer so that name lookups return a typed
     /// ToolbarButton.
     /// </summary>
     public new ToolbarButton this[string key]
     {
         get { return (ToolbarButton) BaseGet(key); }
     }
}

//*********************************************************
//	ToolbarSettingsData Class
//*********************************************************
public class ToolbarSettingsData : ConfigurationSection
{
    [ConfigurationProperty("location")]
    public System.Drawing.Point Location
    {
        get { return (Point) this["location"]; }
        set { this["location"] = value; }
    }

    [ConfigurationProperty("toolstripcontainer")]
    public int ToolStripContainer
    {
        get { return (int) this["toolstripcontainer"]; }
        set { this["toolstripcontainer"] = value; }
    }

    [ConfigurationProperty("toolstripbuttons")]
    public ToolbarButtonCollection ToolbarButtons
    {
        get { return (ToolbarButtonCollection) this["toolstripbuttons"]; }
    }
}

//*********************************************************
//	ToolbarButton Class
//*********************************************************
public class ToolbarButton : ConfigurationElement
{
    /// <summary>
    /// CreateNewElement calls this parameterless constructor for each button entry it reads.
    /// </summary>
    public ToolbarButton()
    {
    }

    /// <summary>
    /// Builds a button in code, ready to pass to the collection's Add.
    /// </summary>
    public ToolbarButton(string buttonName)
    {
        ButtonName = buttonName;
    }

    [ConfigurationProperty("buttonname", IsKey= true, IsRequired= true, DefaultValue = "")]
    public string ButtonName
    {
        get { return ((string) base["buttonname"]); }
        set { base["buttonname"] = value; }
    }
}
