using System;

using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using System.Collections.Generic;
using Infragistics.Documents.Excel.CalcEngine;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	/// <summary>
	/// A format condition that specifies a formula based matching behaviour.
	/// </summary>
	public sealed class FormulaConditionalFormat : ConditionalFormatBase
	{
		internal const string FormulaPropertyName = "Formula";

		private SingleTargetFormula _formula;
		private const int FormulaID = 0;

		private FormulaConditionalFormat()
		{
		}

		#region Constructor
		internal FormulaConditionalFormat( IList<WorksheetRegion> regions, string formula = null, CellReferenceMode? cellReferenceMode = null )
			: base( regions, FormatConditionType.Expression )
		{
			_formula = ParseSingleTargetFormula( formula, cellReferenceMode );
		}
		#endregion //Constructor

		#region Properties

		#region CanMatchOnBlanks

		/// <summary>
		/// A formula can be true for an empty cell, so blanks are evaluated only when a formula is
		/// set.
		/// </summary>
		internal override bool CanMatchOnBlanks
		{
			get
			{
				return ( _formula != null );
			}
		}

		#endregion //CanMatchOnBlanks	
	
		#region Formula

		/// <summary>
		/// Gets the formula used by the condition.
		/// </summary>
		public Formula Formula
		{
			get
			{
				return _formula;
			}
		}


		internal SingleTargetFormula FormulaInternal
		{
			get
			{
				return _formula;
			}
			set
			{
				if ( value != _formula )
				{
					// make sure we have a target reference. If the formula thinks it has a worksheet, 
					// we should provide a reference.
					if (value != null && value.TargetReference == null)
					{
						InitializeTargetReference( value );
					}

					_formula = value;					
				}
			}
		}

		#endregion //Formula

        #region HasCrossSheetReference

        internal override bool HasCrossSheetReference
        {
            get
            {
                return ConditionBase.HasCrossSheetReferenceHelper( this.Formula, this.Worksheet );
            }
        }
        #endregion //HasCrossSheetReference        

        #region NotificationType

        /// <summary>
        /// The formula may refer to any cell, so this rule is re-evaluated on any change and not
        /// only on changes inside its regions.
        /// </summary>
        internal override FormatConditionNotificationType NotificationType { get { return FormatConditionNotificationType.WhenAnyCellChanges; } }

		#endregion //NotificationType

		#region RequiresCellReference

		internal override bool RequiresCellReference { get { return true; } }

		#endregion //RequiresCellReference

		#region TestsNumbers

		internal override bool TestsNumbers { get { return false; } }

		#endregion //TestsNumbers

		#endregion //Properties

		#region Methods

		internal override ConditionBase CreateInstance()
		{
			return new FormulaConditionalFormat();
		}

		internal override void InitializeFrom( ConditionBase source, bool keepSourceFormatting )
		{
			base.InitializeFrom( source, keepSourceFormatting );

			var s = source as FormulaConditionalFormat;
			if ( s._formula != null )
			{
				// The clone gets this rule's target reference and does not share the source's
				// formula.
				_formula = InitializeTargetReference( s._formula.Clone() as SingleTargetFormula );
			}
		}

		internal override void IterateFormulas( Action<Worksheet, Formula> callback )
		{
			if ( _formula != null )
			{
				// this is not really for evaluation but to conform to common code paths.
				// evaluation uses the cellRef param passed into MeetsCriteria
				var firstRegion = this.Regions[ 0 ];
				var tempRef = new TempCellCalcReference( true, this.Worksheet, new WorksheetCellAddress( firstRegion.FirstRow, (Int16)firstRegion.FirstColumn ) );
				_formula.SetTargetReference( tempRef, this.Workbook );

				callback( this.Worksheet, _formula );
			}
		}

		internal override ConditionMatchResult MeetsCriteria( object cellValue, int rowIndex, int columnIndex, Documents.Excel.FormulaUtilities.CalcEngine.RefBase cellRef )
		{
			if ( _formula == null )
				return ConditionMatchResult.NoMatch;
			
			// The relative references are written for the upper left cell of the regions. As offsets
			// from that cell they are evaluated relative to cellRef, so they move with the cell that
			// is being tested.
			WorksheetCellAddress upperLeftCell = this.GetUpperLeftCell();
			var formula = InitializeTargetReference( (SingleTargetFormula)_formula.ToSharedFormula( upperLeftCell.RowIndex, upperLeftCell.ColumnIndex, this.Workbook.CurrentFormat ) );
			var result = formula.EvaluateHelper( this.Workbook, cellRef, false );
			// Truthiness depends on the workbook culture, for example when text is converted to a
			// boolean.
			if ( !result.IsTrue( this.Workbook.CultureResolved ) )
			{
				return ConditionMatchResult.NoMatch;
			}

			return ConditionMatchResult.Match;
		}

		internal override void OnFormulaTargetReferenceChanged()
		{
			InitializeTargetReference( this.FormulaInternal );
		}

		/// <summary>
		/// Sets the formula used by the condition.
		/// </summary>
		/// <param name="formula">The formula being set.</param>
		/// <param name="cellReferenceMode">The reference mode of the cell references in the formula. Cell references are used to determine where the condition 
		/// is evaluated for a particular cell.</param>
		public void SetFormula( String formula, CellReferenceMode? cellReferenceMode = null )
		{
			FormulaInternal = ParseSingleTargetFormula( formula, cellReferenceMode );
		}

		internal override void ShiftFormulasImpl( Action<ISupportFormulaShifts, Object, String> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
		{
			// This is passed by ref because the shift may replace the formula instance.
			if ( _formula != null )
				ShiftFormulaHelper( callback, FormulaID, ref _formula, shiftOperation, operationOverride );

			base.ShiftFormulasImpl( callback, shiftOperation, operationOverride );
		}

		internal static string PrependEqualsSign( string formula )
		{
			// For example, "A1>5" becomes "=A1>5". A null input gives "=".
			return string.Format( "={0}", formula );
		}

		internal static string RemoveEqualsSign( string formula )
		{
			// Null and empty strings are returned as they are. Only one leading '=' is removed, so
			// "==x" becomes "=x".
			if ( string.IsNullOrEmpty( formula ) )
				return formula;

			if ( formula[ 0 ] != '=' )
				return formula;

			return formula.Substring( 1 );
		}
		#endregion //Methods
	}
}
