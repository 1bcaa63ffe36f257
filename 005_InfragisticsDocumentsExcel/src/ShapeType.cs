namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The shape types of the Office drawing format of .xls files (the shape type stored with each shape).
	/// </summary>
	internal enum ShapeType : ushort
	{
		NotPrimitive = 0,
		Rectangle = 1,
		Ellipse = 3,
		Diamond = 4,
		RightTriangle = 6,
		Line = 20,
		StraightConnector1 = 32,
		Pentagon = 56,
		IrregularSeal1 = 71,
		IrregularSeal2 = 72,
		LightningBolt = 73,
		Heart = 74,
		Picture = 75,
		ChartObject = 201,
		TextBox = 202,
	}

	/// <summary>
	/// The shapes that have their own class; each has the value of its <see cref="ShapeType"/>.
	/// </summary>
	public enum PredefinedShapeType
	{
		Rectangle = 1,
		Ellipse = 3,
		Diamond = 4,
		RightTriangle = 6,
		Line = 20,
		StraightConnector1 = 32,
		Pentagon = 56,
		IrregularSeal1 = 71,
		IrregularSeal2 = 72,
		LightningBolt = 73,
		Heart = 74,
	}

	/// <summary>
	/// How a shape follows the cells under it when they are moved or resized.
	/// </summary>
	public enum ShapePositioningMode
	{
		MoveAndSizeWithCells,
		MoveWithCells,
		DontMoveOrSizeWithCells,
	}
}
