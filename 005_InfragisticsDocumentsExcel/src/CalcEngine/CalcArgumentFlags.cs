using System;

namespace Infragistics.Documents.Excel.CalcEngine
{
	/// <summary>
	/// Where an argument value came from: given directly, read from a referenced cell, or taken from an array.
	/// </summary>
	internal enum CalcArgumentSource
	{
		Direct,
		Reference,
		Array,
	}

	/// <summary>
	/// Controls which argument values <see cref="CalcArgumentHelper"/> passes on to a function and how.
	/// </summary>
	[Flags]
	internal enum CalcArgumentFlags
	{
		None = 0,

		/// <summary>Text read from a referenced cell is skipped.</summary>
		IgnoreRefString = 0x1,

		/// <summary>Booleans read from referenced cells or arrays are skipped.</summary>
		IgnoreRefBoolean = 0x2,

		/// <summary>Text in an array is skipped.</summary>
		IgnoreArrayString = 0x4,

		/// <summary>Booleans in an array are skipped.</summary>
		IgnoreArrayBoolean = 0x8,

		/// <summary>Errors and text that is not a number are skipped.</summary>
		IgnoreErrors = 0x10,

		/// <summary>Errors and text that is not a number count as 0.</summary>
		TreatErrorsAsZero = 0x20,

		/// <summary>Empty values count as 0.</summary>
		TreatNullAsZero = 0x40,

		/// <summary>Text read from references or arrays counts as 0 without being parsed.</summary>
		TreatIndirectStringsAsZero = 0x80,

		/// <summary>References are always expanded into their cells, and empty cells are skipped.</summary>
		SkipEmptyReferences = 0x100,

		/// <summary>Hidden cells are skipped (with <see cref="SkipHiddenColumns"/> and <see cref="SkipHiddenRows"/> saying which).</summary>
		SkipHiddenCells = 0x200,

		SkipHiddenColumns = 0x400 | SkipHiddenCells,

		SkipHiddenRows = 0x800 | SkipHiddenCells,

		/// <summary>Cells whose formula uses SUBTOTAL are skipped.</summary>
		SkipSubtotals = 0x1000,

		/// <summary>Empty positions of arrays are passed on.</summary>
		ArraysContainEmptyValues = 0x2000,

		/// <summary>The workbook uses the 1904 date system.</summary>
		AdjustFor1904System = 0x4000,

		/// <summary>Only numbers from references and arrays are used; direct text is parsed.</summary>
		EnumerableNumericOnlyFlags = IgnoreRefString | IgnoreRefBoolean | IgnoreArrayString | IgnoreArrayBoolean,

		/// <summary>The flags of functions such as SUM, MIN and MAX.</summary>
		Normal = EnumerableNumericOnlyFlags,

		/// <summary>The flags of functions such as MAXA and MINA: indirect text counts as 0 and booleans as 1 or 0.</summary>
		NormalA = TreatIndirectStringsAsZero,

		/// <summary>The flags of COUNT: only values that are numbers are counted.</summary>
		Count = EnumerableNumericOnlyFlags | IgnoreErrors,

		ReferenceCalcFlags = Normal,

		ReferenceCalcIncludingTextAndBooleansFlags = NormalA,

		ReferenceCountFlags = Count,

		ReferenceCountIncludingTextAndBooleansFlags = TreatIndirectStringsAsZero | IgnoreErrors,
	}
}
