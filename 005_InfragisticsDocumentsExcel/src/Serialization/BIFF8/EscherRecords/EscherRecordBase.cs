using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// An Office Drawing (Escher) record kept by the object model (for example the solver rules of
	/// a worksheet). In namespace Infragistics.Documents.Excel so the model can hold them.
	/// </summary>
	internal interface IEscherRecord
	{
		Serialization.BIFF8.EscherRecords.EscherRecordType Type { get; }
	}
}

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	#region EscherRecordBase

	/// <summary>
	/// An Office Drawing record ([MS-ODRAW] 2.2.1 OfficeArtRecordHeader): recVer (4 bits),
	/// recInstance (12 bits), recType (2 bytes) and recLen (4 bytes), followed by the data.
	/// </summary>
	internal abstract class EscherRecordBase : IEscherRecord
	{
		internal const int HeaderLength = 8;

		private byte _version;
		private ushort _instance;
		private uint _recordLength;

		protected EscherRecordBase(byte version, ushort instance, uint recordLength)
		{
			_version = version;
			_instance = instance;
			_recordLength = recordLength;
		}

		public abstract EscherRecordType Type { get; }

		public byte Version
		{
			get { return _version; }
			protected set { _version = value; }
		}

		public ushort Instance
		{
			get { return _instance; }
			protected set { _instance = value; }
		}

		/// <summary>The length of the data after the header.</summary>
		public uint RecordLength
		{
			get { return _recordLength; }
			protected set { _recordLength = value; }
		}

		/// <summary>Reads the data of the record (the header was read already).</summary>
		public abstract void Load(WorkbookLoadManagerExcel2003 loadManager);

		/// <summary>Writes the header; derived records write their data after it.</summary>
		public virtual void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			saveManager.CurrentRecordStream.Write((ushort)((_version & 0x0F) | (_instance << 4)));
			saveManager.CurrentRecordStream.Write((ushort)this.Type);
			saveManager.CurrentRecordStream.Write(_recordLength);
		}

		/// <summary>
		/// Reads the drawing data of the current MSODRAWING / MSODRAWINGGROUP /
		/// MSODRAWINGSELECTION record. The Office Drawing records are not turned into shapes by
		/// this version: their bytes are consumed so that the records after them are read in
		/// step, and shapes of .xls files are not loaded.
		/// </summary>
		public static void LoadRecord(WorkbookLoadManagerExcel2003 loadManager, EscherRecordContainerBase parent)
		{
			BiffRecordStream stream = loadManager.CurrentRecordStream;
			long remaining = stream.Length - stream.Position;
			if (remaining > 0)
				stream.ReadBytes((int)Math.Min(remaining, int.MaxValue));
		}

		public override string ToString()
		{
			return string.Format("{0}: Version = {1}, Instance = {2}, Length = {3}", this.Type, _version, _instance, _recordLength);
		}
	}

	#endregion EscherRecordBase

	#region EscherRecordContainerBase

	/// <summary>A container record (recVer 0xF) whose data is a list of child records.</summary>
	internal abstract class EscherRecordContainerBase : EscherRecordBase
	{
		private readonly List<EscherRecordBase> _childRecords = new List<EscherRecordBase>();

		protected EscherRecordContainerBase(byte version, ushort instance, uint recordLength)
			: base(version, instance, recordLength) { }

		public int ChildRecordCount
		{
			get { return _childRecords.Count; }
		}

		public IList<EscherRecordBase> ChildRecords
		{
			get { return _childRecords; }
		}

		public void AddChildRecord(EscherRecordBase record)
		{
			if (record == null)
				return;

			if (this.ValidateChildRecord(record) == false)
				throw new ArgumentException("The record can't be a child of this container.", "record");

			_childRecords.Add(record);
			this.RecordLength = this.GetChildrenLength();
		}

		protected virtual bool ValidateChildRecord(EscherRecordBase childRecord)
		{
			return true;
		}

		private uint GetChildrenLength()
		{
			uint length = 0;
			foreach (EscherRecordBase child in _childRecords)
				length += HeaderLength + child.RecordLength;
			return length;
		}

		/// <summary>The children are read by <see cref="EscherRecordBase.LoadRecord"/>; nothing is read here.</summary>
		public override void Load(WorkbookLoadManagerExcel2003 loadManager) { }

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			base.Save(saveManager);

			foreach (EscherRecordBase child in _childRecords)
				child.Save(saveManager);
		}
	}

	#endregion EscherRecordContainerBase

	#region DrawingContainer

	/// <summary>The OfficeArtDgContainer of a sheet's MSODRAWING record.</summary>
	internal sealed class DrawingContainer : EscherRecordContainerBase
	{
		/// <summary>Writing the drawing of a sheet to .xls is not implemented: WorkbookSaveManagerExcel2003.SaveCore writes no MSODRAWING record, so shapes are left out of an .xls file.</summary>
		public DrawingContainer(WorkbookSaveManagerExcel2003 saveManager)
			: base(0xF, 0, 0)
		{
			throw new NotSupportedException("Saving shapes to .xls files is not supported.");
		}

		public DrawingContainer(byte version, ushort instance, uint recordLength)
			: base(version, instance, recordLength) { }

		public override EscherRecordType Type
		{
			get { return EscherRecordType.DrawingContainer; }
		}
	}

	#endregion DrawingContainer

	#region DrawingGroupContainer

	/// <summary>The OfficeArtDggContainer of the workbook's MSODRAWINGGROUP record.</summary>
	internal sealed class DrawingGroupContainer : EscherRecordContainerBase
	{
		/// <summary>Writing the drawing group to .xls is not implemented, like the sheet drawings (see <see cref="DrawingContainer"/>).</summary>
		public DrawingGroupContainer(WorkbookSaveManagerExcel2003 saveManager)
			: base(0xF, 0, 0)
		{
			throw new NotSupportedException("Saving shapes to .xls files is not supported.");
		}

		public DrawingGroupContainer(byte version, ushort instance, uint recordLength)
			: base(version, instance, recordLength) { }

		public override EscherRecordType Type
		{
			get { return EscherRecordType.DrawingGroupContainer; }
		}
	}

	#endregion DrawingGroupContainer

	#region PropertyTableBase_PropertyValue

	/// <summary>
	/// One property of an Office Drawing property table ([MS-ODRAW] 2.2.7 OfficeArtFOPTE): the
	/// property id, whether the value is a blip id or complex data, and the value (a uint, or a
	/// <see cref="BinaryData"/> for complex data).
	/// </summary>
	internal sealed class PropertyTableBase_PropertyValue : IComparable<PropertyTableBase_PropertyValue>
	{
		private readonly PropertyType _propertyType;
		private readonly bool _isComplex;
		private readonly bool _isBlipId;
		private object _value;

		public PropertyTableBase_PropertyValue(PropertyType propertyType, uint value)
			: this(propertyType, value, false, propertyType == PropertyType.BLIPPictureId || propertyType == PropertyType.FillStyleBLIPId) { }

		public PropertyTableBase_PropertyValue(PropertyType propertyType, BinaryData value)
		{
			_propertyType = propertyType;
			_value = value;
			_isComplex = true;
		}

		public PropertyTableBase_PropertyValue(PropertyType propertyType, object value, bool isComplex, bool isBlipId)
		{
			_propertyType = propertyType;
			_value = value;
			_isComplex = isComplex;
			_isBlipId = isBlipId;
		}

		public PropertyType PropertyType
		{
			get { return _propertyType; }
		}

		public bool IsComplex
		{
			get { return _isComplex; }
		}

		public bool IsBlipId
		{
			get { return _isBlipId; }
		}

		/// <summary>Whether the complex data is an IMsoArray (a 6-byte header and elements).</summary>
		public bool IsIMsoArray
		{
			get
			{
				switch (_propertyType)
				{
					case PropertyType.GeometryVertices:
					case PropertyType.GeometrySegmentInfo:
					case PropertyType.GeometryConnectionSites:
					case PropertyType.GeometryConnectionSitesDir:
					case PropertyType.GeometryAdjustHandles:
					case PropertyType.GeometryGuides:
					case PropertyType.GeometryInscribe:
					case PropertyType.FillStyleShadeColors:
					case PropertyType.LineStyleDashStyle:
					case PropertyType.GroupShapeWrapPolygonVertices:
						return true;
					default:
						return false;
				}
			}
		}

		public object Value
		{
			get { return _value; }
			set { _value = value; }
		}

		/// <summary>Orders by property id, as the table is stored.</summary>
		public int CompareTo(PropertyTableBase_PropertyValue other)
		{
			if (other == null)
				return 1;

			return ((ushort)_propertyType).CompareTo((ushort)other._propertyType);
		}

		public override string ToString()
		{
			return string.Format("{0} = {1}", _propertyType, _value);
		}
	}

	#endregion PropertyTableBase_PropertyValue

	#region PropertyType

	/// <summary>The property ids of the Office Drawing property tables ([MS-ODRAW] 2.3).</summary>
	internal enum PropertyType : ushort
	{
		// Transform
		TransformRotation = 0x0004,

		// Protection
		ProtectionBooleanProperties = 0x007F,

		// Text
		TextId = 0x0080,
		TextLeft = 0x0081,
		TextTop = 0x0082,
		TextRight = 0x0083,
		TextBottom = 0x0084,
		TextWrapText = 0x0085,
		TextAnchor = 0x0087,
		TextFlow = 0x0088,
		TextFontRotation = 0x0089,
		TextBooleanProperties = 0x00BF,

		// GeoText
		GeoTextUnicode = 0x00C0,
		GeoTextFont = 0x00C5,
		GeoTextBooleanProperties = 0x00FF,

		// Blip
		BLIPCropFromTop = 0x0100,
		BLIPCropFromBottom = 0x0101,
		BLIPCropFromLeft = 0x0102,
		BLIPCropFromRight = 0x0103,
		BLIPPictureId = 0x0104,
		BLIPName = 0x0105,
		BLIPFlags = 0x0106,
		BLIPTransparentColor = 0x0107,
		BLIPContrast = 0x0108,
		BLIPBrightness = 0x0109,
		BLIPBooleanProperties = 0x013F,

		// Geometry
		GeometryLeft = 0x0140,
		GeometryTop = 0x0141,
		GeometryRight = 0x0142,
		GeometryBottom = 0x0143,
		GeometryShapePath = 0x0144,
		GeometryVertices = 0x0145,
		GeometrySegmentInfo = 0x0146,
		GeometryAdjustValue1 = 0x0147,
		GeometryAdjustValue2 = 0x0148,
		GeometryAdjustValue3 = 0x0149,
		GeometryAdjustValue4 = 0x014A,
		GeometryAdjustValue5 = 0x014B,
		GeometryAdjustValue6 = 0x014C,
		GeometryAdjustValue7 = 0x014D,
		GeometryAdjustValue8 = 0x014E,
		GeometryAdjustValue9 = 0x014F,
		GeometryAdjustValue10 = 0x0150,
		GeometryConnectionSites = 0x0151,
		GeometryConnectionSitesDir = 0x0152,
		GeometryXLimo = 0x0153,
		GeometryYLimo = 0x0154,
		GeometryAdjustHandles = 0x0155,
		GeometryGuides = 0x0156,
		GeometryInscribe = 0x0157,
		GeometryBooleanProperties = 0x017F,

		// Fill style
		FillStyleType = 0x0180,
		FillStyleColor = 0x0181,
		FillStyleOpacity = 0x0182,
		FillStyleBackColor = 0x0183,
		FillStyleBackOpacity = 0x0184,
		FillStyleCrMod = 0x0185,
		FillStyleBLIPId = 0x0186,
		FillStyleBLIPName = 0x0187,
		FillStyleBLIPFlags = 0x0188,
		FillStyleWidth = 0x0189,
		FillStyleHeight = 0x018A,
		FillStyleAngle = 0x018B,
		FillStyleFocus = 0x018C,
		FillStyleToLeft = 0x018D,
		FillStyleToTop = 0x018E,
		FillStyleToRight = 0x018F,
		FillStyleToBottom = 0x0190,
		FillStyleRectLeft = 0x0191,
		FillStyleRectTop = 0x0192,
		FillStyleRectRight = 0x0193,
		FillStyleRectBottom = 0x0194,
		FillStyleDzType = 0x0195,
		FillStyleShadePreset = 0x0196,
		FillStyleShadeColors = 0x0197,
		FillStyleOriginX = 0x0198,
		FillStyleOriginY = 0x0199,
		FillStyleShapeOriginX = 0x019A,
		FillStyleShapeOriginY = 0x019B,
		FillStyleShadeType = 0x019C,
		FillStyleBooleanProperties = 0x01BF,

		// Line style
		LineStyleColor = 0x01C0,
		LineStyleOpacity = 0x01C1,
		LineStyleBackColor = 0x01C2,
		LineStyleCrMod = 0x01C3,
		LineStyleType = 0x01C4,
		LineStyleFillBLIPId = 0x01C5,
		LineStyleFillBLIPName = 0x01C6,
		LineStyleFillBLIPFlags = 0x01C7,
		LineStyleFillWidth = 0x01C8,
		LineStyleFillHeight = 0x01C9,
		LineStyleFillDzType = 0x01CA,
		LineStyleWidth = 0x01CB,
		LineStyleMiterLimit = 0x01CC,
		LineStyleStyle = 0x01CD,
		LineStyleDashing = 0x01CE,
		LineStyleDashStyle = 0x01CF,
		LineStyleStartArrowhead = 0x01D0,
		LineStyleEndArrowhead = 0x01D1,
		LineStyleStartArrowWidth = 0x01D2,
		LineStyleStartArrowLength = 0x01D3,
		LineStyleEndArrowWidth = 0x01D4,
		LineStyleEndArrowLength = 0x01D5,
		LineStyleJoinStyle = 0x01D6,
		LineStyleEndCapStyle = 0x01D7,
		LineStyleBooleanProperties = 0x01FF,

		// Shadow style
		ShadowStyleType = 0x0200,
		ShadowStyleColor = 0x0201,
		ShadowStyleHighlight = 0x0202,
		ShadowStyleCrMod = 0x0203,
		ShadowStyleOpacity = 0x0204,
		ShadowStyleOffsetX = 0x0205,
		ShadowStyleOffsetY = 0x0206,
		ShadowStyleBooleanProperties = 0x023F,

		// Perspective, 3D
		PerspectiveBooleanProperties = 0x027F,
		ThreeDObjectBooleanProperties = 0x02BF,
		ThreeDStyleBooleanProperties = 0x02FF,

		// Shape
		ShapeMaster = 0x0301,
		ShapeConnectorStyle = 0x0303,
		ShapeBlackAndWhiteMode = 0x0304,
		ShapeBooleanProperties = 0x033F,

		// Callout
		CalloutBooleanProperties = 0x037F,

		// Group shape
		GroupShapeName = 0x0380,
		GroupShapeDescription = 0x0381,
		GroupShapeHyperlink = 0x0382,
		GroupShapeWrapPolygonVertices = 0x0383,
		GroupShapeWrapDistLeft = 0x0384,
		GroupShapeWrapDistTop = 0x0385,
		GroupShapeWrapDistRight = 0x0386,
		GroupShapeWrapDistBottom = 0x0387,
		GroupShapeRegroupId = 0x0388,
		GroupShapeTooltip = 0x038D,
		GroupShapeScript = 0x038E,
		GroupShapeBooleanProperties = 0x03BF,
	}

	#endregion PropertyType
}
