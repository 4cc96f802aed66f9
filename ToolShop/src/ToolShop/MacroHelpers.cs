/*
 * Static helpers for macro scripts: they show message boxes and input dialogs, and pass move,
 * rotate, delete, selection and lookup calls to the shared dataset in m_pDatSet. m_pDatSet must be
 * assigned before any method that uses it, or the call throws NullReferenceException. The dialog
 * and intersection helpers don't use it. The entity getters drop every entity whose OutsideShape
 * is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtDataSet;
using ArtControlLibrary;
using SettingsData;
using ArtGeometry;

namespace ToolShop
{
  public static class MacroHelpers
  {

    /// <summary>
    /// Static, so every caller works on this one dataset.
    /// </summary>
    public static ArtTSDataBase m_pDatSet;

    public static void MessageBox(string message)
    {
      ArtMessageBox.MessageBoxEx.Show(message);
    }


    public static void MessageBox(string message, string title)
    {
      ArtMessageBox.MessageBoxEx.Show(message, title);
    }


    public static string InputText(string message, string defaultValue)
    {
      var dlg = new DynStringInput();
      // A null default becomes an empty string. The dialog's Value is returned whatever ShowDialog
      // reports.
      dlg.Value = defaultValue != null ? defaultValue : string.Empty;
      dlg.ShowDialog();
      return dlg.Value;
    }

    public static double InputNumber(string message, double defaultValue)
    {
      var dlg = new DynNumberInput();
      // Casting to decimal throws OverflowException for NaN, infinity or values outside decimal
      // range.
      dlg.Value = (decimal)defaultValue;
      dlg.ShowDialog();
      return (double)dlg.Value;
    }

    public static int InputNumber(string message, int defaultValue)
    {
      var dlg = new DynNumberInput();
      dlg.Value = (decimal)defaultValue;
      // Zero decimal places keep input whole. The (int) cast truncates toward zero (2.7 becomes 2)
      // and throws if the value is outside int range.
      dlg.DecimalPlaces = 0;
      dlg.ShowDialog();
      return (int)dlg.Value;
    }




    public static void Move(Group group, double xdist, double ydist)
    {
      // Each entity in the group is moved by the same offset, with a z offset of zero.
      foreach (Entity ent in group.Entities)
        m_pDatSet.Move(ent, xdist, ydist, 0);
    }


    public static void Move(Entity entity, double xdist, double ydist)
    {
      // The entity is resolved through GetEntitys, and every value it returns is moved, so one
      // entity may stand for several.
      var data = m_pDatSet.GetEntitys(new Entity[] { entity });
      foreach (var ent in data.Values)
        m_pDatSet.Move(ent, xdist, ydist, 0);
    }

    public static void Rotate(Entity entity, double degrees)
    {
      // Rotates about the centre of the entity's bounds.
      var center = entity.Bounds.Center;
      Rotate(entity, center.X, center.Y, degrees);
    }
    public static void Rotate(Entity entity, double xcenter, double ycenter, double degrees)
    {
      var data = m_pDatSet.GetEntitys(new Entity[] { entity });
      foreach (var ent in data.Values)
        m_pDatSet.Rotate(ent, xcenter, ycenter, degrees / 180 * Math.PI);
    }

    public static void Delete(Entity entity)
    {
      m_pDatSet.Delete(entity);
    }

    public static bool DoesIntersect(Entity entityA, Entity entityB)
    {
      return DataTools.Methods.Intersects(entityA, entityB);
    }


    public static DPoint2D GetIntersection(DSegment2D segmentA, DSegment2D segmentB)
    {
      // Returns the first intersection point, or default(DPoint2D) when the segments don't meet.
      return ArtGeometry.Intersections.Intersect(segmentA, segmentB).FirstOrDefault();
    }

    public static DPoint2D[] GetIntersections(DSegment2D segmentA, DSegment2D segmentB)
    {
      return ArtGeometry.Intersections.Intersect(segmentA, segmentB).ToArray();
    }



    public static void UnSelectAll()
    {
      m_pDatSet.UnSelectAll();
    }

    public static void SelectItem(Entity entity)
    {
      m_pDatSet.SelectItem(entity);
    }


    public static void SelectItem(Group group)
    {
      m_pDatSet.SelectItem(group);
    }

    public static List<Entity> GetSelected()
    {
      return KeepNoShape(m_pDatSet.Selection);
    }

    public static List<Entity> GetEntities()
    {
      // Only the current worksheet, chosen by Globals.WorkSheet.
      return KeepNoShape(m_pDatSet.EntitiesOnSheetNumber(Globals.WorkSheet).ToList());
    }

    public static List<Entity> GetEntitiesOnAllSheets()
    {
      return KeepNoShape(m_pDatSet.ToList());
    }


    public static List<Group> GetGroupsOnAllSheets()
    {
      return m_pDatSet.Groups.ToList();
    }

    public static Group GetGroup(int index)
    {
      return m_pDatSet.GetGroup(index);
    }

    public static Group GetContainingGroup(Entity entity)
    {
      return m_pDatSet.GetContainingGroup(entity);
    }


    /// <summary>
    /// Keeps, in their original order, only the entities whose OutsideShape is null. Empty input
    /// gives an empty list.
    /// </summary>
    static List<Entity> KeepNoShape(IList<Entity> ents)
    {
      var result = new List<Entity>(ents.Count);
      foreach (var ent in ents)
        if (ent.OutsideShape == null)
          result.Add(ent);
      return result;
    }

    public static Material GetWorkSheetMaterial()
    {
      return Globals.GetWorkSheetMaterial();
    }

    public static Material GetWorkSheetMaterial(int sheetNo)
    {
      return Globals.GetWorkSheetMaterial(sheetNo);
    }

  }

}
