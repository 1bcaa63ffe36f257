using System;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// An error value of a cell, such as #REF! or #N/A.
	/// </summary>
	public sealed class ErrorValue
	{
	}
}
