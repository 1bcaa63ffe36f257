using System.Collections.Generic;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens;

/// <summary>
/// Token tying a selector function's ushort token index to a list of ushort token indexes to skip.
/// </summary>
internal interface ISelectorFunctionOptimizationToken
{
    ushort SelectorFunctionTokenIndex { get; set; }
    List<ushort> SkipTokenIndexes { get; }
}
