using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace ArtManagedLibrary
{
    public enum ArcCenterType { Absolute, Incremental, Unsigned_Incremental, Signed_Incremental }

    public enum ArcOutputFormat { ISO, AVIS, BadgerCutXML }

    public enum PlaneType { XY, YZ, ZX }

    public enum BlockDelimiterEnum { CRLF, Linefeed, Semicolon, Custom }

    /// <summary>Points of a program where a tool-sequence code block is written.</summary>
    public enum PPExportEvents { Start, Change, End }

    /// <summary>A global variable of the post processor: a name and its value.</summary>
    public sealed class PostProcessorVariable
    {
        public PostProcessorVariable()
        {
        }

        public PostProcessorVariable(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>One code block, written at an event for one machine (empty name: every machine).</summary>
    public sealed class PPToolSequenceEvent
    {
        public string Machine { get; set; }
        public string Event { get; set; }
        public string CodeBlock { get; set; }
    }

    /// <summary>The code blocks written at tool-sequence events, per machine and event.</summary>
    public sealed class PPToolSequenceEvents
    {
        public List<PPToolSequenceEvent> Events { get; set; } = new List<PPToolSequenceEvent>();

        public static string GetDefaultCodeBlock(PPExportEvents exportEvent)
        {
            switch (exportEvent)
            {
                case PPExportEvents.Start:
                    return "@SEQ @SPINDLE";
                case PPExportEvents.Change:
                    return "@SEQ @TOOL M06";
                // End and any value outside the enum both land here.
                default:
                    return "@SEQ M05";
            }
        }

        public string GetCodeBlock(string machine, string exportEvent)
        {
            // Only the first entry for the pair counts. A pair with no entry gives an empty block,
            // not the block from GetDefaultCodeBlock.
            PPToolSequenceEvent found = Events.FirstOrDefault(e => e.Machine == machine && e.Event == exportEvent);
            return found == null ? string.Empty : found.CodeBlock;
        }

        /// <summary>
        /// Adds an entry only when the pair has none yet, so entries added through this method stay
        /// one per machine and event.
        /// </summary>
        public void UpdateEvent(string machine, string exportEvent, string codeBlock)
        {
            PPToolSequenceEvent found = Events.FirstOrDefault(e => e.Machine == machine && e.Event == exportEvent);
            if (found == null)
            {
                found = new PPToolSequenceEvent();
                found.Machine = machine;
                found.Event = exportEvent;
                Events.Add(found);
            }
            found.CodeBlock = codeBlock;
        }
    }

    /// <summary>
    /// The settings of a post processor: how each kind of NC block is written (codes, axis letters,
    /// number formats, sequence numbers, comments) and how output files are named. Kept as XML.
    /// Blocks are templates with @KEY placeholders (ReplacementList) filled from the values of the
    /// move being written.
    /// </summary>
    public sealed class PostProcessorSettings
    {
        private static readonly Dictionary<string, string> replacementList = new Dictionary<string, string>
        {
            { "@SEQ", "Sequence number" },
            { "@G", "Motion code" },
            { "@X", "X coordinate" },
            { "@Y", "Y coordinate" },
            { "@Z", "Z coordinate" },
            { "@I", "Arc centre X" },
            { "@J", "Arc centre Y" },
            { "@K", "Arc centre Z" },
            { "@R", "Arc radius" },
            { "@F", "Feed rate" },
            { "@SPINDLE", "Spindle speed and direction" },
            { "@TOOL", "Tool number" },
        };

        private readonly Dictionary<string, string> tempValues = new Dictionary<string, string>();
        private int sequence;
        private string currentGCode;

        /// <summary>The placeholder keys, without their @, as a regular expression alternation.</summary>
        public static string AllKeys
        {
            // Longer keys come first so that a key that begins another key cannot win the
            // alternation, and SPINDLE is tried before any one-letter key. Substring(1) drops the
            // @, and each key is escaped.
            get { return string.Join("|", replacementList.Keys.OrderByDescending(k => k.Length).Select(k => Regex.Escape(k.Substring(1)))); }
        }

        /// <summary>
        /// Every instance returns the same static dictionary, so a change made through one instance
        /// is seen by all of them.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, string> ReplacementList { get { return replacementList; } }

        [XmlIgnore]
        public string OpenedFileName { get; set; }

        public string OutputFileExt { get; set; } = "nc";
        public string FileStartReadChar { get; set; } = "%";
        public string FileStopReadChar { get; set; } = "%";
        public string ProgramStartBlock { get; set; } = "@SEQ G90 G21";
        public string ProgramEndBlock { get; set; } = "@SEQ M30";

        public bool IncFileEnabled { get; set; }
        public int IncFileCurrent { get; set; } = 1;
        public int IncFileStart { get; set; } = 1;
        public int IncFileEnd { get; set; } = 999;
        public bool IncFileEndEnabled { get; set; }
        public int IncFileIncrementBy { get; set; } = 1;
        public int IncFileLeadingZ { get; set; } = 3;
        public string IncFilePrefix { get; set; } = string.Empty;
        public string IncFilePostfix { get; set; } = string.Empty;

        public bool UseSeqnc { get; set; } = true;
        public string SeqncPrefix { get; set; } = "N";
        public int SeqncStartVal { get; set; } = 10;
        public int SeqncIncrement { get; set; } = 10;
        public int SeqncNumDigits { get; set; } = 4;
        public bool SeqncShowLeadingZ { get; set; }

        public bool UseComnt { get; set; } = true;
        public string ComntStartChar { get; set; } = "(";
        public string ComntEndChar { get; set; } = ")";
        public bool ComntUseSequence { get; set; }

        public BlockDelimiterEnum BlockDelimiterIndex { get; set; } = BlockDelimiterEnum.CRLF;
        public string BlockDelimiterDefined { get; set; } = string.Empty;
        public string BlockEndChar { get; set; } = string.Empty;
        public bool BlockOutputPlusSign { get; set; }

        public bool UseImperial { get; set; }
        public string MetricGCode { get; set; } = "G21";
        public string ImperialGCode { get; set; } = "G20";
        public bool UseAbsolute { get; set; } = true;
        public string AbsoluteGCode { get; set; } = "G90";
        public string IncrementalGCode { get; set; } = "G91";

        public string GCRapid { get; set; } = "G00";
        public string GCLinear { get; set; } = "G01";
        public string GCArcCW { get; set; } = "G02";
        public string GCArcCCW { get; set; } = "G03";
        public string GCArcPlaneXY { get; set; } = "G17";
        public string GCArcPlaneZX { get; set; } = "G18";
        public string GCArcPlaneYZ { get; set; } = "G19";
        public string RapidBlock { get; set; } = "@SEQ @G @X @Y @Z";
        public string LinearBlock { get; set; } = "@SEQ @G @X @Y @Z @F";
        public string ArcBlockXY { get; set; } = "@SEQ @G @X @Y @I @J @F";

        public bool ModalGCode { get; set; } = true;
        public bool ModalCoordinate { get; set; } = true;
        public bool ModalFeedrate { get; set; } = true;
        public bool ModalSpindleSpeed { get; set; } = true;

        public string AxisX { get; set; } = "X";
        public string AxisY { get; set; } = "Y";
        public string AxisZ { get; set; } = "Z";
        public string ArcI { get; set; } = "I";
        public string ArcJ { get; set; } = "J";
        public string ArcK { get; set; } = "K";
        public string ArcR { get; set; } = "R";
        public int MotionCoordMaxDecimal { get; set; } = 3;
        public bool MotionCoordTrailingZ { get; set; }
        public float MotionScaleFactorX { get; set; } = 1f;
        public float MotionScaleFactorY { get; set; } = 1f;
        public float MotionScaleFactorZ { get; set; } = 1f;
        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
        public float OffsetZ { get; set; }
        public CoordinateOrigin CoordinateOrigin { get; set; } = CoordinateOrigin.BAB;
        public bool CutThroughLimited { get; set; }
        public float CutThroughMax { get; set; }

        public ArcCenterType ArcCenterIJK { get; set; } = ArcCenterType.Incremental;
        public ArcOutputFormat ArcFormat { get; set; } = ArcOutputFormat.ISO;
        public PlaneType ArcSwitchPlanes { get; set; } = PlaneType.XY;
        public bool ArcDoesOutput { get; set; } = true;
        public bool ArcLimitAngle { get; set; }
        public float ArcMaxAngle { get; set; } = 90f;
        public bool ArcModal { get; set; }
        public bool ArcSignedRad { get; set; }

        public string FeedBlock { get; set; } = "@F";
        public string FeedCode { get; set; } = "F";
        public float FeedMin { get; set; }
        public float FeedMax { get; set; } = 20000f;
        public int FeedMaxDecimals { get; set; } = 1;
        public float FeedScale { get; set; } = 1f;
        public float FeedZScale { get; set; } = 1f;
        public bool FeedTrailingZ { get; set; }
        public bool FeedPlaceAfterMotCode { get; set; } = true;

        public string SpindleBlock { get; set; } = "@SEQ @SPINDLE";
        public string SpindleCode { get; set; } = "S";
        public string SpindleCWRotation { get; set; } = "M03";
        public string SpindleCCRotation { get; set; } = "M04";
        public string SpindleOffCode { get; set; } = "M05";
        public int SpindleRPMMin { get; set; }
        public int SpindleRPMMax { get; set; } = 24000;
        public int SpindleRPMMaxDecimals { get; set; }
        public float SpindleRPMScale { get; set; } = 1f;
        public bool SpindleRPMShowTrailingZ { get; set; }

        public bool TC2DigitFormat { get; set; } = true;
        public string TCMacro { get; set; } = "@SEQ @TOOL M06";
        public string TCFirstToolMacro { get; set; } = "@SEQ @TOOL M06";
        public string TCCutterCompLeft { get; set; } = "G41";
        public string TCCutterCompRight { get; set; } = "G42";
        public string TCCutterCompOff { get; set; } = "G40";

        public PPToolSequenceEvents ToolSeqEvents { get; set; } = new PPToolSequenceEvents();
        public List<PostProcessorVariable> GlobalVariableDefinitions { get; set; } = new List<PostProcessorVariable>();

        public static PostProcessorSettings FromFile(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(PostProcessorSettings));
            PostProcessorSettings settings;
            using (FileStream stream = File.OpenRead(fileName))
            {
                settings = (PostProcessorSettings)serializer.Deserialize(stream);
            }
            // OpenedFileName is not stored in the XML, so it is set after reading, as a full path.
            settings.OpenedFileName = Path.GetFullPath(fileName);
            // Without this call, sequence starts at 0, not SeqncStartVal. The empty tempValues
            // would also make the @X to @R keys throw in ConvertBlockKeysToValues.
            settings.ResetTempVariables();
            return settings;
        }

        /// <summary>Writes the settings; the name is made absolute and given back.</summary>
        public void SaveToFile(ref string fileName)
        {
            fileName = Path.GetFullPath(fileName);
            XmlSerializer serializer = new XmlSerializer(typeof(PostProcessorSettings));
            // File.Create overwrites an existing file.
            using (FileStream stream = File.Create(fileName))
            {
                serializer.Serialize(stream, this);
            }
        }

        public void Save()
        {
            // OpenedFileName must be set, because a null name makes Path.GetFullPath throw.
            string fileName = OpenedFileName;
            SaveToFile(ref fileName);
            OpenedFileName = fileName;
        }

        public PostProcessorSettings DeepClone()
        {
            // This copies only what XML serialization writes. OpenedFileName is ignored there, so
            // it is copied by hand. Private running values such as sequence and tempValues are not
            // carried over.
            XmlSerializer serializer = new XmlSerializer(typeof(PostProcessorSettings));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, this);
                stream.Position = 0;
                PostProcessorSettings clone = (PostProcessorSettings)serializer.Deserialize(stream);
                clone.OpenedFileName = OpenedFileName;
                return clone;
            }
        }

        /// <summary>
        /// The name of the next incremented output file; the counter then moves on (back to the
        /// start past the end, when the end is in force) and is stored.
        /// </summary>
        public string NextFilename()
        {
            // PadLeft widens but never cuts. With prefix "P", counter 7, leading zeros 3 and
            // postfix ".nc", the name is "P007.nc"; a counter of 1234 gives "P1234.nc".
            string name = IncFilePrefix + IncFileCurrent.ToString(CultureInfo.InvariantCulture).PadLeft(IncFileLeadingZ, '0') + IncFilePostfix;
            IncFileCurrent += IncFileIncrementBy;
            // The test is >, so IncFileEnd itself is still used. With start 1, end 999 and a step
            // of 5, the counter goes from 998 to 1003 and then back to 1. When the end is not in
            // force, the counter keeps growing.
            if (IncFileEndEnabled && IncFileCurrent > IncFileEnd)
            {
                IncFileCurrent = IncFileStart;
            }
            // Saving stores the advanced counter, so the next run carries on from it. Settings
            // with no file name are counted in memory only.
            if (!string.IsNullOrEmpty(OpenedFileName))
            {
                Save();
            }
            return name;
        }

        /// <summary>Starts a program afresh: sequence numbers from the start, every value zero.</summary>
        public void ResetTempVariables()
        {
            sequence = SeqncStartVal;
            currentGCode = GCRapid;
            tempValues.Clear();
            foreach (string key in new string[] { "@X", "@Y", "@Z", "@I", "@J", "@K", "@R" })
            {
                // Invariant culture keeps "." as the decimal point in any locale. With 3 decimals
                // every coordinate starts as "0.000".
                tempValues[key] = 0.0.ToString("F" + MotionCoordMaxDecimal, CultureInfo.InvariantCulture);
            }
            // With code "F" and 1 decimal, this gives "F0.0".
            tempValues["@F"] = FeedCode + 0.0.ToString("F" + FeedMaxDecimals, CultureInfo.InvariantCulture);
            // With the defaults, this gives "S0 M03".
            tempValues["@SPINDLE"] = SpindleCode + "0 " + SpindleCWRotation;
            // Gives "T01" or "T1".
            tempValues["@TOOL"] = "T" + (TC2DigitFormat ? "01" : "1");
        }

        public void SetGCode(string gCode)
        {
            currentGCode = gCode;
        }

        /// <summary>
        /// Fills a block template: @SEQ with the next sequence number, @G with the motion code,
        /// axis and arc keys with their letter and value, the others with their values.
        /// </summary>
        public string ConvertBlockKeysToValues(string block)
        {
            StringBuilder result = new StringBuilder();
            // Empty entries are dropped, so runs of spaces become one. A null block yields only
            // BlockEndChar.
            foreach (string token in (block ?? string.Empty).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string value;
                switch (token)
                {
                    case "@SEQ":
                        if (!UseSeqnc)
                        {
                            // Skipping here also skips the separator, so no double space is left,
                            // and the counter does not move.
                            continue;
                        }
                        string number = sequence.ToString(CultureInfo.InvariantCulture);
                        // With prefix "N", value 10 and 4 digits, this gives "N0010" with leading
                        // zeros and "N10" without.
                        value = SeqncPrefix + (SeqncShowLeadingZ ? number.PadLeft(SeqncNumDigits, '0') : number);
                        // Each @SEQ token advances the counter, so two @SEQ tokens in one block
                        // get different numbers.
                        sequence += SeqncIncrement;
                        break;
                    case "@G":
                        value = currentGCode;
                        break;
                    // The indexer throws if ResetTempVariables has not run for this instance.
                    case "@X": value = AxisX + tempValues[token]; break;
                    case "@Y": value = AxisY + tempValues[token]; break;
                    case "@Z": value = AxisZ + tempValues[token]; break;
                    case "@I": value = ArcI + tempValues[token]; break;
                    case "@J": value = ArcJ + tempValues[token]; break;
                    case "@K": value = ArcK + tempValues[token]; break;
                    case "@R": value = ArcR + tempValues[token]; break;
                    default:
                        // @F, @SPINDLE and @TOOL come from tempValues. A global variable matches
                        // its name with an @ in front, and the first match wins. Any other token,
                        // such as "M06", is written unchanged.
                        if (!tempValues.TryGetValue(token, out value))
                        {
                            PostProcessorVariable variable = GlobalVariableDefinitions.FirstOrDefault(v => "@" + v.Name == token);
                            value = variable != null ? variable.Value : token;
                        }
                        break;
                }
                // Tokens are joined by exactly one space.
                if (result.Length > 0)
                {
                    result.Append(' ');
                }
                result.Append(value);
            }
            // BlockEndChar is added even when no token was written. The block delimiter is not
            // added here.
            return result.Append(BlockEndChar).ToString();
        }
    }
}
