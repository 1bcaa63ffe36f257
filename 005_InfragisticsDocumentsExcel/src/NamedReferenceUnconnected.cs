using System;
using System.Globalization;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A name used in a formula that is not connected to a name of a workbook: the formula has no
	/// workbook yet, or the workbook has no such name, or the name is of an add-in function. Two
	/// such names are equal when their names and scopes are.
	/// </summary>
	internal class NamedReferenceUnconnected : NamedReferenceBase
	{
		private readonly WorkbookFormat _format;
		private readonly NameType _type;
		private NamedCalcReferenceUnconnected _calcReference;

		public NamedReferenceUnconnected(string name, WorkbookFormat format, NameType type, bool validateName)
			: base(null, false)
		{
			this._format = format;
			this._type = type;

			if (name != null)
				this.SetNameInternal(name, validateName);
		}

		internal override RefBase CalcReference
		{
			get
			{
				if (this._calcReference == null)
					this._calcReference = new NamedCalcReferenceUnconnected(this);

				return this._calcReference;
			}
		}

		internal override bool CanUndo
		{
			get { return false; }
		}

		internal override CultureInfo Culture
		{
			get { return CultureInfo.CurrentCulture; }
		}

		internal override NameType Type
		{
			get { return this._type; }
		}

		internal override Workbook Workbook
		{
			get { return null; }
		}

		internal override WorkbookReferenceBase WorkbookReference
		{
			get { return this.ScopeInternal as WorkbookReferenceBase; }
		}

		public override bool Equals(object obj)
		{
			NamedReferenceUnconnected other = obj as NamedReferenceUnconnected;

			if (other == null)
				return false;

			return string.Equals(this.Name, other.Name, StringComparison.CurrentCultureIgnoreCase)
				&& object.Equals(this.ScopeInternal, other.ScopeInternal);
		}

		public override int GetHashCode()
		{
			return (this.Name == null ? 0 : this.Name.ToUpperInvariant().GetHashCode()) ^ (this.ScopeInternal == null ? 0 : this.ScopeInternal.GetHashCode());
		}

		public override string ToString()
		{
			return this.Name;
		}

		internal override string ToString(GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName = false)
		{
			return this.Name;
		}
	}
}
