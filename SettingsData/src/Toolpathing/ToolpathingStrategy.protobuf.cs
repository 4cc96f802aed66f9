/*
 * Converts a ToolpathingStrategy into a protobuf-net contract and holds it in a form that can be
 * stored and reloaded. The copy constructor reads every setting from the live strategy. It clones
 * the leadin, leadout, cleanup and bridge objects, and flattens each tool into a list of
 * per-property ToolInfo_2_0 entries. Only members marked ProtoMember are written, and the property
 * accessors over those fields are what callers read and set. When loading, protobuf-net calls the
 * before-deserialization hook first to preset defaults, then fills fields straight from the
 * stream. The after-deserialization hook then replaces nulls left by streams that never held those
 * members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ProtoBuf;

namespace SettingsData.Toolpathing
{
    /// <summary>
    /// UseProtoMembersOnly limits the wire format to the numbered fields below; each number
    /// identifies a field in stored data, so existing numbers must not be reused or reassigned.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true)]
    public class ToolpathingStrategy_Proto
    {
        /// <summary>
        /// Stored on the wire as its integer value and converted from the live strategy's enum by a
        /// plain cast, so each number here must keep its meaning and match the other type's values.
        /// </summary>
        public enum DepthRelativeLocation
        {
            FromBottom = 0,
            FromSurface = 1,
            AboveBottom = 2
        }

        [ProtoMember(1)]
        private bool _hasPrepiercing;
        [ProtoMember(2)]
        private List<ToolInfo_2_0> _prepiercingToolInfo;
        [ProtoMember(3)]
        private int _prepiercingToolChangerNumber;
        [ProtoMember(4)]
        private bool _toolpathOpenContours;
        /// <summary>
        /// protobuf-net skips writing a value equal to its DefaultValue, so Centre is not stored;
        /// the initializer supplies it again on load because the parameterless constructor runs
        /// first.
        /// </summary>
        [ProtoMember(5)]
        [DefaultValue(ToolpathOffset.Centre)]
        private ToolpathOffset _openContourOffset = ToolpathOffset.Centre;
        /// <summary>
        /// OptionalField marks members that older streams may not contain, so a missing value loads
        /// as the type's default instead of causing a failure.
        /// </summary>
        [OptionalField]
        [ProtoMember(6, IsRequired = false)]
        private bool _autoPlaceBridges;
        [OptionalField]
        [ProtoMember(7, IsRequired = false)]
        private double _bridgesInterval;
        [OptionalField]
        [ProtoMember(8, IsRequired = false)]
        private Bridge _bridges;
        [ProtoMember(9)]
        private LeadinParameters _leadin;
        [OptionalField]
        [ProtoMember(10, IsRequired = false)]
        private LeadoutParameters _leadout;
        [OptionalField]
        [ProtoMember(11, IsRequired  = false)]
        private bool _textToolpathing;
        [OptionalField]
        [ProtoMember(12, IsRequired = false)]
        private bool _drillPointToolpathing;
        [OptionalField]
        [ProtoMember(13, IsRequired = false)]
        private bool _centreLineEngraving;
        [OptionalField]
        [ProtoMember(14, IsRequired = false)]
        private bool _hasInlay;
        [OptionalField]
        [ProtoMember(15, IsRequired = false)]
        private double _inlayChamferRadius;
        [OptionalField]
        [ProtoMember(16, IsRequired = false)]
        private double _inlayOverlap;
        [OptionalField]
        [ProtoMember(17, IsRequired = false)]
        private DepthRelativeLocation _depthReference;
        [OptionalField]
        [ProtoMember(18, IsRequired = false)]
        private DepthRelativeLocation _prepiercingDepthReference;
        [OptionalField]
        [ProtoMember(19, IsRequired = false)]
        private string _layerName;
        [OptionalField]
        [ProtoMember(20, IsRequired = false)]
        private string _materialName;
        [OptionalField]
        [ProtoMember(21, IsRequired = false)]
        private double? _materialThickness;
        [OptionalField]
        [ProtoMember(22, IsRequired = false)]
        private bool _isReconstructed;
        [OptionalField]
        [ProtoMember(23, IsRequired = false)]
        private double _lastMaterialThickness;
        [OptionalField]
        [ProtoMember(24, IsRequired = false)]
        private double _lastCuttingDepth;
        [OptionalField]
        [ProtoMember(25, IsRequired = false)]
        private double _lastPrePiercingDepth;
        /// <summary>
        /// The initializer keeps cleanup non-null even when the copy constructor's source has no
        /// cleanup parameters.
        /// </summary>
        [ProtoMember(26, IsRequired = false), OptionalField]
        private CleanupPassParameters _cleanup = new CleanupPassParameters();
        [ProtoMember(27)]
        private List<ToolInfo_2_0> _toolInfo2;
        [ProtoMember(28)]
        private int _mainToolChangerNumber;
        [OptionalField]
        [ProtoMember(29, IsRequired = false)]
        private double _rampingAngle;
        [OptionalField]
        [ProtoMember(30, IsRequired = false)]
        private RampingOptions _rampingOptions;
        [OptionalField]
        [ProtoMember(31, IsRequired = false)]
        private bool _rampingAngleUpgradeFlag;
        [OptionalField]
        [ProtoMember(32, IsRequired = false)]
        private double _startingDepth;
        /// <summary>
        /// As with the offset above, FromSurface is not written, and both the initializer and the
        /// before-deserialization hook restore it when it is absent.
        /// </summary>
        [OptionalField]
        [DefaultValue(DepthRelativeLocation.FromSurface)]
        [ProtoMember(33, IsRequired = false)]
        private DepthRelativeLocation _startingDepthReference = DepthRelativeLocation.FromSurface;
        [OptionalField]
        [ProtoMember(34, IsRequired = false)]
        private bool _threadMilling;
        [OptionalField]
        [ProtoMember(35, IsRequired = false)]
        private string _prefillStrategy;

        /// <summary>
        /// Copies scalars directly and deep-copies reference settings, so the result shares no
        /// leadin, leadout, cleanup or bridge object with the source. A null source throws
        /// ArgumentNullException.
        /// </summary>
        public ToolpathingStrategy_Proto(ToolpathingStrategy other)
        {
            if (other == null) throw new ArgumentNullException("other");
            LayerName = other.LayerName;
            MaterialName = other.MaterialName;
            MaterialThickness = other.MaterialThickness;
            HasPrePiercing = other.HasPrePiercing;
            OpenContourOffset = other.OpenContourOffset;
            ToolpathOpenContours = other.ToolpathOpenContours;
            TextToolPathing = other.TextToolPathing;
            DrillPointToolPathing = other.DrillPointToolPathing;
            CentreLineEngraving = other.CentreLineEngraving;
            ThreadMilling = other.ThreadMilling;
            PrefillStrategy = other.PrefillStrategy;

            // The tool is duplicated first, then each public instance property of the duplicate
            // becomes one ToolInfo_2_0 entry. A null main tool leaves MainTool_Proto null instead
            // of empty.
            if (other.MainTool != null)
            {
                MainTool_Proto = new List<ToolInfo_2_0>();
                var thisTool = ToolTypeBuilder.Duplicate(other.MainTool);
                foreach (var prop in thisTool.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    MainTool_Proto.Add(new ToolInfo_2_0(prop, thisTool));
                }
            }
            MainToolChangerNumber = other.MainToolChangerNumber;

            // Same flattening as the main tool; without a prepiercing tool the list stays null
            // while the changer number is still copied.
            if (other.PrepiercingTool != null)
            {
                PrepiercingTool_Proto = new List<ToolInfo_2_0>();
                var thisTool = ToolTypeBuilder.Duplicate(other.PrepiercingTool);
                foreach (var prop in thisTool.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    PrepiercingTool_Proto.Add(new ToolInfo_2_0(prop, thisTool));
                }
            }            
            PrepiercingToolChangerNumber = other.PrepiercingToolChangerNumber;
            
            // A null leadin or leadout leaves that field null here, while a null cleanup keeps the
            // empty instance from the field initializer.
            if (other.Leadin != null) this.Leadin = new LeadinParameters(other.Leadin);
            if (other.Leadout != null) this.Leadout = new LeadoutParameters(other.Leadout);
            if (other.CleanupPassParameters != null) this.CleanupPassParameters = new CleanupPassParameters(other.CleanupPassParameters);
            this.HasInlay = other.HasInlay;
            this.InlayChamferRadius = other.InlayChamferRadius;
            this.InlayOverlap = other.InlayOverlap;
            this.AutoPlaceBridges = other.AutoPlaceBridges;
            this.BridgesInterval = other.BridgesInterval;
            // Bridges are never left null: a missing source value becomes a fresh Bridge.
            if (other.BridgesSettings != null) this.BridgesSettings = new Bridge(other.BridgesSettings);
            else this.BridgesSettings = new Bridge();
            // These casts go by the enum's integer value, so FromBottom=0, FromSurface=1 and
            // AboveBottom=2 must line up with the source enum.
            this.DepthReference = (DepthRelativeLocation)other.DepthReference;
            this.PrepiercingDepthReference = (DepthRelativeLocation)other.PrepiercingDepthReference;
            this.IsReconstructed = other.IsReconstructed;
            this.LastMaterialThickness = other.LastMaterialThickness;
            this.LastPrePiercingDepth = other.LastPrePiercingDepth;
            this.LastCuttingDepth = other.LastCuttingDepth;
            // Goes through the property setter, so a source angle of 0 is stored as 45.
            this.RampingAngle = other.RampingAngle;
            this.RampingOption = other.RampingOption;
            this.RampingAngleUpgradeFlag = other.RampingAngleUpgradeFlag;
            this.StartingDepthReference = (DepthRelativeLocation)other.StartingDepthReference;
            this.StartingDepthRelative = other.StartingDepthRelative;
        }
        
        // Needed for protobuf-net
        public ToolpathingStrategy_Proto() { }

        #region Property Accessors

        public string PrefillStrategy
        {
            get { return _prefillStrategy; }
            set { _prefillStrategy = value; }
        }

        public bool ThreadMilling
        {
            get { return _threadMilling; }
            set { _threadMilling = value; }
        }

        public bool DrillPointToolPathing
        {
            get { return _drillPointToolpathing; }
            set 
            {
                _drillPointToolpathing = value;
            }
        }

        public bool TextToolPathing
        {
            get { return _textToolpathing; }
            set
            {
                _textToolpathing = value;
            }
        }

        public bool CentreLineEngraving
        {
            get { return _centreLineEngraving; }
            set { _centreLineEngraving = value; }
        }

        public string LayerName
        {
            get { return _layerName; }
            set { _layerName = value; }
        }

        public string MaterialName
        {
            get { return _materialName; }
            set { _materialName = value; }
        }
        
        public double? MaterialThickness
        {
            get { return _materialThickness; }
            set { _materialThickness = value; }
        }
        
        public bool ToolpathOpenContours
        {
            get { return _toolpathOpenContours; }
            set { _toolpathOpenContours = value; }
        }

        public ToolpathOffset OpenContourOffset
        {
            get { return _openContourOffset; }
            set { _openContourOffset = value; }
        }

        public bool HasPrePiercing
        {
            get { return _hasPrepiercing; }
            set { _hasPrepiercing = value; }
        }

        public List<ToolInfo_2_0> MainTool_Proto
        {
            get { return _toolInfo2; }
            set { _toolInfo2 = value; }
        }

        public List<ToolInfo_2_0> PrepiercingTool_Proto
        {
            get { return this._prepiercingToolInfo; }
            set { this._prepiercingToolInfo = value; }
        }

        public int MainToolChangerNumber
        {
            get { return this._mainToolChangerNumber; }
            set { this._mainToolChangerNumber = value; }
        }

        public int PrepiercingToolChangerNumber
        {
            get { return this._prepiercingToolChangerNumber; }
            set { this._prepiercingToolChangerNumber = value; }
        }

        public LeadinParameters Leadin
        {
            get { return _leadin; }
            set { _leadin = value; }
        }

        public LeadoutParameters Leadout
        {
            get { return _leadout; }
            set { _leadout = value; }
        }

        public CleanupPassParameters CleanupPassParameters
        {
            get { return this._cleanup; }
            set { this._cleanup = value; }
        }

        public bool HasInlay
        {
            get { return _hasInlay; }
            set { _hasInlay = value; }
        }

        public double InlayChamferRadius
        {
            get { return _inlayChamferRadius; }
            set { _inlayChamferRadius = value; }
        }

        public double InlayOverlap
        {
            get { return _inlayOverlap; }
            set { _inlayOverlap = value; }
        }

        public bool AutoPlaceBridges
        {
            get { return _autoPlaceBridges; }
            set { _autoPlaceBridges = value; }
        }

        public double BridgesInterval
        {
            get { return _bridgesInterval; }
            set { _bridgesInterval = value; }
        }

        public Bridge BridgesSettings
        {
            get { return _bridges; }
            set { _bridges = value; }
        }

        public DepthRelativeLocation DepthReference
        {
            get { return _depthReference; }
            set { _depthReference = value; }
        }

        public DepthRelativeLocation PrepiercingDepthReference
        {
            get { return _prepiercingDepthReference; }
            set { _prepiercingDepthReference = value; }
        }

        public bool IsReconstructed
        {
            get { return _isReconstructed; }
            set { _isReconstructed = value; }
        }

        public double LastMaterialThickness
        {
            get { return _lastMaterialThickness; }
            set { _lastMaterialThickness = value; }
        }

        public double LastPrePiercingDepth
        {
            get { return _lastPrePiercingDepth; }
            set { _lastPrePiercingDepth = value; }
        }

        public double LastCuttingDepth
        {
            get { return _lastCuttingDepth; }
            set { _lastCuttingDepth = value; }
        }

        public RampingOptions RampingOption
        {
            get { return _rampingOptions; }
            set { _rampingOptions = value; }
        }

        /// <summary>
        /// Any assignment of 0.0 through this setter becomes 45.0; for example, RampingAngle = 0
        /// reads back as 45 and RampingAngle = 30 stays 30. Deserialization writes the field
        /// directly and skips this rule.
        /// </summary>
        public double RampingAngle
        {
            get { return _rampingAngle; }
            set { _rampingAngle = value; // when angle explicitly set to a number
                  if (_rampingAngle == 0.0) _rampingAngle = 45.0; } // default, if angle number inputted was "0"
        }

        public bool RampingAngleUpgradeFlag
        {
            get { return _rampingAngleUpgradeFlag; }
            set { _rampingAngleUpgradeFlag = value; }
        }

        public double StartingDepthRelative
        {
            get { return _startingDepth; }
            set { _startingDepth = value; }
        }

        public DepthRelativeLocation StartingDepthReference
        {
            get { return _startingDepthReference; }
            set { _startingDepthReference = value; }
        }

        #endregion

        #region Version Upgrade Support

        /// <summary>
        /// protobuf-net fills fields directly, so these presets survive only for members the stream
        /// does not carry. For example, a stream without field 29 loads with a 45-degree ramp
        /// instead of 0.
        /// </summary>
        [ProtoBeforeDeserialization]
        private void onBeforeDeserialization()
        {
            _rampingAngle = 45.0;
            _startingDepthReference = DepthRelativeLocation.FromSurface;
        }

        /// <summary>
        /// Runs after all fields are read and replaces nulls left by streams that never held
        /// leadout, cleanup, bridges or a prefill strategy. Leadin gets no default here and can
        /// still be null.
        /// </summary>
        [ProtoAfterDeserialization]
        private void onAfterDeserialization()
        {
            // V2 upgrade: object was serialized without these fields
            if (_leadout == null) this._leadout = new LeadoutParameters();
            if (_cleanup == null) this._cleanup = new CleanupPassParameters();
            if (_bridges == null) this._bridges = new Bridge();
            // An absent prefill strategy becomes an empty string so readers do not get null.
            if (_prefillStrategy == null) _prefillStrategy = String.Empty;
        }
        #endregion
    }
}
