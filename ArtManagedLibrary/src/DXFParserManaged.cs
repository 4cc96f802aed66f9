/*
 * Imports DXF drawings into the tool shop dataset and writes dataset entities back out as DXF
 * text. parseDXFInput opens a DxfReader and starts a BackgroundWorker. Its DoWork parses the file
 * and calls FillDataSet, which walks the reader's entity list, scales units, maps tilted extrusion
 * normals, and turns each supported entity into lines, arcs, closed shapes, open contours or
 * outlined text in the ArtTSDataBase. ParsingCompleted is raised once the worker finishes. The
 * static GetDXFLayers lists the layers several files use before an import, and WriteToDXF writes
 * entity segments between section markers. Counters and FontErrorList record skipped spline
 * polylines, blocks and unreadable fonts, and the caller can read them after a run.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.Drawing;
using System.Globalization;

using DataTools;
using CaldaRen;
using CaldaRen.Dxf;
using ArtDataSet;
using ArtGeometry;
using ArtManagedLibrary.OldDXF;
using SettingsData;
using Methods = DataTools.Methods;

namespace ArtManagedLibrary
{
	/// <summary>
	/// One instance holds one reader and one worker at a time; a later parseDXFInput replaces
	/// m_pDXFReader, which DoWork and the completion handler read.
	/// </summary>
	public class DXFParserManaged
    {
        /// <summary>
        /// The DXF reader
        /// </summary>
        private DxfReader m_pDXFReader;
        
        /// <summary>
        /// The tool shop data base object
        /// </summary>
        private ArtTSDataBase m_pdataSet;
        
        /// <summary>
        /// Additional widgets
        /// </summary>
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Public instance ShowStatusText method of the MDI parent's type, looked up by reflection
        /// in the constructor; null when that type has no such method.
        /// </summary>
        private System.Reflection.MethodInfo _ShowStatusText;
        private Form MdiParent;

        /// <summary>
        /// Backing delegate for the ProgressChanged event; it is attached to the worker only when
        /// parseDXFInput runs.
        /// </summary>
        private ProgressChangedEventHandler progressChanged;
        /// <summary>
        /// Invoked after the worker finishes; Result holds whether parsing succeeded and Error
        /// holds any exception that escaped DoWork.
        /// </summary>
        public RunWorkerCompletedEventHandler ParsingCompleted;
        /// <summary>
        /// Polylines skipped because their flag marks spline vertices; reset at the start of each
        /// FillDataSet, as are the block and font counters and flags below.
        /// </summary>
        public int PolylineWithSplineCount;
        public bool PolylineWithSplineShowNotification;
        /// <summary>
        /// Counts INSERT entities that have no following attributes; no block geometry is imported
        /// for any INSERT.
        /// </summary>
        public int BlockCount;
        public bool BlockNotification;
        /// <summary>
        /// Texts whose outline came back empty, counted by NoteMissingFont; FontErrorList holds
        /// each such font description once.
        /// </summary>
        public int FontMissingCount;
        public bool FontMissingNotification;
        public List<string> FontErrorList = new List<string>();
        public int debugConnectedCounter;
        public int debugNotConnectedCounter;
        public double debugX;
        public double debugY;

        #region Static Methods
        /// <summary>
        /// Collects the distinct layer names used by the entities of each file, not the names in
        /// the LAYER table, each as an Import layer keyed by name. An entity with no layer name or
        /// an empty one counts as Globals.DefaultLayer. A file that fails with an IOException, when
        /// opened or parsed, is reported in a message box and added once to invalidDxfFiles, which
        /// must not be null. Any other exception propagates. Example: one file using layers A and B
        /// and another using A give two keys.
        /// </summary>
        public static IDictionary<string, Layer> GetDXFLayers(ICollection dxfFileNames, ref System.Collections.Generic.List<string> invalidDxfFiles)
        {
            Dictionary<string, Layer> layers = new Dictionary<string, Layer>();

            DxfReader reader = null;

            foreach (string name in dxfFileNames)
            {
                try
                {
                    reader = new DxfReader(name);
                    if (reader != null)
                    {
                        bool valid = true;
                        try
                        {
                            // An IOException during parsing only marks this file invalid; the
                            // outer handler catches an IOException thrown when the file is opened.
                            reader.ParseDxfInput(true);
                        }
                        catch (Exception ex)
                        {
                            if (!(ex is IOException))
                            {
                                throw;
                            }
                            MessageBox.Show(ex.Message, "ToolShop");
                            valid = false;
                        }
                        if (valid)
                        {
                            reader.DxfTablesOfType("LAYER");

                            for (int i = 0; i < reader.DxfEntities.Count; i++)
                            {
                                DxfEntity e = reader.DxfEntities[i];

                                string LayerName = e.ContainsKey("Layer") ? e["Layer"].ToString() : Globals.DefaultLayer;
                                if (LayerName.Length < 1)
                                {
                                    LayerName = Globals.DefaultLayer;
                                }
                                // A name already seen in an earlier entity or file keeps its first
                                // Layer object.
                                if (!layers.ContainsKey(LayerName))
                                {
                                    layers.Add(LayerName, new Layer(LayerName, LayerType.Import));
                                }
                            }
                        }
                        else
                        {
                            if (!(invalidDxfFiles.Contains(name)))
                            {
                                invalidDxfFiles.Add(name);
                            }
                            continue;
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (!(ex is IOException))
                    {
                        throw;
                    }
                    MessageBox.Show(ex.Message, "ToolShop");
                    if (!(invalidDxfFiles.Contains(name)))
                    {
                        invalidDxfFiles.Add(name);
                    }
                }
            }
            return layers;
        }
        #endregion

        /// <summary>
        /// mdiParent must not be null, since its type is inspected here. The reader and worker
        /// start empty and are created by parseDXFInput.
        /// </summary>
        public DXFParserManaged(ArtTSDataBase dataSet, Form mdiParent)
		{
			m_pdataSet = dataSet;
			backgroundWorker = null;
            progressChanged = null;
            PolylineWithSplineCount = 0;
            PolylineWithSplineShowNotification = false;
             
			debugConnectedCounter = 0;
			debugNotConnectedCounter = 0;
			debugX = 0;
			debugY = 0;

			MdiParent = mdiParent;
            _ShowStatusText = MdiParent.GetType().GetMethod("ShowStatusText", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);

			m_pDXFReader = null;
		}

		/// <summary>
		/// Opens the file and parses it on a BackgroundWorker. Returns false only when the file
		/// cannot be opened. DoWork and the completion handler are detached before being added
		/// again, so a reused worker runs them once per call. Given layers become the dataset's import filter.
		/// </summary>
		public bool parseDXFInput(string dxfFileName, IDictionary<string, Layer> layersImported)
		{
			// A null argument keeps whatever filter the dataset already holds.
			if (layersImported != null)
			{
				m_pdataSet.LayersImported = layersImported;
			}
			try
			{
				// Only an IOException raised on opening is handled here; parsing happens later on
				// the worker.
				m_pDXFReader = new DxfReader(dxfFileName);
			}
			catch (Exception ex)
			{
				if (!(ex is IOException))
				{
					throw;
				}
				MessageBox.Show(ex.Message, "ToolShop");
				return false;
			}
		
			if (backgroundWorker == null)
			{
				backgroundWorker = new BackgroundWorker();
			}

			if (backgroundWorker != null)
			{
                backgroundWorker.DoWork -= new DoWorkEventHandler(BackGroundWorker_DoWork);
                backgroundWorker.DoWork += new DoWorkEventHandler(BackGroundWorker_DoWork);
				backgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(BackGroundWorker_RunWorkerCompleted);
				backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackGroundWorker_RunWorkerCompleted);
                // A handler added to ProgressChanged after this point reaches the worker only on
                // the next call, and removing one later does not detach it from the worker.
                if (progressChanged != null) { 
                    backgroundWorker.ProgressChanged -= progressChanged;
                    backgroundWorker.ProgressChanged += progressChanged;
                }
				// Required because DoWork calls ReportProgress, which throws when progress
				// reporting is off.
				backgroundWorker.WorkerReportsProgress = true;
				// RunWorkerAsync throws InvalidOperationException if the reused worker is still
				// busy with an earlier run.
				backgroundWorker.RunWorkerAsync();
			}
			// True means only that the run started; the outcome arrives through ParsingCompleted.
			return true;
		}

        /// <summary>
        /// Exports every top-level entity of the dataset, with each closed shape's holes and open
        /// contours written after it.
        /// </summary>
        public static void WriteToDXF(ArtTSDataBase m_pdataSet, string dxfFileName, bool append)
        {
            WriteToDXF(EntityExportList(m_pdataSet), dxfFileName, append);
        }

        /// <summary>
        /// Only the top-level entities are yielded: WriteObject writes a closed shape's holes and
        /// open contours after the shape's own segments.
        /// </summary>
        private static IEnumerable<Entity> EntityExportList(ArtTSDataBase m_pdataSet)
        {
            foreach (Entity e in m_pdataSet.Entities)
            {
                yield return e;
            }
        }

        /// <summary>
        /// The writer uses ASCII encoding, so characters outside that range are written as question
        /// marks. With append true, a complete opening, entity and closing sequence is added after
        /// the file's existing content instead of replacing it.
        /// </summary>
        public static void WriteToDXF(IEnumerable<Entity> data, string dxfFileName, bool append)
        {
            
            System.IO.StreamWriter sw = new System.IO.StreamWriter(dxfFileName, append, Encoding.ASCII);

            // Opening sequence written before any entity, built from the DXFEntity and DXFParser
            // constants.
            sw.WriteLine(DXFEntity.HeaderCODE);
            sw.WriteLine(DXFParser._SECTION);
            sw.WriteLine(DXFParser._SECTIONCODE);
            sw.WriteLine(DXFParser._ENTITIES);
            
            foreach (Entity e in data)
            {
                WriteObject(sw, e);
            }

            // Closing sequence: the end-of-section marker, then the end-of-file marker.
            sw.WriteLine(DXFEntity.HeaderCODE);
            sw.WriteLine(DXFEndSec.HEADERCODE);
            sw.WriteLine(DXFEntity.HeaderCODE);
            sw.WriteLine(DXFParser._EOF);

            sw.Close();
        }

        /// <summary>
        /// Handlers are kept in progressChanged and copied onto the worker by parseDXFInput.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged
        {
            add
            {
                progressChanged += value;
            }
            remove
            {
                progressChanged -= value;
            }
        }

        /// <summary>
        /// Walks reader.DxfEntities once, in file order, converting each supported entity on an
        /// imported layer. Coordinates are scaled to millimetres according to Globals.DXFFileUnits
        /// and mapped through the entity's extrusion normal when it is not along Z. Circles, closed
        /// polylines, ellipses, splines and text are added to the dataset at once. Lines, arcs and
        /// open polyline segments wait in dataBatch and are added together after the loop, so an
        /// exception leaves them out. The loop index is advanced inside INSERT and POLYLINE to
        /// consume the ATTRIB, VERTEX and SEQEND entities that follow.
        /// </summary>
        public void FillDataSet(DxfReader reader)
		{
			// Width of the text outlined last, written back by TrueTypeFont.GetTextOutLine through
			// its ref parameter.
			double mtextWidth = 0, textWidth = 0;
			double DXFFileUnitConversion = 1;
            PolylineWithSplineCount = 0;
            PolylineWithSplineShowNotification = false;
            BlockCount = 0;
            BlockNotification = false;
            FontMissingCount = 0;
            FontMissingNotification = false;
            FontErrorList.Clear();
            // Segments paired with their layer name, added to the dataset in one call after the
            // loop.
            List<KeyValuePair<DSegment2D, string>> dataBatch = new List<KeyValuePair<DSegment2D,string>>();

			try
			{
				// Example: with Inches, a coordinate of 2 becomes 50.8; an unknown name or an
				// empty setting leaves the factor at 1. Angles, bulges, ratios, spline knots and
				// weights are not scaled.
				if (Globals.DXFFileUnits != null && Globals.DXFFileUnits.Length > 0)
				{
					switch (Globals.DXFFileUnits)
					{
						case "Millimeters":
							DXFFileUnitConversion = 1;
							break;
						case "Centimeters":
							DXFFileUnitConversion = 10;
							break;
						case "Meters":
							DXFFileUnitConversion = 1000;
							break;
						case "Microinches":
							DXFFileUnitConversion = 0.0000254;
							break;
						case "Inches":
							DXFFileUnitConversion = 25.4;
							break;
						case "Feet":
							DXFFileUnitConversion = 304.8;
							break;
						default:
							DXFFileUnitConversion = 1.0;
							break;
					}
				}

				// Fetched once for the whole loop and searched for each text entity's style.
				List<DxfEntity> StyleTable = reader.DxfTablesOfType("STYLE");

				for (int a = 0; a < reader.DxfEntities.Count; a++)
				{
					DxfEntity e = reader.DxfEntities[a];
					string LayerName = e.ContainsKey("Layer") ? e["Layer"].ToString() : Globals.DefaultLayer;
					if (LayerName.Length < 1)
					{
						LayerName = Globals.DefaultLayer;
					}
					// This also sets the dataset's layer filter to null, so it stays null after
					// the import.
					if (Globals.IgnoreLayersOnImport)
					{
						LayerName = Globals.DefaultLayer;
						m_pdataSet.LayersImported = null;
					}

					// An entity is kept when there is no filter, when its layer is not in the
					// filter, or when the filter marks that layer for import; only a listed layer
					// with Import false is skipped.
					if (m_pdataSet.LayersImported == null || !m_pdataSet.LayersImported.ContainsKey(LayerName) || (m_pdataSet.LayersImported.ContainsKey(LayerName) && m_pdataSet.LayersImported[LayerName].Import))
					{
						bool Rotate = false;
						Vector3D Ax = new Vector3D(), Ay = new Vector3D(), Az = new Vector3D();
						// ExtrusionY and ExtrusionZ are read whenever ExtrusionX is present.
						if (e.ContainsKey("ExtrusionX"))
						{
							double extrusionX = (double)e["ExtrusionX"];
							double extrusionY = (double)e["ExtrusionY"];
							double extrusionZ = (double)e["ExtrusionZ"];
							// A normal of (0, 0, 1) or (0, 0, -1) leaves Rotate false, so such
							// entities keep their coordinates as read.
							if (extrusionX != 0 || extrusionY != 0 || Math.Abs(extrusionZ) != 1)
							{
								Rotate = true;
								GetUCSVectors(extrusionX, extrusionY, extrusionZ, out Ax, out Ay, out Az);
							}
						}

						// Entity types with no case here, including any VERTEX, ATTRIB or SEQEND
						// the outer loop reaches, add nothing.
						switch (e.Type.ToUpperInvariant())
						{
							case "INSERT":
								System.Collections.Generic.List<DxfEntity> insertedEntities = new System.Collections.Generic.List<DxfEntity>();
								// Attributes that follow the insert are stepped over, along with a
								// closing SEQEND, so the outer loop does not visit them. Only
								// inserts without this flag are counted in BlockCount.
								if (e.ContainsKey("VariableAttributesFollowFlag") && (int)e["VariableAttributesFollowFlag"] == 1)
								{
									while (a + 1 < reader.DxfEntities.Count && reader.DxfEntities[a + 1].Type.Equals("ATTRIB"))
									{
										insertedEntities.Add(reader.DxfEntities[++a]);
									}

									if (a + 1 < reader.DxfEntities.Count && reader.DxfEntities[a + 1].Type.Equals("SEQEND"))
									{
										a++;
									}
								}
                                else
                                {
                                    BlockCount++;
                                    if (!(BlockNotification))
                                    {
                                        BlockNotification = true;
                                    }
                                }
								break;
							case "LINE":
								double line_X1 = 0, line_X2 = 0, line_Y1 = 0, line_Y2 = 0, line_Z1 = 0, line_Z2 = 0;
							
								if (e.ContainsKey("X1"))
								{
									line_X1 = (double)e["X1"];
									line_X1 *= DXFFileUnitConversion;
								}
								if (e.ContainsKey("X2"))
								{
									line_X2 = (double)e["X2"];
									line_X2 *= DXFFileUnitConversion;
								}
								if (e.ContainsKey("Y1"))
								{
									line_Y1 = (double)e["Y1"];
									line_Y1 *= DXFFileUnitConversion;
								}
								if (e.ContainsKey("Y2"))
								{
									line_Y2 = (double)e["Y2"];
									line_Y2 *= DXFFileUnitConversion;
								}
								if (e.ContainsKey("Z1"))
								{
									line_Z1 = (double)e["Z1"];
									line_Z1 *= DXFFileUnitConversion;
								}
								if (e.ContainsKey("Z2"))
								{
									line_Z2 = (double)e["Z2"];
									line_Z2 *= DXFFileUnitConversion;
								}

								// Each end point is mapped as x*Ax + y*Ay + z*Az, from the
								// entity's own coordinate system to world coordinates.
								if (Rotate)
								{
									Vector3D temp = Ax.Times(line_X1);
									temp = temp.Plus(Ay.Times(line_Y1));
									Vector3D p1 = temp.Plus(Az.Times(line_Z1));

									temp = Ax.Times(line_X2);
									temp = temp.Plus(Ay.Times(line_Y2));
									Vector3D p2 = temp.Plus(Az.Times(line_Z2));

									line_X1 = p1.X;
									line_Y1 = p1.Y;
									line_Z1 = p1.Z;

									line_X2 = p2.X;
									line_Y2 = p2.Y;
									line_Z2 = p2.Z;
								}
							
								// With Force2DImport the Z values are dropped here, after the
								// mapping.
								DLine3D line = Globals.Force2DImport ? new DLine3D(new DPoint3D(line_X1, line_Y1, 0), new DPoint3D(line_X2, line_Y2, 0)) : new DLine3D(new DPoint3D(line_X1, line_Y1, line_Z1), new DPoint3D(line_X2, line_Y2, line_Z2));
								dataBatch.Add(new KeyValuePair<DSegment2D, string>(line, LayerName));
								break;
							case "CIRCLE":
								DPoint2D CircCentre = new DPoint2D();
								// A radius missing from the entity defaults to 1.
								double Circ_Radius = 1, Circ_zCoord = 0;

								if (e.ContainsKey("CentreX"))
								{
									CircCentre.X = (double)e["CentreX"];
									CircCentre.X = CircCentre.X * DXFFileUnitConversion;
								}
								if (e.ContainsKey("CentreY"))
								{
									CircCentre.Y = (double)e["CentreY"];
									CircCentre.Y = CircCentre.Y * DXFFileUnitConversion;
								}
								if (e.ContainsKey("CentreZ"))
								{
									Circ_zCoord = (double)e["CentreZ"];
									Circ_zCoord *= DXFFileUnitConversion;
								}
								if (e.ContainsKey("Radius"))
								{
									Circ_Radius = (double)e["Radius"];
									Circ_Radius *= DXFFileUnitConversion;
								}
							
								IList<DSegment2D> _vertices2 = new List<DSegment2D>();
								// The full circle is split into three arcs that meet at angle 0
								// and at plus and minus this constant, giving a contour that
								// closes on itself.
								_vertices2.Add(new DArc3D(CircCentre, Circ_Radius, 0, 2.0943951023931953, true, Circ_zCoord));
								_vertices2.Add(new DArc3D(CircCentre, Circ_Radius, 2.0943951023931953, -2.0943951023931953, true, Circ_zCoord));
								_vertices2.Add(new DArc3D(CircCentre, Circ_Radius, -2.0943951023931953, 0, true, Circ_zCoord));
							
								if (Rotate)
								{
									_vertices2 = ConvertSegments(_vertices2, Ax, Ay, Az);
								}

								if (Globals.Force2DImport)
								{
									foreach (DSegment2D item in _vertices2)
									{
										item.Z1 = 0;
										item.Z2 = 0;
									}
								}

								// A circle goes straight into the dataset as a closed shape, not
								// through dataBatch.
								ClosedShape circ = new ClosedShape(_vertices2);
								circ.Layer = LayerName;
								m_pdataSet.Add(circ);
								break;
							case "ARC":
								DPoint2D ArcCentre = new DPoint2D();
								double Arc_Radius = 1, Arc_zCoord = 0, Arc_startangle = 0, Arc_endangle = Math.PI;

								if (e.ContainsKey("CentreX"))
								{
									ArcCentre.X = (double)e["CentreX"];
									ArcCentre.X = ArcCentre.X * DXFFileUnitConversion;
								}
								if (e.ContainsKey("CentreY"))
								{
									ArcCentre.Y = (double)e["CentreY"];
									ArcCentre.Y = ArcCentre.Y * DXFFileUnitConversion;
								}
								// With Force2DImport the elevation is not read at all, and the Z
								// values are also cleared below.
								if (!Globals.Force2DImport && e.ContainsKey("CentreZ"))
								{
									Arc_zCoord = (double)e["CentreZ"];
									Arc_zCoord *= DXFFileUnitConversion;
								}
								if (e.ContainsKey("Radius"))
								{
									Arc_Radius = (double)e["Radius"];
									Arc_Radius *= DXFFileUnitConversion;
								}
								if (e.ContainsKey("StartAngleDegrees"))
								{
									Arc_startangle = (double)e["StartAngleDegrees"];
								}
								if (e.ContainsKey("EndAngleDegrees"))
								{
									Arc_endangle = (double)e["EndAngleDegrees"];
								}
							
								IList<DSegment2D> _vertices = new List<DSegment2D>();
								// DXF gives arc angles in degrees, and they are converted to
								// radians here. Example: 90 and 180 become π/2 and π.
								_vertices.Add(new DArc3D(ArcCentre, Arc_Radius, Arc_startangle / 180.0 * Math.PI, Arc_endangle / 180.0 * Math.PI, true, Arc_zCoord));

								if (Rotate)
								{
									_vertices = ConvertSegments(_vertices, Ax, Ay, Az);
								}

								if (Globals.Force2DImport)
								{
									foreach (DSegment2D item in _vertices)
									{
										item.Z1 = 0;
										item.Z2 = 0;
									}
								}

								// A single arc, or the chords ConvertSegments made from it, joins
								// the batch as loose segments.
								foreach (DSegment2D item in _vertices)
								{
									dataBatch.Add(new KeyValuePair<DSegment2D, string>(item, LayerName));
								}
								break;
						
							case "POLYLINE":
								IList<DSegment2D> segs = new List<DSegment2D>();

								// Bit 1 of the flag marks a closed polyline.
								bool closed = e.ContainsKey("Flag") ? ((int)e["Flag"] & 1) == 1 : false;

								if (e.ContainsKey("Flag") && ((int)e["Flag"] & 4) == 4) // Contains one or more spline vertices
								{
                                    PolylineWithSplineCount++;
                                    if (!(PolylineWithSplineShowNotification))
                                    {
                                        PolylineWithSplineShowNotification = true;
                                    } 
                                    // This break comes before the VERTEX entities are consumed, so
                                    // the outer loop visits them next and, finding no case for
                                    // them, adds nothing.
                                    break;
								}

								System.Collections.Generic.List<DxfEntity> polyVertex = new System.Collections.Generic.List<DxfEntity>();
								// Consumes the VERTEX entities that follow, then the SEQEND after
								// them, advancing the shared index a.
								while (a + 1 < reader.DxfEntities.Count && reader.DxfEntities[a + 1].Type.Equals("VERTEX"))
								{
									polyVertex.Add(reader.DxfEntities[++a]);
								}

								if (a + 1 < reader.DxfEntities.Count && reader.DxfEntities[a + 1].Type.Equals("SEQEND"))
								{
									a++;
								}

								// Fewer than two vertices make no segment, so the entity is
								// dropped.
								if (polyVertex.Count < 2)
								{
									break;
								}

								double xs = polyVertex[0].ContainsKey("X") ? (double)polyVertex[0]["X"] : 0;
								double ys = polyVertex[0].ContainsKey("Y") ? (double)polyVertex[0]["Y"] : 0;
								double z = polyVertex[0].ContainsKey("Z") ? (double)polyVertex[0]["Z"] : 0;
								// A vertex's bulge shapes the segment that starts at that vertex,
								// so it is held for the next iteration.
								double bulge = polyVertex[0].ContainsKey("Bulge") ? (double)polyVertex[0]["Bulge"] : 0;

								xs *= DXFFileUnitConversion;
								ys *= DXFFileUnitConversion;
								z *= DXFFileUnitConversion;

								double x1s = xs;
								double y1s = ys;
								double z1s = z;

								double xe = xs;
								double ye = ys;
								double ze = z;

								for (int b = 1; b < polyVertex.Count; b++)
								{
									xe = polyVertex[b].ContainsKey("X") ? (double)polyVertex[b]["X"] : 0;
									ye = polyVertex[b].ContainsKey("Y") ? (double)polyVertex[b]["Y"] : 0;
									ze = polyVertex[b].ContainsKey("Z") ? (double)polyVertex[b]["Z"] : 0;
									xe *= DXFFileUnitConversion;
									ye *= DXFFileUnitConversion;
									ze *= DXFFileUnitConversion;

									double l_x = xe - xs;
									double l_y = ye - ys;
									double l = Math.Sqrt(l_x * l_x + l_y * l_y);

									// The absolute bulge times the chord length is twice the arc's
									// height above its chord; below ArcCleanupTolerance the
									// segment is taken as straight. Example: a bulge of 0.001 on a
									// chord of 10 gives 0.01, which becomes a line if the
									// tolerance is larger.
									if (Math.Abs(bulge) * l < Globals.ArcCleanupTolerance)
									{
										segs.Add(new DLine3D(xs, ys, z,
										                     xe, ye, ze));
									}
									else
									{
										segs.Add(new DArc3D(new DPoint2D(xs, ys),
											new DPoint2D(xe, ye), bulge, ze));
									}
								
									xs = xe;
									ys = ye;
									z = ze;
									// Read after the segment is built, ready for the segment that
									// starts at this vertex.
									bulge = polyVertex[b].ContainsKey("Bulge") ? (double)polyVertex[b]["Bulge"] : 0;
								}

								// The closing segment runs from the last vertex back to the first,
								// using the last vertex's bulge.
								if (closed)
								{
									double last_l_x = x1s - xs;
									double last_l_y = y1s - ys;
									double last_l = Math.Sqrt(last_l_x * last_l_x + last_l_y * last_l_y);

									if (Math.Abs(bulge) * last_l < Globals.ArcCleanupTolerance)
									{
										segs.Add(new DLine3D(xs, ys, z, x1s, y1s, z1s));
									}
									else
									{
										segs.Add(new DArc3D(new DPoint2D(xs, ys), new DPoint2D(x1s, y1s), bulge, z1s));
									}
								}

								if (Rotate)
								{
									segs = ConvertSegments(segs, Ax, Ay, Az);
								}

								if (Globals.Force2DImport)
								{
									foreach (DSegment2D item in segs)
									{
										item.Z1 = 0;
										item.Z2 = 0;
									}
								}

								// A closed polyline becomes one ClosedShape; an open one adds its
								// segments to the batch.
								if (closed)
								{
									ClosedShape shape = new ClosedShape(segs);
									shape.Layer = LayerName;
									m_pdataSet.Add(shape);
								}
								else
								{
									foreach (DSegment2D item in segs)
									{
										dataBatch.Add(new KeyValuePair<DSegment2D, string>(item, LayerName));
									}
								}
								break;
						
							//For LW Polylines
							case "LWPOLYLINE":
								IList<DSegment2D> lwSegs = new List<DSegment2D>();
								bool lwclosed = e.ContainsKey("Flag") ? ((int)e["Flag"] & 1) == 1 : false;
							
								//For LW Polylines with Spline Vertices, we would get the fit/control points instead of the actual spline
								//vertices in order to allow basic outlining of the spline.
								List<double> lwX = new List<double>();
								List<double> lwY = new List<double>();
								List<double> lwBulge = new List<double>();
								// Vertices are rebuilt from the raw group codes in file order. A
								// 10 is accepted only when the previous vertex already has its Y,
								// and before it is added a missing bulge for the previous vertex
								// is filled with 0. A 20 is accepted only after exactly one
								// unmatched X, and a 42 only while the latest vertex has no bulge
								// yet. Values that fail to parse are skipped.
								foreach (KeyValuePair<int, string> entry in e.Unknowns)
								{
									switch (entry.Key)
									{
										case 10://Vertex X-coord
											if (lwX.Count != lwY.Count) break;
											if (lwBulge.Count < lwX.Count) lwBulge.Add(0);

											try {
												double vertex_X = Double.Parse(entry.Value, CultureInfo.InvariantCulture);
												vertex_X = vertex_X * DXFFileUnitConversion;
												lwX.Add(vertex_X);
											} catch (FormatException) { break; }
											break;
										case 20://Vertex Y-coord
											if (lwX.Count != (lwY.Count + 1)) break;

											try {
												double vertex_Y = Double.Parse(entry.Value, CultureInfo.InvariantCulture);
												vertex_Y = vertex_Y * DXFFileUnitConversion;
												lwY.Add(vertex_Y);
											} catch (FormatException) { break; }

											break;
										case 42://Vertex Bulge
											if (lwX.Count != (lwBulge.Count + 1)) break;
											try {
												lwBulge.Add(Double.Parse(entry.Value, CultureInfo.InvariantCulture));
											} catch (FormatException) { break; }

											break;
									}
								}
								// Example: codes 10, 20, 42=0.5, 10, 20 give two vertices with
								// bulges 0.5 and, added here, 0.
								if ((lwBulge.Count + 1) == lwX.Count)
									lwBulge.Add(0);
							
								// Mismatched lists or fewer than two vertices drop the entity.
								if (lwX.Count != lwY.Count 
									|| lwX.Count != lwBulge.Count
										|| lwX.Count < 2)//One vertex or less
									break;
							
								double lwx_s = lwX[0];
								double lwy_s = lwY[0];
								double lwx_e = lwx_s;
								double lwy_e = lwy_s;
								double lwbulge = lwBulge[0];
								// LWPOLYLINE vertices carry no Z, so every segment sits at the
								// scaled Elevation.
								double Elevation = e.ContainsKey("Elevation") ? (double)e["Elevation"] : 0;
								Elevation *= DXFFileUnitConversion;

								for (int b = 1; b < lwX.Count; b++)
								{
									lwx_e = lwX[b];
									lwy_e = lwY[b];

									double l_x = lwx_e - lwx_s;
									double l_y = lwy_e - lwy_s;
									double l = Math.Sqrt(l_x * l_x + l_y * l_y);


									// Same straight-or-arc test as for POLYLINE, based on twice
									// the arc's height above the chord.
									if (Math.Abs(lwbulge) * l < Globals.ArcCleanupTolerance)
									{
										lwSegs.Add(new DLine3D(lwx_s, lwy_s, Elevation,
										                       lwx_e, lwy_e, Elevation));
									}
									else
									{
										lwSegs.Add(new DArc3D(new DPoint2D(lwx_s, lwy_s),
											new DPoint2D(lwx_e, lwy_e), lwbulge, Elevation));
									}
									lwx_s = lwx_e;
									lwy_s = lwy_e;
									// The bulge of vertex b belongs to the segment that starts at
									// b.
									lwbulge = lwBulge[b];
								}
							
								// The closing segment joins the last vertex to the first, using
								// the last vertex's bulge.
								if (lwclosed == true)
								{
									lwx_e = lwX[0];
									lwy_e = lwY[0];

									double last_l_x = lwx_e - lwx_s;
									double last_l_y = lwy_e - lwy_s;
									double l = Math.Sqrt(last_l_x * last_l_x + last_l_y * last_l_y);

									if (Math.Abs(lwbulge) * l < Globals.ArcCleanupTolerance)
									{
										lwSegs.Add(new DLine3D(lwx_s, lwy_s, Elevation,
										                       lwx_e, lwy_e, Elevation));
									}
									else
									{
										lwSegs.Add(new DArc3D(new DPoint2D(lwx_s, lwy_s),
											new DPoint2D(lwx_e, lwy_e), lwbulge, Elevation));
									}
								}

								if (Rotate)
								{
									lwSegs = ConvertSegments(lwSegs, Ax, Ay, Az);
								}

								if (Globals.Force2DImport)
								{
									foreach (DSegment2D item in lwSegs)
									{
										item.Z1 = 0;
										item.Z2 = 0;
									}
								}

								if (lwclosed == true)
								{
									ClosedShape shape = new ClosedShape(lwSegs);
									shape.Layer = LayerName;
									m_pdataSet.Add(shape);
								}
								else
								{
									foreach (DSegment2D item in lwSegs)
									{
										dataBatch.Add(new KeyValuePair<DSegment2D, string>(item, LayerName));
									}
								}
								break;
						
							case "TEXT":
							case "MTEXT":
								bool isMText = false;
							
								if (e.Type.ToUpperInvariant().Equals("MTEXT"))
								{
									isMText = true;
								}
							
								double text_X = 0, text_Y = 0, text_Z = 0, text_rotation = 0, text_WidthRatio = 1, text_oblique = 0, text_height = 0, text_x = 0, text_y = 0, text_z = 0;
								string text = "", textStyleName = "", filename = "", fontDescription = "";
								FontStyle fontstyles = FontStyle.Regular;

								List<DSegment2D> points = new List<DSegment2D>();
								bool alignmentPointExists = false;

								if (e.ContainsKey("X"))
								{
									text_X = (double)e["X"];
									text_X *= DXFFileUnitConversion;
								}
								if (e.ContainsKey("Y"))
								{
									text_Y = (double)e["Y"];
									text_Y *= DXFFileUnitConversion;
								}
								if (e.ContainsKey("Z"))
								{
									text_Z = (double)e["Z"];
									text_Z *= DXFFileUnitConversion;
								}
								if (e.ContainsKey("RelativeXScale"))
								{
									text_WidthRatio = (double)e["RelativeXScale"];
								}
								if (e.ContainsKey("TextStyleName"))
								{
									textStyleName = (string)e["TextStyleName"];
								}
								if (e.ContainsKey("RotationalAngle"))
								{
									text_rotation = (double)e["RotationalAngle"];
								}
								if (e.ContainsKey("ObliqueAngle"))
								{
									text_oblique = (double)e["ObliqueAngle"];
								}
								if (e.ContainsKey("Height"))
								{
									text_height = (double)e["Height"];
									text_height *= DXFFileUnitConversion;
								}
								if (e.ContainsKey("AlignmentPointX"))
								{
									text_x = (double)e["AlignmentPointX"];
									text_x *= DXFFileUnitConversion;
									alignmentPointExists = true;
								}
								if (e.ContainsKey("AlignmentPointY"))
								{
									text_y = (double)e["AlignmentPointY"];
									text_y *= DXFFileUnitConversion;
									alignmentPointExists = true;
								}
								if (e.ContainsKey("AlignmentPointZ"))
								{
									text_z = (double)e["AlignmentPointZ"];
									text_z *= DXFFileUnitConversion;
									alignmentPointExists = true;
								}
								if (e.ContainsKey("LineSpacingFactor"))
								{
									double text_lineSpacingFactor = (double)e["LineSpacingFactor"];
								}

								// An entity with no style name uses the STANDARD style.
								if (textStyleName.Length < 1)
								{
									textStyleName = "STANDARD";
								}

								DxfEntity StyleToUse = reader.GetStyleTable(StyleTable, textStyleName);

								// When no style matches, fontDescription stays empty for the
								// outline call.
								if (StyleToUse != null)
								{
									// A style with an empty font file name but non-empty extended
									// string data falls back to ARIAL.TTF; if the name is still
									// empty, the STANDARD style's font file is used.
									if (StyleToUse.ContainsKey("PrimaryFontFilename"))
									{
										filename = (string)StyleToUse["PrimaryFontFilename"];
										if ((filename == null || filename.Length == 0) && StyleToUse.ContainsKey("ExtendedData_String"))
										{
											if (((string)StyleToUse["ExtendedData_String"]).Length > 0)
											{
												filename = "ARIAL.TTF";
											}
										}
									}
									if (filename == null || filename.Length == 0)
									{
										filename = (string)reader.GetStyleTable(StyleTable, "STANDARD")["PrimaryFontFilename"];
									}
								
									// TrueType styles take the font description from the extended
									// string data, and italic and bold from the two flag bits
									// tested below. Any other font keeps its file name as the
									// description, with .SHX appended when the name has no
									// extension.
									string extension = Path.GetExtension(filename);
									if (extension.ToUpperInvariant() == ".TTF")
									{
										if (StyleToUse.ContainsKey("ExtendedData_String"))
										{
											fontDescription = (string)StyleToUse["ExtendedData_String"];
										}
										if (StyleToUse.ContainsKey("ExtendedData_Long"))
										{
											int extendedData_long = (int)StyleToUse["ExtendedData_Long"];
											if ((extendedData_long & 16777216) == 16777216)
											{
												fontstyles = fontstyles | FontStyle.Italic;
											}
											if ((extendedData_long & 33554432) == 33554432)
											{
												fontstyles = fontstyles | FontStyle.Bold;
											}
										}
									}
									else
									{
										if (extension.Length < 1)
										{
											filename = filename + ".SHX";
										}
										fontDescription = filename;
									}
								}

								if (isMText)
								{
									Vector2D _tangentVector = new Vector2D();
									Vector2D _normalVector = new Vector2D();
									// With an alignment point, its direction sets the text
									// direction: rotation in degrees comes from the normalised
									// vector, and the normal, turned by -90 degrees, is the
									// direction in which new paragraphs move.
									if (alignmentPointExists)
									{
										Vector2D temp = new Vector2D(text_x, text_y);
										_tangentVector = temp.Normalized();
										text_rotation = _tangentVector.Direction * 180.0 / Math.PI;
										temp = new Vector2D(text_x, text_y);
										temp = temp.RotateNeg90();
										_normalVector = temp.Normalized();
									}
									else
									{
										text_rotation = 0;
										Vector2D temp = new Vector2D(0);
										_tangentVector = temp.Normalized();
										_normalVector = new Vector2D(-Math.PI / 2.0);
									}

									string inputText = "";
									int textIndex = 0;
									bool hangingUnderlineIndents = false;
									// Joins AdditionalText[0], [1] and so on in order, stops at
									// the first missing index, and appends Text last. Example:
									// with two additional parts the result is part 0, then part 1,
									// then Text.
									while (true)
									{
										string key = "AdditionalText[" + textIndex + "]";
										bool done = e.ContainsKey(key);
										if (!done)
										{
											key = "Text";
										}
										if (e.ContainsKey(key))
										{
											inputText = inputText + (string)e[key];
										}
										if (!done)
										{
											break;
										}
										textIndex++;
									}										
// mtext adds the last line with no carriage return
inputText += "     ";

                                    char[] textChars = inputText.ToCharArray();

									// _lineOriginVector is the start of the current paragraph;
									// _lineOriginVectorOld is where the next text run starts,
									// advanced by the width of each run.
									Vector2D _lineOriginVector = new Vector2D(text_X, text_Y);
									Vector2D _lineOriginVectorOld = new Vector2D(text_X, text_Y);
									// Scans the MTEXT string once. Format codes change
									// fontDescription and fontstyles, and the text running from a
									// ';', or from the start of unbraced text, to the next
									// backslash or brace becomes one outlined run.
									// hangingUnderlineIndents is true while the scan is inside
									// such a run.
									for (int i = 0; i < textChars.Length; i++)
									{
										if (i == 0 && textChars[i] != '{' && textChars[i] != '\\')
										{
											hangingUnderlineIndents = true;
										}
										else if (textChars[i] == '{')
										{
											hangingUnderlineIndents = false;
										}
										if (textChars[i] == '}')
										{
											hangingUnderlineIndents = false;
										}
										// A \f code resets the style to Regular and takes the font
										// name up to '|' when the name starts with '@', otherwise
										// up to the first ';' or '|'; i then points at that
										// delimiter.
										if (textChars[i] == '\\' && textChars[i + 1] == 'f')
										{
											fontstyles = FontStyle.Regular;
											int fi = 0;
											if (textChars[i + 2] == '@')
											{
												i += 3;
												fi = inputText.IndexOf("|", i);
											}
											else
											{
												i += 2;
												char[] c = { ';', '|' };
												fi = inputText.IndexOfAny(c, i);
											}
											fontDescription = inputText.Substring(i, fi - i);
											i = fi;
										}
										// |b1 adds bold and |i1 adds italic; any other digit adds
										// nothing. After |i the scan jumps to the next ';', where
										// a run begins.
										if (textChars[i] == '|' && textChars[i + 1] == 'b')
										{
											i += 2;
											if (textChars[i] == '1')
											{
												fontstyles = fontstyles | FontStyle.Bold;
											}
											i++;
										}
										if (textChars[i] == '|' && textChars[i + 1] == 'i')
										{
											i += 2;
											if (textChars[i] == '1')
											{
												fontstyles = fontstyles | FontStyle.Italic;
											}
											i++;
											i = inputText.IndexOf(";", i);
										}
										// \P starts a new paragraph: both origins move along the
										// normal by 1.66 times the text height.
										if (textChars[i] == '\\' && textChars[i + 1] == 'P')
										{
											_lineOriginVector = _lineOriginVector.Plus(_normalVector.Times(text_height * 1.66));
											_lineOriginVectorOld = _lineOriginVector;
											i += 2;
										}
										// \H codes are stepped over up to their ';', and the text
										// height is left unchanged.
										if (textChars[i] == '\\' && textChars[i + 1] == 'H')
										{
											i += 2;
											int x = inputText.IndexOf("x", i);
											int y = inputText.IndexOf(";", i);
											int heightEnd = x != -1 ? x : y;
											inputText.Substring(i, heightEnd - i);
											i = inputText.IndexOf(";", i);
										}
										// \L turns underline on and \l turns it off.
										if (textChars[i] == '\\')
										{
											if (textChars[i + 1] == 'L' || textChars[i + 1] == 'l')
											{
												if (textChars[i + 1] == 'L')
												{
													fontstyles = fontstyles | FontStyle.Underline;
												}
												else if ((fontstyles & FontStyle.Underline) == FontStyle.Underline)
												{
													fontstyles = fontstyles ^ FontStyle.Underline;
												}
												i += 2;
											}
										}
										if (textChars[i] == '}')
										{
											hangingUnderlineIndents = false; // stop to avoid reading terminated text
										}
										// A ';' ends a format code and begins a run; a run also
										// continues while hangingUnderlineIndents is set.
										if (textChars[i] == ';' || hangingUnderlineIndents)
										{
											if (textChars[i] == ';') 
											{
												// start to avoid break formatting char strings
												hangingUnderlineIndents = true;
												i++;
											}
											// Stepping back one place lets the loop's increment
											// return to this backslash, so the next iteration
											// handles an \L or \l code, and in the same way a \P
											// or \H code below, with the checks above.
											if (textChars[i] == '\\')
											{
												if (textChars[i + 1] == 'L' || textChars[i + 1] == 'l')
												{
													i--;
													continue;
												}
											}
											if (textChars[i] == '\\' && textChars[i + 1] == 'P')
											{
												i--;
											}
											else if (textChars[i] == '\\' && textChars[i + 1] == 'H')
											{
												i--;
											}
											else
											{
												// The run ends at the next backslash or brace, or at
												// the end of the string.
												int x = 0;
												char[] c = { '\\', '}', '{' };
												x = inputText.IndexOfAny(c, i);
												if (x == -1)
												{
													x = textChars.Length;
												}
												text = inputText.Substring(i, x - i);
												string mayBeUpdatedFontDescription = "";
												// Outlines the run at the current run origin and
												// returns its width in mtextWidth; the origin then
												// moves along the tangent by that width, so the next
												// run starts where this one ends.
												points = TrueTypeFont.GetTextOutLine(text, fontDescription, fontstyles, _lineOriginVectorOld.X, _lineOriginVectorOld.Y, 0, text_rotation, text_height, ref mayBeUpdatedFontDescription, ref mtextWidth);
												if (points.Count > 0)
												{
													// A font description returned by the outline call
													// replaces the current one for this run and later
													// runs.
													if (mayBeUpdatedFontDescription.Length > 0) fontDescription = mayBeUpdatedFontDescription;
													SimpleText mtextvect = new SimpleText(text, fontDescription, fontstyles, LayerName, points, text_rotation, text_oblique, text_WidthRatio, text_height, mtextWidth, new DPoint2D(_lineOriginVectorOld.X, _lineOriginVectorOld.Y));
													m_pdataSet.Add(mtextvect);
													_lineOriginVectorOld = _lineOriginVectorOld.Plus(_tangentVector.Times(mtextWidth));
												}
												else
												{
													// An empty outline is recorded as a missing font
													// unless the run is blank, such as the padding added
													// above.
													NoteMissingFont(text, fontDescription);
												}
												// Set one place before the delimiter, so the loop's
												// increment lands on it.
												i = x - 1;
											}
										}
									}
								}
								else
								{
									// Plain TEXT is outlined once at its insertion point, with the
									// width ratio passed to the outline call.
									if (e.ContainsKey("Text"))
									{
										text = (string)e["Text"];
									}

									string mayupdatedfont = "";
									points = TrueTypeFont.GetTextOutLine(text, fontDescription, fontstyles, text_X, text_Y, text_Z, text_WidthRatio, text_rotation, text_height, ref mayupdatedfont, ref textWidth);
									
									// An empty outline means the font could not be read, so the
									// text is recorded and skipped.
									if (points.Count <= 0)
									{
										NoteMissingFont(text, fontDescription);
										break;
									}

									if (mayupdatedfont.Length > 0) fontDescription = mayupdatedfont;
								
									SimpleText vect = new SimpleText(text, fontDescription, fontstyles, LayerName, points, text_rotation, text_oblique, text_WidthRatio, text_height, textWidth, new DPoint2D(text_X, text_Y));
									m_pdataSet.Add(vect);
								}
							
								break;

							case "ELLIPSE":
								IList<DSegment2D> _vertices3 = new List<DSegment2D>();
							
								// Every ellipse field is read without a presence check, so the
								// entity must carry each one. The parameters are angles in radians
								// on the unrotated ellipse.
								double start_parameter = (double)e["StartParameter"];
								double end_parameter = (double)e["EndParameter"];
								double centre_x = (double)e["CentreX"];
								double centre_y = (double)e["CentreY"];
								double centre_z = (double)e["CentreZ"];
							
								centre_x *= DXFFileUnitConversion;
								centre_y *= DXFFileUnitConversion;
								centre_z *= DXFFileUnitConversion;
							
								double vect_major_axis_x = (double)e["MajorAxisX"];
								double vect_major_axis_y = (double)e["MajorAxisY"];
								double vect_major_axis_z = (double)e["MajorAxisZ"];
							
								vect_major_axis_x *= DXFFileUnitConversion;
								vect_major_axis_y *= DXFFileUnitConversion;
								vect_major_axis_z *= DXFFileUnitConversion;
							
								double axis_ratio = (double)e["AxesRatio"];
							
								// Rotation is the direction of the major axis in the XY plane. The
								// axis's full 3D length is the major radius, and the minor radius
								// is that length times AxesRatio.
								double rotation = Math.Atan2(vect_major_axis_y,vect_major_axis_x);
							
								double cosRot = Math.Cos(rotation);
								double sinRot = Math.Sin(rotation);
							
								double radiusLength = Math.Sqrt(vect_major_axis_x * vect_major_axis_x + vect_major_axis_y * vect_major_axis_y + vect_major_axis_z * vect_major_axis_z);
								double radiusLength2 = radiusLength * axis_ratio;
							
								double largerRadius = Math.Max(radiusLength, radiusLength2);

							
								// A chord spanning angle t on radius R departs from the curve by
								// R(1 - cos(t/2)). This step chooses t so that the departure is a
								// tenth of CleanUpTolerance on the larger radius, then shrinks t
								// so that a quarter turn holds a whole number of steps. Example: a
								// value of 0.0005 for tol/R/10 gives t ≈ 0.0632, and π/2 / 0.0632
								// ≈ 24.85 rounds up to 25 steps of ≈ 0.0628.
								double increments = 2 * Math.Acos(1.0 - (Globals.CleanUpTolerance/largerRadius / 10.0));
								increments = (Math.PI/2.0) / Math.Ceiling((Math.PI/2.0)/increments);
							
								// A start parameter above the end means the arc passes angle 0:
								// points are laid from the start up to 2π, then from the first
								// step after 0 up to the end.
								if (start_parameter > end_parameter)
								{
									DPoint3D endpoint = new DPoint3D(centre_x+radiusLength*Math.Cos(start_parameter)* cosRot-radiusLength2*Math.Sin(start_parameter)*sinRot,
										centre_y+radiusLength*Math.Cos(start_parameter)* sinRot+radiusLength2*Math.Sin(start_parameter)*cosRot,
										centre_z);
								
									double first_angle;
									// When the start lies within one step of 2π, a single chord
									// joins it to the point at angle 0.
									if ((2.0 * Math.PI-start_parameter) <= increments)
									{
										_vertices3.Add(new DLine3D(endpoint, 
										                           new DPoint3D( centre_x + radiusLength * cosRot   , 
										                                        centre_y + radiusLength * sinRot, 
										                                        centre_z)));
										endpoint = _vertices3[0].P23D;
									}
									else
									{
										// First grid angle at or after the start; a short chord
										// reaches it first, so later points fall on the step grid.
										first_angle = Math.Ceiling(start_parameter/increments) * increments;
									
										if (start_parameter < first_angle)
										{
											_vertices3.Add(new DLine3D(endpoint,
												new DPoint3D(centre_x+radiusLength*Math.Cos(first_angle)* cosRot-radiusLength2*Math.Sin(first_angle)*sinRot,
													centre_y+radiusLength*Math.Cos(first_angle)* sinRot+radiusLength2*Math.Sin(first_angle)*cosRot,
													centre_z)));
											endpoint = _vertices3[0].P23D;
										}
										first_angle += increments;
									
										while (first_angle < (2.0 * Math.PI))
										{
											DPoint3D vertsend = new DPoint3D(centre_x+radiusLength*Math.Cos(first_angle)* cosRot-radiusLength2*Math.Sin(first_angle)*sinRot,
												centre_y+radiusLength*Math.Cos(first_angle)* sinRot+radiusLength2*Math.Sin(first_angle)*cosRot,
												centre_z);

											_vertices3.Add(new DLine3D(endpoint, vertsend));
											endpoint = vertsend;
											first_angle = first_angle + increments;
										}
									}
								
									first_angle = increments;
								
									while (first_angle < end_parameter)
									{
										DPoint3D vertsend = new DPoint3D(centre_x+radiusLength*Math.Cos(first_angle)* cosRot-radiusLength2*Math.Sin(first_angle)*sinRot,
											centre_y+radiusLength*Math.Cos(first_angle)* sinRot+radiusLength2*Math.Sin(first_angle)*cosRot,
											centre_z);
										_vertices3.Add(new DLine3D(endpoint, vertsend));
										endpoint = vertsend;
										first_angle = first_angle + increments;
									}

									// A first_angle past the end adds a last chord to the exact
									// end point.
									if (first_angle > end_parameter)
									{
										_vertices3.Add(new DLine3D(endpoint, 
											new DPoint3D( centre_x+radiusLength*Math.Cos(end_parameter)* cosRot-radiusLength2*Math.Sin(end_parameter)*sinRot, 
												centre_y + radiusLength * Math.Cos(end_parameter) * sinRot + radiusLength2 * Math.Sin(end_parameter) * cosRot,
												centre_z)));
									}						
								}
								else
								{
									// One chord if the span fits in a single step; otherwise a
									// short chord to the grid, the grid points, then a last chord
									// to the exact end.
									DPoint3D endpoint = new DPoint3D( centre_x + radiusLength * Math.Cos(start_parameter) *  cosRot - radiusLength2 * Math.Sin(start_parameter) * sinRot, 
									                                 centre_y + radiusLength * Math.Cos(start_parameter) * sinRot + radiusLength2 * Math.Sin(start_parameter) * cosRot, 
									                                 centre_z);
								
									if ((end_parameter - start_parameter) <= increments)
									{
										_vertices3.Add(new DLine3D(endpoint, 
											new DPoint3D(centre_x+radiusLength*Math.Cos(end_parameter)* cosRot-radiusLength2*Math.Sin(end_parameter)*sinRot,
												centre_y+radiusLength*Math.Cos(end_parameter)* sinRot+radiusLength2*Math.Sin(end_parameter)*cosRot,
												centre_z)));
									}
									else
									{
										double first_angle = Math.Ceiling(start_parameter/increments) * increments;
									
										if (start_parameter < first_angle)
										{
											DPoint3D vertsend = new DPoint3D(centre_x+radiusLength*Math.Cos(first_angle)* cosRot-radiusLength2*Math.Sin(first_angle)*sinRot,
												centre_y+radiusLength*Math.Cos(first_angle)* sinRot+radiusLength2*Math.Sin(first_angle)*cosRot,
												centre_z);
											_vertices3.Add(new DLine3D(endpoint, vertsend));
											endpoint = vertsend;
										}
																
										first_angle += increments;

										while (first_angle < end_parameter)
										{
											DPoint3D vertsend = new DPoint3D(centre_x+radiusLength*Math.Cos(first_angle)* cosRot-radiusLength2*Math.Sin(first_angle)*sinRot,
												centre_y+radiusLength*Math.Cos(first_angle)* sinRot+radiusLength2*Math.Sin(first_angle)*cosRot,
												centre_z);
											_vertices3.Add(new DLine3D(endpoint, vertsend));
											endpoint = vertsend;
											first_angle += increments;
										}

										// A first_angle past the end adds a last chord to the
										// exact end point.
										if (first_angle > end_parameter)
										{
											_vertices3.Add(new DLine3D(endpoint, 
												new DPoint3D(centre_x + radiusLength * Math.Cos(end_parameter) * cosRot -radiusLength2 * Math.Sin(end_parameter) * sinRot, 
													centre_y + radiusLength * Math.Cos(end_parameter) * sinRot + radiusLength2 * Math.Sin(end_parameter) * cosRot,
													centre_z)));
										}
									
									}
								}
							
								if (_vertices3.Count <= 0)
								{
									break;
								}
							
								if (Rotate)
								{
									_vertices3 = ConvertSegments(_vertices3, Ax, Ay, Az);
								}

								if (Globals.Force2DImport)
								{
									foreach (DSegment2D item in _vertices3)
									{
										item.Z1 = 0;
										item.Z2 = 0;
									}
								}
								
								// A full ellipse ends where it starts, within PrecisionTolerance,
								// and becomes a closed shape; a partial one becomes an open
								// contour. Neither goes through dataBatch.
								if (_vertices3[0].P1.IsWithinDistance(_vertices3[_vertices3.Count - 1].P2, Methods.PrecisionTolerance))
								{
									ClosedShape shape = new ClosedShape(_vertices3);
									shape.Layer = LayerName;
									m_pdataSet.Add(shape);
								}
								else
								{
									OpenContour ocontour = new OpenContour();
									foreach (DSegment2D seg in _vertices3)
									{
										ocontour.RawSegments.Add(seg);
									}
									ocontour.Layer = LayerName;
									m_pdataSet.Add(ocontour);
								}
							
								break;	
									
							case "SPLINE":
								List<double> splineKnotValues = new List<double>();
								List<double> splineControlPointCoordsX = new List<double>();
								List<double> splineControlPointCoordsY = new List<double>();
								List<double> splineControlPointCoordsZ = new List<double>();
								List<double> splineWeightingValues = new List<double>();
								List<double> splineFitPointCoordsX = new List<double>();
								List<double> splineFitPointCoordsY = new List<double>();
								List<double> splineFitPointCoordsZ = new List<double>();

								// Group codes are read from the raw list in file order, and each
								// list grows by one for every matching code.
								for (int i = 0; i < e.Unknowns.Count; i++)
								{
									int code = e.Unknowns[i].Key;
									switch (code)
									{
										//SPLINE KNOT VALUES
										case 40: //Spline knot values
											// Values are parsed with the invariant culture, since
											// DXF always writes a dot as the decimal separator.
											splineKnotValues.Add(Double.Parse(e.Unknowns[i].Value, CultureInfo.InvariantCulture));
											break;
										//CONTROL POINT COORDINATES
										case 10://Control point X coordinates
											double xvalue1;
											xvalue1 = Double.Parse(e.Unknowns[i].Value, CultureInfo.InvariantCulture);
											xvalue1 = xvalue1*DXFFileUnitConversion;
											splineControlPointCoordsX.Add(xvalue1);
											break;
										case 20://Control point Y coordinates
											double yvalue1;
											yvalue1 = Double.Parse(e.Unknowns[i].Value, CultureInfo.InvariantCulture);
											yvalue1 = yvalue1*DXFFileUnitConversion;
											splineControlPointCoordsY.Add(yvalue1);
											break;
										case 30://Control point Z coordinates
											// Pads Z with 0 so that this value lands at the index
											// of the latest X. Example: after three X values and
											// no Z, two zeros are added and this Z becomes the
											// third.
											while (splineControlPointCoordsZ.Count < splineControlPointCoordsX.Count - 1)
												splineControlPointCoordsZ.Add(0); //0 is a default value for missing Z-coords
											double zvalue1;
											zvalue1 = Double.Parse(e.Unknowns[i].Value, CultureInfo.InvariantCulture);
											zvalue1 = zvalue1 * DXFFileUnitConversion;
											splineControlPointCoordsZ.Add(zvalue1);
											break;
										//WEIGHTING VALUES (Pre-fill if contains at least one non-existing item)
										case 41://Spline weighting values
											// Weights are padded with 1 in the same way, so each
											// weight lines up with its control point.
											while (splineWeightingValues.Count < splineControlPointCoordsX.Count - 1)
												splineWeightingValues.Add(1); //1 is a default value for spline weights
											splineWeightingValues.Add(Double.Parse(e.Unknowns[i].Value, CultureInfo.InvariantCulture));
											break;
										//FIT POINT COORDINATES
										case 11://Fit point X coordinates
											double xvalue2;
											xvalue2 = Double.Parse(e.Unknowns[i].Value, CultureInfo.InvariantCulture);
											xvalue2 = xvalue2*DXFFileUnitConversion;
											splineFitPointCoordsX.Add(xvalue2);
											break;
										case 21://Fit point Y coordinates
											double yvalue2;
											yvalue2 = Double.Parse(e.Unknowns[i].Value, CultureInfo.InvariantCulture);
											yvalue2 = yvalue2*DXFFileUnitConversion;
											splineFitPointCoordsY.Add(yvalue2);
											break;
										case 31://Fit point Z coordinates
											while (splineFitPointCoordsZ.Count < splineFitPointCoordsX.Count - 1)
												splineFitPointCoordsZ.Add(0); //0 is a default value for missing Z-coords
											double zvalue2;
											zvalue2 = Double.Parse(e.Unknowns[i].Value, CultureInfo.InvariantCulture);
											zvalue2 = zvalue2*DXFFileUnitConversion;
											splineFitPointCoordsZ.Add(zvalue2);
											break;
									}
								}
								//WEIGHTING VALUES (Fill collection if there are existing values, but less than the number of fit/control points)
								if(splineWeightingValues.Count > 0 && splineWeightingValues.Count < splineControlPointCoordsX.Count)
									while(splineWeightingValues.Count < splineControlPointCoordsX.Count)
										splineWeightingValues.Add(1);

								//CONTROL POINT Z-COORDS (Fill collection if some vertices dont have them)
								if(splineControlPointCoordsZ.Count > 0 && splineControlPointCoordsZ.Count < splineControlPointCoordsX.Count)
									while(splineControlPointCoordsZ.Count < splineControlPointCoordsX.Count)
										splineControlPointCoordsZ.Add(0);

								List<Vector2D> splineCPoints = new List<Vector2D>();

								//We don't care about Z coord for Polyline outline, so lets embrace that and ditch to a 2D vector
								for(int i = 0; i < splineControlPointCoordsX.Count; i++)
								{
									splineCPoints.Add(new Vector2D(splineControlPointCoordsX[i], splineControlPointCoordsY[i]));
								}
								/*Strictly we should iterate to create 3D vectors and take the z coord as param in the call to CalculatePath, 
								but some DXF files seem to assign a single control point Z-coord for the entire spline.*/

								//Process on 2D
								int splineDegree = (int) e["Spline Curve Degree"];

								// Builds the path as segments from the degree, knots, 2D control
								// points and weights, using Methods.CleanupTolerance.
								List<DSegment2D> segments = SplineCalculations.CalculatePath(splineDegree, splineKnotValues, splineCPoints, splineWeightingValues, Methods.CleanupTolerance);

                                // A spline counts as closed only when its first and last control
                                // points are exactly equal.
                                Vector2D startPointV2 = new Vector2D(splineControlPointCoordsX[0], splineControlPointCoordsY[0]);
                                startPointV2 = startPointV2.Minus(new Vector2D(splineControlPointCoordsX[splineControlPointCoordsX.Count - 1], splineControlPointCoordsY[splineControlPointCoordsX.Count - 1]));
								if (startPointV2.Length == 0)
								{
									ClosedShape shape = new ClosedShape(segments); // list should already be properly sequenced into a contour
									shape.Layer = LayerName;
									m_pdataSet.Add(shape);
								}
								else
								{
									OpenContour contour = new OpenContour();
									foreach (DSegment2D closedSeg in segments)
									{
										contour.RawSegments.Add(closedSeg);
									}
									contour.Layer = LayerName;
									m_pdataSet.Add(contour);
								}
							
								break;

						}//End switch case
					}
				}//End next entity
			}
			catch (Exception ex)
			{
				// IO, serialization, cast and format errors are wrapped in an
				// InvalidOperationException whose message is the file name, with the cause kept as
				// the inner exception; any other exception passes through unchanged. Casts such as
				// (double)e["X"] throw InvalidCastException when a value was stored as another
				// type.
				if (!(ex is IOException) && !(ex is System.Runtime.Serialization.SerializationException) && !(ex is InvalidCastException) && !(ex is FormatException))
				{
					throw;
				}
				throw new System.InvalidOperationException(reader.FileName, ex);
			}

            // Batched segments are added only after every entity has been read, with
            // PrecisionTolerance passed to the dataset.
            if (dataBatch.Count > 0)
            {
                m_pdataSet.Add(dataBatch, Methods.PrecisionTolerance);
            }
		}
        #region Static Methods
        /// <summary>
        /// Maps segments from the entity's coordinate system to world coordinates and returns lines
        /// only. A line's end points map as x*Ax + y*Ay + z*Az. An arc is first flattened into
        /// chords in its own plane, with a step from the chord-error formula at a fifth of
        /// CleanUpTolerance, and each point is placed at x*Ax + y*Ay. Example: if tol/R/5 is 0.002
        /// the step is about 0.1265 rad, so a quarter arc gives 13 stepped points plus its end
        /// point, which make 13 lines.
        /// </summary>
        private IList<DSegment2D> ConvertSegments(IList<DSegment2D> segs, Vector3D Ax, Vector3D Ay, Vector3D Az)
		{
			List<DSegment2D> outSegments = new List<DSegment2D>();

			foreach (DSegment2D s in segs)
			{
				var arc = s as DArc2D;
				if (arc != null)
				{
					double incrementAngle = 2.0 * Math.Acos(1.0 - (Globals.CleanUpTolerance / arc.Radius / 5.0));
					
					List<double> x = new List<double>();
					List<double> y = new List<double>();

					double start_angle = arc.StartAngleInRadians;
					double temp_included_angle = arc.IncludedAngleInRadians;
					Vector2D centre = arc.Centre.ToVector2D();
					double Radius = arc.Radius;

					// Steps in the direction given by the included angle's sign. If it is zero the
					// loop adds nothing, and only the end point is then appended.
					for (double angle = 0; angle < Math.Abs(temp_included_angle); angle += incrementAngle)
					{
						x.Add(centre.X + Math.Cos(start_angle + Math.Sign(temp_included_angle) * angle) * Radius);
						y.Add(centre.Y + Math.Sin(start_angle + Math.Sign(temp_included_angle) * angle) * Radius);
					}
					
					double end_angle = arc.EndAngleInRadians;
					double final_X = centre.X + Math.Cos(end_angle) * Radius;
					double final_Y = centre.Y + Math.Sin(end_angle) * Radius;
					// The exact end point is appended unless the last stepped point already equals
					// it.
					if (final_X != x[x.Count - 1] || final_Y != y[y.Count - 1])
					{
						x.Add(final_X);
						y.Add(final_Y);
					}

					Vector3D temp = Ax.Times(x[0]);
					DPoint3D startpoint = new DPoint3D(temp.Plus(Ay.Times(y[0])));
					for (int i = 1; i < x.Count; i++)
					{
						temp = Ax.Times(x[i]);
						DPoint3D endpoint = new DPoint3D(temp.Plus(Ay.Times(y[i])));
						outSegments.Add(new DLine3D(startpoint, endpoint));
						startpoint = endpoint;
					}
				}
				else
				{
					DPoint3D p1 = s.P13D;
					DPoint3D p2 = s.P23D;
					outSegments.Add(new DLine3D(new DPoint3D(Ax.Times(p1.X).Plus(Ay.Times(p1.Y)).Plus(Az.Times(p1.Z))), 
												new DPoint3D(Ax.Times(p2.X).Plus(Ay.Times(p2.Y)).Plus(Az.Times(p2.Z)))));
				}
			}
			return outSegments;
		}
		/// <summary>
		/// Writes an entity as DXF segment records. A complex shape writes only its component
		/// shapes, recursively. Any other entity writes its own segments, and a closed shape then
		/// writes its holes and open contours the same way. Segments that ConvertSegment cannot map
		/// are skipped.
		/// </summary>
		private static void WriteObject(StreamWriter sw, Entity data)
		{
            if (data is IComplexShape)
            {
                foreach (Entity s in ((IComplexShape)data).ComponentShapes)
                {
                    WriteObject(sw, s);
                }
                return;
            }
            /* else: */
			foreach (DSegment2D s in data.Segments)
			{
				DXFOutputType e = ConvertSegment(s);
				if (e != null)
				{
					sw.Write(e.getDXF());
				}
			}

			if (data is ClosedShape)
			{
				ClosedShape s = (ClosedShape)data;
				foreach (ClosedShape h in s.Holes)
				{
					WriteObject(sw, h);
				}
				foreach (OpenContour oc in s.OpenContours)
				{
					WriteObject(sw, oc);
				}
			}
		}
		/// <summary>
		/// Text that is not blank yet gives no outline has a font that cannot be read (an SHX
		/// font); each such font is listed once and every such text is counted.
		/// </summary>
		private void NoteMissingFont(string text, string font)
		{
			if (text.Trim().Length == 0)
			{
				return;
			}
			FontMissingCount++;
			FontMissingNotification = true;
			if (!FontErrorList.Contains(font))
			{
				FontErrorList.Add(font);
			}
		}
		/// <summary>
		/// Writes a group code 0 line followed by the given entity type name.
		/// </summary>
		private static void WriteHeader(StreamWriter sw, string type)
		{
			sw.WriteLine("  0");
			sw.WriteLine(type);
		}
		/// <summary>
		/// Maps an arc to a DXF arc, a line to a DXF line, and anything else to null. The arc test
		/// is made first.
		/// </summary>
		private static DXFOutputType ConvertSegment(DSegment2D data)
		{
			if (data is DArc2D)
			{
				DArc2D a = (DArc2D)data;
				DXFArc darc = new DXFArc();
				DPoint2D centre = a.Centre;
				darc.setCentreX(centre.X);
				darc.setCentreY(centre.Y);
				darc.setCentreZ(a.Z1);

				// DXF arcs run counterclockwise from the start angle to the end angle, so an arc
				// with a negative included angle has its angles swapped. Example: start 90°, end
				// 0°, included -90° is written as start 0°, end 90°.
				if (a.IncludedAngleInDegrees > 0)
				{
					darc.setEndAngle(a.EndAngleInDegrees);
					darc.setStartAngle(a.StartAngleInDegrees);
				}
				else
				{
					darc.setEndAngle(a.StartAngleInDegrees);
					darc.setStartAngle(a.EndAngleInDegrees);
				}
				darc.setRadius(a.Radius);
				return darc;
			}
			else if (data is DLine2D)
			{
				DXFLine l = new DXFLine();
				DPoint3D p1 = data.P13D;
				DPoint3D p2 = data.P23D;
				l.setX1(p1.X);
				l.setX2(p2.X);
				l.setY1(p1.Y);
				l.setY2(p2.Y);
				l.setZ1(p1.Z);
				l.setZ2(p2.Z);
				return l;
			}
			return null;
		}

		
		/// <summary>
		/// Runs on the worker thread: parses the file, reports 90 percent, fills the dataset, then
		/// reports 100. e.Result is true when parsing succeeded and false after an IOException,
		/// which is shown in a message box. Any other exception ends the run and reaches the
		/// completion handler as e.Error.
		/// </summary>
		private void BackGroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			if (m_pDXFReader != null)
			{
				bool valid = true;
				// Lets the reader report its own progress through this worker during parsing.
				m_pDXFReader.BackgroundWorker = backgroundWorker;
                try
                {
                    m_pDXFReader.ParseDxfInput();
                }
                catch (Exception ex)
                {
                    if (!(ex is IOException))
                        throw;

                    MessageBox.Show(ex.Message, "ToolShop");
                    valid = false;
                }

				if (valid)
				{
                    backgroundWorker.ReportProgress(90);

					FillDataSet(m_pDXFReader);

                    backgroundWorker.ReportProgress(100);
					
				}

  				e.Result = valid;
			}
		}

		/// <summary>
		/// Passes the worker's result to ParsingCompleted; nothing is raised when no handler is
		/// attached.
		/// </summary>
		private void BackGroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (m_pDXFReader != null && ParsingCompleted != null)
			{
				ParsingCompleted(this, e);
			}
		}

        /// <summary>
        /// Returns the coordinate axes for an extrusion normal. Az is the normal exactly as given,
        /// and Ay = Az × Ax completes a right-handed set with it.
        /// </summary>
        private static void GetUCSVectors(double extrusionX, double extrusionY, double extrusionZ, out Vector3D Ax, out Vector3D Ay, out Vector3D Az)
		{
			Az = new Vector3D(extrusionX, extrusionY, extrusionZ);

			// Builds the object coordinate system from the extrusion normal. 0.015625 is 1/64:
			// when the normal lies within that of the Z axis in both X and Y, world Y is crossed
			// with it, otherwise world Z, so the cross product never degenerates toward a zero
			// vector. Ax and Ay are then scaled to unit length.
			if (Math.Abs(extrusionX) < 0.015625 && Math.Abs(extrusionY) < 0.015625)
			{
				Ax = new Vector3D(0.0, 1.0, 0.0).Cross(Az);
			}
			else
			{
				Ax = new Vector3D(0.0, 0.0, 1.0).Cross(Az);
			}
			Ax = Ax.Times(1.0 / Math.Sqrt(Ax.X * Ax.X + Ax.Y * Ax.Y + Ax.Z * Ax.Z));
			Ay = Az.Cross(Ax);
			Ay = Ay.Times(1.0 / Math.Sqrt(Ay.X * Ay.X + Ay.Y * Ay.Y + Ay.Z * Ay.Z));
		}

        #endregion
	} // end of class DXFParserManaged
} // end of namespace ArtManagedLibrary
