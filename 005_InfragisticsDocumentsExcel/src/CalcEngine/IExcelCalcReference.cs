using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// A reference to something that can hold a value in a calculation: a cell, region or name.
	/// </summary>
	public interface IExcelCalcReference
	{
		/// <summary>The fully qualified name of the reference.</summary>
		string AbsoluteName { get; }

		/// <summary>The object the reference stands for, such as the cell or region.</summary>
		object Context { get; }

		/// <summary>The name of the referenced element.</summary>
		string ElementName { get; }

		/// <summary>The formula of the reference, or null.</summary>
		IExcelCalcFormula Formula { get; }

		/// <summary>Whether the reference stands for several references that can be enumerated through <see cref="References"/>.</summary>
		bool IsEnumerable { get; }

		/// <summary>The absolute name in a form for comparisons.</summary>
		string NormalizedAbsoluteName { get; }

		/// <summary>The references this one stands for when it is enumerable.</summary>
		IExcelCalcReferenceCollection References { get; }

		/// <summary>The value of the reference.</summary>
		ExcelCalcValue Value { get; set; }

		/// <summary>Whether this reference contains <paramref name="inReference"/>.</summary>
		bool ContainsReference(IExcelCalcReference inReference);

		/// <summary>Creates a reference from its name, relative to this one.</summary>
		IExcelCalcReference CreateReference(string inReference);

		/// <summary>Whether <paramref name="inReference"/> covers only part of this reference.</summary>
		bool IsSubsetReference(IExcelCalcReference inReference);
	}

	/// <summary>
	/// A collection of references.
	/// </summary>
	public interface IExcelCalcReferenceCollection : IEnumerable
	{
	}

	/// <summary>
	/// A collection of references that can be enumerated with their type.
	/// </summary>
	internal interface IExcelCalcReferenceCollectionEx : IExcelCalcReferenceCollection, IEnumerable<IExcelCalcReference>
	{
	}

	/// <summary>
	/// A formula as the calculation engine sees it.
	/// </summary>
	public interface IExcelCalcFormula
	{
		/// <summary>The reference that owns the formula.</summary>
		IExcelCalcReference BaseReference { get; }

		/// <summary>The references found while calculating, such as those made by INDIRECT.</summary>
		IExcelCalcReferenceCollection DynamicReferences { get; }

		/// <summary>The text of the formula.</summary>
		string FormulaString { get; }

		/// <summary>The references written in the formula.</summary>
		IExcelCalcReferenceCollection References { get; }

		/// <summary>Adds a reference found while calculating; returns whether it was new.</summary>
		bool AddDynamicReference(IExcelCalcReference reference);

		/// <summary>Evaluates the formula for <paramref name="reference"/>.</summary>
		ExcelCalcValue Evaluate(IExcelCalcReference reference);
	}
}
