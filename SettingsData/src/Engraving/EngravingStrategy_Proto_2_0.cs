using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ProtoBuf;
using SettingsData;
using SettingsData.Toolpathing;

namespace SettingsData.Engraving
{
	/// <summary>
	/// Only fields tagged with ProtoMember are written, and the tag number is what identifies each
	/// field in stored data, so existing tags must not be renumbered or reused.
	/// </summary>
	[ProtoContract(UseProtoMembersOnly = true)]
	public class EngravingStrategy_Proto_2_0
	{
		[ProtoMember(1)]
		private List<ToolInfo_2_0> _toolProto;
		[ProtoMember(2)]
		private int _toolChangerNumber;
		/// <summary>
		/// protobuf-net leaves out a value equal to its DefaultValue when writing, so the
		/// initializer and the attribute must agree or an omitted 10 would read back as something
		/// else.
		/// </summary>
		[DefaultValue(10)][ProtoMember(3)]
		private double _overlap = 10.0;
		[ProtoMember(4)]
		private bool _minimizeLifts;
		/// <summary>
		/// IsRequired makes the pattern be written even when it holds the enum's zero value.
		/// </summary>
		[ProtoMember(5, IsRequired = true)]
		private EngravingPattern _engravingPattern;
		/// <summary>
		/// Engraving Angle
		/// </summary>
		[ProtoMember(6, IsRequired = false), OptionalField]
		private double _engravingAngle;
		/// <summary>
		/// Whether we use ramping at all
		/// </summary>
		[DefaultValue(true), OptionalField][ProtoMember(7, IsRequired = false)]
		private bool _hasRamping = true;
		/// <summary>
		/// Ramping angle
		/// </summary>
		[DefaultValue(45.0), OptionalField][ProtoMember(8, IsRequired = false)]
		private double _rampingAngle = 45.0;
		[ProtoMember(9, IsRequired = false), OptionalField]
		private CleanupPassParameters _cleanupPassParameters = new CleanupPassParameters();
		/// <summary>
		/// Always written, even when the type is the zero value.
		/// </summary>
		[ProtoMember(10, IsRequired = true), OptionalField]
		private EngravingType_Proto _engravingType;
		[OptionalField][ProtoMember(11, IsRequired = false)]
		private CornerType _cornerType;
		[OptionalField][ProtoMember(12, IsRequired = false)]
		private string _layerName;
		[OptionalField][ProtoMember(13, IsRequired = false)]
		private string _materialName;
		/// <summary>
		/// A null thickness is not written, and an absent field reads back as null.
		/// </summary>
		[ProtoMember(14, IsRequired = false), OptionalField]
		private double? _materialThickness;
		[ProtoMember(15, IsRequired = false), OptionalField]
		private bool _hasInlay;
		[ProtoMember(16, IsRequired = false), OptionalField]
		private ToolpathingStrategy.DepthRelativeLocation _depthReference;
		[ProtoMember(17, IsRequired = false), OptionalField]
		private double _lastMaterialThickness;
		[OptionalField][ProtoMember(18, IsRequired = false)]
		private double _lastCuttingDepth;
		[ProtoMember(19, IsRequired = false), OptionalField]
		private double _inlayChamferRadius;
		[OptionalField][ProtoMember(20, IsRequired = false)]
		private double _inlayOverlap;
		[ProtoMember(21, IsRequired = false), OptionalField]
		private double _startingDepthRelative;
		[DefaultValue(DepthRelativeLocation.FromSurface)][ProtoMember(22, IsRequired = false), OptionalField]
		private DepthRelativeLocation _startingDepthReference = DepthRelativeLocation.FromSurface;

		/// <summary>
		/// Builds the serializable form from a live strategy; other must not be null. A null Tool
		/// leaves Tool_Proto null rather than empty.
		/// </summary>
		public EngravingStrategy_Proto_2_0(EngravingStrategy other)
		{
			ToolChangerNumber = other.ToolChangerNumber;
			if (other.Tool != null)
			{
				ToolTypeBuilder.assertKnownType(other.Tool);

				using (MemoryStream memoryStream = new MemoryStream())
				{
					Tool_Proto = new List<ToolInfo_2_0>();
					// Each public instance property of the tool becomes one ToolInfo_2_0 entry.
					foreach (PropertyInfo prop in other.Tool.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
					{
						Tool_Proto.Add(new ToolInfo_2_0(prop, other.Tool));
					}
				}
			}
			CleanupPassParameters = new CleanupPassParameters(other.CleanupPassParameters);
			CornerType = other.CornerType;
			EngravingAngle = other.EngravingAngle;
			EngravingPattern = other.EngravingPattern;
			// The cast maps by numeric value, not by name, so EngravingType and
			// EngravingType_Proto must keep matching numbers.
			EngravingType = (EngravingType_Proto)other.EngravingType;
			HasInlay = other.HasInlay;
			HasRamping = other.HasRamping;
			InlayChamferRadius = other.InlayChamferRadius;
			InlayOverlap = other.InlayOverlap;
			LayerName = other.LayerName;
			MaterialName = other.MaterialName;
			MaterialThickness = other.MaterialThickness;
			MinimizeLifts = other.MinimizeLifts;
			Overlap = other.Overlap;
			RampingAngle = other.RampingAngle;
			LastCuttingDepth = other.LastCuttingDepth;
			LastMaterialThickness = other.LastMaterialThickness;
			DepthReference = other.DepthReference;
			// The cast is by number, so the source enum must number its members the same as the
			// nested DepthRelativeLocation.
			StartingDepthReference = (DepthRelativeLocation)other.StartingDepthReference;
			StartingDepthRelative = other.StartingDepthRelative;
		}

		/// <summary>
		/// protobuf-net creates instances through this constructor when reading.
		/// </summary>
		public EngravingStrategy_Proto_2_0() { }

		/// <summary>
		/// Which toolchanger we're using.
		/// </summary>
		public int ToolChangerNumber { get => _toolChangerNumber; set => _toolChangerNumber = value; }
		/// <summary>
		/// What our first pass (cleanup pass) parameters are.
		/// </summary>
		public CleanupPassParameters CleanupPassParameters { get => _cleanupPassParameters; set => _cleanupPassParameters = value; }
		public CornerType CornerType { get => _cornerType; set => _cornerType = value; }
		public double EngravingAngle { get => _engravingAngle; set => _engravingAngle = value; }
		public EngravingPattern EngravingPattern { get => _engravingPattern; set => _engravingPattern = value; }
		public EngravingType_Proto EngravingType { get => _engravingType; set => _engravingType = value; }
		/// <summary>
		/// Whether our tool has an inlay.
		/// </summary>
		public bool HasInlay { get => _hasInlay; set => _hasInlay = value; }
		/// <summary>
		/// Whether our engraving will use ramping for its cutting passes.
		/// </summary>
		public bool HasRamping { get => _hasRamping; set => _hasRamping = value; }
		/// <summary>
		/// The radius of the inlay.
		/// </summary>
		public double InlayChamferRadius { get => _inlayChamferRadius; set => _inlayChamferRadius = value; }
		/// <summary>
		/// How Muchoverlap there is beonce each cut and its reverse direction
		/// for inlays.
		/// </summary>
		public double InlayOverlap { get => _inlayOverlap; set => _inlayOverlap = value; }
		/// <summary>
		/// Which layer this template is meant to be applied to.
		/// </summary>
		public string LayerName { get => _layerName; set => _layerName = value; }
		/// <summary>
		/// Whichi material this template is meant to be applied on top of.
		/// </summary>
		public string MaterialName { get => _materialName; set => _materialName = value; }
		/// <summary>
		/// The thickness of the material the label is meant to be applied on
		/// top of.
		/// </summary>
		public double? MaterialThickness { get => _materialThickness; set => _materialThickness = value; }
		/// <summary>
		/// Whether we minmize the number lifts of our tool to speed up the
		/// cutting of our label.
		/// </summary>
		public bool MinimizeLifts { get => _minimizeLifts; set => _minimizeLifts = value; }
		/// <summary>
		/// How much overlap we have between each cut and its reverse direction
		/// cut.
		/// </summary>
		public double Overlap { get => _overlap; set => _overlap = value; }
		/// <summary>
		/// Ramping angle.  How steeply our ramping angle goes down from a top
		/// position into our material.
		/// </summary>
		public double RampingAngle { get => _rampingAngle; set => _rampingAngle = value; }
		public double LastCuttingDepth { get => _lastCuttingDepth; set => _lastCuttingDepth = value; }
		public double LastMaterialThickness { get => _lastMaterialThickness; set => _lastMaterialThickness = value; }
		/// <summary>
		/// This is ToolpathingStrategy's enum, a different type from the nested
		/// DepthRelativeLocation used by StartingDepthReference.
		/// </summary>
		public ToolpathingStrategy.DepthRelativeLocation DepthReference { get => _depthReference; set => _depthReference = value; }
		/// <summary>
		/// With this offset we altar where we start cutting,
		/// and consequently how far down we cut.
		/// </summary>
		public double StartingDepthRelative { get => _startingDepthRelative; set => _startingDepthRelative = value; }
		public DepthRelativeLocation StartingDepthReference { get => _startingDepthReference; set => _startingDepthReference = value; }
		public List<ToolInfo_2_0> Tool_Proto { get => _toolProto; set => _toolProto = value; }

		/// <summary>
		/// Fields 8 and 22 are omitted when equal to their defaults, so these two are reset before
		/// reading; an absent field then yields 45 and FromSurface instead of any earlier value.
		/// </summary>
		[ProtoBeforeDeserialization]
		private void SetDefaultsBeforeDeserialization()
		{
			_rampingAngle = 45.0;
			_startingDepthReference = DepthRelativeLocation.FromSurface;
		}

		/// <summary>
		/// Stored by number: FromBottom is 0, FromSurface 1, AboveBottom 2. Reordering or inserting
		/// members changes the meaning of saved data.
		/// </summary>
		public enum DepthRelativeLocation
		{
			FromBottom,
			FromSurface,
			AboveBottom
		}
	}
}
