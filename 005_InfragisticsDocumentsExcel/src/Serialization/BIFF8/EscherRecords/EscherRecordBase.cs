using System;
using System.Collections.Generic;
using System.IO;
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
		/// MSODRAWINGSELECTION record. In a worksheet each shape record (OfficeArtFSP) other than
		/// a group's starts a shape of its shape type, which its client anchor places and which
		/// becomes the current context for the OBJ and TXO records after it; the data of the other
		/// records is skipped. A container's records follow its header, so they are read in turn.
		/// </summary>
		public static void LoadRecord(WorkbookLoadManagerExcel2003 loadManager, EscherRecordContainerBase parent)
		{
			BiffRecordStream stream = loadManager.CurrentRecordStream;
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();
			while (stream.Length - stream.Position >= HeaderLength)
			{
				ushort versionAndInstance = stream.ReadUInt16();
				EscherRecordType type = (EscherRecordType)stream.ReadUInt16();
				uint length = stream.ReadUInt32();
				if ((versionAndInstance & 0x0F) == 0x0F)
					continue;

				long end = Math.Min(stream.Position + length, stream.Length);
				if (worksheet != null && type == EscherRecordType.Shape)
				{
					if (loadManager.ContextStack.Current is WorksheetShape)
						loadManager.ContextStack.Pop();

					ushort shapeType = (ushort)(versionAndInstance >> 4);
					stream.ReadUInt32();
					uint flags = stream.ReadUInt32();

					// Groups and the patriarch (fGroup, fPatriarch) are no shapes of their own here.
					if ((flags & 0x5) == 0)
					{
						loadManager.ContextStack.Push(Enum.IsDefined(typeof(PredefinedShapeType), (int)shapeType)
							? WorksheetShape.CreatePredefinedShape((PredefinedShapeType)shapeType)
							: new UnknownShape((ShapeType)shapeType, flags));
					}
				}
				else if (worksheet != null && type == EscherRecordType.ClientAnchor && loadManager.ContextStack.Current is WorksheetShape)
				{
					// The corner offsets are in 1/1024 of the column width and 1/256 of the row height.
					ushort mode = stream.ReadUInt16();
					ushort[] anchor = new ushort[8];
					for (int i = 0; i < anchor.Length; i++)
						anchor[i] = stream.ReadUInt16();

					WorksheetShape shape = (WorksheetShape)loadManager.ContextStack.Current;
					shape.PositioningMode = mode == 0 ? ShapePositioningMode.MoveAndSizeWithCells : mode == 2 ? ShapePositioningMode.MoveWithCells : ShapePositioningMode.DontMoveOrSizeWithCells;
					shape.SetAnchors(worksheet,
						new WorksheetCellAddress(anchor[2], (short)anchor[0]), new System.Drawing.PointF(anchor[1] * 100f / 1024, anchor[3] * 100f / 256),
						new WorksheetCellAddress(anchor[6], (short)anchor[4]), new System.Drawing.PointF(anchor[5] * 100f / 1024, anchor[7] * 100f / 256), false);
				}

				stream.Seek(end - stream.Position, System.IO.SeekOrigin.Current);
			}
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
		public DrawingContainer(byte version, ushort instance, uint recordLength)
			: base(version, instance, recordLength) { }

		public override EscherRecordType Type
		{
			get { return EscherRecordType.DrawingContainer; }
		}

		/// <summary>
		/// The drawing of a worksheet with <paramref name="shapes"/>, as the data of its MSODRAWING
		/// records: the first holds the drawing, the group and the patriarch, and each shape's
		/// container up to its client data, after which the shape's OBJ record goes; a shape with
		/// text has one more part, its client text box, before its TXO record.
		/// </summary>
		public static List<byte[]> GetRecordParts(SheetSerializationCache cache, List<WorksheetShape> shapes)
		{
			List<byte[]> parts = new List<byte[]>();
			List<uint> lengths = new List<uint>();
			List<uint> complexLengths = new List<uint>();
			uint groupLength = 48;
			foreach (WorksheetShape shape in shapes)
			{
				shape.DrawingProperties1 = null;
				if (shape.Fill != null)
					shape.Fill.PopulateDrawingProperties2003(shape);
				if (shape.Outline != null)
					shape.Outline.PopulateDrawingProperties2003(shape);
				if (shape is WorksheetCellComment)
					shape.DrawingProperties1.Add(new PropertyTableBase_PropertyValue(PropertyType.FillStyleColor, 0x08000050u));
				if (shape.Visible == false)
					shape.DrawingProperties1.Add(new PropertyTableBase_PropertyValue(PropertyType.GroupShapeBooleanProperties, 0x00020002u));
				shape.DrawingProperties1.Sort();

				uint complexLength = 0;
				foreach (PropertyTableBase_PropertyValue property in shape.DrawingProperties1)
					complexLength += property.IsComplex ? (uint)((BinaryData)property.Value).Buffer.Length : 0;
				complexLengths.Add(complexLength);

				uint length = 16 + 8 + 6 * (uint)shape.DrawingProperties1.Count + complexLength + 26 + 8 + (shape is WorksheetShapeWithText || shape is WorksheetCellComment ? 8u : 0u);
				lengths.Add(length);
				groupLength += length + 8;
			}

			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			WriteHeader(writer, 0xF, 0, EscherRecordType.DrawingContainer, 16 + 8 + groupLength);
			WriteHeader(writer, 0, (ushort)(cache.PatriarchShapeId / 1024), EscherRecordType.Drawing, 8);
			writer.Write(cache.NumberOfShapes);
			writer.Write(cache.MaxAssignedShapeId);
			WriteHeader(writer, 0xF, 0, EscherRecordType.GroupContainer, groupLength);
			WriteHeader(writer, 0xF, 0, EscherRecordType.ShapeContainer, 40);
			WriteHeader(writer, 1, 0, EscherRecordType.GroupShape, 16);
			writer.Write(new byte[16]);
			WriteHeader(writer, 2, 0, EscherRecordType.Shape, 8);
			writer.Write(cache.PatriarchShapeId);
			writer.Write(0x5u);

			for (int i = 0; i < shapes.Count; i++)
			{
				WorksheetShape shape = shapes[i];
				WriteHeader(writer, 0xF, 0, EscherRecordType.ShapeContainer, lengths[i]);
				WriteHeader(writer, 2, (ushort)shape.Type2003.Value, EscherRecordType.Shape, 8);
				writer.Write(shape.ShapeId);
				writer.Write(0xA00u);

				// The property table: the fixed parts, then the complex data.
				List<PropertyTableBase_PropertyValue> properties = shape.DrawingProperties1;
				WriteHeader(writer, 3, (ushort)properties.Count, EscherRecordType.PropertyTable1, 6 * (uint)properties.Count + complexLengths[i]);
				foreach (PropertyTableBase_PropertyValue property in properties)
				{
					writer.Write((ushort)((ushort)property.PropertyType | (property.IsComplex ? 0x8000 : 0) | (property.IsBlipId ? 0x4000 : 0)));
					writer.Write(property.IsComplex ? (uint)((BinaryData)property.Value).Buffer.Length : (uint)property.Value);
				}
				foreach (PropertyTableBase_PropertyValue property in properties)
				{
					if (property.IsComplex)
						writer.Write(((BinaryData)property.Value).Buffer);
				}

				// The anchor: the cells of the corners, with offsets in 1/1024 of the column
				// width and 1/256 of the row height.
				WriteHeader(writer, 0, 0, EscherRecordType.ClientAnchor, 18);
				writer.Write((ushort)(shape.PositioningMode == ShapePositioningMode.MoveAndSizeWithCells ? 0 : (int)shape.PositioningMode + 1));
				writer.Write((ushort)shape.TopLeftCornerCellInternal.ColumnIndex);
				writer.Write((ushort)Math.Round(shape.TopLeftCornerPosition.X * 1024 / 100));
				writer.Write((ushort)shape.TopLeftCornerCellInternal.RowIndex);
				writer.Write((ushort)Math.Round(shape.TopLeftCornerPosition.Y * 256 / 100));
				writer.Write((ushort)shape.BottomRightCornerCellInternal.ColumnIndex);
				writer.Write((ushort)Math.Round(shape.BottomRightCornerPosition.X * 1024 / 100));
				writer.Write((ushort)shape.BottomRightCornerCellInternal.RowIndex);
				writer.Write((ushort)Math.Round(shape.BottomRightCornerPosition.Y * 256 / 100));
				WriteHeader(writer, 0, 0, EscherRecordType.ClientData, 0);
				parts.Add(stream.ToArray());
				stream.SetLength(0);

				if (shape is WorksheetShapeWithText || shape is WorksheetCellComment)
				{
					WriteHeader(writer, 0, 0, EscherRecordType.ClientTextbox, 0);
					parts.Add(stream.ToArray());
					stream.SetLength(0);
				}
			}

			return parts;
		}

		private static void WriteHeader(BinaryWriter writer, byte version, ushort instance, EscherRecordType type, uint length)
		{
			writer.Write((ushort)((version & 0x0F) | (instance << 4)));
			writer.Write((ushort)type);
			writer.Write(length);
		}
	}

	#endregion DrawingContainer

	#region DrawingGroupContainer

	/// <summary>The OfficeArtDggContainer of the workbook's MSODRAWINGGROUP record.</summary>
	internal sealed class DrawingGroupContainer : EscherRecordContainerBase
	{
		/// <summary>
		/// The drawing group of the workbook: its OfficeArtFDGG, with one id cluster of 1024 shape
		/// ids for each sheet, in which the sheet's drawing has the id of the cluster.
		/// </summary>
		public DrawingGroupContainer(WorkbookSaveManagerExcel2003 saveManager)
			: base(0xF, 0, 0)
		{
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			uint shapeCount = 0;
			foreach (Sheet sheet in saveManager.Sheets)
			{
				SheetSerializationCache cache = saveManager.GetSheetSerializationCache(sheet);
				shapeCount += cache.NumberOfShapes;
				writer.Write(cache.PatriarchShapeId / 1024);
				writer.Write(cache.MaxAssignedShapeId % 1024 + 1);
			}

			byte[] clusters = stream.ToArray();
			stream.SetLength(0);
			writer.Write(saveManager.MaxShapeId);
			writer.Write((uint)saveManager.Sheets.Count + 1);
			writer.Write(shapeCount);
			writer.Write((uint)saveManager.Sheets.Count);
			writer.Write(clusters);
			this.AddChildRecord(new DrawingGroup(stream.ToArray()));
		}

		public DrawingGroupContainer(byte version, ushort instance, uint recordLength)
			: base(version, instance, recordLength) { }

		public override EscherRecordType Type
		{
			get { return EscherRecordType.DrawingGroupContainer; }
		}
	}

	#endregion DrawingGroupContainer

	#region DrawingGroup

	/// <summary>The OfficeArtFDGG of the drawing group, kept as its data.</summary>
	internal sealed class DrawingGroup : EscherRecordBase
	{
		private readonly byte[] _data;

		public DrawingGroup(byte[] data)
			: base(0, 0, (uint)data.Length)
		{
			_data = data;
		}

		public override EscherRecordType Type
		{
			get { return EscherRecordType.DrawingGroup; }
		}

		public override void Load(WorkbookLoadManagerExcel2003 loadManager) { }

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			base.Save(saveManager);
			saveManager.CurrentRecordStream.Write(_data);
		}
	}

	#endregion DrawingGroup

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
