namespace Infragistics.Documents.Excel.Charts;

/// <summary>
/// Enumerates chart walls, where All (3) follows the three single walls.
/// </summary>
public enum WallType
{
	Back,
	Side,
	Floor,
	All
}
