using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.PredefinedShapes;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Options for placing a shape by its bounds.
	/// </summary>
	[Flags]
	public enum PositioningOptions
	{
		/// <summary>Hidden rows and columns take no space.</summary>
		None = 0,

		/// <summary>Hidden rows and columns are measured as if they were shown.</summary>
		IgnoreHiddenRowsAndColumns = 1,
	}

	/// <summary>
	/// Base for the shapes of a worksheet: pictures, charts, comments, groups and the predefined shapes.
	/// </summary>
	/// <remarks>
	/// A shape is anchored to two cells: its top-left corner lies in <see cref="TopLeftCornerCell"/>
	/// at <see cref="TopLeftCornerPosition"/> and its bottom-right corner in
	/// <see cref="BottomRightCornerCell"/> at <see cref="BottomRightCornerPosition"/>. A position is
	/// a percentage (0 to 100) of the cell's width and height.
	/// </remarks>
	public abstract class WorksheetShape
	{
		#region Member Variables

		private WorksheetCellAddress _topLeftCornerCell = WorksheetCellAddress.InvalidReference;
		private PointF _topLeftCornerPosition;
		private WorksheetCellAddress _bottomRightCornerCell = WorksheetCellAddress.InvalidReference;
		private PointF _bottomRightCornerPosition;
		private Worksheet _worksheet;

		private ShapePositioningMode _positioningMode = ShapePositioningMode.MoveAndSizeWithCells;
		private bool _visible = true;
		private ShapeFill _fill;
		private ShapeOutline _outline;

		// The bounds before rows or columns are resized, for shapes that keep their size or place.
		private Rectangle? _boundsBeforeResize;

		#endregion // Member Variables

		#region Constructors

		internal WorksheetShape()
			: this(true)
		{
		}

		internal WorksheetShape(bool initializeDefaults)
		{
			if (initializeDefaults)
				this.InitializeDefaults();
		}

		/// <summary>
		/// Creates a shape that takes the place and common settings of <paramref name="shape"/>.
		/// </summary>
		internal WorksheetShape(WorksheetShape shape)
		{
			this._topLeftCornerCell = shape._topLeftCornerCell;
			this._topLeftCornerPosition = shape._topLeftCornerPosition;
			this._bottomRightCornerCell = shape._bottomRightCornerCell;
			this._bottomRightCornerPosition = shape._bottomRightCornerPosition;
			this._worksheet = shape._worksheet;
			this._positioningMode = shape._positioningMode;
			this._visible = shape._visible;
			this._fill = shape._fill;
			this._outline = shape._outline;

			this.Name = shape.Name;
			this.ShapeId = shape.ShapeId;
			this.Rotation = shape.Rotation;
			this.FlippedHorizontally = shape.FlippedHorizontally;
			this.FlippedVertically = shape.FlippedVertically;
			this.Macro = shape.Macro;
			this.Textlink = shape.Textlink;
			this.FPublished = shape.FPublished;
			this.FLocksText = shape.FLocksText;
			this.FLocksWithSheet = shape.FLocksWithSheet;
			this.FPrintsWithSheet = shape.FPrintsWithSheet;
			this.Excel2007GraphicalObjectContent = shape.Excel2007GraphicalObjectContent;
		}

		#endregion // Constructors

		#region Abstract and Virtual Members

		internal abstract TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg));

		/// <summary>The shape type in the .xls drawing format, or null when it has none.</summary>
		internal abstract ShapeType? Type2003 { get; }

		/// <summary>The preset geometry in the .xlsx drawing format, or null when it has none.</summary>
		internal abstract ST_ShapeType? Type2007 { get; }

		internal virtual bool CanBeAddedToShapesCollection
		{
			get { return true; }
		}

		internal virtual bool HasFillAndOutlineInitially
		{
			get { return true; }
		}

		internal virtual bool IsConnector
		{
			get { return false; }
		}

		/// <summary>
		/// Discards data loaded from a file that the object model does not understand.
		/// </summary>
		public virtual void ClearUnknownData()
		{
			this.Excel2007GraphicalObjectContent = null;
		}

		// A new shape is drawn as the style written with it: filled with the theme's Accent1 color
		// (a connector is not filled) and outlined in Accent1, darkened by half but for connectors.
		internal virtual void InitializeDefaults()
		{
			if (!this.HasFillAndOutlineInitially)
				return;

			if (!this.IsConnector)
				this._fill = new ShapeFillSolid(new WorkbookColorInfo(WorkbookThemeColorType.Accent1));

			this._outline = new ShapeOutlineSolid(this.IsConnector
				? new WorkbookColorInfo(WorkbookThemeColorType.Accent1)
				: new WorkbookColorInfo(WorkbookThemeColorType.Accent1, -0.5));
		}

		/// <summary>
		/// Called when the shape is rotated or flipped.
		/// </summary>
		internal virtual void VerifyOrientationChange()
		{
		}

		/// <summary>
		/// The sheet the shape is on.
		/// </summary>
		public virtual Sheet Sheet
		{
			get
			{
				if (this._worksheet != null)
					return this._worksheet;

				return this.Collection == null ? null : this.Collection.Sheet;
			}
		}

		/// <summary>
		/// The collection the shape is in, or null.
		/// </summary>
		internal WorksheetShapeCollection Collection { get; set; }

		#endregion // Abstract and Virtual Members

		#region Static Methods

		/// <summary>
		/// The .xlsx preset geometry of a .xls shape type, or null when there is none.
		/// </summary>
		internal static ST_ShapeType? ConvertShapeType(ShapeType? type)
		{
			if (type == null)
				return null;

			switch (type.Value)
			{
				case ShapeType.Rectangle: return ST_ShapeType.rect;
				case ShapeType.Ellipse: return ST_ShapeType.ellipse;
				case ShapeType.Diamond: return ST_ShapeType.diamond;
				case ShapeType.RightTriangle: return ST_ShapeType.rtTriangle;
				case ShapeType.Line: return ST_ShapeType.line;
				case ShapeType.StraightConnector1: return ST_ShapeType.straightConnector1;
				case ShapeType.Pentagon: return ST_ShapeType.homePlate;
				case ShapeType.IrregularSeal1: return ST_ShapeType.irregularSeal1;
				case ShapeType.IrregularSeal2: return ST_ShapeType.irregularSeal2;
				case ShapeType.LightningBolt: return ST_ShapeType.lightningBolt;
				case ShapeType.Heart: return ST_ShapeType.heart;
				default: return null;
			}
		}

		/// <summary>
		/// The .xls shape type of an .xlsx preset geometry, or null when there is none.
		/// </summary>
		internal static ShapeType? ConvertShapeType(ST_ShapeType type)
		{
			switch (type)
			{
				case ST_ShapeType.rect: return ShapeType.Rectangle;
				case ST_ShapeType.ellipse: return ShapeType.Ellipse;
				case ST_ShapeType.diamond: return ShapeType.Diamond;
				case ST_ShapeType.rtTriangle: return ShapeType.RightTriangle;
				case ST_ShapeType.line: return ShapeType.Line;
				case ST_ShapeType.straightConnector1: return ShapeType.StraightConnector1;
				case ST_ShapeType.homePlate: return ShapeType.Pentagon;
				case ST_ShapeType.irregularSeal1: return ShapeType.IrregularSeal1;
				case ST_ShapeType.irregularSeal2: return ShapeType.IrregularSeal2;
				case ST_ShapeType.lightningBolt: return ShapeType.LightningBolt;
				case ST_ShapeType.heart: return ShapeType.Heart;
				default: return null;
			}
		}

		/// <summary>
		/// Creates a shape of a predefined type.
		/// </summary>
		public static WorksheetShape CreatePredefinedShape(PredefinedShapeType shapeType)
		{
			switch (shapeType)
			{
				case PredefinedShapeType.Diamond: return new DiamondShape();
				case PredefinedShapeType.Ellipse: return new EllipseShape();
				case PredefinedShapeType.Heart: return new HeartShape();
				case PredefinedShapeType.IrregularSeal1: return new IrregularSeal1Shape();
				case PredefinedShapeType.IrregularSeal2: return new IrregularSeal2Shape();
				case PredefinedShapeType.LightningBolt: return new LightningBoltShape();
				case PredefinedShapeType.Line: return new LineShape();
				case PredefinedShapeType.Pentagon: return new PentagonShape();
				case PredefinedShapeType.Rectangle: return new RectangleShape();
				case PredefinedShapeType.RightTriangle: return new RightTriangleShape();
				case PredefinedShapeType.StraightConnector1: return new StraightConnector1Shape();
				default: throw new ArgumentOutOfRangeException("shapeType");
			}
		}

		#endregion // Static Methods

		#region Position

		/// <summary>
		/// The bounds of the shape on its worksheet in twips (1/20 of a point).
		/// </summary>
		public Rectangle GetBoundsInTwips()
		{
			return this.GetBoundsInTwips(PositioningOptions.None);
		}

		/// <summary>
		/// The bounds of the shape on its worksheet in twips (1/20 of a point).
		/// </summary>
		public Rectangle GetBoundsInTwips(PositioningOptions options)
		{
			Worksheet worksheet = this._worksheet;

			if (worksheet == null && _boundsOnSheetWithoutCells.HasValue)
				return _boundsOnSheetWithoutCells.Value;

			if (worksheet == null || !this._topLeftCornerCell.IsValid || !this._bottomRightCornerCell.IsValid)
				return Rectangle.Empty;

			bool treatAllAsVisible = (options & PositioningOptions.IgnoreHiddenRowsAndColumns) != 0;

			Point topLeft = GetPointInTwips(worksheet, this._topLeftCornerCell, this._topLeftCornerPosition, treatAllAsVisible);
			Point bottomRight = GetPointInTwips(worksheet, this._bottomRightCornerCell, this._bottomRightCornerPosition, treatAllAsVisible);

			return new Rectangle(topLeft.X, topLeft.Y, Math.Max(0, bottomRight.X - topLeft.X), Math.Max(0, bottomRight.Y - topLeft.Y));
		}

		/// <summary>
		/// Places the shape on <paramref name="sheet"/> at <paramref name="bounds"/>, given in twips.
		/// On a worksheet the bounds become cell anchors; on a chartsheet (which has no cells) the
		/// bounds are kept as they are.
		/// </summary>
		public void SetBoundsInTwips(Sheet sheet, Rectangle bounds)
		{
			if (sheet == null)
				throw new ArgumentNullException("sheet");

			Worksheet worksheet = sheet as Worksheet;
			if (worksheet != null)
			{
				this.SetBoundsInTwips(worksheet, bounds, PositioningOptions.None);
				return;
			}

			_boundsOnSheetWithoutCells = bounds;
		}

		/// <summary>The bounds of a shape on a chartsheet (see <see cref="SetBoundsInTwips(Sheet, Rectangle)"/>).</summary>
		private Rectangle? _boundsOnSheetWithoutCells;

		/// <summary>
		/// Places the shape on <paramref name="worksheet"/> at <paramref name="bounds"/>, given in twips.
		/// </summary>
		public void SetBoundsInTwips(Worksheet worksheet, Rectangle bounds)
		{
			this.SetBoundsInTwips(worksheet, bounds, PositioningOptions.None);
		}

		/// <summary>
		/// Places the shape on <paramref name="worksheet"/> at <paramref name="bounds"/>, given in twips.
		/// </summary>
		public void SetBoundsInTwips(Worksheet worksheet, Rectangle bounds, PositioningOptions options)
		{
			if (worksheet == null)
				throw new ArgumentNullException("worksheet");

			bool treatAllAsVisible = (options & PositioningOptions.IgnoreHiddenRowsAndColumns) != 0;

			WorksheetCellAddress topLeftCell;
			PointF topLeftPosition;
			GetCellAndPosition(worksheet, bounds.Left, bounds.Top, treatAllAsVisible, out topLeftCell, out topLeftPosition);

			WorksheetCellAddress bottomRightCell;
			PointF bottomRightPosition;
			GetCellAndPosition(worksheet, bounds.Right, bounds.Bottom, treatAllAsVisible, out bottomRightCell, out bottomRightPosition);

			this.SetAnchors(worksheet, topLeftCell, topLeftPosition, bottomRightCell, bottomRightPosition, false);
		}

		/// <summary>
		/// Sets both anchors of the shape at once.
		/// </summary>
		/// <param name="sheet">The worksheet the anchors are on.</param>
		/// <param name="topLeftCell">The cell of the top-left corner.</param>
		/// <param name="topLeftPosition">The position in that cell, in percent of its size.</param>
		/// <param name="bottomRightCell">The cell of the bottom-right corner.</param>
		/// <param name="bottomRightPosition">The position in that cell, in percent of its size.</param>
		/// <param name="isUndoingChange">Whether an earlier position is being restored.</param>
		internal void SetAnchors(Worksheet sheet, WorksheetCellAddress topLeftCell, PointF topLeftPosition,
			WorksheetCellAddress bottomRightCell, PointF bottomRightPosition, bool isUndoingChange)
		{
			this._worksheet = sheet;
			this._topLeftCornerCell = topLeftCell;
			this._topLeftCornerPosition = ClampPosition(topLeftPosition);
			this._bottomRightCornerCell = bottomRightCell;
			this._bottomRightCornerPosition = ClampPosition(bottomRightPosition);
		}

		/// <summary>
		/// Puts the shape back where it was before a change of row heights or column widths.
		/// </summary>
		internal void UndoPositionChange(WorksheetShapePosition position)
		{
			this.SetAnchors(this._worksheet, position.TopLeftCell, position.TopLeftPosition, position.BottomRightCell, position.BottomRightPosition, true);
		}

		/// <summary>
		/// Called before rows or columns under the shape change size.
		/// </summary>
		internal void OnBeforeWorksheetElementResize()
		{
			this._boundsBeforeResize = this._positioningMode == ShapePositioningMode.MoveAndSizeWithCells
				? (Rectangle?)null
				: this.GetBoundsInTwips();
		}

		/// <summary>
		/// Called after rows or columns under the shape changed size: a shape that moves but keeps its
		/// size gets its old size back, and a shape that neither moves nor sizes its old bounds.
		/// </summary>
		internal void OnAfterWorksheetElementResize(WorksheetElementResizeContext context)
		{
			Rectangle? oldBounds = this._boundsBeforeResize;
			this._boundsBeforeResize = null;

			if (oldBounds == null || this._worksheet == null)
				return;

			if (this._positioningMode == ShapePositioningMode.MoveWithCells)
			{
				Rectangle newBounds = this.GetBoundsInTwips();
				this.SetBoundsInTwips(this._worksheet, new Rectangle(newBounds.Location, oldBounds.Value.Size));
			}
			else if (this._positioningMode == ShapePositioningMode.DontMoveOrSizeWithCells)
			{
				this.SetBoundsInTwips(this._worksheet, oldBounds.Value);
			}
		}

		private static PointF ClampPosition(PointF position)
		{
			return new PointF(Math.Max(0f, Math.Min(100f, position.X)), Math.Max(0f, Math.Min(100f, position.Y)));
		}

		/// <summary>The bounds in twips of anchors on <paramref name="sheet"/> (empty on a sheet without cells).</summary>
		internal static Rectangle GetBoundsInTwips(Sheet sheet, WorksheetCellAddress topLeftCell, PointF topLeftPosition, WorksheetCellAddress bottomRightCell, PointF bottomRightPosition)
		{
			Worksheet worksheet = sheet as Worksheet;
			if (worksheet == null)
				return Rectangle.Empty;

			Point topLeft = GetPointInTwips(worksheet, topLeftCell, topLeftPosition, false);
			Point bottomRight = GetPointInTwips(worksheet, bottomRightCell, bottomRightPosition, false);
			return new Rectangle(topLeft.X, topLeft.Y, Math.Max(0, bottomRight.X - topLeft.X), Math.Max(0, bottomRight.Y - topLeft.Y));
		}

		private static Point GetPointInTwips(Worksheet worksheet, WorksheetCellAddress cell, PointF position, bool treatAllAsVisible)
		{
			int x = 0;
			for (int column = 0; column < cell.ColumnIndex; column++)
				x += worksheet.GetColumnWidthInTwips(column, treatAllAsVisible);

			int y = 0;
			for (int row = 0; row < cell.RowIndex; row++)
				y += worksheet.GetRowHeightInTwips(row, treatAllAsVisible);

			x += (int)MathUtilities.MidpointRoundingAwayFromZero(worksheet.GetColumnWidthInTwips(cell.ColumnIndex, treatAllAsVisible) * position.X / 100.0);
			y += (int)MathUtilities.MidpointRoundingAwayFromZero(worksheet.GetRowHeightInTwips(cell.RowIndex, treatAllAsVisible) * position.Y / 100.0);

			return new Point(x, y);
		}

		private static void GetCellAndPosition(Worksheet worksheet, int xTwips, int yTwips, bool treatAllAsVisible, out WorksheetCellAddress cell, out PointF position)
		{
			int maxColumn = worksheet.Columns.MaxCount - 1;
			int maxRow = worksheet.Rows.MaxCount - 1;

			int column = 0;
			int columnWidth = worksheet.GetColumnWidthInTwips(0, treatAllAsVisible);
			int x = Math.Max(0, xTwips);
			while (column < maxColumn && x >= columnWidth)
			{
				x -= columnWidth;
				column++;
				columnWidth = worksheet.GetColumnWidthInTwips(column, treatAllAsVisible);
			}

			int row = 0;
			int rowHeight = worksheet.GetRowHeightInTwips(0, treatAllAsVisible);
			int y = Math.Max(0, yTwips);
			while (row < maxRow && y >= rowHeight)
			{
				y -= rowHeight;
				row++;
				rowHeight = worksheet.GetRowHeightInTwips(row, treatAllAsVisible);
			}

			cell = new WorksheetCellAddress(row, (short)column);
			position = new PointF(
				columnWidth == 0 ? 0 : Math.Min(100f, 100f * x / columnWidth),
				rowHeight == 0 ? 0 : Math.Min(100f, 100f * y / rowHeight));
		}

		#endregion // Position

		#region Properties

		/// <summary>
		/// The cell the bottom-right corner of the shape is in, or null when the shape is not placed.
		/// </summary>
		public WorksheetCell BottomRightCornerCell
		{
			get { return this.GetCell(this._bottomRightCornerCell); }
			set
			{
				this.SetCornerCell(value);
				this._bottomRightCornerCell = value == null ? WorksheetCellAddress.InvalidReference : new WorksheetCellAddress(value.RowIndex, (short)value.ColumnIndex);
			}
		}

		internal WorksheetCellAddress BottomRightCornerCellInternal
		{
			get { return this._bottomRightCornerCell; }
		}

		/// <summary>
		/// Where in its cell the bottom-right corner is, in percent of the cell's width and height.
		/// </summary>
		public PointF BottomRightCornerPosition
		{
			get { return this._bottomRightCornerPosition; }
			set { this._bottomRightCornerPosition = ClampPosition(value); }
		}

		/// <summary>The drawing content loaded from an .xlsx file and written back unchanged, or null.</summary>
		internal IGraphicalObjectContent Excel2007GraphicalObjectContent { get; set; }

		/// <summary>The fill of the shape, or null when it has none of its own.</summary>
		public ShapeFill Fill
		{
			get { return this._fill; }
			set { this._fill = value; }
		}

		/// <summary>The fill that is drawn: <see cref="Fill"/>, or no fill when it is not set.</summary>
		internal ShapeFill FillResolved
		{
			get { return this._fill ?? ShapeFillNoFill.Instance; }
		}

		/// <summary>Whether the shape is mirrored left to right.</summary>
		public bool FlippedHorizontally { get; set; }

		/// <summary>Whether the shape is mirrored top to bottom.</summary>
		public bool FlippedVertically { get; set; }

		/// <summary>Whether the text of the shape is locked when the sheet is protected.</summary>
		internal bool FLocksText { get; set; } = true;

		/// <summary>Whether the shape is locked when the sheet is protected.</summary>
		internal bool FLocksWithSheet { get; set; } = true;

		/// <summary>The cell whose value a form control is linked to, or null.</summary>
		internal WorksheetCell FormulaLinkCell { get; set; }

		/// <summary>Whether the shape is printed with the sheet.</summary>
		internal bool FPrintsWithSheet { get; set; } = true;

		/// <summary>Whether the shape is published with the sheet.</summary>
		internal bool FPublished { get; set; }

		/// <summary>The name of the macro the shape runs when clicked, or null.</summary>
		internal string Macro { get; set; }

		/// <summary>The name of the shape.</summary>
		public string Name { get; set; }

		/// <summary>The outline of the shape, or null when it has none of its own.</summary>
		public ShapeOutline Outline
		{
			get { return this._outline; }
			set { this._outline = value; }
		}

		/// <summary>The outline that is drawn: <see cref="Outline"/>, or no outline when it is not set.</summary>
		internal ShapeOutline OutlineResolved
		{
			get { return this._outline ?? ShapeOutlineNoOutline.Instance; }
		}

		/// <summary>How the shape follows the cells under it when they are moved or resized.</summary>
		public ShapePositioningMode PositioningMode
		{
			get { return this._positioningMode; }
			set { this._positioningMode = value; }
		}

		/// <summary>The rotation of the shape in degrees, clockwise.</summary>
		public double Rotation { get; set; }

		/// <summary>The id of the shape in its drawing.</summary>
		internal uint ShapeId { get; set; }

		/// <summary>The drawing content of a slicer loaded from an .xlsx file, or null.</summary>
		internal IGraphicalObjectContent Slicer2007GraphicalObjectContent { get; set; }

		/// <summary>The name of the slicer the shape stands for in an .xlsx file, or null.</summary>
		internal string SlicerName2007 { get; set; }

		/// <summary>The formula whose text the shape shows, or null.</summary>
		internal string Textlink { get; set; }

		/// <summary>
		/// The cell the top-left corner of the shape is in, or null when the shape is not placed.
		/// </summary>
		public WorksheetCell TopLeftCornerCell
		{
			get { return this.GetCell(this._topLeftCornerCell); }
			set
			{
				this.SetCornerCell(value);
				this._topLeftCornerCell = value == null ? WorksheetCellAddress.InvalidReference : new WorksheetCellAddress(value.RowIndex, (short)value.ColumnIndex);
			}
		}

		internal WorksheetCellAddress TopLeftCornerCellInternal
		{
			get { return this._topLeftCornerCell; }
		}

		/// <summary>
		/// Where in its cell the top-left corner is, in percent of the cell's width and height.
		/// </summary>
		public PointF TopLeftCornerPosition
		{
			get { return this._topLeftCornerPosition; }
			set { this._topLeftCornerPosition = ClampPosition(value); }
		}

		/// <summary>The option flags of the shape's text box in the .xls format.</summary>
		internal ushort TxoOptionFlags { get; set; }

		/// <summary>The text rotation of the shape's text box in the .xls format.</summary>
		internal ushort TxoRotation { get; set; }

		/// <summary>Whether a connector is written with connector shape properties in .xlsx files.</summary>
		internal bool UseCxnShapePropertiesElement
		{
			get { return _useCxnShapePropertiesElement ?? this.IsConnector; }
			set { _useCxnShapePropertiesElement = value; }
		}

		/// <summary>Set when a loaded file said which element the shape used; otherwise connectors use cxnSp.</summary>
		private bool? _useCxnShapePropertiesElement;

		/// <summary>Whether the shape is shown.</summary>
		public bool Visible
		{
			get { return this._visible; }
			set { this._visible = value; }
		}

		/// <summary>The worksheet the shape is placed on, or null.</summary>
		public Worksheet Worksheet
		{
			get { return this._worksheet ?? this.Sheet as Worksheet; }
		}

		private WorksheetCell GetCell(WorksheetCellAddress address)
		{
			if (this._worksheet == null || !address.IsValid)
				return null;

			return this._worksheet.Rows[address.RowIndex].Cells[address.ColumnIndex];
		}

		private void SetCornerCell(WorksheetCell cell)
		{
			if (cell == null)
				return;

			if (this._worksheet != null && cell.Worksheet != this._worksheet)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_AnchorCellsOnDifferentWorksheets"));

			this._worksheet = cell.Worksheet;
		}

		#region .xls drawing data

		/// <summary>The data of the shape's OBJ record (.xls files).</summary>
		internal Serialization.BIFF8.OBJRecords.Obj Obj { get; set; }

		/// <summary>The properties of the shape's Office Drawing property table (OfficeArtFOPT) for .xls files.</summary>
		internal List<Serialization.BIFF8.EscherRecords.PropertyTableBase_PropertyValue> DrawingProperties1
		{
			get
			{
				if (_drawingProperties1 == null)
					_drawingProperties1 = new List<Serialization.BIFF8.EscherRecords.PropertyTableBase_PropertyValue>();
				return _drawingProperties1;
			}
			set { _drawingProperties1 = value; }
		}

		private List<Serialization.BIFF8.EscherRecords.PropertyTableBase_PropertyValue> _drawingProperties1;

		/// <summary>The properties of the shape's secondary property table (OfficeArtSecondaryFOPT).</summary>
		internal List<Serialization.BIFF8.EscherRecords.PropertyTableBase_PropertyValue> DrawingProperties2 { get; set; }

		/// <summary>The properties of the shape's tertiary property table (OfficeArtTertiaryFOPT).</summary>
		internal List<Serialization.BIFF8.EscherRecords.PropertyTableBase_PropertyValue> DrawingProperties3 { get; set; }

		/// <summary>
		/// Adds a color property (an OfficeArtCOLORREF: 0x00BBGGRR) and, for a translucent color,
		/// the opacity property (16.16 fixed point, 0x10000 opaque) to the property table.
		/// </summary>
		internal void PopulateColorProperties(WorkbookColorInfo colorInfo, Serialization.BIFF8.EscherRecords.PropertyType colorProperty, Serialization.BIFF8.EscherRecords.PropertyType opacityProperty)
		{
			if (this.DrawingProperties1 == null)
				this.DrawingProperties1 = new List<Serialization.BIFF8.EscherRecords.PropertyTableBase_PropertyValue>();

			if (colorInfo == null)
				return;

			Sheet sheet = this.Sheet;
			Workbook workbook = sheet == null ? null : sheet.Workbook;
			Color color = colorInfo.GetResolvedColorInternal(workbook, true, true);

			uint colorRef = (uint)(color.R | (color.G << 8) | (color.B << 16));
			this.DrawingProperties1.Add(new Serialization.BIFF8.EscherRecords.PropertyTableBase_PropertyValue(colorProperty, colorRef));

			if (color.A < 255)
			{
				uint opacity = (uint)Math.Round(color.A * 65536.0 / 255.0);
				this.DrawingProperties1.Add(new Serialization.BIFF8.EscherRecords.PropertyTableBase_PropertyValue(opacityProperty, opacity));
			}
		}

		/// <summary>
		/// Makes sure the shape has OBJ record data: the common object data with the object type of
		/// the shape (option flags fLocked, fPrint, fAutoFill and fAutoLine).
		/// </summary>
		internal virtual void PopulateObjRecords()
		{
			if (this.Obj == null)
				this.Obj = new Serialization.BIFF8.OBJRecords.Obj();

			if (this.Obj.Cmo == null)
				this.Obj.Cmo = new Serialization.BIFF8.OBJRecords.FtCmo(this.GetObjectType2003(), 0x6011);
		}

		/// <summary>The OBJ record object type of the shape.</summary>
		internal virtual Serialization.BIFF8.OBJRecords.ObjectType GetObjectType2003()
		{
			if (this is WorksheetCellComment)
				return Serialization.BIFF8.OBJRecords.ObjectType.Comment;
			if (this is WorksheetShapeGroupBase && (this is WorksheetChart) == false)
				return Serialization.BIFF8.OBJRecords.ObjectType.Group;
			if (this is WorksheetChart)
				return Serialization.BIFF8.OBJRecords.ObjectType.Chart;
			if (this is IWorksheetImage)
				return Serialization.BIFF8.OBJRecords.ObjectType.Picture;

			ShapeType? type = this.Type2003;
			if (type.HasValue)
			{
				switch (type.Value)
				{
					case ShapeType.Line:
					case ShapeType.StraightConnector1:
						return Serialization.BIFF8.OBJRecords.ObjectType.Line;
					case ShapeType.Rectangle:
						return Serialization.BIFF8.OBJRecords.ObjectType.Rectangle;
					case ShapeType.Ellipse:
						return Serialization.BIFF8.OBJRecords.ObjectType.Oval;
					case ShapeType.TextBox:
						return Serialization.BIFF8.OBJRecords.ObjectType.Text;
					case ShapeType.Picture:
						return Serialization.BIFF8.OBJRecords.ObjectType.Picture;
					case ShapeType.ChartObject:
						return Serialization.BIFF8.OBJRecords.ObjectType.Chart;
				}
			}

			return Serialization.BIFF8.OBJRecords.ObjectType.MicrosoftOfficeDrawing;
		}

		#endregion // .xls drawing data

		#endregion // Properties
	}
}
