using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A formula that can be applied to cells; it is kept as a list of tokens in postfix order.
	/// </summary>
	public class Formula
	{
	}
}
