/*
 * Moves the parts drawn in the embedded VeCAD editor into the ArtDataSet drawing, and handles the
 * editor form's lifecycle and toolbar events. ExportShapesToToolShop explodes the VeCAD entities
 * and walks the selection, turning lines and type-2 arcs into layer-tagged segments. It turns
 * single-line and multi-line text into outline segments wrapped in SimpleText objects, then adds
 * everything to m_pdataSet inside a suspended-view, multiple-undo bracket, issuing follow-up
 * commands through _Execute. FormArtCad_FormClosing offers that export before erasing the editor's
 * entities and capturing the navigator placement, which FormArtCad_Shown uses on the next show.
 * The remaining handlers toggle toolbars, the command window and the mouse coordinate readout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DataTools;

using ArtGeometry;
using CaldaRen;
using SettingsData;

using ArtDataSet;

namespace ArtCad
{
    public partial class FormArtCad : Form
    {
        //=======================================================================
        // E X P O R T   S H A P E S   T O   T O O L   S H O P
        //=======================================================================
        #region Export Shapes To Tool Shop
        private void ExportShapesToToolShop(bool modify)
        {
            //---------------------------------------------------------------
            // Cleanup VeCAD to prepare for save:
            //  1. Explode all shapes down to lines or arcs
            //  2. Select every entity in database
            //---------------------------------------------------------------
            artCadTextEntities.Clear();

            // Explosion repeats until IsExplodingNeeded reports nothing left, so entities produced
            // by one pass that still need exploding are handled by a later pass before anything is
            // read.
            bool exploding = true;
            while (exploding)
            {
                ExplodeShapes();
                exploding = IsExplodingNeeded();
            }

            VeCAD.SelectEntity(0, 1);

            // Updates stay suspended and multiple undo stays enabled until the matching calls at
            // the end of this method, so every dataset change below happens inside that bracket.
            _Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "VIEW:SUSPENDUPDATEON\r\n" });
            m_pdataSet.EnableMutipleUndo();

            //----------------------------------------------------------
            // This is the ArtCad "Edit" case, remove the tool stop
            // entities and layers so VE doesn't add them to the new
            // database. We're going to add back modified entities.
            //----------------------------------------------------------
            if (modify)
            {
                // Each entity in toolShopEntities is deleted through the dataset, and each layer
                // key is removed only when LayerSetDictionary still holds it.
                foreach (Entity entity in toolShopEntities)
                {
                    m_pdataSet.Delete(entity);
                }

                foreach (string layerKey in toolShopLayers)
                {
                    if (m_pdataSet.LayerSetDictionary.ContainsKey(layerKey))
                    {
                        m_pdataSet.LayerSetDictionary.Remove(layerKey);
                    }
                }
            }

            //---------------------------------------------------------------
            // Traverse VeCAD selection "stack" and store shapes
            //---------------------------------------------------------------
            m_pdataSet.DataChanged += SaveChangeRecords;

            // SaveChangeRecords stays attached to DataChanged only until just before changeRecords
            // is read, so it sees the adds made by this export. Selection pointers are walked with
            // SelGetNextPtr until it returns 0.
            int ptr = VeCAD.SelGetFirstPtr();
            int id = 0;
            int gtype = 0;

            List<KeyValuePair<DSegment2D, string>> shapePartList = new List<KeyValuePair<DSegment2D, string>>();
            // layerName is not reset per entity, so an entity whose layer handle is 0 or whose
            // name is empty is paired with the previous entity's layer name, or with "" if it
            // comes first.
            string layerName = "";
            int layerID = 0;
            int layer = 0;
            while (ptr != 0)
            {
                id = VeCAD.GetEntityByPtr(ptr);

                //- Store layer
                layerID = VeCAD.EntityGetLayerID(id);
                layer = VeCAD.GetLayerByID(layerID);
                if (layer != 0)
                {
                    layerName = VeCAD.LayerGetName(layer);
                    if ((layerName != null) && (layerName.Length > 0))
                    {
                        //- Check to see if layer exists and at the same time cache layer locked/hidden values
                        if(m_pdataSet.LayerSetDictionary.ContainsKey(layerName))
                        {
                            // An existing layer gets Visible and Locked copied from VeCAD, with
                            // nonzero meaning true. A newly created layer is added as CUT with its
                            // own defaults and nothing copied.
                            m_pdataSet.LayerSetDictionary[layerName].Visible = ((VeCAD.LayerGetVisible(layer) == 0) ? false : true);
                            m_pdataSet.LayerSetDictionary[layerName].Locked = ((VeCAD.LayerGetLock(layer) == 0) ? false : true);
                        }
                        else
                        {
                            Layer pLayer = new Layer(layerName, LayerType.CUT);
                            m_pdataSet.LayerSetDictionary.Add(layerName, pLayer);
                        }

                        //-------------------------------------------------------------
                        // If we have a PC file loaded add PC layers to library:
                        //-------------------------------------------------------------
                        if (SettingsData.Globals.IsATPLoaded)
                        {
                            // While IsATPLoaded is set, a layer missing from LayersLibrary is
                            // added as CUT, and the library entry for this name, new or existing,
                            // then gets Visible and Locked copied.
                            if (!m_pdataSet.LayersLibrary.ContainsKey(layerName))
                            {
                                Layer pLayer = new Layer(layerName, LayerType.CUT);
                                m_pdataSet.LayersLibrary.Add(layerName, pLayer);
                            }

                            //- Cache layer locked/hidden values
                            m_pdataSet.LayersLibrary[layerName].Visible = ((VeCAD.LayerGetVisible(layer) == 0) ? false : true);
                            m_pdataSet.LayersLibrary[layerName].Locked = ((VeCAD.LayerGetLock(layer) == 0) ? false : true);
                        }
                    }
                }

                gtype = VeCAD.EntityGetType(id);
                switch ((eGraphicTypeID)gtype)
                {
                    case eGraphicTypeID.eGTypeID_Line:
                        double x1 = 0;
                        double x2 = 0;
                        double y1 = 0;
                        double y2 = 0;
                        double z1 = 0;
                        double z2 = 0;

                        // Both endpoints keep their Z, so the DLine3D stored here carries the
                        // VeCAD elevation.
                        VeCAD.LineGetPoint1(id, ref x1, ref y1, ref z1);
                        VeCAD.LineGetPoint2(id, ref x2, ref y2, ref z2);

                        DLine3D line = new DLine3D(new DPoint3D(x1, y1, z1), new DPoint3D(x2, y2, z2));
                        shapePartList.Add(new KeyValuePair<DSegment2D, string>(line, layerName));

                        break;

                    case eGraphicTypeID.eGTypeID_Arc:
                        int arcType = VeCAD.ArcGetType(id);
                        // Only arcs whose ArcGetType is 2 are kept; other arc types contribute
                        // nothing. VeCAD angles are in degrees and are converted to radians, e.g.
                        // a start angle of 90 becomes 90 / 180 × π = π/2.
                        if(arcType == 2) // if circle
                        {
                            DArc3D arc = new DArc3D(new DPoint2D(VeCAD.ArcGetCenterX(id), VeCAD.ArcGetCenterY(id)), VeCAD.ArcGetRadius(id), VeCAD.ArcGetStartAngle(id) / 180.0 * Math.PI, VeCAD.ArcGetAngle(id) / 180.0 * Math.PI, VeCAD.ArcGetCenterZ(id));
                            shapePartList.Add(new KeyValuePair<DSegment2D, string>(arc, layerName));
                        }
                        break;
                }

                ptr = VeCAD.SelGetNextPtr(ptr);
            }

            // The selection is cleared once every selected entity has been read.
            VeCAD.SelClear();

            double x = 0;
            double y = 0;
            double z = 0;
            string text = "";
            string font = "";
            uint styleID = 0;
            int artCadStyleID = 0;
            double angle = 0;
            double oblique = 0;

            FontStyle fontStyle = FontStyle.Regular;
            List<DSegment2D> textPartList = new List<DSegment2D>();
            // layerName starts at the default layer for text. A text entity whose layer handle is
            // 0 keeps the name left by the previous text entity.
            layerName = SettingsData.Globals.DefaultLayer;
            double width = 0.0;
            double height = 0.0;
            double outlineWidth = 0.0;
            // fontStyle is OR-ed with the bold, italic and underline flags, and is reset to
            // Regular only after a SimpleText is added. A text entity that yields no outline
            // therefore passes its flags on to the next one.
            foreach (int textEntity in artCadTextEntities)
            {
                layerID = VeCAD.EntityGetLayerID(textEntity);
                layer = VeCAD.GetLayerByID(layerID);
                if (layer != 0)
                {
                    layerName = VeCAD.LayerGetName(layer);
                }

                gtype = VeCAD.EntityGetType(textEntity);
                // Entities of type eGTypeID_Text go through the explode path below, and every
                // other entity in the list is handled as multi-line text.
                if (gtype == (int)eGraphicTypeID.eGTypeID_Text)
                {
                    // styleID is the ID stored on the text. GetTStyleByID turns it into the style
                    // handle that the TStyle getters read.
                    styleID = (uint)VeCAD.TextGetStyleID(textEntity);
                    artCadStyleID = VeCAD.GetTStyleByID((int)styleID);
                    font = VeCAD.TStyleGetFont(artCadStyleID);
                    if (VeCAD.TStyleGetBold(artCadStyleID) != 0)
                    {
                        fontStyle |= FontStyle.Bold;
                    }
                    if (VeCAD.TStyleGetItalic(artCadStyleID) != 0)
                    {
                        fontStyle |= FontStyle.Italic;
                    }
                    if (VeCAD.TStyleGetUnderline(artCadStyleID) != 0)
                    {
                        fontStyle |= FontStyle.Underline;
                    }

                    text = VeCAD.TextGetText(textEntity);

                    VeCAD.TextGetPoint0(textEntity, ref x, ref y, ref z);

                    int textLen = VeCAD.TextGetLen(textEntity);
                    width = VeCAD.TextGetWidth(textEntity);
                    height = VeCAD.TextGetHeight(textEntity);
                    angle = VeCAD.TextGetAngle(textEntity);
                    oblique = VeCAD.TextGetOblique(textEntity);
                    // The oblique given to SimpleText is the text's own oblique plus its style's
                    // oblique.
                    oblique += VeCAD.TStyleGetOblique(artCadStyleID);
                    int ctrMode = VeCAD.TextGetAlign(textEntity);

                    //-------------------------------------------------------
                    // Hack VeCAD explode to get text outline (three level deep)
                    //-------------------------------------------------------
                    int explodedID = 0;
                    int explodedPtr = 0;

                    // The code treats explodedPtr as the count of produced entities and explodedID
                    // as the first new ID. The loops below address the pieces as consecutive IDs
                    // from that first one and skip any ID for which GetEntityByID returns 0.
                    VeCAD.EntityExplode(textEntity, ref explodedPtr, ref explodedID);

                    // Each parent is erased right after it is exploded, so of this text only the
                    // third-level pieces read below are left.
                    VeCAD.EntityErase(textEntity, 1);

                    int explodedID1 = 0;
                    for (int ii = 0; ii < explodedPtr; ii++)
                    {
                        explodedID1 = VeCAD.GetEntityByID(explodedID + ii);
                        if (explodedID1 != 0)
                        {
                            int ptr1 = 0;
                            int id1 = 0;

                            VeCAD.EntityExplode(explodedID1, ref ptr1, ref id1);
                            VeCAD.EntityErase(explodedID1, 1);

                            int explodedID2 = 0;
                            for (int jj = 0; jj < ptr1; jj++)
                            {
                                explodedID2 = VeCAD.GetEntityByID(id1 + jj);
                                if (explodedID2 != 0)
                                {
                                    int ptr2 = 0;
                                    int id2 = 0;

                                    VeCAD.EntityExplode(explodedID2, ref ptr2, ref id2);
                                    VeCAD.EntityErase(explodedID2, 1);

                                    int explodedID3 = 0;
                                    for (int kk = 0; kk < ptr2; kk++)
                                    {
                                        explodedID3 = VeCAD.GetEntityByID(id2 + kk);
                                        if (explodedID3 != 0)
                                        {
                                            // Only lines and type-2 arcs at the third level are
                                            // collected into textPartList; other entity types
                                            // there are ignored.
                                            gtype = VeCAD.EntityGetType(explodedID3);
                                            switch ((eGraphicTypeID)gtype)
                                            {
                                                case eGraphicTypeID.eGTypeID_Line:
                                                    double x1 = 0;
                                                    double x2 = 0;
                                                    double y1 = 0;
                                                    double y2 = 0;
                                                    double z1 = 0;
                                                    double z2 = 0;

                                                    VeCAD.LineGetPoint1(explodedID3, ref x1, ref y1, ref z1);
                                                    VeCAD.LineGetPoint2(explodedID3, ref x2, ref y2, ref z2);

                                                    DLine3D line = new DLine3D(new DPoint3D(x1, y1, z1), new DPoint3D(x2, y2, z2));
                                                    textPartList.Add(line);

                                                    break;

                                                case eGraphicTypeID.eGTypeID_Arc:
                                                    int arcType = VeCAD.ArcGetType(explodedID3);
                                                    if (arcType == 2) // if circle
                                                    {
                                                        DArc3D arc = new DArc3D(new DPoint2D(VeCAD.ArcGetCenterX(explodedID3), VeCAD.ArcGetCenterY(explodedID3)), VeCAD.ArcGetRadius(explodedID3), VeCAD.ArcGetStartAngle(explodedID3) / 180.0 * Math.PI, VeCAD.ArcGetAngle(explodedID3) / 180.0 * Math.PI, VeCAD.ArcGetCenterZ(explodedID3));
                                                        textPartList.Add(arc);
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    //- Handle Multi-line text
                    styleID = (uint)VeCAD.MTextGetStyleID(textEntity);
                    artCadStyleID = VeCAD.GetTStyleByID((int)styleID);
                    font = VeCAD.TStyleGetFont(artCadStyleID);
                    // Multi-line text takes its oblique from the style alone. No bold, italic or
                    // underline flags are read here, so fontStyle is whatever has accumulated so
                    // far.
                    oblique = VeCAD.TStyleGetOblique(artCadStyleID);

                    string mtextString = VeCAD.MTextGetText(textEntity);
                    VeCAD.MTextGetPoint(textEntity, ref x, ref y, ref z);
                    double ah = VeCAD.MTextGetAH(textEntity);
                    double lineSpace = VeCAD.MTextGetLineSpace(textEntity);

                    int textLen = VeCAD.MTextGetLen(textEntity);
                    height = VeCAD.MTextGetHeight(textEntity);
                    angle = VeCAD.MTextGetAngle(textEntity);
                    int ctrMode = VeCAD.MTextGetAlign(textEntity);

                    // The four padding spaces keep textChars[ii + 1] in range when the text ends
                    // in '\r', and TrimEnd removes them from the last line.
                    mtextString += "    ";
                    char[] textChars = mtextString.ToCharArray();
                    // lineStart begins at the insertion point, and xDir is the direction along
                    // which each following line is placed; in the rotated case it is the text
                    // angle turned by negative 90 degrees and normalized.
                    Vector2D lineStart = new Vector2D(x, y);
                    Vector2D xDir = new Vector2D();
                    if (angle == 0.0)
                    {
                        xDir = new Vector2D(-Math.PI / 2.0);
                    }
                    else
                    {
                        xDir = new Vector2D(angle * Math.PI / 180.0);
                        xDir = xDir.RotateNeg90();
                        xDir = xDir.Normalized();
                    }

                    // Trace for "AB\rCD": it is padded to "AB\rCD    " (9 chars). At ii=0 the next
                    // '\r' is at 2, so "AB" is emitted and ii becomes 1. The increment brings ii
                    // to 2, where the break moves lineStart and jumps to 3. No '\r' follows, so
                    // nLen is 9, "CD    " trims to "CD", ii becomes 8 and the loop ends.
                    for (int ii = 0; ii < textChars.Length; ii++)
                    {
                        if (textChars[ii] == '\r')
                        {
                            // Each line break moves lineStart by (lineSpace + height) along xDir;
                            // with lineSpace 2 and height 10 the next line starts 12 units further
                            // on.
                            lineStart = lineStart.Plus(xDir.Times(lineSpace + height));
                            // Skips the '\r' and any '\n' after it. The next search starts at the
                            // first character of the new line.
                            ii += (textChars[ii + 1] == '\n') ? 2 : 1;
                        }

                        // nLen is the index of the next '\r' at or after ii, or the string length
                        // on the last line, so the substring holds exactly one line. Two breaks in
                        // a row give an empty text that only moves lineStart.
                        int nLen = mtextString.IndexOf('\r'.ToString(), ii);
                        if (nLen == -1)
                            nLen = textChars.Length;

                        text = mtextString.Substring(ii, nLen - ii).TrimEnd();
                        if (text.Length > 0)
                        {
                            string fontFromFilePath = "";
                            // GetTextOutLine returns a new list of outline segments for this line
                            // at lineStart and fills fontFromFilePath and outlineWidth through
                            // ref. When it yields a font file path, that path replaces font for
                            // this line and the lines after it.
                            textPartList = TrueTypeFont.GetTextOutLine(text, font, fontStyle, lineStart.X, lineStart.Y, 0.0, angle, height, ref fontFromFilePath, ref outlineWidth);
                            if (textPartList.Count > 0)
                            {
                                if(fontFromFilePath.Length > 0)
                                    font = fontFromFilePath;

                                // Each line of multi-line text becomes its own SimpleText, placed
                                // at that line's lineStart and given the outlineWidth from the
                                // outline call.
                                ArtDataSet.SimpleText lineText = new ArtDataSet.SimpleText(text, font, fontStyle, 
                                    layerName, textPartList, angle, 
                                    oblique, 0.0, height, outlineWidth, 
                                    new ArtGeometry.DPoint2D(lineStart));
                                m_pdataSet.Add(lineText);

                                textPartList.Clear();
                                fontStyle = FontStyle.Regular;
                            }
                        }

                        // Setting ii to nLen - 1 lets the loop increment land on the '\r' that
                        // ended this line, which the check at the top of the loop then consumes.
                        ii = nLen - 1;
                    }
                }

                // Multi-line parts are cleared after each line, so in practice this block adds the
                // outline gathered by the explode path. It becomes one SimpleText at the text's
                // insertion point, with the text width in the width slot.
                if (textPartList.Count > 0)
                {
                    SimpleText simpleText = new ArtDataSet.SimpleText(text, font, fontStyle, 
                        layerName, textPartList, angle, 
                        oblique, 0.0, height, width,
                        new ArtGeometry.DPoint2D(x, y));

                    // ArtCadStyleID takes the styleID read off the entity, not the style handle
                    // held in artCadStyleID.
                    simpleText.ArtCadStyleID = (int)styleID;
                    m_pdataSet.Add(simpleText);

                    textPartList.Clear();
                    fontStyle = FontStyle.Regular;
                }
            }

            if (shapePartList.Count > 0)
            {
                // All lines and arcs go to the dataset in one call with the shared precision
                // tolerance, and Select:None is issued only when there was at least one.
                m_pdataSet.Add(shapePartList, DataTools.Methods.PrecisionTolerance);

                _Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "Select:None\r\n" });
            }

            // Detaching before the loop keeps later dataset changes out of the records being
            // iterated.
            m_pdataSet.DataChanged -= SaveChangeRecords;

            if (changeRecords != null)
            {
                // Each ADD record gets the current work sheet number, and its EntityID is added to
                // the selection by command, so the exported entities end up selected. Setting
                // changeRecords to null afterwards stops the next export from replaying these
                // records.
                foreach (ChangeRecord change in changeRecords)
                {
                    //  If Add is being remade add to selection set
                    if (change.Type == ChangeType.ADD)
                    {
                        m_pdataSet.SetSheetNumber(change.Entity, SettingsData.Globals.WorkSheet);
                        _Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "Select:ADDENTITYID " + change.Entity.EntityID + "\n" });
                    }
                }

                changeRecords = null;
            }

            // Since we didn't use the "Add" mode to add the shapes to the
            // drawing we have to call refresh selection.
            _Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "Select:RefreshSelection\r\n" });

            // Issue command to reduce entity segment count
            _Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "Transform:SimpleCleanup\n" });

            // These close the bracket opened at the start, in reverse order, after
            // RefreshSelection and SimpleCleanup have been issued inside it.
            m_pdataSet.DisableMutipleUndo();
            _Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "VIEW:SUSPENDUPDATEOFF\r\n" });

            // ZoomExtents so we can see our part on the nest
            _Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "VIEW:ZoomExtents\r\n" });
        }
        #endregion

        //=======================================================================
        // S H O W   D I A L O G   O N   C L O S I N G   F O R M
        //=======================================================================
        #region Show Dialog On Closing Form
        private void FormArtCad_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult dlgResult;

            // When the editor holds no entities, nothing is asked or erased, but the navigator
            // state is still captured and saved.
            if( VeCAD.CountEntities() > 0 )
            {
                // With forceClose set, the prompt is skipped and the entities are erased without
                // export. Yes exports, with ModifyShapes choosing the edit path, and No closes
                // without export. Cancel keeps the form open and returns before the navigator
                // state and settings are saved.
                if (!forceClose)
                {
                    dlgResult = MessageBox.Show("Do you want to accept the part(s)?", "ArtCad", MessageBoxButtons.YesNoCancel);
                    if (dlgResult == DialogResult.Yes)
                    {
                        ExportShapesToToolShop(ModifyShapes);
                    }
                    else if (dlgResult == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // When nothing is selected, SelectEntity(0, 1) is called first, as at the start of
                // the export, before SelErase removes the selection, whichever answer closed the
                // form.
                if (VeCAD.SelCount() == 0)
                {
                    VeCAD.SelectEntity(0, 1);
                }
                if (VeCAD.SelCount() > 0)
                {
                    VeCAD.SelErase();
                }
            }

            // bShowNavigator is true only when navigator parameter 4 equals exactly 1. Parameters
            // 0 to 3 are stored as its position and size before SaveArtCadSettings runs.
            bShowNavigator = (VeCAD.NavGetParam(4) == 1 ? 1 : 0) != 0;
            navX = VeCAD.NavGetParam(0);
            navY = VeCAD.NavGetParam(1);
            navWidth = VeCAD.NavGetParam(2);
            navHeight = VeCAD.NavGetParam(3);

            SaveArtCadSettings();
        }
        #endregion

        //=======================================================================
        // O B J E C T   P R O P S
        //=======================================================================
        #region Object Props
        private void objectPropertiesToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // The toolbar's visibility follows the menu item's check state.
            objectPropertiesToolStrip.Visible = objectPropertiesToolStripMenuItem.Checked;
        }
        #endregion

        //=======================================================================
        // C O M M A N D   L I N E
        //=======================================================================
        #region Command Line
        private void commandLineToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // Checking shows both strips and creates the command window inside commandToolStrip's
            // handle at its current size. Unchecking hides them and deletes the window, so
            // creation and deletion stay paired with the check state.
            if (commandLineToolStripMenuItem.Checked)
            {
                commandToolStrip.Visible = commandLineToolStripMenuItem.Checked;
                acceptToolStrip.Visible = commandLineToolStripMenuItem.Checked;

                // Launch command window
                VeCAD.CWCreate(commandToolStrip.Handle.ToInt32(), 0, 0, commandToolStrip.Width, commandToolStrip.Height);
                VeCAD.CWPutText(" "); // this is a total hack
            }
            else
            {
                acceptToolStrip.Visible = commandLineToolStripMenuItem.Checked;
                commandToolStrip.Visible = commandLineToolStripMenuItem.Checked;

                // Destroy command window
                VeCAD.CWDelete();
            }
        }
        #endregion

        //=======================================================================
        // D I M E N S I O N   S T Y L E
        //=======================================================================
        #region Dimension Style
        private void dimensionToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // The dimension toolbar's visibility follows the check state of
            // dimensionStyleToolStripMenuItem.
            dimensionToolStrip.Visible = dimensionStyleToolStripMenuItem.Checked;
        }
        #endregion

        //=======================================================================
        // M O U S E   P O S I T I O N
        //=======================================================================
        #region Mouse position
        private void mouseCoordinateUpdateTimer_Tick(object sender, EventArgs e)
        {
            // The timer turns itself off once a tick sees the same X, Y and Z as the tick before,
            // but the label is still written on that tick. Values show three decimals, e.g.
            // 12.34567 becomes 12.346.
            if (xMousePos == xPrevMousePos && yMousePos == yPrevMousePos && zMousePos == zPrevMousePos)
                mouseCoordinateUpdateTimer.Enabled = false;

            xPrevMousePos = xMousePos;
            yPrevMousePos = yMousePos;
            zPrevMousePos = zMousePos;

            mainStatusLabel0.Text = string.Format(" {0:F3} : {1:F3} : {2:F3} ", xMousePos, yMousePos, zMousePos);
        }
        #endregion

        //=======================================================================
        // Tip of the day
        //=======================================================================
        #region Tip of the day
        private void tipOfTheDayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnTipOfTheDay();
        }

        private void FormArtCad_Shown(object sender, EventArgs e)
        {
            forceClose = false; // each time the form opens, closing it asks again
            // bShowNavigator holds the value captured from the navigator in
            // FormArtCad_FormClosing, so a navigator that was visible at the last close is
            // reopened here.
            if(bShowTipAtStartup)
                OnTipOfTheDay();

            if (bShowNavigator)
                OnViewAview();
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the designer components container only when called with disposing set, then
        /// lets Form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
