/*
 * Enumerates marker shapes with explicit values, some negative, so casting to int yields those
 * numbers, not declaration positions.
 */
namespace Infragistics.Documents.Excel.Charts;

public enum MarkerStyle
{
	Automatic = -4105,
	Circle = 8,
	Dash = -4115,
	Diamond = 2,
	Dot = -4118,
	None = -4142,
	Picture = -4147,
	Plus = 9,
	Square = 1,
	Star = 5,
	Triangle = 3,
	X = -4168
}
