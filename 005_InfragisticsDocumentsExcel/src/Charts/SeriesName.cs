using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Charts
{
	#region SeriesName Class

	/// <summary>
	/// Class that contains the name of a series in a chart.
	/// </summary>
	/// <seealso cref="SeriesNameCollection"/>
	public class SeriesName
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SeriesName"/> class.
		/// </summary>
		/// <param name="name">A string 255 characters or less in length. Can be <b>null</b>.</param>
		/// <exception cref="ArgumentException"><para><paramref name="name"/> is longer than 255 characters.</para></exception>
        /// <exception cref="ArgumentNullException"><paramref name="name"/> is <b>null</b>. Use <see cref="ClearName()"/> method instead.</exception>
        public SeriesName( string name )
		{
			// A null name or a name longer than 255 characters is rejected.
			Infragistics.Documents.Core.Utilities.VerifyNotNull(name, "name");

			if (name.Length > 255)
				throw new ArgumentException("The name cannot be longer than 255 characters.", "name");

			this._name = name;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="SeriesName"/> class.
        /// </summary>
        /// <param name="sheet"><see cref="Worksheet"/> object that holds the workbook range reference.</param>
        /// <param name="formula">The formula that points towards a range reference. The formula starts with "=" sign.</param>
        /// <param name="cellReferenceMode"><see cref="CellReferenceMode"/> of the specified <paramref name="formula"/>. The <paramref name="sheet"/> parameter identifies the worksheet used as the reference sheet. Null means use <see cref="CellReferenceMode.A1"/>.</param>
        /// <remarks>
        /// Use the sheet parameter to specify the sheet for a <see cref="CellReferenceMode.R1C1"/> reference.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><para><paramref name="sheet"/> is <b>null</b> </para><para>-Or-</para><para>the <paramref name="formula"/> is <b>null</b>.</para></exception>
        public SeriesName(Sheet sheet, string formula, CellReferenceMode? cellReferenceMode=null)
		{
			// Both arguments are checked before the sheet is stored, because SetFormula reads the
			// workbook through _sheet.
			Infragistics.Documents.Core.Utilities.VerifyNotNull(sheet, "sheet");
			Infragistics.Documents.Core.Utilities.VerifyNotNull(formula, "formula");

			this._sheet = sheet;
			this.SetFormula(formula, cellReferenceMode);
		}

        /// <summary>
        /// Used when deserializing a formula that has already been parsed; only the target
        /// reference still has to be attached.
        /// </summary>
        private SeriesName(Sheet sheet, SingleTargetFormula formula)
        {
            this._sheet = sheet;
            this._formula = formula;

            // Since our members expects the target to have been set, we should
            // do that at construction time.
            //
            TempCellCalcReference tempTargetReference = new TempCellCalcReference(true, this._sheet, new WorksheetCellAddress((short)0, 0));
            // The formula is given a placeholder target at cell (0,0) of the owning sheet, so it
            // evaluates as if it sat in the first cell.
            this._formula.SetTargetReference(tempTargetReference, this._sheet.Workbook, false);
        }
		#endregion Constructors

		#region Base class overrides

		/// <summary>
		/// Returns a <b>String</b> that represents the current <see cref="SeriesName"/>.
		/// </summary>
		public override string ToString()
		{
			// A formula takes precedence over a literal name. _originalValue is the text read from
			// the file and is used only when neither a formula nor a name is present.
			if(null != this._formula && null != this._sheet)
			{
				// need to evaluate the formula to get the name
				string[] names = this.GetNames();
				string val = "";

				// combine the non-null values using a space as the delimiter
				for (int i = 0; i < names.Length; i++)
				{
					// Empty cells are skipped so that no extra separators appear; for example,
					// "Q1", "", "Sales" becomes "Q1 Sales".
					if (!string.IsNullOrEmpty(names[i]))
					{
						if( 0 < val.Length )
							val += " ";

						val += names[i];
					}
				}

				return val;
			}
			else if(!string.IsNullOrEmpty(this._name))
			{
				return this._name;
			}
			else
			{
				return this._originalValue;
			}
		}

		#endregion // Base class overrides

		#region Internal Methods
		/// <summary>
		/// Returns null when there is neither a formula nor any serialized text, so a series
		/// without a name gets no SeriesName object.
		/// </summary>
		internal static SeriesName DeSerialize(Sheet sheet, SingleTargetFormula formula, string serializedValue)
		{
			Infragistics.Documents.Core.Utilities.VerifyNotNull(sheet, "sheet");

			if (null == formula)
			{
                if (string.IsNullOrEmpty(serializedValue))
					return null;

				// A name read from a file is kept as stored; the length check is for new names only.
				return new SeriesName(string.Empty) { _name = serializedValue };
            }
            else
            {
                SeriesName toRet = new SeriesName(sheet, formula);
                // The cached text from the file is kept as a fallback, in case the formula cannot
                // be evaluated.
                toRet._originalValue = serializedValue;
                return toRet;
            }
		}

		// used from ToString as well as DataPoint code
		internal string[] GetNames()
		{
			if (null != this._sheet && null != this._formula)
			{
				// need to evaluate the formula to get the name
                string[] toRet = SeriesValuesBase.GetCellValues<string>(this._formula, this._sheet, false, 
                     delegate(IList<ExcelCalcValue> args)
                     {
                         string[] vals = new string[args.Count];
                         for (int i = 0; i < vals.Length; i++)
                             vals[i] = SeriesValuesBase.GetStringValue(args[i]);
                         return vals;
                     }
                    );

                return toRet;
			}
			else
			{
				// This branch covers a name without a formula. ToString falls through to _name or
				// _originalValue, so it cannot recurse back into this method.
				return new string[] { this.ToString() };
			}
		}

		internal bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
		{
			return null != this._formula && this._formula.IsReferencingAnythingInRegion(ws.Workbook, ws, region);
		}
        internal void OnShift(Series owner, int propID, Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            if (this._formula == null || this._sheet == null)
                return;

            // The A1 text of the formula is captured before the shift so the callback can record
            // it for undo.
            string oldFormula = this._formula.ToString(CellReferenceMode.A1, this._sheet.Workbook.CultureResolved);

            // The callback fires only when the shift actually changed the formula.
            if (this._formula.OnCellsShifted(this._sheet, shiftOperation, ReferenceShiftType.MaintainReference))
            {
                callback(owner, Tuple.Create(
                        propID,
                        oldFormula));
            }
        }

        /// <summary>
        /// Expects a formula to be present, because it reads _formula and _sheet without checking
        /// them for null.
        /// </summary>
        internal object UndoShift(int propID, string formula)
        {
            // need to save this in case we get redo'd after undo'd
            string oldFormula = this._formula.ToString(CellReferenceMode.A1, this._sheet.Workbook.CultureResolved);

            // The saved text was produced in A1 mode, so it has to be parsed back as A1.
            this.SetFormula(formula, CellReferenceMode.A1);

            return Tuple.Create(
                propID,
                oldFormula);
        }
        #endregion //Internal Methods	

		#region Private Methods

        private void SetFormula(string formula, CellReferenceMode? cellReferenceMode)
        {
            // The leading '=' is optional for callers; an empty string is passed on unchanged.
            if (null != formula && formula.Length > 0 && formula[0] != '=')
                formula = "=" + formula;

            // NOTE: we could consider passing a target cell so the formula is relative to it but i don't think
            // that makes sense since we won't be actually parsing this from a workbook
            this._formula = ConditionBase.ParseSingleTargetFormula(formula, this._sheet.Workbook, cellReferenceMode, FormulaType.Normal, 0, (short)0, null);

            // Since our members expects the target to have been set, we should
            // do that at construction time.
            //
            TempCellCalcReference tempTargetReference = new TempCellCalcReference(true, this._sheet, new WorksheetCellAddress((short)0, 0));
            // As with the other constructor, a placeholder target at (0,0) has to be set before
            // the formula is evaluated.
            this._formula.SetTargetReference(tempTargetReference, this._sheet.Workbook, false);
        }

		#endregion //Private Methods	

		#region Private Members

		// expecting either this or the chart/sheet/formula
		internal string _name;
		/// <summary>
		/// This is set only by the formula constructors. When it is null, _name is used instead.
		/// </summary>
		private readonly Sheet _sheet;
        internal SingleTargetFormula _formula;
        internal string _originalValue;

		#endregion Private Members 
	}

	#endregion // SeriesName Class
}
