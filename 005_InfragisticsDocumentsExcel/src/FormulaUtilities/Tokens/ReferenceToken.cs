using System;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	/// <summary>
	/// Base for operand tokens that refer to cells, regions or names.
	/// </summary>
	internal abstract class ReferenceToken : OperandToken
	{
		protected ReferenceToken(TokenClass tokenClass)
			: base(tokenClass)
		{
		}

		/// <summary>
		/// Whether the reference has a part that is relative to the owning cell.
		/// </summary>
		public virtual bool HasRelativeAddresses
		{
			get { return false; }
		}

		/// <summary>
		/// Whether the reference names a sheet (or another workbook).
		/// </summary>
		public virtual bool Is3DReference
		{
			get { return this.WorksheetReference != null; }
		}

		/// <summary>
		/// Whether the reference is to another workbook.
		/// </summary>
		public virtual bool IsExternalReference
		{
			get
			{
				WorksheetReference worksheetReference = this.WorksheetReference;
				return worksheetReference != null && worksheetReference.IsExternal;
			}
		}

		/// <summary>
		/// The sheet (or sheets, or other workbook) the reference names, or null when it refers to
		/// the formula's own sheet.
		/// </summary>
		public virtual WorksheetReference WorksheetReference
		{
			get { return null; }
			set { }
		}

		/// <summary>
		/// Points a 3-D reference at <paramref name="workbookReference"/>: the sheet reference is
		/// disconnected from its workbook and connected to the given one (the same sheet names
		/// in the other workbook).
		/// </summary>
		public void SetWorkbookReference(WorkbookReferenceBase workbookReference)
		{
			WorksheetReference current = this.WorksheetReference;
			if (current == null || workbookReference == null)
				return;

			WorksheetReference disconnected = current.Disconnect();
			this.WorksheetReference = disconnected == null ? current : disconnected.Connect(workbookReference);
		}
	}
}
