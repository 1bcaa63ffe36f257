using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A formula that can be applied to cells. It is kept as its tokens in postfix order, the
	/// order they are evaluated in.
	/// </summary>
	public class Formula
	{
		#region Member Variables

		private readonly byte _creationCellReferenceModeEncoded;
		private readonly FormulaType _type;
		private FormulaToken[] _postfixTokenList;
		private bool _isConnected;
		private bool _isDirtyOnLoad;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Creates an empty formula of <paramref name="type"/>; the tokens are added by the parser or loader.
		/// </summary>
		/// <param name="creationCellReferenceModeEncoded">The <see cref="CellReferenceMode"/> the formula was created with, as a byte.</param>
		/// <param name="type">The kind of formula.</param>
		internal Formula(byte creationCellReferenceModeEncoded, FormulaType type)
		{
			this._creationCellReferenceModeEncoded = creationCellReferenceModeEncoded;
			this._type = type;
			this._postfixTokenList = new FormulaToken[0];
		}

		/// <summary>
		/// Creates a formula for one cell of an array formula; it shares the array formula's tokens.
		/// </summary>
		internal Formula(ArrayFormula arrayFormula)
			: this(arrayFormula._creationCellReferenceModeEncoded, FormulaType.Formula)
		{
			this._postfixTokenList = arrayFormula._postfixTokenList;
			this._isConnected = arrayFormula._isConnected;
		}

		/// <summary>
		/// Creates a formula for one interior cell of a data table.
		/// </summary>
		internal Formula(WorksheetDataTable dataTable)
			: this((byte)CellReferenceMode.A1, FormulaType.Formula)
		{
		}

		/// <summary>
		/// Creates a copy of <paramref name="formula"/>. The tokens are cloned when
		/// <paramref name="forceCloneTokenArray"/> is true; otherwise the token array is shared, as
		/// tokens are not changed in place once a formula is built.
		/// </summary>
		internal Formula(Formula formula, bool forceCloneTokenArray)
			: this(formula._creationCellReferenceModeEncoded, formula._type)
		{
			this._isDirtyOnLoad = formula._isDirtyOnLoad;

			if (forceCloneTokenArray)
			{
				FormulaToken[] tokens = new FormulaToken[formula._postfixTokenList.Length];
				Array.Copy(formula._postfixTokenList, tokens, tokens.Length);
				this._postfixTokenList = tokens;
			}
			else
			{
				this._postfixTokenList = formula._postfixTokenList;
				this._isConnected = formula._isConnected;
			}
		}

		#endregion // Constructors

		#region Static Methods

		/// <summary>
		/// Creates an empty formula of <paramref name="type"/> to be filled by a loader.
		/// </summary>
		internal static Formula CreateFormula(CellReferenceMode cellReferenceMode, FormulaType type)
		{
			if (type == FormulaType.ArrayFormula)
				return new ArrayFormula((byte)cellReferenceMode);

			return new SingleTargetFormula((byte)cellReferenceMode, type);
		}

		#endregion // Static Methods

		#region Virtual Members

		/// <summary>
		/// Returns a copy of the formula.
		/// </summary>
		internal virtual Formula Clone()
		{
			return new Formula(this, false);
		}

		/// <summary>
		/// The file format whose limits apply to the formula.
		/// </summary>
		internal virtual WorkbookFormat CurrentFormat
		{
			get
			{
				Workbook workbook = this.Workbook;

				if (workbook != null)
					return workbook.CurrentFormat;

				return WorkbookFormat.Excel2007;
			}
		}

		/// <summary>
		/// The formula whose tokens are evaluated for this one; another formula for the cells of an array formula.
		/// </summary>
		internal virtual Formula FormulaOwningTokensToEvaluate
		{
			get { return this; }
		}

		internal virtual bool IsArrayInteriorFormula
		{
			get { return false; }
		}

		internal virtual bool IsDataTableInteriorFormula
		{
			get { return false; }
		}

		/// <summary>
		/// The address of the cell that owns the formula, or an invalid address.
		/// </summary>
		internal virtual WorksheetCellAddress OwningCellAddress
		{
			get { return WorksheetCellAddress.InvalidReference; }
		}

		/// <summary>
		/// The column index of the cell that owns the formula, or -1.
		/// </summary>
		internal virtual short OwningCellColumnIndex
		{
			get { return -1; }
		}

		/// <summary>
		/// The row of the cell that owns the formula, or null.
		/// </summary>
		internal virtual WorksheetRow OwningCellRow
		{
			get { return null; }
		}

		/// <summary>
		/// Puts the formula back into the calculation network of its workbook.
		/// </summary>
		internal virtual void RefreshInCalcNetwork()
		{
		}

		/// <summary>
		/// The sheet the formula is on, or null.
		/// </summary>
		internal virtual Sheet Sheet
		{
			get { return null; }
		}

		/// <summary>
		/// The workbook the formula is in, or null.
		/// </summary>
		internal virtual Workbook Workbook
		{
			get { return null; }
		}

		#endregion // Virtual Members

		#region Properties

		/// <summary>
		/// The <see cref="CellReferenceMode"/> the formula was created with.
		/// </summary>
		internal CellReferenceMode CreationCellReferenceMode
		{
			get { return (CellReferenceMode)this._creationCellReferenceModeEncoded; }
		}

		/// <summary>
		/// Whether the named references and external references of the tokens are connected to the workbook.
		/// </summary>
		internal bool IsConnected
		{
			get { return this._isConnected; }
			set { this._isConnected = value; }
		}

		/// <summary>
		/// Whether the formula was marked in the file as needing a calculation after loading.
		/// </summary>
		internal bool IsDirtyOnLoad
		{
			get { return this._isDirtyOnLoad; }
			set { this._isDirtyOnLoad = value; }
		}

		/// <summary>
		/// Whether the formula calls HYPERLINK.
		/// </summary>
		internal bool HasHyperlink
		{
			get { return this.AnyFunction(function => function.Name == "HYPERLINK"); }
		}

		/// <summary>
		/// Whether calculating the formula met functions the calculation engine does not support.
		/// </summary>
		internal bool HasMissingFunctions { get; set; }

		/// <summary>
		/// Whether a function of the formula can produce references while calculating.
		/// </summary>
		internal bool MayUseDynamicReferences
		{
			get { return this.AnyFunction(function => function.MayUseDynamicReferences); }
		}

		/// <summary>
		/// Whether the formula must be calculated on every calculation: it is marked volatile or calls a volatile function.
		/// </summary>
		internal bool RecalculateAlways
		{
			get
			{
				foreach (FormulaToken token in this._postfixTokenList)
				{
					if (token is AttrVolatileToken || token is AttrSpaceVolitileToken)
						return true;
				}

				return this.AnyFunction(function => function.IsVolatile);
			}
		}

		private bool AnyFunction(Predicate<Function> match)
		{
			foreach (FormulaToken token in this._postfixTokenList)
			{
				IFunctionToken functionToken = token as IFunctionToken;

				if (functionToken != null && functionToken.Function != null && match(functionToken.Function))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Whether the formula consists of a single reference (a cell, region or name) and nothing else.
		/// </summary>
		internal bool IsReferenceFormula
		{
			get
			{
				if (this._postfixTokenList.Length != 1)
					return false;

				return this._postfixTokenList[0] is ReferenceToken;
			}
		}

		/// <summary>
		/// Whether the formula is shared by a range of cells.
		/// </summary>
		internal bool IsSharedFormula
		{
			get { return this._type == FormulaType.SharedFormula; }
		}

		/// <summary>
		/// The tokens in postfix order.
		/// </summary>
		internal FormulaToken[] PostfixTokenList
		{
			get { return this._postfixTokenList; }
			set { this._postfixTokenList = value ?? new FormulaToken[0]; }
		}

		/// <summary>
		/// The kind of formula.
		/// </summary>
		internal FormulaType Type
		{
			get { return this._type; }
		}

		#endregion // Properties
	}
}
