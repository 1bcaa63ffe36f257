/*
 * Holds the settings of one legacy VML shape, mostly as nullable fields so each one can stay
 * unset, plus an eight-slot cell anchor. InitializeAnchorData fills that anchor from a worksheet
 * shape's corner cells and in-cell positions. It turns the percentage positions into pixel offsets
 * using the worksheet's column widths and row heights. VisibleResolved folds the three visibility
 * flags into one answer. Small companion classes carry the stroke, path and lock sub-elements
 * shared by shapes and shape types.
 */
using System;

using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal class LegacyShapeData : ILegacyShapeData
	{
		#region Fields

		//AutoFill attribute
		public bool? AutoFill;

		//AutoLine attribute
		public bool? AutoLine;

		//AutoPict attribute
		public bool? AutoPict;

		//CF attribute
		public ST_CF? CF;

		//Checked attribute
		public int? Checked;

		//ColHidden attribute
		public bool? ColHidden;

		//Column element
		public int? Column;

		//DefaultSize attribute
		public bool? DefaultSize;

		//DropLines attribute
		public int? DropLines;

		//DropStyle attribute
		public string DropStyle;

		//Dx element
		public int? Dx;

		//FirstButton attribute
		public bool? FirstButton;

		//FmlaLink attribute
		public string FmlaLink;

		//FmlaMacro attribute
		private Formula _fmlaMacro;
		/// <summary>
		/// Plain wrapper over its backing field; unlike the string-typed FmlaLink and FmlaRange, it
		/// holds a Formula object.
		/// </summary>
		public Formula FmlaMacro
		{
			get { return _fmlaMacro; }
			set { _fmlaMacro = value; }
		}

		//FmlaRange attribute
		public string FmlaRange;

		//HasShadow element
		public bool HasShadow;

		//ImageId element, acts as a flag
		public string ImageId;

		//Inc attribute
		public int? Inc;

		//InsetMode attribute
		public ST_InsetMode? InsetMode;

		//Lock element
		public LegacyShapeLockData LockElement;

		//LCT attribute
		public string LCT;

		//Max attribute
		public int? Max;

		//Min attribute
		public int? Min;

		//MapOCX element
		public bool? MapOCX;

		//MoveWithCells attribute
		public bool? MoveWithCells;

		//NoThreeD element
		public bool? NoThreeD;

		//ObjectType attribute
		public ST_ObjectType ObjectType;

		//Page element
		public int? Page;

		//Path element
		public LegacyShapePathData PathElement;

		//PrintObject attribute
		public bool? PrintObject;

		//Row element
		public int? Row;

		//RowHidden attribute
		public bool? RowHidden;

		//Sel element
		public int? Sel;

		//SelType attribute
		public string SelType;

		//ShapeId attribute
		public string ShapeId;

		//SizeWithCells attribute
		public bool? SizeWithCells;

		//SpId attribute
		public string SpId;

		//Style element
		public string Style;

		//Stroked attribute
		public bool? Stroked;

		//StrokeColor attribute
		public string StrokeColor;

		//TextBox\Div element
		public UnknownStructure TextBoxCache;

		//Textbox\Div@TextHAlign attribute
		public string TextHAlign;

		//Textbox\Div@TextVAlign attribute
		public string TextVAlign;

		//Type attribute
		public string Type;

		//Val attribute
		public int? Val;

		//Visible attribute
		public bool? Visible;

		#endregion Fields

		#region Members

		/// <summary>
		/// Layout: [0] left column, [1] pixel offset into it, [2] top row, [3] pixel offset into
		/// it, then the same four values for the bottom-right corner in [4] to [7].
		/// </summary>
		private int[] _anchorData;
		private ImageHolder _imageHolder;
		private WorksheetShape _shape;

		public LegacyShapeData()
		{
			// The array always has eight slots, all zero until InitializeAnchorData writes them.
			_anchorData = new int[8];
		}

		/// <summary>
		/// The shape is recorded even when no anchor can be computed, so Shape is set after any
		/// call.
		/// </summary>
		public void InitializeAnchorData( WorksheetShape shape )
		{
			_shape = shape;

			Worksheet ws = shape.Worksheet;

			// If either corner cell has no worksheet, the anchor is left as it was (all zeros on a
			// fresh instance) and the width and height lookups are skipped.
			if ( shape.TopLeftCornerCell.Worksheet == null ||
				shape.BottomRightCornerCell.Worksheet == null )
				return;

			_anchorData[0] = shape.TopLeftCornerCellInternal.ColumnIndex;			
			_anchorData[2] = shape.TopLeftCornerCellInternal.RowIndex;
			_anchorData[4] = shape.BottomRightCornerCellInternal.ColumnIndex;
			_anchorData[6] = shape.BottomRightCornerCellInternal.RowIndex;

			// The corner position is a percentage of the cell, so the offset is that share of the
			// column's pixel width, rounded half away from zero: a 20 px column at X 12.5 gives
			// 2.5, stored as 3, and a 64 px column at X 50 gives 32.
			double tlWidth = (double)ws.GetColumnWidthInPixels((int)shape.TopLeftCornerCellInternal.ColumnIndex, true);
			double tlHorzOffsetInUnits = tlWidth * shape.TopLeftCornerPosition.X / 100;
			_anchorData[1] = (int)MathUtilities.MidpointRoundingAwayFromZero(tlHorzOffsetInUnits);

			// The same conversion is done vertically, using the row's pixel height and the Y
			// percentage.
			double tlHeight = (double)ws.GetRowHeightInPixels(shape.TopLeftCornerCellInternal.RowIndex, true);
			double tlVertOffsetInUnits = tlHeight * shape.TopLeftCornerPosition.Y / 100;
			_anchorData[3] = (int)MathUtilities.MidpointRoundingAwayFromZero(tlVertOffsetInUnits);

			// The bottom-right corner repeats both conversions for its own column and row.
			double brWidth = (double)ws.GetColumnWidthInPixels((int)shape.BottomRightCornerCellInternal.ColumnIndex, true);
			double brHorzOffsetInUnits = brWidth * shape.BottomRightCornerPosition.X / 100;
			_anchorData[5] = (int)MathUtilities.MidpointRoundingAwayFromZero(brHorzOffsetInUnits);

			double brHeight = (double)ws.GetRowHeightInPixels(shape.BottomRightCornerCellInternal.RowIndex, true);
			double brVertOffsetInUnits = brHeight * shape.BottomRightCornerPosition.Y / 100;
			_anchorData[7] = (int)MathUtilities.MidpointRoundingAwayFromZero(brVertOffsetInUnits);
		}

		#endregion Members

		#region Properties

		/// <summary>
		/// Anchor data, created with a total of 8 items (new int[8]).
		/// AnchorData.Length == 8
		/// </summary>
		public int[] AnchorData
		{
			get
			{
				return _anchorData;
			}
		}

		public ImageHolder ImageHolder
		{
			get
			{
				return _imageHolder;
			}
			set
			{
				_imageHolder = value;
			}
		}

		public WorksheetShape Shape
		{
			get { return _shape; }
		}

		/// <summary>
		/// The shape counts as visible unless Visible is explicitly false, or RowHidden or
		/// ColHidden is explicitly true; a null in any of them never hides it.
		/// </summary>
		public bool VisibleResolved
		{
			get
			{
				if ( Visible == false ||
					RowHidden == true || ColHidden == true )
					return false;
				return true;
			}
		}

		#endregion Properties
	}

	#region LegacyShapeTypeData Class

	/// <summary>
	/// Fields of a legacy shape type definition; its stroke, path and lock sub-elements use the
	/// small classes below.
	/// </summary>
	internal class LegacyShapeTypeData
	{
		public string Id;
		public string Coordsize;
		public float? Spt;
		public string Path;
		public LegacyShapeStrokeData StrokeElement;
		public LegacyShapePathData PathElement;
		public LegacyShapeLockData LockElement;
	}

	#endregion LegacyShapeTypeData Class

	#region ShapeStrokeData Class

	internal class LegacyShapeStrokeData
	{
		public ST_StrokeJoinStyle? JoinStyle;
	}

	#endregion ShapeStrokeData Class

	#region LegacyShapePathData Class

	/// <summary>
	/// Nullable path flags, used by both shapes and shape types; null leaves a flag unset.
	/// </summary>
	internal class LegacyShapePathData
	{
		public bool? ShadowOk;
		public bool? ExtrusionOk;
		public bool? StrokeOk;
		public bool? FillOk;
		public bool? GradientShapeOk;
		public ST_ConnectType? ConnectType;
	}

	#endregion LegacyShapePathData Class

	#region LegacyShapeLockData Class

	internal class LegacyShapeLockData
	{
		public ST_Ext? Ext;
		public bool? Rotation;
		public bool? ShapeType;
	}

	#endregion LegacyShapeLockData Class
}
