namespace Infragistics.Documents.Excel.FormulaUtilities.CalcEngine
{
	/// <summary>
	/// The state of a reference while the calculation network is sorted; stored in two bits.
	/// </summary>
	internal enum NodeState : byte
	{
		NotVisited = 0,
		Visiting = 1,
		Visited = 2,
	}
}
