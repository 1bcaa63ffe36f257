using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.ConditionalFormatting;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;

namespace Infragistics.Documents.Excel.Charts
{
	#region SeriesValuesBase Class

	/// <summary>
	/// Base class for series values used in bubble, plot, pie, scatter and statisticalbar charts.
	/// </summary>
	public abstract class SeriesValuesBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the SeriesValuesBase class.
		/// </summary>
		/// <param name="values">Enumerable list of values.</param>
		public SeriesValuesBase( System.Collections.IEnumerable values )
		{
			// Literal values are copied into an array here, so later changes to the source
			// collection do not affect the series.
			Infragistics.Documents.Core.Utilities.VerifyNotNull( values, "values" );
			SetValuesArray( values );
		}
		
		/// <summary>
		/// Constructor for formula
		/// </summary>
		/// <param name="sheet">The sheet</param>
		/// <param name="formula">The formula</param>
		/// <param name="cellReferenceMode">The cell reference mode</param>
		protected SeriesValuesBase( Sheet sheet, string formula, CellReferenceMode? cellReferenceMode=null )
		{
            Infragistics.Documents.Core.Utilities.VerifyNotNull(sheet, "sheet");
            // The name passed in the error is "sourceRange", which matches the SeriesValues
            // parameter name and not this constructor's parameter.
            Infragistics.Documents.Core.Utilities.VerifyNotNull(formula, "sourceRange");

            this._sheet = sheet;
            this.SetFormula(formula, cellReferenceMode);
        }
        /// <summary>
        /// The dummy flag only gives this overload a different signature from the public one. The
        /// cached values are kept alongside the formula when they are not empty.
        /// </summary>
        internal SeriesValuesBase(Sheet sheet, SingleTargetFormula formula, object[] values, bool dummy)
        {
            Infragistics.Documents.Core.Utilities.VerifyNotNull(sheet, "sheet");

            this._sheet = sheet;
            this._formula = formula;
            // This must run before the first evaluation, since GetCellValues relies on the formula
            // having a target.
            this.SetFormulaTargetReference();

            if (values != null && values.Length > 0)
                SetValuesArray(values);
        }

        private void SetValuesArray(System.Collections.IEnumerable values)
        {
            List<object> tempValues = new List<object>();
            foreach (object o in values)
                tempValues.Add(o);

            // After the loop, the flag is true only if some element is not a string, not null and
            // not IConvertible. That element causes the exception.
            bool hasNonNullValue = true;
            for (int i = 0; i < tempValues.Count; i++)
            {
                object val = tempValues[i];
                // Null passes this check, so literal lists may contain gaps.
                if (val is string || val == null || val is IConvertible)
                {
                    hasNonNullValue = false;
                }
                else
                {
                    hasNonNullValue = true;
                    break;
                }
            }

            if (hasNonNullValue)
                throw new ArgumentException(Utilities.GetString("LE_ArgumentException_InvalidSeriesValues"));
            
            this._values = tempValues.ToArray();

        }

        private void SetFormulaTargetReference()
        {
            if (_formula != null)
            {
                // Every values formula is anchored at cell (0,0) of its sheet. Relative references
                // therefore resolve from the first cell.
                TempCellCalcReference tempTargetReference = new TempCellCalcReference(true, this._sheet, new WorksheetCellAddress((short)0, 0));
                this._formula.SetTargetReference(tempTargetReference, this._sheet.Workbook, false);
            }
        }

        private void SetFormula(string formula, CellReferenceMode? cellReferenceMode)
        {
            // This adds the '=' prefix the parser requires. For example, "Sheet1!A1:A5" becomes
            // "=Sheet1!A1:A5".
            if (null != formula && formula.Length > 0 && formula[0] != '=')
                formula = "=" + formula;

            // NOTE: we could consider passing a target cell so the formula is relative to it but i don't think
            // that makes sense since we won't be actually parsing this from a workbook
            this._formula = ConditionBase.ParseSingleTargetFormula(formula, this._sheet.Workbook, cellReferenceMode, FormulaType.Normal, 0, (short)0, null);
            this.SetFormulaTargetReference();
        }

		#endregion // Constructors

		#region Properties

		#region Public Properties


		#region Owner

		internal Series Owner {
			get {				
				return this._owner;
			}
		}
		#endregion // Owner

        #region SkipHiddenCells
        internal bool SkipHiddenCells
        {
            get
            {
                // Whether hidden cells are left out is decided by the owning series' chart. Before
                // an owner is set, null is passed.
                return WorksheetChart.GetShouldSkipHiddenCells(this._owner);
            }
        } 
        #endregion // SkipHiddenCells

        internal virtual SeriesValuesType ValuesType
        {
            get { return SeriesValuesType.Numeric; }
        }

		#endregion // Public Properties

		#endregion // Properties
        
        #region Methods

        #region Public Methods

        public virtual object[] GetValues()
        {
            // The sheet and the formula are expected to be set together or not at all.
            Debug.Assert((_sheet  == null && _formula == null) || (_sheet != null && _formula != null));

            if (_sheet != null && _formula != null)
            {
                SeriesValuesType valuesType = this.ValuesType;

                Func<IList<Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue>, object[]> valueProvider;
                // Categories shown as strings are read as formatted cell text; all other values
                // are coerced to numbers.
                if (valuesType == SeriesValuesType.String)
                {
                    valueProvider = delegate(IList<ExcelCalcValue> args)
                    {
                        object[] sa = new object[args.Count];
                        for (int i = 0; i < sa.Length; i++)
                            sa[i] = GetStringValue(args[i]);
                        return sa;
                    };
                }
                else
                {
                    valueProvider = delegate(IList<ExcelCalcValue> args)
                    {
                        object[] oa = new object[args.Count];

                        for (int i = 0; i < oa.Length; i++)
                            oa[i] = GetNumericValue(args[i]);

                        return oa;
                    };
                }

                // Hidden rows and columns are dropped from formula results only, never from
                // literal lists.
                return GetCellValues<object>(this._formula, this._sheet, SkipHiddenCells, valueProvider);
            }
            else if (_values != null && _values.Length > 0)
            {
                // A copy is returned so that callers cannot change the stored literal values.
                object[] toRet = new object[_values.Length];
                _values.CopyTo(toRet, 0);
                return toRet;
            }

            // Returns null when there is no formula and no values, or when the literal list is
            // empty.
            return null;
        }

        #endregion Public Methods

        #region Internal Methods

        internal virtual void OnFormulaChanged() { }

        /// <summary>
        /// Evaluates the formula against a temporary target. An error result gives an empty array
        /// rather than an exception.
        /// </summary>
        internal static T[] GetCellValues<T>(SingleTargetFormula formula, Sheet sheet, bool skipHiddenCells, Func<IList<ExcelCalcValue>, T[]> getValues)
        {
            TempCellCalcReference tempTargetReference = new TempCellCalcReference(false, sheet, new WorksheetCellAddress((short)0, 0));
            ExcelCalcValue evalValue = formula.EvaluateHelper(sheet.Workbook, tempTargetReference, false);
            if (evalValue.IsError)
                return new T[0];

            // The argument list is borrowed from a shared pool and returned after use. getValues
            // must not keep a reference to it.
            List<ExcelCalcValue> values = CalcFunctionUtilities.GetValueList(10);
            ExcelCalcFunction.GetArguments(values, evalValue, false, skipHiddenCells, true);
            T[] toRet = getValues(values);

            CalcFunctionUtilities.CacheValueList(values);
            return toRet;
        }

        internal static object GetNumericValue(ExcelCalcValue v)
        {
            // References are resolved one level at a time, until a plain value is reached.
            if (v.IsReference)
            {
                IExcelCalcReference r = v.ToReference();
                return GetNumericValue(r.Value);
            }

            if (v.IsNull)
                return null;

            if (v.IsError)
            {
                ExcelCalcErrorValue err = v.ToErrorValue();
                // A #N/A value becomes null, which leaves a gap. Any other error is drawn as 0.
                if (ExcelCalcErrorCode.NA == err.Code)
                    return null;

                return 0;
            }

            if (v.IsString)
                return 0;

            if (v.IsBoolean)
                return (v.ToBoolean() ? 1 : 0);

            double d;
            if (v.ToDouble(out d))
                return d;

            return null;
        }

        internal static string GetStringValue(ExcelCalcValue v)
        {
            // For a cell reference, the cell's displayed text is used, ignoring column width, so
            // number formats are kept.
            if (v.IsReference)
            {
                IExcelCalcReference r = v.ToReference();
                CellCalcReferenceBase cellRef = r as CellCalcReferenceBase;
                if (null != cellRef)
                {
                    WorksheetRow row = cellRef.Row;
                    if (null != row)
                        return row.GetCellText(cellRef.ColumnIndex, TextFormatMode.IgnoreCellWidth);
                }
            }

            if (v.IsNull)
                return "";

            return v.ToString();
        }

        internal void InitializeOwner(Series owner)
        {
            Debug.Assert(owner != null, "Expecting non-null owner.");
            // The owner is set once. Reassigning it would break SkipHiddenCells and the binding to
            // DataPointCollection.
            Debug.Assert(this._owner == null, "Expecting the owner not to be set already.");

            this._owner = owner;
        }

        internal bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
        {
            return null != this._formula && this._formula.IsReferencingAnythingInRegion(ws.Workbook, ws, region);
        }

        internal void OnShift(Series owner, int propID, Action<IChartObject, object> callback,
            CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            if (this._formula == null || this._sheet == null)
                return;

            // A negative ShiftAmount means cells were deleted; zero or a positive amount is
            // treated as an insert.
            bool isDelete = shiftOperation.ShiftAmount < 0;

            List<Tuple<bool, int, int>> changeRanges = null;
            int changeRangesTotalSize = 0;
            // Data-point remapping is done only for property ID 31. For every other ID, only the
            // formula is shifted.
            if (propID == 31)
            {
                WorksheetRegionAddress? deletedIntersection = null;
                WorksheetRegionAddress? insertedIntersection = null;
                // When both a deleted region and an inserted region are touched, the deletion
                // takes priority.
                if (isDelete && shiftOperation.DeletedRegionAddress != null &&
                    this._formula.IsReferencingAnythingInRegion(this._sheet.Workbook, shiftOperation.Worksheet, shiftOperation.DeletedRegionAddress.Value))
                {
                    deletedIntersection = shiftOperation.DeletedRegionAddress;
                }
                else if (shiftOperation.InsertedRegionAddress != null &&
                    this._formula.IsReferencingAnythingInRegion(this._sheet.Workbook, shiftOperation.Worksheet, shiftOperation.InsertedRegionAddress.Value))
                {
                    insertedIntersection = shiftOperation.InsertedRegionAddress;
                }
                if (deletedIntersection != null || insertedIntersection != null)
                {
                    WorksheetRegionAddress[] regionAddresses = _formula.GetAllReferencedRegions(this._sheet.Workbook, shiftOperation.Worksheet);
                    if (regionAddresses.Length != 0)
                        changeRanges = new List<Tuple<bool, int, int>>();

                    int currentIndex = 0;
                    foreach (WorksheetRegionAddress regionRef in regionAddresses)
                    {
                        // A region one column wide is treated as vertical. Anything else,
                        // including a single row, is indexed by column.
                        bool IsVertical = regionRef.Width == 1;
                        int currentIndexEnd = IsVertical ? regionRef.FirstRowIndex : regionRef.FirstColumnIndex;
                        int regTotalSize = IsVertical ? regionRef.LastRowIndex : regionRef.LastColumnIndex;
                        if (isDelete)
                        {
                            // If deleted intersection, adjust current indices to match to intersection.
                            WorksheetRegionAddress? intersectRegion = deletedIntersection != null ? WorksheetRegionAddress.Intersection(regionRef, deletedIntersection.Value) : null;
                            if (intersectRegion != null)
                            {
                                changeRanges.Add(CalculateChangeRange(true, currentIndex, regionRef, IsVertical, intersectRegion));
                            }
                        }
                        else
                        {
                            // Only check and adjust intersection if after this range reference.
                            WorksheetRegionAddress? intersectRegion = insertedIntersection != null ? WorksheetRegionAddress.Intersection(regionRef, insertedIntersection.Value) : null;
                            if (intersectRegion != null)
                            {
                                // An insert is counted only when it starts at or after the
                                // region's first row or column.
                                if ((IsVertical ? insertedIntersection.Value.FirstRowIndex : insertedIntersection.Value.FirstColumnIndex) >= currentIndexEnd)
                                {
                                    // Adjust for shift
                                    intersectRegion = IsVertical
                                        ? intersectRegion.Value.WithLastRowIndex(intersectRegion.Value.FirstRowIndex + shiftOperation.ShiftAmount - 1)
                                        : intersectRegion.Value.WithLastColumnIndex((short)(intersectRegion.Value.FirstColumnIndex + shiftOperation.ShiftAmount - 1));
                                    changeRanges.Add(CalculateChangeRange(false, currentIndex, regionRef, IsVertical, intersectRegion));
                                }
                            }
                        }

                        // currentIndex is a running point offset across all regions. For example,
                        // A1:A5 followed by C1:C3 gives offsets 0 and 5.
                        currentIndex += IsVertical ? regionRef.Height : regionRef.Width;
                    }
                    changeRangesTotalSize = currentIndex;
                }
            }

            // The pre-shift text is captured before OnCellsShifted changes the formula, so undo
            // can restore it.
            string oldFormula = this._formula.ToString(CellReferenceMode.A1, this._sheet.Workbook.CultureResolved);

            if (this._formula.OnCellsShifted(this._sheet, shiftOperation, ReferenceShiftType.MaintainReference))
            {
                if (changeRanges != null && changeRanges.Count >= 0)
                {
                    // Adjust the data points after adjusting values
                    owner.DataPointCollection.OnSeriesShift(changeRangesTotalSize, changeRanges, callback);
                }
                this.OnFormulaChanged();
                callback(owner, Tuple.Create(
                        propID,
                        oldFormula));
            }
        }


        static private Tuple<bool, int, int> CalculateChangeRange(bool isDelete, int currentIndex, WorksheetRegionAddress rgnAddr, bool IsVertical, WorksheetRegionAddress? deletedIntersection)
        {
            // The point index is the running offset plus the intersection's offset inside this
            // region. For example, offset 5 with deleted rows 3 to 4 of a region starting at row 1
            // gives index 7 and size 2.
            int changeRgnIndex = currentIndex + (IsVertical ? deletedIntersection.Value.FirstRowIndex - rgnAddr.FirstRowIndex : deletedIntersection.Value.FirstColumnIndex - rgnAddr.FirstColumnIndex);
            int changeRandSize = IsVertical ? deletedIntersection.Value.Height : deletedIntersection.Value.Width;

            return Tuple.Create(isDelete, changeRgnIndex, changeRandSize);
        }

        internal object UndoShift(int propID, string formula)
        {
            // need to save this in case we get redo'd after undo'd
            string oldFormula = this._formula.ToString(CellReferenceMode.A1, this._sheet.Workbook.CultureResolved);

            this.SetFormula(formula, CellReferenceMode.A1);
            // For XValues, this refreshes the derived area width after the formula has been
            // restored.
            this.OnFormulaChanged();

            return Tuple.Create(
                propID,
                oldFormula);
        }

        #endregion Internal Methods

        #endregion // Methods

        #region Private/Internal Members

        // expecting either the values array or the chart/sheet/formula
        private Series _owner;
        internal object[] _values;

        internal Sheet _sheet;
        internal SingleTargetFormula _formula;
        internal string _originalString;

        #endregion // Private/Internal Members
    }

	#endregion // SeriesValuesBase Class

    #region XValues class

    /// <summary>
    /// Represents the x-axis values for a series of values.
    /// </summary>
    public class XValues : SeriesValuesBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XValues"/> class.
        /// </summary>
        /// <param name="values">Array of category values. The array can be own constant numbers or any of <see cref="T:System.IConvertible"/> type. Certain types may be converted to categories based on certain internal rules.</param>
        /// <exception cref="ArgumentNullException"><paramref name="values"/> is <b>null</b>.</exception>
        /// <exception cref="ArgumentException"><para>- If <paramref name="values"/> is a string object.</para><para>-Or-</para><para>-If <paramref name="values"/> has one or more values that are not of <see cref="T:System.IConvertible"/> type or are <b>null</b>.</para></exception>
        public XValues(System.Collections.IEnumerable values)
            : base(values)
        {
        }

        /// <summary>
        /// Literal categories with level indices can contain strings, so they pass the same
        /// validation as values.
        /// </summary>
        internal XValues(XValuesDataType dataType, System.Collections.IEnumerable values, int[] levels)
            : base(values)
        {
            this._dataType = dataType;
            this._levels = levels;
        }

        internal XValues(Sheet sheet, SingleTargetFormula formula, XValuesDataType dataType, object[] values, int[] levels)
            : base(sheet, formula, values, false)
        {
            this._dataType = dataType;
            this._levels = levels;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XValues"/> class.
        /// </summary>
        /// <param name="sheet"><see cref="Worksheet"/> object that holds the workbook range reference.</param>
        /// <param name="formula">The formula that points towards a range reference. The formula starts with "=" sign.</param>
        /// <param name="cellReferenceMode"><see cref="CellReferenceMode"/> of the specified <paramref name="formula"/>. The <paramref name="sheet"/> parameter identifies the worksheet used as the reference sheet. Null means use <see cref="CellReferenceMode.A1"/>.</param>
        /// <remarks>
        /// Use the sheet parameter to specify the sheet for a <see cref="CellReferenceMode.R1C1"/> reference.
        /// </remarks>
        /// <exception cref="ArgumentNullException"><para><paramref name="sheet"/> is <b>null</b> </para><para>-Or-</para><para>the <paramref name="formula"/> is <b>null</b>.</para></exception>
        public XValues(Sheet sheet, string formula, CellReferenceMode? cellReferenceMode=null)
            : base(sheet, formula, cellReferenceMode)
		{
		}

		internal XValues(Sheet sheet, bool plotByRows, XValuesDataType dataType, string formula, CellReferenceMode? cellReferenceMode = null)
            : base(sheet, formula, cellReferenceMode)
		{
			_dataType = dataType;
			_plotByRows = plotByRows;
		}
		#endregion // Constructors

        #region Base class overrides

        /// <summary>
        /// A new range can change the category width, so the width and the data type are
        /// recalculated.
        /// </summary>
        internal override void OnFormulaChanged()
        {
            base.OnFormulaChanged();

            this.RefreshAreaWidth();
        }

        internal override SeriesValuesType ValuesType
        {
            get
            {
                if (this._dataType == XValuesDataType.Number)
                    return SeriesValuesType.Numeric;

                return SeriesValuesType.String;
            }
        }

        // Override this to implement the X Value simple heuristic.
        public override object[] GetValues()
        {
            // Only multi-level categories are joined; all other types go straight to the base
            // values.
            if (this._dataType != XValuesDataType.StringArray)
                return base.GetValues();
            
            GetXValuesResult xValueResult = this.GetXValues();
            List<object> retval = new List<object>();

            StringBuilder sb = new StringBuilder();
            char delimiter = ' ';

            foreach (var xVal in xValueResult.Values)
            {
                sb.Clear();
                // Algorithm:
                // 1. Explodes each array value into a single string with a delimiter between the values.
                // 2. Returns the array of those exploded strings.

                for (int i = 0; i < xVal.StringArrayValue.Length; i++)
                {
                    if (i > 0)
                        sb.Append(delimiter);

                    sb.Append(xVal.StringArrayValue[i]);
                }
                // Each category's levels are joined with spaces. For example, ["2023","Q1"]
                // becomes "2023 Q1".
                retval.Add(sb.ToString());
            }

            return retval.ToArray();
        }

        // If we're a string array, and we want the flat values, use this.
        internal object[] GetValuesFlat()
        {
            // This returns the cell values without grouping them into rows of levels.
            return base.GetValues();
        }
        #endregion

        #region Internal Methods

        private void VerifyDataType()
        {
            // We can't set a number parameter value for a 2D reference!
            if (this._areaWidth > 1)
                this._dataType = XValuesDataType.StringArray;
        }

        internal static XValues DeSerialize(Sheet sheet, SingleTargetFormula formula, object[] serializedValues, int[] levels, XValuesDataType dataType)
        {
            Infragistics.Documents.Core.Utilities.VerifyNotNull(sheet, "sheet");

            int areaWidth = 1;
            // The number of distinct level indices gives the width. For example, the levels
            // {0,1,0,1} give 2.
            if (null != levels && levels.Length > 1)
            {
                System.Collections.Generic.HashSet<int> uniqueLevels = new System.Collections.Generic.HashSet<int>();

                foreach (int level in levels)
                {
                    if (!uniqueLevels.Contains(level))
                        uniqueLevels.Add(level);
                }

                areaWidth = uniqueLevels.Count;
            }

            XValues rosv;
            if (formula == null)
            {
                if (serializedValues == null || serializedValues.Length == 0)
                    return null;

                rosv = new XValues(dataType, serializedValues, levels);
            }
            else
            {
                rosv = new XValues(sheet, formula, dataType, serializedValues, levels);
            }
            rosv._areaWidth = areaWidth;
            // The data type is set again after construction because the formula constructor does
            // not take it.
            rosv._dataType = dataType;

            return rosv;
        }
        #region GetXValues
        // 'Backbone' method for performing the mini heuristic
        internal GetXValuesResult GetXValues()
        {
            // This runs first, so a wide area is always grouped as string arrays.
            this.VerifyDataType();

            object[] values = base.GetValues();
            // Evaluate the features of the object[] values for heuristics.
            switch (this._dataType)
            {
                case XValuesDataType.StringArray:
                    return GetXValues_StringArray(values, this._areaWidth);
                case XValuesDataType.Number:
                    return GetXValues_Number(values);
                default:
                    return GetXValues_String(values);
            }
        }

        private static GetXValuesResult GetXValues_Number(object[] values)
        {
            List<XValue> evaluatedValues = new List<XValue>(values.Length);
            for (int i = 0; i < values.Length; i++)
            {
                object oXValue = values[i];
                double xValue = 0;

                try
                {
                    // Values that cannot be converted become 0.
                    xValue = Convert.ToDouble(oXValue);
                }
                catch
                {
                    // Don't care.
                }

                evaluatedValues.Add(new XValue()
                {
                    Index = i,
                    Number = xValue
                });
            }

            return new GetXValuesResult(evaluatedValues, XValuesDataType.Number);
        }

        private static GetXValuesResult GetXValues_String(object[] values)
        {
            List<XValue> evaluatedValues = new List<XValue>(values.Length);
            for (int i = 0; i < values.Length; i++)
            {
                object oXValue = values[i];
                string xValue = oXValue == null ? null : oXValue.ToString();


                evaluatedValues.Add(new XValue()
                {
                    Index = i,
                    Number = double.NaN,
                    StringValue = xValue
                });
            }

            return new GetXValuesResult(evaluatedValues, XValuesDataType.String);
        }

        private static GetXValuesResult GetXValues_StringArray(object[] values, int areaWidth)
        {
            // The width is clamped to at least 1 so the division and grouping below always work.
            areaWidth = Math.Max(areaWidth, 1);

            List<List<string>> lines = new List<List<string>>(values.Length / areaWidth);
            List<string> line = null;
            int countInLine = 0;
            for (int i = 0; i < values.Length; i++)
            {
                // Values are cut into groups of areaWidth. With 5 values and width 2, the last
                // group has only one item.
                if (countInLine == areaWidth)
                    countInLine = 0;

                if (countInLine == 0)
                {
                    line = new List<string>();
                    lines.Add(line);
                }

                // Prefer an empty string to null
                string val = values[i] != null ? values[i].ToString() : string.Empty;

                line.Add(val);
                countInLine++;
            }

            List<XValue> evaluatedValues = new List<XValue>(values.Length);
            for (int i = 0; i < lines.Count; i++)
            {
                string[] xValuesArray = lines[i].ToArray();
                evaluatedValues.Add(new XValue()
                {
                    Index = i,
                    Number = double.NaN,
                    StringArrayValue = xValuesArray
                });
            }

            return new GetXValuesResult(evaluatedValues, XValuesDataType.StringArray);
        }

        #endregion

        internal void RefreshAreaWidth()
        {
            // Set _areaWidth according to the _plotByRows value and GetValues().Width
            if (this._formula != null)
            {
                int valuesLength = 0;
                Series series = this.Owner;
                
                // If _plotByRows is null then calculate value length from data (Values).
                if (!_plotByRows.HasValue && series != null)
                {
                    // Reading series.Values here evaluates that formula. If the chart's
                    // orientation is unknown, the value count is used to infer it.
                    SeriesValues values = series.Values;
                    if (values != null)
                    {
                        object[] valueValues = values.GetValues();

                        valuesLength = valueValues != null ? valueValues.Length : 0;
                    }
                }

                // If _plotByRows is not null then no need to lookup the Values.
                // OR, if _plotByRows is NULL but we got a positive valuesLength, calculate our plotByRows,
                // and array width values using both valuesLength and the postfix token list value length.
                if (_plotByRows.HasValue || valuesLength > 0)
                {
                    if (this._formula.PostfixTokenList != null)
                    {
                        if (this._formula.PostfixTokenList.Length == 1)
                        {
                            Area3DToken area3dToken = this._formula.PostfixTokenList[0] as Area3DToken;

                            if (area3dToken != null)
                            {
                                CellAddressRange range = area3dToken.CellAddressRange;

                                // These "width" and "height" values are row and column counts, so
                                // their names are swapped. Changing them would change which
                                // orientation gets chosen.
                                int width = (1 + range.BottomRightCellAddress.Row - range.TopLeftCellAddress.Row);
                                int height = (1 + range.BottomRightCellAddress.Column - range.TopLeftCellAddress.Column);

                                // Set this value if it's the first time being set, preferring that we're plotting
                                // by rows when the width of our range is equivalent to the number of values in the series.
                                if (!_plotByRows.HasValue)
                                    _plotByRows = height == valuesLength;

                                _areaWidth = this._plotByRows.Value ? width : height;
                            }
                            else
                            {
                                // A formula that is not a single 3D area is treated as
                                // single-level.
                                this._areaWidth = 1;
                            }
                        }
                    }
                }
            }

            // This runs even when there is no formula, so the data type always stays consistent
            // with _areaWidth.
            this.VerifyDataType();
        }

        #endregion // Internal Methods

        #region Internal Properties

        /// <summary>
        /// Returns or sets a value indicating whether the CreatedInternally was created by the Chart control.
        /// </summary>
        internal bool CreatedInternally { get; set; }

        #endregion //Internal Properties

        #region Private/Internal Members

        internal readonly int[] _levels;
        internal int _areaWidth = 1;
        // Set in constructor if plotting by rows is known already.
        // Otherwise set in RefreshAreaWidth once the number of values is known.
        internal bool? _plotByRows = null;

        internal XValuesDataType _dataType;

        #endregion // Private/Internal Members
    }

    #endregion    // XValues class

    #region SeriesValues class

	/// <summary>
	/// Represents the values for a series of values.
	/// </summary>
	public class SeriesValues : SeriesValuesBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the SeriesValues class.
		/// </summary>
		/// <param name="values">List of numerical values or a range reference.</param>
		/// <exception cref="ArgumentNullException"><paramref name="values"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentException"><para>- If <paramref name="values"/> is a string object.</para><para>-Or-</para><para>-If <paramref name="values"/> has one or more values that are not of <see cref="T:System.IConvertible"/> type or are <b>null</b>.</para></exception>
		/// <exception cref="ArgumentNullException"><paramref name="values"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentException"><para>- If <paramref name="values"/> is <see cref="System.String"/>.</para><para>-or-</para><para>If <paramref name="values"/> length is 0</para></exception>
		public SeriesValues(System.Collections.IEnumerable values)
            : base(values)
		{
		}

        internal SeriesValues(Sheet sheet, SingleTargetFormula formula, object[] values, bool dummy)
            : base(sheet, formula, values, dummy)
        {
        }

		/// <summary>
		/// Constructs a new instance of the SeriesValues class.
		/// </summary>
		/// <param name="sheet">Worksheet reference.</param>
		/// <param name="sourceRange">Range address represented in a formula format. The address can refer a range in another sheet.</param>
        /// <param name="cellReferenceMode">The <see cref="CellReferenceMode" /> of the <i>cellReference</i> parameter. <see cref="CellReferenceMode.A1" /> denotes an Excel format. <see cref="CellReferenceMode.R1C1" /> denotes an OOXML format.</param>
		/// <param name="colorBy"><see cref="SeriesValuesColorBy"/> enumeration value that determines how the points are colored when the chart neither has an applicable valid palette nor explicitly specifies the points' colors.</param>
        /// <remarks>
        /// <para class="body">Use the sheet parameter to specify the sheet for a <see cref="CellReferenceMode.R1C1"/> reference.</para>
        /// </remarks>
        /// <exception cref="ArgumentNullException"><paramref name="sheet"/> is <b>null</b> .</exception>
		public SeriesValues(Sheet sheet, string sourceRange, CellReferenceMode? cellReferenceMode=null, SeriesValuesColorBy colorBy=SeriesValuesColorBy.NumericalValue)
            : base(sheet, sourceRange, cellReferenceMode)
		{
			// Every colorBy value except SecondaryCategory means points are colored by numeric
			// value.
			this._colorBySecondaryCategoryValues = (colorBy == SeriesValuesColorBy.SecondaryCategory);
		}
		#endregion // Constructors

		#region Internal Functions

        internal static SeriesValues DeSerialize(Sheet sheet, SingleTargetFormula formula, object[] serializedValues)
        {
            Infragistics.Documents.Core.Utilities.VerifyNotNull(sheet, "sheet");

            if (null == formula)
            {
                if (serializedValues == null || serializedValues.Length == 0)
                    return null;

                return new SeriesValues(serializedValues);
            }
            else
                return new SeriesValues(sheet, formula, serializedValues, false);
        }

		/// <summary>
		/// This returns the stored literal values and not the evaluated ones, so formula-backed
		/// series may return null or cached data.
		/// </summary>
		internal object[] GetValues( out string formula, out int[] levels )
		{
            formula = null;
            if (this._formula != null)
                formula = this._formula.ToString();

            levels = this._levels;            

            return this._values;
        }

		#endregion // Internal Functions

		#region Private/Internal Members

        internal readonly int[] _levels;
        internal bool _colorBySecondaryCategoryValues;

		#endregion // Private/Internal Members
	}

	#endregion // SeriesValues class
}
