using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// A reference to a table or parts of a table, such as Table1[[#Data],[Column1]].
	/// </summary>
	internal class StructuredTableReference : ReferenceToken
	{
	}
}
