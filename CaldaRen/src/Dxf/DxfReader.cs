/*
 * Reads a DXF text file into DxfEntity dictionaries, one per record, grouped by the section they
 * came from. The constructor opens the file through DxfTokenizer. ParseDxfInput then loops
 * Section, which reads each SECTION header and hands every wanted section to Entities and Entity.
 * Entity names and parses each group code from static tables built once in the static constructor,
 * keeps unmatched codes as Unknowns, and files the record into the header, table, entity or block
 * collections. A malformed record makes Section skip to that section's ENDSEC, so one bad record
 * costs the rest of its section, not the whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.ComponentModel;

namespace CaldaRen.Dxf
{
    /// <summary>
    /// Owns the tokenizer and, through Dispose, any BackgroundWorker assigned to it. Use it in this
    /// order: construct it, optionally set BackgroundWorker, call ParseDxfInput once, then read the
    /// collection properties.
    /// </summary>
    public sealed class DxfReader : IDisposable
    {
        private string _filename;
        public string FileName
        {
            get { return _filename; }
        }
        /// <summary>
        /// Index i of TypeNames, LineCodes, DataTypes and DataNames describes one record type, and
        /// the static constructor pairs them by position. The four arrays therefore need the same
        /// row count, and row i of LineCodes, DataTypes and DataNames must have equal lengths. The
        /// two $ names are header variables, which Entity reads with the variable name as the
        /// record type.
        /// </summary>
        private static readonly string[] TypeNames =  { "LINE", "CIRCLE", "ARC", "MTEXT", "POINT", "POLYLINE", "SHAPE",
                                                    "SOLID", "TEXT", "TRACE", "VERTEX", "SEQEND", "LWPOLYLINE", "ELLIPSE", "STYLE", "LAYER", "SPLINE", "$MEASUREMENT", "$INSUNITS",
                                                    "INSERT", "ATTRIB", "BLOCK"
                                                  }; // These are all the probable names of entities. There may be missing ones, also these names as properties end with "Entity".
        /// <summary>
        /// Each code may appear only once per row, because Dictionary.Add in the static constructor
        /// rejects duplicates and the class would then fail to initialise. Codes not listed for a
        /// type, such as the repeated 10/20 vertex pairs of LWPOLYLINE, end up in
        /// DxfEntity.Unknowns.
        /// </summary>
        private static readonly int[][] LineCodes = { new int[] {10, 20, 30, 11, 21, 31}, // LINE
                                                    new int[] {10, 20, 30, 40}, // CIRCLE
                                                    new int[] {10, 20, 30, 40, 50, 51}, // ARC
                                                    new int[] {10, 20, 30, 11, 21, 31, 40, 1, 3, 7, 41, 50, 71, 72, 73, 44}, // MTEXT
                                                    new int[] {10, 20, 30, 50}, // POINT
                                                    new int[] {10, 20, 30, 71, 72, 73, 74, 40, 41, 75, 70, 66}, // POLYLINE
                                                    new int[] {2, 10, 20, 30, 40, 41, 50, 51}, // SHAPE
                                                    new int[] {10, 11, 12, 13, 20, 21, 22, 23, 30, 31, 32, 33}, // SOLID
                                                    new int[] {10, 20, 30, 11, 21, 31, 40, 1, 7, 41, 50, 51, 71, 72, 73}, // TEXT
                                                    new int[] {10, 11, 12, 13, 20, 21, 22, 23, 30, 31, 32, 33}, // TRACE
                                                    new int[] {10, 20, 30, 42, 50, 40, 41, 70}, // VERTEX
                                                    new int[] {}, // SEQEND
                                                    new int[] {70}, // LWPOLYLINE
                                                    new int[] {10, 20, 30, 11, 21, 31, 40, 41, 42}, // ELLIPSE
                                                    new int[] {2, 3, 4, 40, 41, 42, 50, 70, 71}, // STYLE
                                                    new int[] {2, 70}, // LAYER
                                                    new int[] {70, 71, 72, 73, 74, 42, 43, 44, 12, 22, 32, 13, 23, 33}, // SPLINE
                                                    new int[] {70}, // $MEASUREMENT
                                                    new int[] {70}, // $INSUNITS
                                                    new int[] {66, 2, 10, 20, 30, 41, 42, 43, 50}, // INSERT 
                                                    new int[] {10, 20, 30, 40, 1, 2, 70}, // ATTRIB
                                                    new int[] {2,70,10,20,30,3,1} // BLOCK
                                                  };
        /// <summary>
        /// Each type must be string or have a static Parse(string, IFormatProvider), because
        /// non-string values are parsed by reflection with the invariant culture. An int field receiving "1.5" raises FormatException, which turns
        /// into InvalidDataException.
        /// </summary>
        private static readonly Type[][] DataTypes = { new Type[] {typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double)}, // LINE
                                                     new Type[] {typeof(double),typeof(double),typeof(double),typeof(double)}, // CIRCLE
                                                     new Type[] {typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double)}, // ARC
                                                     new Type[] {typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(String),typeof(String),typeof(string),typeof(double),typeof(double),typeof(int),typeof(int),typeof(int),typeof(double)}, // MTEXT
                                                     new Type[] {typeof(double),typeof(double),typeof(double),typeof(double)}, // POINT
                                                     new Type[] {typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(int),typeof(int),typeof(int)}, // POLYLINE
                                                     new Type[] {typeof(string),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double)}, // SHAPE
                                                     new Type[] {typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double)}, // SOLID
                                                     new Type[] {typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(string),typeof(string),typeof(double),typeof(double),typeof(double),typeof(int),typeof(int),typeof(int)}, // TEXT
                                                     new Type[] {typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double)}, // TRACE
                                                     new Type[] {typeof(double), typeof(double), typeof(double), typeof(double), typeof(double), typeof(double), typeof(double), typeof(int)}, // VERTEX
                                                     new Type[] {}, // SEQEND
                                                     new Type[] {typeof(int)}, // LWPOLYLINE
                                                     new Type[] {typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double)}, // ELLIPSE
                                                     new Type[] {typeof(string),typeof(string),typeof(string),typeof(double),typeof(double),typeof(double),typeof(double),typeof(int),typeof(int)}, // STYLE
                                                     new Type[] {typeof(string),typeof(int)}, // LAYER
                                                     new Type[] {typeof(int),typeof(int),typeof(int),typeof(int),typeof(int),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double)}, // SPLINE
                                                     new Type[] {typeof(int)}, // $MEASUREMENT
                                                     new Type[] {typeof(int)}, // $INSUNITS
                                                     new Type[] {typeof(int),typeof(string),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double),typeof(double)}, // INSERT
                                                     new Type[] {typeof(double),typeof(double),typeof(double),typeof(double),typeof(string),typeof(string),typeof(int)}, // ATTRIB
                                                     new Type[] {typeof(string),typeof(int),typeof(double),typeof(double),typeof(double),typeof(string),typeof(string)} // BLOCK
                                                   }; // Correspond with the LineCodes array above. These also coallate with the entity types in the TypeNames array.
        /// <summary>
        /// These names become DxfEntity keys that code looks up by exact text, for example
        /// "StyleName", "LayerName" and "BlockName" in this class, so renaming one changes what
        /// callers find. The MTEXT name "AdditionalText" receives an index suffix in Entity.
        /// </summary>
        private static readonly string[][] DataNames = { new string[] {"X1","Y1","Z1","X2","Y2","Z2"}, // LINE
                                                     new string[] {"CentreX","CentreY","CentreZ","Radius"}, // CIRCLE
                                                     new string[] {"CentreX","CentreY","CentreZ","Radius","StartAngleDegrees","EndAngleDegrees"}, // ARC
                                                     new string[] {"X","Y","Z","AlignmentPointX","AlignmentPointY","AlignmentPointZ","Height","Text","AdditionalText","TextStyleName","ReferenceRectangleWidth","RotationalAngle","AttachmentPoint","DrawingDirection","LineSpacingStyle","LineSpacingFactor"}, // MTEXT
                                                     new string[] {"X","Y","Z","PDModeOrientation"}, // POINT
                                                     new string[] {"X","Y","Z","MeshMCount","MeshNCount","MDensity","NDensity","DefaultStartWidth","DefaultEndWidth","Smoothing","Flag","VerticiesFlag"}, // POLYLINE
                                                     new string[] {"Name","X","Y","Z","Size","RelativeXScale","RotationalAngle","ObliqueAngle"}, // SHAPE
                                                     new string[] {"X1","X2","X3","X4","Y1","Y2","Y3","Y4","Z1","Z2","Z3","Z4"}, // SOLID
                                                     new string[] {"X","Y","Z","AlignmentPointX","AlignmentPointY","AlignmentPointZ","Height","Text","TextStyleName","RelativeXScale","RotationalAngle","ObliqueAngle","TextGenerationFlags","HorizontalJustification","VerticalJustification"}, // TEXT
                                                     new string[] {"X1","X2","X3","X4","Y1","Y2","Y3","Y4","Z1","Z2","Z3","Z4"}, // TRACE
                                                     new string[] {"X","Y","Z","Bulge","CurveTangent","StartWidth","EndWidth","Flag"}, // VERTEX
                                                     new string[] {}, // SEQEND
                                                     new string[] {"Flag"}, // LWPOLYLINE
                                                     new string[] {"CentreX","CentreY","CentreZ","MajorAxisX","MajorAxisY","MajorAxisZ","AxesRatio","StartParameter","EndParameter"}, // ELLIPSE
                                                     new string[] {"StyleName","PrimaryFontFilename","BigFontFilename","FixedTextHeight","WidthFactor","LastHeightUsed","ObliqueAngle","StandardFlagValues","TextGenerationFlags"}, // STYLE
                                                     new string[] {"LayerName","StandardFlagValues"}, // LAYER
                                                     new string[] {"Spline flag","Spline Curve Degree","Number of knots","Number of control points","Number of fit points","Knot tolerance","Control-point tolerance","Fit tolerance","Start tangent X","Start tangent Y","Start tangent Z","End tangent X","End tangent Y","End tangent Z"}, // SPLINE
                                                     new string[] {"DrawingUnits"}, // $MEASUREMENT
                                                     new string[] {"DrawingUnits"}, // $INSUNITS
                                                     new string[] {"VariableAttributesFollowFlag","BlockName","X","Y","Z","XScaleFactor","YScaleFactor","ZScaleFactor","RotationAngle"}, // INSERT
                                                     new string[] {"X","Y","Z","TextHeight","DefaultValue","AttributeTag","AttributeFlag"}, // ATTRIB
                                                     new string[] {"BlockName","BlockTypeFlag","X","Y","Z","BlockName2","XRefPathName"}
                                                   }; // Correspond with the LineCodes array above. These also coallate with the entity types in the TypeNames array.
        /// <summary>
        /// Entity checks these codes before the type's own table, so listing one of them in a
        /// LineCodes row would have no effect; none of them appears there now. Unlike a type code,
        /// a second occurrence of one of these within a record ends that record's field reading.
        /// </summary>
        private static readonly int[] DefaultLineCodes = { 48, 6, 38, 39, 62, 67, 210, 220, 230, 5, 8, 1001, 1000, 1071 }; // Applicable to all entity types
        /// <summary>
        /// Positions pair with DefaultLineCodes and DefaultDataNames: code 62 is parsed as int into
        /// "Color", and code 8 is kept as text under "Layer".
        /// </summary>
        private static readonly Type[] DefaultDataTypes = {  typeof(double),typeof(string),typeof(double),typeof(double),typeof(int),typeof(int),typeof(double),typeof(double),typeof(double),typeof(string),
                                                            typeof(string),typeof(string),typeof(string),typeof(int) }; // Correspond with the DefaultLineCodes array
        private static readonly string[] DefaultDataNames = { "Scale","LinetypeName","Elevation","Thickness","Color","SpaceType","ExtrusionX","ExtrusionY","ExtrusionZ","Handle",
                                                            "Layer","ExtendedData_ApplicationID","ExtendedData_String","ExtendedData_Long" }; // Correspond with the DefaultLineCodes array
        /// <summary>
        /// The static constructor fills these lookup maps, and they are only read afterwards. Keys
        /// use the default ordinal comparer, so a lowercase "line" record finds no per-type map and
        /// keeps everything except its default codes as unknowns.
        /// </summary>
        private static readonly IDictionary<int, string> DefaultNameMap = new Dictionary<int, string>();
        private static readonly IDictionary<int, Type> DefaultTypeMap = new Dictionary<int, Type>();
        private static readonly IDictionary<string, IDictionary<int, string>> NameMapMap = new Dictionary<string, IDictionary<int, string>>();
        private static readonly IDictionary<string, IDictionary<int, Type>> TypeMapMap = new Dictionary<string, IDictionary<int, Type>>();
        /// <summary>
        /// Builds a code→name map and a code→Type map for each type. For example, CIRCLE gets
        /// {10→"CentreX", 20→"CentreY", 30→"CentreZ", 40→"Radius"} and {10→double, …}. A mismatched
        /// row length or a duplicate code throws here, which surfaces as
        /// TypeInitializationException the first time DxfReader is used.
        /// </summary>
        static DxfReader()
        {
            for (int indexA = 0; indexA < TypeNames.Length; indexA++)
            {
                Dictionary<int, string> lineCodeMap = new Dictionary<int, string>();
                Dictionary<int, Type> typeMap = new Dictionary<int, Type>();
                for (int p = 0; p < LineCodes[indexA].Length; p++)
                {
                    lineCodeMap.Add(LineCodes[indexA][p], DataNames[indexA][p]);
                    typeMap.Add(LineCodes[indexA][p], DataTypes[indexA][p]);
                }
                NameMapMap.Add(TypeNames[indexA], lineCodeMap);
                TypeMapMap.Add(TypeNames[indexA], typeMap);
            }
            for (int linecode = 0; linecode < DefaultLineCodes.Length; linecode++)
            {
                DefaultNameMap.Add(DefaultLineCodes[linecode], DefaultDataNames[linecode]);
                DefaultTypeMap.Add(DefaultLineCodes[linecode], DefaultDataTypes[linecode]);
            }
        }

        /// <summary>
        /// Optional. When set, progress is reported before every section and every record, and as
        /// 100 after parsing. BackgroundWorker.ReportProgress throws InvalidOperationException
        /// unless WorkerReportsProgress is true.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        public BackgroundWorker BackgroundWorker
        {
            get { return _backgroundWorker; }
            set { _backgroundWorker = value; }
        }
        /// <summary>
        /// Integer percentage of the tokenizer's CharacterCount against the file length in bytes;
        /// 250,000 of 1,000,000 gives 25. The guard returns 0 before anything is counted. It reads
        /// the tokenizer, so it is meaningful only while parsing.
        /// </summary>
        public int PercentageCompleted
        {
            get { if (tokenizer.CharacterCount <= 0) return 0; return (int)(tokenizer.CharacterCount * 100 / totalBytes); }
        }
		
		/// <summary>
		/// The block whose contents Entity is collecting. Records in the BLOCKS section are filed
		/// under it only while it is non-empty. ENDBLK empties it, and model or paper space BLOCK
		/// records leave it unchanged.
		/// </summary>
		string currentBlockName = "";
        /// <summary>
        /// Records are kept in file order. The constructor creates the tokenizer, and ParseDxfInput
        /// disposes it and sets it to null. totalBytes serves only progress reporting.
        /// </summary>
        List<DxfEntity> rawEntityList = new List<DxfEntity>(); private DxfTokenizer tokenizer; private ulong totalBytes;
        List<DxfEntity> rawTableList = new List<DxfEntity>();
        List<DxfEntity> rawHeaderList = new List<DxfEntity>();
        /// <summary>
        /// Holds the first BLOCK record seen for each name. A later BLOCK with the same name is not
        /// stored here, but its contents are still appended to the same list in rawBlockEntityList.
        /// </summary>
        Dictionary<string, DxfEntity> rawBlockList = new Dictionary<string, DxfEntity>();
        Dictionary<string, List<DxfEntity>> rawBlockEntityList = new Dictionary<string, List<DxfEntity>>();

        /// <summary>
        /// FileInfo.Length throws FileNotFoundException for a missing file before any reading
        /// starts. The file is decoded as ASCII, so bytes above 127 become '?'. An
        /// InvalidDataException from the tokenizer's constructor is rethrown as IOException naming
        /// the file.
        /// </summary>
        public DxfReader(String dxfFilename)
        {
            _filename = dxfFilename;
            FileInfo oInf = new FileInfo(_filename);
            totalBytes = (ulong)oInf.Length;
            try
            {
                tokenizer = new DxfTokenizer(new StreamReader(dxfFilename, System.Text.Encoding.ASCII));
            }
            catch (InvalidDataException iee)
            {
                throw new IOException("This file is not a valid DXF file: '" + _filename + "'" + Environment.NewLine + iee.Message);
            }
        }
        /// <summary>
        /// Full parse of header, tables, blocks and entities.
        /// </summary>
        public void ParseDxfInput()
        {
            ParseDxfInput(false);
        }
        /// <summary>
        /// Calls Section until it returns false. With entitiesOnly true, HEADER, TABLES and BLOCKS
        /// are skipped and only DxfEntities is filled. Section catches InvalidDataException inside
        /// its try, so only one raised by its recovery skip can reach the handler here. The
        /// tokenizer is then disposed and set to null, so each reader parses once.
        /// </summary>
        public void ParseDxfInput(bool entitiesOnly)
        {
            try
            {
                while (Section(entitiesOnly));
            }
            catch (InvalidDataException iee)
            {
                throw new IOException("This file is not a valid DXF file: '" + _filename + "'" + Environment.NewLine + iee.Message);
            }
            tokenizer.Dispose();
            tokenizer = null;
            if (BackgroundWorker != null)
            {
                BackgroundWorker.ReportProgress(100);
            }
        }
        /// <summary>
        /// These properties return the reader's own collections, not copies, so changes made by
        /// callers alter later reads. They are empty until ParseDxfInput has run.
        /// </summary>
        public IList<DxfEntity> DxfEntities
        {
            get
            {
                return rawEntityList;
            }
        }
        public IList<DxfEntity> DxfTables
        {
            get
            {
                return rawTableList;
            }
        }
        public IList<DxfEntity> DxfHeaderList
        {
            get
            {
                return rawHeaderList;
            }
        }
        /// <summary>
        /// Keyed by block name exactly as written; a block with no contents has no key.
        /// </summary>
        public IDictionary<string, List<DxfEntity>> DxfBlockEntities
        {
            get
            {
                return rawBlockEntityList;
            }
        }
        public IDictionary<string, DxfEntity> DxfBlockList
        {
            get
            {
                return rawBlockList;
            }
        }
        /// <summary>
        /// Header records use the variable name as Type, such as "$INSUNITS", whose code 70 value
        /// is stored under "DrawingUnits". The comparison ignores case, and the first match is
        /// returned, or null when there is none.
        /// </summary>
        public DxfEntity DxfHeaderSetting(string setting)
        {
            foreach (DxfEntity entity in rawHeaderList)
            {
                if (entity.Type.ToUpperInvariant() == setting.ToUpperInvariant())
                {
                    return entity;
                }
            }
            return null;
        }
        /// <summary>
        /// Finds the record whose "StyleName" equals styleName ignoring case, so "standard" matches
        /// "Standard". Records without that key are passed over, and null means no match. The
        /// caller supplies the list, for example DxfTablesOfType("STYLE").
        /// </summary>
        public DxfEntity GetStyleTable(IList<DxfEntity> styleTableList, string styleName)
        {
            string StyleName = "";
            foreach (DxfEntity entity in styleTableList)
            {
                if (entity.ContainsKey("StyleName"))
                {
                    StyleName = (string)entity["StyleName"];
                    if (StyleName.ToUpperInvariant() == styleName.ToUpperInvariant())
                    {
                        return entity;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Same search as GetStyleTable but on the "LayerName" key, typically over
        /// DxfTablesOfType("LAYER").
        /// </summary>
        public DxfEntity GetLayerTable(IList<DxfEntity> layerTableList, string layerName)
        {
            string StyleName = "";
            foreach (DxfEntity entity in layerTableList)
            {
                if (entity.ContainsKey("LayerName"))
                {
                    StyleName = (string)entity["LayerName"];
                    if (StyleName.ToUpperInvariant() == layerName.ToUpperInvariant())
                    {
                        return entity;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Compares Type exactly and case-sensitively, so "LAYER" matches but "Layer" does not.
        /// </summary>
        IEnumerable<DxfEntity> TablesOfType(string typeName)
        {
            return DelegateTypes.DelegateFunctions.Filter(DxfTables, delegate(DxfEntity entity) { return entity.Type == typeName; });
        }
        /// <summary>
        /// Copies the filtered records into a new list, so adding to or removing from the result
        /// leaves DxfTables alone; the records themselves are shared.
        /// </summary>
        public List<DxfEntity> DxfTablesOfType(string typeName)
        {
            List<DxfEntity> entityList = new List<DxfEntity>();
            foreach (DxfEntity entity in TablesOfType(typeName))
            {
                entityList.Add(entity);
            }
            return entityList;
        }
        /// <summary>
        /// Reads one section. It expects code 0 with SECTION or EOF, where EOF returns false and
        /// ends parsing, followed by code 2 with the section name, compared ignoring case. HEADER,
        /// ENTITIES, TABLES and BLOCKS are parsed; other names, and the three optional ones when
        /// entitiesOnly is set, are skipped to ENDSEC. Any InvalidDataException, including one from
        /// a bad record partway through, also skips to ENDSEC, and the skip's result decides
        /// whether parsing continues. Records already stored stay stored.
        /// </summary>
        private bool Section(bool entitiesOnly)
        {
            TokenUnit token;
            try
            {
                if (BackgroundWorker != null)
                {
                    BackgroundWorker.ReportProgress(PercentageCompleted);
                }
                tokenizer.MoveNext();
                token = tokenizer.Current;
                if (token == null)
                {
                    throw new InvalidDataException();
                }
                if (token.LineCode != 0)
                {
                    throw new InvalidDataException();
                }
                switch (token.Data.ToUpperInvariant())
                {
                    case "SECTION": break; // section
                    case "EOF": return false; // finished
                    default: throw new InvalidDataException();
                }
                tokenizer.MoveNext();
                token = tokenizer.Current;
                if (token == null || token.LineCode != 2)
                {
                    throw new InvalidDataException();
                }
                switch (token.Data.ToUpperInvariant())
                {
                    case "HEADER": if (entitiesOnly == false) { Entities(ParseType.Header); break; } else { return tokenizer.IgnoreUntilIncluding(0, "ENDSEC"); }
                    case "ENTITIES": Entities(ParseType.Entity); break;
                    case "TABLES": if (entitiesOnly == false) { Entities(ParseType.Table); break; } else { return tokenizer.IgnoreUntilIncluding(0, "ENDSEC"); }
                    case "BLOCKS": if (entitiesOnly == false) { Entities(ParseType.Blocks); break; } else { return tokenizer.IgnoreUntilIncluding(0, "ENDSEC"); }
                    default: return tokenizer.IgnoreUntilIncluding(0, "ENDSEC");
                }
                return true;
            }
            catch (InvalidDataException)
            {
                return tokenizer.IgnoreUntilIncluding(0, "ENDSEC");
            }
        }
        /// <summary>
        /// Reads records until Entity reaches ENDSEC and returns false; exceptions pass through to
        /// Section.
        /// </summary>
        void Entities(ParseType parseType)
        {
            while (Entity(parseType));
        }
        /// <summary>
        /// Reads one record. Its start token (code 0, or code 9 for a header variable) gives the
        /// Type. Tokens are then consumed until the peeked token would start the next record, which
        /// is left for the next call. Each value is stored under its default name, its
        /// type-specific name, or as an unknown pair. Returns false at ENDSEC, and conversion and
        /// duplicate-key errors leave as InvalidDataException.
        /// </summary>
        private bool Entity(ParseType parseType)
        {
            TokenUnit token;
            try
            {
                if (BackgroundWorker != null)
                {
                    BackgroundWorker.ReportProgress(PercentageCompleted);
                }
                tokenizer.MoveNext();
                token = tokenizer.Current;
                // Header variables start with code 9, while everything else starts with code 0; the header ends at code 0 ENDSEC.
                if (token == null || ((token.LineCode != 0) && parseType != ParseType.Header) || ((token.LineCode != 9) && parseType == ParseType.Header && token.Data != "ENDSEC"))
                {
                    throw new InvalidDataException();
                }
                // ENDSEC is consumed here, so the next Section call starts at the following
                // SECTION or EOF.
                if (token.Data == "ENDSEC") return false;
                DxfEntity entity = new DxfEntity();

                entity.Type = token.Data;
                IDictionary<int, string> nameMap = null;
                IDictionary<int, Type> typeMap = null;
                // Record types outside TypeNames, such as TABLE, ENDTAB or ENDBLK, get no maps, so
                // only their default codes are named.
                if (NameMapMap.ContainsKey(token.Data))
                {
                    nameMap = NameMapMap[token.Data];
                    typeMap = TypeMapMap[token.Data];
                }
                // MTEXT may split long text into several code 3 chunks. Each one becomes
                // "AdditionalText[0]", "AdditionalText[1]" and so on, because adding the same key
                // twice would throw.
                bool atMTEXT = false;
                if(token.Data.Equals("MTEXT")) { atMTEXT = true; }
                // Peek leaves the token unconsumed, so the following record's start is still there
                // for the next Entity call.
                token = tokenizer.Peek();
                int additionalTextIndex = 0;
                while (token != null
                    && ((token.LineCode != 0) && parseType != ParseType.Header)
                        || ((token.LineCode != 9) && parseType == ParseType.Header))
                {
                    tokenizer.MoveNext();
                    token = tokenizer.Current;
                    if (DefaultNameMap.ContainsKey(token.LineCode))
                    {
                        string name = DefaultNameMap[token.LineCode];
                        // A repeated default code, such as two code 8 lines, passes control to
                        // tokenizer.IgnoreUntil(0) and ends this record's loop, so the record's
                        // later fields are not stored.
                        if (entity.ContainsKey(name))
                        {
                            tokenizer.IgnoreUntil(0);
                            break;
                        }
                        Type type = DefaultTypeMap[token.LineCode];
                        if (type == typeof(string))
                        {
                            entity.Add(name, token.Data);
                        }
                        else
                        {
                            // Reflection finds the static Parse(string, IFormatProvider), which is
                            // called with the invariant culture so "1.5" reads as 1.5 on any
                            // machine. Both int and double have this method, so the null branch
                            // matters only if a table names a type without one.
                            MethodInfo parseInfo = type.GetMethod("Parse", new Type[] { typeof(string), typeof(IFormatProvider) });
                            if (parseInfo == null)
                            {
                                throw new InvalidDataException();
                            }
                            entity.Add(name, parseInfo.Invoke(null, new object[] { token.Data, System.Globalization.CultureInfo.InvariantCulture }));
                        }
                    }
                    else if (nameMap != null && nameMap.ContainsKey(token.LineCode))
                    {
                        // Unlike a default code, a type code repeated within one record makes Add
                        // throw ArgumentException. That becomes InvalidDataException and skips the
                        // rest of the section.
                        string name = nameMap[token.LineCode];
                        Type type = typeMap[token.LineCode];
                        if (type == typeof(string))
                        {
                            if (atMTEXT && (name.Equals("AdditionalText"))) 
                            {
                                name = name + "[" + additionalTextIndex.ToString() + "]";
                                additionalTextIndex++;
                            }
                            entity.Add(name, token.Data);
                        }
                        else
                        {
                            MethodInfo parseInfo = type.GetMethod("Parse", new Type[] { typeof(string), typeof(IFormatProvider) });
                            if (parseInfo == null)
                            {
                                throw new InvalidDataException();
                            }
                            entity.Add(name, parseInfo.Invoke(null, new object[] { token.Data, System.Globalization.CultureInfo.InvariantCulture }));
                        }
                    }
                    else
                    {
                        // Codes with no name keep their raw text in file order, duplicates
                        // included, such as each 10/20 vertex pair of an LWPOLYLINE.
                        entity.AddUnknown(token.LineCode, token.Data);
                    }
                    token = tokenizer.Peek();
                    // In the header the loop would otherwise stop only at code 9, so code 0 ENDSEC
                    // is checked here and left for the next call, which returns false on it.
                    if(parseType == ParseType.Header && token.LineCode == 0 && token.Data == "ENDSEC")
                    {
                        break;
                    }
                }
                if (parseType == ParseType.Header)
                {
                    rawHeaderList.Add(entity);
                }
                else if (parseType == ParseType.Entity)
                {
                    rawEntityList.Add(entity);
                }
                else if (parseType == ParseType.Table)
                {
                    // TABLE and ENDTAB only frame the records, so they are dropped and only
                    // entries such as LAYER or STYLE remain.
                    if (entity.Type != "TABLE" && entity.Type != "ENDTAB")
                        rawTableList.Add(entity);
                }
                else if (parseType == ParseType.Blocks)
                {
                    // A BLOCK opens collection unless its name contains *MODEL_SPACE or
                    // *PAPER_SPACE in any case, so "*Model_Space" is excluded.
                    if (entity.Type == "BLOCK" && !entity["BlockName"].ToString().ToUpper().Contains("*MODEL_SPACE") && !entity["BlockName"].ToString().ToUpper().Contains("*PAPER_SPACE"))
                    {
                        string blockName = entity["BlockName"].ToString();
                        currentBlockName = blockName;
                        if (!(rawBlockList.ContainsKey(blockName)))
                        {
                            rawBlockList.Add(blockName, entity);
                        }
                    }
                    if (entity.Type == "ENDBLK")
                    {
                        currentBlockName = "";
                    }
                    // Every other record between a named BLOCK and its ENDBLK is added under that
                    // block's name in file order, with the list created on first use. The BLOCK
                    // and ENDBLK records themselves never go into a contents list.
                    if (entity.Type != "BLOCK" && entity.Type != "ENDBLK" && currentBlockName.Length > 0)
                    {
                        if (!(rawBlockEntityList.ContainsKey(currentBlockName)))
                        {
                            rawBlockEntityList.Add(currentBlockName, new List<DxfEntity>());
                        }
                        if (rawBlockEntityList.ContainsKey(currentBlockName))
                        {
                            if (rawBlockEntityList[currentBlockName] == null)
                            {
                                rawBlockEntityList[currentBlockName] = new List<DxfEntity>();
                            }
                            if (rawBlockEntityList[currentBlockName] != null)
                            {
                                rawBlockEntityList[currentBlockName].Add(entity);
                            }
                        }
                    }
                }
                return true;
            }
            catch (ArgumentException)
            {
                throw new InvalidDataException();
            }
            catch (FormatException)
            {
                throw new InvalidDataException();
            }
            catch (TargetInvocationException)
            {
                // Parse is called by reflection, which wraps its FormatException.
                throw new InvalidDataException();
            }
        }

        /// <summary>
        /// Also disposes an assigned BackgroundWorker, so the reader owns it. The null check skips
        /// a tokenizer that ParseDxfInput has already disposed.
        /// </summary>
        public void Dispose()
        {
            if (BackgroundWorker != null)
            {
                BackgroundWorker.Dispose();
            }
            if (tokenizer != null)
            {
                tokenizer.Dispose();
            }
        }
    }

    /// <summary>
    /// One parsed record: a map from field name to value, boxed as double, int or string according
    /// to the tables, plus the record Type and the codes that had no name.
    /// </summary>
    [Serializable()]
    [System.Diagnostics.DebuggerDisplay("DxfEntity({Type})")]
    public class DxfEntity : Dictionary<string, object>
    {
        private string type;
        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
        /// <summary>
        /// Raw (code, text) pairs in file order, kept in a list rather than a dictionary so that
        /// every repeated code is kept.
        /// </summary>
        List<KeyValuePair<int, string>> unknowns = new List<KeyValuePair<int, string>>();
        public IList<KeyValuePair<int, string>> Unknowns
        {
            get
            {
                return unknowns;
            }
        }
        /// <summary>
        /// Called by DxfReader.Entity for each code that has no name.
        /// </summary>
        internal void AddUnknown(int key, string value)
        {
            unknowns.Add(new KeyValuePair<int, string>(key, value));
        }
    }
}
