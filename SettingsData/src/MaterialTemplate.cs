/*
 * Holds one material's name and thickness plus one template string each for drills, offset, fills,
 * text, thread mill, centreline and diamond cut, and reads or writes arrays of them as SOAP XML.
 * ReadSettings deserializes a collection from a file and returns copies of its entries, and it
 * reports read failures in a message box instead of throwing. SaveSettings moves any existing file
 * to a backup name, writes the new array and then deletes the backup, or it restores the backup if
 * writing fails. The deserialization callbacks keep the string fields from being left null when
 * the stream lacks a member.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;
using ArtMessageBox;

namespace SettingsData
{
  [Serializable]
  public class MaterialTemplate
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _materialName = string.Empty;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _materialThickness = 0.0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _drillsTemplate = string.Empty;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _offsetTemplate = string.Empty;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _fillsTemplate = string.Empty;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _textTemplate = string.Empty;
    /// <summary>
    /// This field is marked OptionalField so that SOAP data written without it still loads, and it
    /// then keeps the empty value set in OnDeserializing.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never), OptionalField]
    private string _threadMillTemplate = string.Empty;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _centrelineTemplate = string.Empty;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _diamondcutTemplate = string.Empty;

    public MaterialTemplate()
    {
      this._materialName = string.Empty;
      this._materialThickness = 0.0;
      this._drillsTemplate = string.Empty;
      this._offsetTemplate = string.Empty;
      this._fillsTemplate = string.Empty;
      this._textTemplate = string.Empty;
      this._threadMillTemplate = string.Empty;
      this._centrelineTemplate = string.Empty;
      this._diamondcutTemplate = string.Empty;
    }

    /// <summary>
    /// Copies all nine fields. Strings are immutable, so the copy shares no mutable state with
    /// other, and a null other throws NullReferenceException.
    /// </summary>
    public MaterialTemplate(MaterialTemplate other)
    {
      this._materialName = other._materialName;
      this._materialThickness = other._materialThickness;
      this._drillsTemplate = other._drillsTemplate;
      this._offsetTemplate = other._offsetTemplate;
      this._fillsTemplate = other._fillsTemplate;
      this._textTemplate = other._textTemplate;
      this._threadMillTemplate = other._threadMillTemplate;
      this._centrelineTemplate = other._centrelineTemplate;
      this._diamondcutTemplate = other._diamondcutTemplate;
    }

    /// <summary>
    /// Unlike the property setters, this constructor accepts null strings, so it is one way nulls
    /// can reach the fields.
    /// </summary>
    public MaterialTemplate(string material, double thickness, string drills, string offset, string fills, string text, string threadMill, string centre, string diamond)
    {
      this._materialName = material;
      this._materialThickness = thickness;
      this._drillsTemplate = drills;
      this._offsetTemplate = offset;
      this._fillsTemplate = fills;
      this._textTemplate = text;
      this._threadMillTemplate = threadMill;
      this._centrelineTemplate = centre;
      this._diamondcutTemplate = diamond;
    }

    public string MaterialName
    {
      [DebuggerStepThrough] get
      {
        return this._materialName;
      }
      [DebuggerStepThrough] set
      {
        // Each string setter rejects null with the same ArgumentNullException, so values set
        // through properties are never null.
        if (value == null)
          throw new ArgumentNullException(v.fo(1989471248));
        this._materialName = value;
      }
    }

    public double MaterialThickness
    {
      [DebuggerStepThrough] get
      {
        return this._materialThickness;
      }
      // There is no range check, so zero, negative or NaN thicknesses are stored as given.
      [DebuggerStepThrough] set
      {
        this._materialThickness = value;
      }
    }

    public string DrillsTemplate
    {
      [DebuggerStepThrough] get
      {
        return this._drillsTemplate;
      }
      [DebuggerStepThrough] set
      {
        if (value == null)
          throw new ArgumentNullException(v.fo(1989471248));
        this._drillsTemplate = value;
      }
    }

    public string OffsetTemplate
    {
      [DebuggerStepThrough] get
      {
        return this._offsetTemplate;
      }
      [DebuggerStepThrough] set
      {
        if (value == null)
          throw new ArgumentNullException(v.fo(1989471248));
        this._offsetTemplate = value;
      }
    }

    public string FillsTemplate
    {
      [DebuggerStepThrough] get
      {
        return this._fillsTemplate;
      }
      [DebuggerStepThrough] set
      {
        if (value == null)
          throw new ArgumentNullException(v.fo(1989471248));
        this._fillsTemplate = value;
      }
    }

    public string TextTemplate
    {
      [DebuggerStepThrough] get
      {
        return this._textTemplate;
      }
      [DebuggerStepThrough] set
      {
        if (value == null)
          throw new ArgumentNullException(v.fo(1989471248));
        this._textTemplate = value;
      }
    }

    public string ThreadMillTemplate
    {
      [DebuggerStepThrough] get
      {
        return this._threadMillTemplate;
      }
      [DebuggerStepThrough] set
      {
        if (value == null)
          throw new ArgumentNullException(v.fo(1989471248));
        this._threadMillTemplate = value;
      }
    }

    public string CentrelineTemplate
    {
      [DebuggerStepThrough] get
      {
        return this._centrelineTemplate;
      }
      [DebuggerStepThrough] set
      {
        if (value == null)
          throw new ArgumentNullException(v.fo(1989471248));
        this._centrelineTemplate = value;
      }
    }

    public string DiamondcutTemplate
    {
      [DebuggerStepThrough] get
      {
        return this._diamondcutTemplate;
      }
      [DebuggerStepThrough] set
      {
        if (value == null)
          throw new ArgumentNullException(v.fo(1989471248));
        this._diamondcutTemplate = value;
      }
    }

    /// <summary>
    /// The formatter builds the object without running constructors or field initializers, so this
    /// resets every field first. Any member missing from the stream then keeps an empty string or
    /// zero instead of null.
    /// </summary>
    [OnDeserializing]
    private void OnDeserializing(StreamingContext context)
    {
      this._materialName = string.Empty;
      this._materialThickness = 0.0;
      this._drillsTemplate = string.Empty;
      this._offsetTemplate = string.Empty;
      this._fillsTemplate = string.Empty;
      this._textTemplate = string.Empty;
      this._threadMillTemplate = string.Empty;
      this._centrelineTemplate = string.Empty;
      this._diamondcutTemplate = string.Empty;
    }

    /// <summary>
    /// Only the thread-mill field gets a null check here, so a null written for it in the stream
    /// becomes an empty string.
    /// </summary>
    [OnDeserialized]
    private void OnDeserialized(StreamingContext context)
    {
      if (this._threadMillTemplate != null)
        return;
      this._threadMillTemplate = string.Empty;
    }

    /// <summary>
    /// Reads from the settings file that Globals.GetFullPath resolves, and a missing or unreadable
    /// file yields an empty array.
    /// </summary>
    public static MaterialTemplate[] ReadSettings()
    {
      ICollection<MaterialTemplate> collection = MaterialTemplate.ReadSettings(Globals.GetFullPath(v.fo(1989463768)));
      MaterialTemplate[] array = collection.ToArray<MaterialTemplate>();
      return array;
    }

    public static IList<MaterialTemplate> ReadSettings(string path)
    {
      if (path == null)
        throw new ArgumentNullException(v.fo(1989475959));
      List<MaterialTemplate> list = new List<MaterialTemplate>();
      try
      {
        using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
          // The root object must implement ICollection<MaterialTemplate>. Each entry goes through
          // the copy constructor, so callers get copies rather than the instances the formatter
          // created.
          ICollection<MaterialTemplate> collection = new SoapFormatter().Deserialize(fileStream) as ICollection<MaterialTemplate>;
          foreach (MaterialTemplate materialTemplate in (IEnumerable<MaterialTemplate>) collection)
            list.Add(new MaterialTemplate(materialTemplate));
          return list;
        }
      }
      catch (Exception ex)
      {
        // Only serialization, IO and XML failures are handled here, and anything else is rethrown.
        // A missing file raises FileNotFoundException, which shows no message and just returns the
        // empty list.
        if (!(ex is SerializationException) && !(ex is IOException) && !(ex is XmlException))
          throw;
        if (!(ex is FileNotFoundException))
          MessageBoxEx.Show(v.fo(1989463805) + path + Environment.NewLine + Environment.NewLine + v.fo(1989475935) + ex.GetType().ToString() + v.fo(1989475927) + ex.Message, v.fo(1989469274));
        return list;
      }
    }

    public static void SaveSettings(ICollection<MaterialTemplate> tmplts)
    {
      // The null check runs before the IsATPLoaded check, so a null argument throws even when
      // saving is skipped. When IsATPLoaded is false, nothing is written and nothing is reported.
      if (tmplts == null)
        throw new ArgumentNullException(v.fo(1989463848));
      if (!Globals.IsATPLoaded)
        return;
      MaterialTemplate.SaveSettings(Globals.GetFullPath(v.fo(1989463768)), tmplts);
    }

    public static void SaveSettings(string path, ICollection<MaterialTemplate> tmplts)
    {
      FileStream fileStream = null;
      try
      {
        // An existing file is renamed to the backup name (the path plus a fixed suffix) after any
        // older backup is deleted. File.Delete ignores a missing file, and any failure here is
        // swallowed so the save goes on without a backup.
        if (File.Exists(path))
        {
          try
          {
            File.Delete(path + v.fo(1989463869));
            File.Move(path, path + v.fo(1989463869));
          }
          catch
          {
          }
        }
        // FileMode.Create truncates an existing file, so if the rename above failed, the old
        // contents are overwritten with no backup. The backup is removed only after the array has
        // been written.
        fileStream = new FileStream(path, FileMode.Create);
        new SoapFormatter().Serialize(fileStream, tmplts.ToArray<MaterialTemplate>());
        File.Delete(path + v.fo(1989463869));
      }
      catch (Exception ex)
      {
        // The stream is closed first so the partial file can be deleted and the backup moved back
        // into place, and nulling it keeps the finally block from closing it again. The error is
        // shown to the user and not rethrown, so callers cannot tell that the save failed.
        if (fileStream != null)
          fileStream.Close();
        fileStream = null;
        File.Delete(path);
        if (File.Exists(path + v.fo(1989463869)))
          File.Move(path + v.fo(1989463869), path);
        MessageBoxEx.Show(v.fo(1989463856) + path + Environment.NewLine + Environment.NewLine + v.fo(1989475935) + ex.GetType().ToString() + v.fo(1989475927) + ex.Message, v.fo(1989469274));
      }
      finally
      {
        if (fileStream != null)
        {
          fileStream.Close();
          fileStream = null;
        }
      }
    }
  }
}
