// Stands in for the layer, text style, entity and selection members of the VeCAD ActiveX control (AxVECAD_OCXLib.AxVecad).
using System;
using System.Collections.Generic;
using System.Drawing;

namespace AxVECAD_OCXLib
{
    public partial class AxVecad
    {
        #region Layers
        /// <summary>
        /// Adds a layer; gives 0 when a layer of that name exists.
        /// </summary>
        public int AddLayer(string name, int color, int idLtype, int lweight)
        {
            if (GetLayerByName(name) != 0)
            {
                return 0;
            }
            Layer layer = new Layer { ID = drawing.NextLayerID++, Name = name, Color = color, LinetypeID = idLtype, Lineweight = lweight };
            drawing.Layers.Add(layer);
            return layer.ID;
        }

        /// <summary>
        /// Deletes a layer with its entities. The layer stays in the list, marked deleted, until
        /// it is purged, so GetNextLayer can still go on from it.
        /// </summary>
        public bool DeleteLayer(int hLayer)
        {
            Layer layer = drawing.FindLayer(hLayer);
            if (layer == null)
            {
                return false;
            }
            layer.Deleted = true;
            foreach (Entity entity in drawing.Entities)
            {
                if (entity.LayerID == layer.ID)
                {
                    entity.Erased = true;
                    selection.Remove(entity.ID);
                }
            }
            return true;
        }

        public int GetFirstLayer()
        {
            Layer layer = drawing.Layers.Find(l => !l.Deleted);
            return layer != null ? layer.ID : 0;
        }

        public int GetNextLayer(int hLayer)
        {
            int index = drawing.Layers.FindIndex(l => l.ID == hLayer);
            if (index < 0)
            {
                return 0;
            }
            for (int i = index + 1; i < drawing.Layers.Count; i++)
            {
                if (!drawing.Layers[i].Deleted)
                {
                    return drawing.Layers[i].ID;
                }
            }
            return 0;
        }

        public int GetLayerByName(string layerName)
        {
            Layer layer = drawing.Layers.Find(l => !l.Deleted && l.Name == layerName);
            return layer != null ? layer.ID : 0;
        }

        public int GetLayerByID(int idLayer)
        {
            return drawing.FindLayer(idLayer) != null ? idLayer : 0;
        }

        public int LayerGetID(int hLayer)
        {
            return GetLayerByID(hLayer);
        }

        public string LayerGetName(int hLayer)
        {
            Layer layer = drawing.FindLayer(hLayer);
            return layer != null ? layer.Name : "";
        }

        public int LayerGetVisible(int hLayer)
        {
            Layer layer = drawing.FindLayer(hLayer);
            return layer != null && layer.Visible ? 1 : 0;
        }

        public int LayerGetLock(int hLayer)
        {
            Layer layer = drawing.FindLayer(hLayer);
            return layer != null && layer.Locked ? 1 : 0;
        }

        public void LayerPutVisible(int hLayer, int bVisible)
        {
            Layer layer = drawing.FindLayer(hLayer);
            if (layer != null) layer.Visible = bVisible != 0;
        }

        public void LayerPutLock(int hLayer, int bLock)
        {
            Layer layer = drawing.FindLayer(hLayer);
            if (layer != null) layer.Locked = bLock != 0;
        }
        #endregion

        #region Text styles and vector fonts
        public int AddTStyle(string name, string fontName)
        {
            if (GetTStyleByName(name) != 0)
            {
                return 0;
            }
            TStyle style = new TStyle { ID = drawing.NextTStyleID++, Name = name, Font = fontName };
            drawing.TStyles.Add(style);
            return style.ID;
        }

        public int GetTStyleByName(string tStyleName)
        {
            TStyle style = drawing.TStyles.Find(s => !s.Deleted && s.Name == tStyleName);
            return style != null ? style.ID : 0;
        }

        public int GetTStyleByID(int idTStyle)
        {
            return drawing.FindTStyle(idTStyle) != null ? idTStyle : 0;
        }

        public int TStyleGetID(int hTStyle)
        {
            return GetTStyleByID(hTStyle);
        }

        public string TStyleGetFont(int hTStyle)
        {
            TStyle style = drawing.FindTStyle(hTStyle);
            return style != null ? style.Font : "";
        }

        public int TStyleGetBold(int hTStyle)
        {
            TStyle style = drawing.FindTStyle(hTStyle);
            return style != null && style.Bold ? 1 : 0;
        }

        public int TStyleGetItalic(int hTStyle)
        {
            TStyle style = drawing.FindTStyle(hTStyle);
            return style != null && style.Italic ? 1 : 0;
        }

        public int TStyleGetUnderline(int hTStyle)
        {
            TStyle style = drawing.FindTStyle(hTStyle);
            return style != null && style.Underline ? 1 : 0;
        }

        public double TStyleGetOblique(int hTStyle)
        {
            TStyle style = drawing.FindTStyle(hTStyle);
            return style != null ? style.Oblique : 0.0;
        }

        public void TStylePutBold(int hTStyle, int bBold)
        {
            TStyle style = drawing.FindTStyle(hTStyle);
            if (style != null) style.Bold = bBold != 0;
        }

        public void TStylePutItalic(int hTStyle, int bItalic)
        {
            TStyle style = drawing.FindTStyle(hTStyle);
            if (style != null) style.Italic = bItalic != 0;
        }

        public void TStylePutUnderline(int hTStyle, int bUnderline)
        {
            TStyle style = drawing.FindTStyle(hTStyle);
            if (style != null) style.Underline = bUnderline != 0;
        }

        public void TStylePutHeight(int hTStyle, double height)
        {
            TStyle style = drawing.FindTStyle(hTStyle);
            if (style != null) style.Height = height;
        }

        public void TStylePutOblique(int hTStyle, double angle)
        {
            TStyle style = drawing.FindTStyle(hTStyle);
            if (style != null) style.Oblique = angle;
        }

        public void TStylePutFont(int hTStyle, string fontName)
        {
            TStyle style = drawing.FindTStyle(hTStyle);
            if (style != null) style.Font = fontName;
        }

        public void TStylePutTTFName(int hTStyle, string tTFName)
        {
            TStyle style = drawing.FindTStyle(hTStyle);
            if (style != null) style.TTFName = tTFName;
        }

        /// <summary>
        /// Makes the vector font szFileName (.vcf) of a TrueType face; false when the system has
        /// no such face.
        /// </summary>
        public bool SaveTTF2VCF(string szFontName, bool bBold, bool bItalic, bool bUnderline, string szFileName)
        {
            if (string.IsNullOrEmpty(szFontName) || !Array.Exists(FontFamily.Families, f => string.Equals(f.Name, szFontName, StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }
            string name = szFileName.EndsWith(".vcf", StringComparison.OrdinalIgnoreCase) ? szFileName : szFileName + ".vcf";
            vectorFonts[name] = new TStyle { Name = name, Font = name, TTFName = szFontName, Bold = bBold, Italic = bItalic, Underline = bUnderline };
            return true;
        }
        #endregion

        #region Adding entities
        private int AddEntity(Entity entity)
        {
            entity.LayerID = drawing.CurLayerID;
            return drawing.Add(entity).ID;
        }

        public int AddLine(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            Entity line = new Entity { Type = EntType.Line };
            line.Vertices.AddRange(new double[] { x1, y1, z1, x2, y2, z2 });
            return AddEntity(line);
        }

        /// <summary>Adds a circular arc; angles in degrees, counterclockwise.</summary>
        public int AddArc(double x, double y, double z, double radius, double startAngle, double arcAngle)
        {
            return AddEntity(new Entity { Type = EntType.Arc, X = x, Y = y, Z = z, RadHor = radius, RadVer = radius, StartAngle = startAngle, ArcAngle = arcAngle });
        }

        public int AddEllipse(double x, double y, double z, double radHor, double radVer, double rotAngle)
        {
            return AddEntity(new Entity { Type = EntType.Arc, X = x, Y = y, Z = z, RadHor = radHor, RadVer = radVer, RotAngle = rotAngle, ArcAngle = 360.0 });
        }

        /// <summary>Adds a text in the current text style, as tall as that style.</summary>
        public int AddText(string text, double x, double y, double z)
        {
            TStyle style = drawing.FindTStyle(drawing.CurTStyleID);
            return AddEntity(new Entity { Type = EntType.Text, Text = text ?? "", X = x, Y = y, Z = z, StyleID = drawing.CurTStyleID, Height = style != null ? style.Height : 0.0 });
        }
        #endregion

        #region Reading and changing entities
        public int CountEntities()
        {
            return drawing.Entities.FindAll(e => !e.Erased).Count;
        }

        public int GetEntityByID(int iD)
        {
            return drawing.Find(iD) != null ? iD : 0;
        }

        public int EntityGetType(int hEnt)
        {
            Entity entity = drawing.Find(hEnt);
            return entity != null ? entity.Type : 0;
        }

        public int EntityGetLayerID(int hEnt)
        {
            Entity entity = drawing.Find(hEnt);
            return entity != null ? entity.LayerID : 0;
        }

        public int EntityPutLayerID(int hEnt, int layerID)
        {
            Entity entity = drawing.Find(hEnt);
            if (entity == null || drawing.FindLayer(layerID) == null)
            {
                return 0;
            }
            int previous = entity.LayerID;
            entity.LayerID = layerID;
            return previous;
        }

        /// <summary>Erases (bErase 1) or brings back (0) an entity.</summary>
        public void EntityErase(int hEnt, int bErase)
        {
            Entity entity = drawing.Entities.Find(e => e.ID == hEnt);
            if (entity != null)
            {
                entity.Erased = bErase != 0;
                if (entity.Erased) selection.Remove(hEnt);
            }
        }

        public void LineGetPoint1(int hEnt, ref double pX, ref double pY, ref double pZ)
        {
            GetVertex(hEnt, 0, ref pX, ref pY, ref pZ);
        }

        public void LineGetPoint2(int hEnt, ref double pX, ref double pY, ref double pZ)
        {
            GetVertex(hEnt, 1, ref pX, ref pY, ref pZ);
        }

        public int PlineGetNumVers(int hEnt)
        {
            Entity entity = drawing.Find(hEnt);
            return entity != null ? entity.Vertices.Count / 3 : 0;
        }

        public void PlineGetVer(int hEnt, int iVer, ref double pX, ref double pY, ref double pZ)
        {
            GetVertex(hEnt, iVer, ref pX, ref pY, ref pZ);
        }

        private void GetVertex(int hEnt, int index, ref double x, ref double y, ref double z)
        {
            Entity entity = drawing.Find(hEnt);
            if (entity != null && index >= 0 && 3 * index + 2 < entity.Vertices.Count)
            {
                x = entity.Vertices[3 * index];
                y = entity.Vertices[3 * index + 1];
                z = entity.Vertices[3 * index + 2];
            }
        }

        public int ArcGetType(int hEnt)
        {
            Entity entity = drawing.Find(hEnt);
            return entity != null && entity.Type == EntType.Arc ? EntType.ArcKindGeneral : 0;
        }

        public double ArcGetCenterX(int hEnt) { Entity e = drawing.Find(hEnt); return e != null ? e.X : 0.0; }
        public double ArcGetCenterY(int hEnt) { Entity e = drawing.Find(hEnt); return e != null ? e.Y : 0.0; }
        public double ArcGetCenterZ(int hEnt) { Entity e = drawing.Find(hEnt); return e != null ? e.Z : 0.0; }
        public double ArcGetRadius(int hEnt) { Entity e = drawing.Find(hEnt); return e != null ? e.RadHor : 0.0; }
        public double ArcGetStartAngle(int hEnt) { Entity e = drawing.Find(hEnt); return e != null ? e.StartAngle : 0.0; }
        public double ArcGetAngle(int hEnt) { Entity e = drawing.Find(hEnt); return e != null ? e.ArcAngle : 0.0; }

        public string TextGetText(int hEnt) { Entity e = drawing.Find(hEnt); return e != null ? e.Text : ""; }
        public int TextGetLen(int hEnt) { return TextGetText(hEnt).Length; }
        public double TextGetHeight(int hEnt) { Entity e = drawing.Find(hEnt); return e != null ? e.Height : 0.0; }
        public double TextGetAngle(int hEnt) { Entity e = drawing.Find(hEnt); return e != null ? e.Angle : 0.0; }
        public double TextGetOblique(int hEnt) { Entity e = drawing.Find(hEnt); return e != null ? e.Oblique : 0.0; }
        public int TextGetAlign(int hEnt) { Entity e = drawing.Find(hEnt); return e != null ? e.Align : 0; }
        public int TextGetStyleID(int hEnt) { Entity e = drawing.Find(hEnt); return e != null ? e.StyleID : 0; }

        public void TextGetPoint0(int hEnt, ref double pX, ref double pY, ref double pZ)
        {
            Entity entity = drawing.Find(hEnt);
            if (entity != null) { pX = entity.X; pY = entity.Y; pZ = entity.Z; }
        }

        /// <summary>The length of the text's baseline.</summary>
        public double TextGetWidth(int hEnt)
        {
            Entity entity = drawing.Find(hEnt);
            double width = 0.0;
            if (entity != null)
            {
                Geometry.TextGlyphs(entity, drawing.FindTStyle(entity.StyleID), vectorFonts, out width);
            }
            return width;
        }

        public void TextPutHeight(int hEnt, double height) { Entity e = drawing.Find(hEnt); if (e != null) e.Height = height; }
        public void TextPutAngle(int hEnt, double rotAngle) { Entity e = drawing.Find(hEnt); if (e != null) e.Angle = rotAngle; }

        public void TextPutStyleID(int hEnt, int idStyle)
        {
            Entity entity = drawing.Find(hEnt);
            if (entity != null && drawing.FindTStyle(idStyle) != null) entity.StyleID = idStyle;
        }

        public string MTextGetText(int hEnt) { return TextGetText(hEnt); }
        public int MTextGetLen(int hEnt) { return TextGetLen(hEnt); }
        public double MTextGetHeight(int hEnt) { return TextGetHeight(hEnt); }
        public double MTextGetAngle(int hEnt) { return TextGetAngle(hEnt); }
        public int MTextGetAlign(int hEnt) { return TextGetAlign(hEnt); }
        public int MTextGetStyleID(int hEnt) { return TextGetStyleID(hEnt); }
        public double MTextGetLineSpace(int hEnt) { Entity e = drawing.Find(hEnt); return e != null ? e.LineSpace : 0.0; }
        public void MTextGetPoint(int hEnt, ref double pX, ref double pY, ref double pZ) { TextGetPoint0(hEnt, ref pX, ref pY, ref pZ); }

        /// <summary>The height of all lines of a multi-line text together.</summary>
        public double MTextGetAH(int hEnt)
        {
            Entity entity = drawing.Find(hEnt);
            if (entity == null) return 0.0;
            int lines = entity.Text.Split('\n').Length;
            return lines * entity.Height + (lines - 1) * entity.LineSpace;
        }
        #endregion

        #region Exploding
        /// <summary>
        /// The polylines (x, y pairs) an entity is drawn with.
        /// </summary>
        private List<double[]> Outline(Entity entity)
        {
            List<double[]> outline = new List<double[]>();
            switch (entity.Type)
            {
                case EntType.Line:
                case EntType.Polyline:
                    List<double> xy = new List<double>();
                    for (int i = 0; i + 2 < entity.Vertices.Count; i += 3)
                    {
                        xy.Add(entity.Vertices[i]);
                        xy.Add(entity.Vertices[i + 1]);
                    }
                    if (entity.Closed && xy.Count > 2) { xy.Add(xy[0]); xy.Add(xy[1]); }
                    outline.Add(xy.ToArray());
                    break;
                case EntType.Arc:
                    List<double> arc = new List<double>();
                    foreach (double[] p in Geometry.ArcPoints(entity)) { arc.Add(p[0]); arc.Add(p[1]); }
                    outline.Add(arc.ToArray());
                    break;
                case EntType.Glyph:
                    outline.AddRange(Closed(entity.Contours));
                    break;
                case EntType.Text:
                case EntType.MText:
                    double width;
                    foreach (List<double[]> glyph in Geometry.TextGlyphs(entity, drawing.FindTStyle(entity.StyleID), vectorFonts, out width))
                    {
                        outline.AddRange(Closed(glyph));
                    }
                    break;
            }
            return outline;
        }

        private static List<double[]> Closed(List<double[]> contours)
        {
            List<double[]> closed = new List<double[]>();
            foreach (double[] contour in contours)
            {
                double[] c = new double[contour.Length + 2];
                contour.CopyTo(c, 0);
                c[contour.Length] = contour[0];
                c[contour.Length + 1] = contour[1];
                closed.Add(c);
            }
            return closed;
        }

        /// <summary>
        /// The pieces of one step of exploding: a text gives one glyph per character, a glyph one
        /// closed polyline per contour, an arc one polyline, a polyline its lines. A line gives
        /// nothing.
        /// </summary>
        private List<Entity> Pieces(Entity entity)
        {
            List<Entity> pieces = new List<Entity>();
            switch (entity.Type)
            {
                case EntType.Text:
                case EntType.MText:
                    double width;
                    foreach (List<double[]> glyph in Geometry.TextGlyphs(entity, drawing.FindTStyle(entity.StyleID), vectorFonts, out width))
                    {
                        pieces.Add(new Entity { Type = EntType.Glyph, Contours = glyph, Z = entity.Z });
                    }
                    break;
                case EntType.Glyph:
                    foreach (double[] contour in entity.Contours)
                    {
                        Entity polyline = new Entity { Type = EntType.Polyline, Closed = true };
                        for (int i = 0; i + 1 < contour.Length; i += 2)
                        {
                            polyline.Vertices.AddRange(new double[] { contour[i], contour[i + 1], entity.Z });
                        }
                        pieces.Add(polyline);
                    }
                    break;
                case EntType.Arc:
                    Entity arc = new Entity { Type = EntType.Polyline, Closed = false };
                    foreach (double[] p in Geometry.ArcPoints(entity)) arc.Vertices.AddRange(p);
                    pieces.Add(arc);
                    break;
                case EntType.Polyline:
                    int count = entity.Vertices.Count / 3;
                    int segments = entity.Closed && count > 2 ? count : count - 1;
                    for (int i = 0; i < segments; i++)
                    {
                        int j = (i + 1) % count;
                        Entity line = new Entity { Type = EntType.Line };
                        line.Vertices.AddRange(entity.Vertices.GetRange(3 * i, 3));
                        line.Vertices.AddRange(entity.Vertices.GetRange(3 * j, 3));
                        pieces.Add(line);
                    }
                    break;
            }
            return pieces;
        }

        /// <summary>
        /// Explodes an entity one step. The pieces go on the entity's layer with consecutive IDs
        /// from pFirstID; the entity itself stays.
        /// </summary>
        public bool EntityExplode(int hEnt, ref int pnOutEnts, ref int pFirstID)
        {
            pnOutEnts = 0;
            pFirstID = 0;
            Entity entity = drawing.Find(hEnt);
            if (entity == null)
            {
                return false;
            }
            foreach (Entity piece in Pieces(entity))
            {
                piece.LayerID = entity.LayerID;
                drawing.Add(piece);
                if (pnOutEnts++ == 0) pFirstID = piece.ID;
            }
            return pnOutEnts > 0;
        }
        #endregion

        #region Selection
        /// <summary>
        /// Selects (bSelect 1) or unselects (0) an entity; hEnt 0 means every entity.
        /// </summary>
        public void SelectEntity(int hEnt, int bSelect)
        {
            foreach (Entity entity in drawing.Entities)
            {
                if (entity.Erased || (hEnt != 0 && entity.ID != hEnt)) continue;
                if (bSelect == 0) selection.Remove(entity.ID);
                else if (!selection.Contains(entity.ID)) selection.Add(entity.ID);
            }
            Invalidate();
        }

        public void SelClear()
        {
            selection.Clear();
            Invalidate();
        }

        public int SelCount()
        {
            return selection.Count;
        }

        /// <summary>The first position in the selection (0 when empty); positions count from 1.</summary>
        public int SelGetFirstPtr()
        {
            return selection.Count > 0 ? 1 : 0;
        }

        public int SelGetNextPtr(int ptr)
        {
            return ptr > 0 && ptr < selection.Count ? ptr + 1 : 0;
        }

        public int GetEntityByPtr(int ptr)
        {
            return ptr > 0 && ptr <= selection.Count ? selection[ptr - 1] : 0;
        }

        public void SelErase()
        {
            foreach (int id in selection.ToArray())
            {
                EntityErase(id, 1);
            }
            selection.Clear();
            Invalidate();
        }

        /// <summary>Explodes every selected entity one step; the selection stays as it is.</summary>
        public void SelExplode()
        {
            int count = 0, first = 0;
            foreach (int id in selection.ToArray())
            {
                EntityExplode(id, ref count, ref first);
            }
            Invalidate();
        }
        #endregion
    }
}
