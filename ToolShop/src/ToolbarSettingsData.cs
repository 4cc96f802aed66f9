/*
 * Stores toolbar placement in a configuration section: a screen location and an integer toolstrip
 * container value. Both are read and written through the section's keyed indexer and cast to their
 * property types.
 */
using System.Configuration;
using System.Drawing;

public class ToolbarSettingsData : ConfigurationSection
{
    public ToolbarSettingsData() { }
    
    [ConfigurationProperty("location")]
    public Point Location
    {
        get
        {
            return (Point)(this["location"]);
        }
        set 
        {
            this["location"] = value;
        }
    }

    [ConfigurationProperty("toolstripcontainer")]
    public int ToolStripContainer
    {
        get
        {
            return (int)(this["toolstripcontainer"]);
        }
        set
        {
            this["toolstripcontainer"] = value;
        }
    }
}
