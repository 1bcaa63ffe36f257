/*
 * Gives each cell in the regions a fill color taken from a two- or three-point gradient. Each
 * point is a ColorScaleCriterion that holds a threshold value and a color; those criteria also
 * keep the resolved threshold values cached. MeetsCriteria resolves the thresholds for the cell,
 * picks the segment the value falls in, and blends the two end colors channel by channel. Changes
 * to cells, removal, and dirtying clear the criteria caches. Property changes on a criterion come
 * back through OnCriterionPropertyChange, which raises a notification with a dotted name such as
 * "MinimumThreshold.FormatColor".
 */
using System;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{




	#region ColorScaleConditionalFormat

	/// <summary>
	/// A class representing a conditional formatting criterion that applies formatting to cells by using a color gradient, or two- and three-color scales. The color of a specified cell will be determined by where its value falls relative to the maximum values, the midpoint and minimum values, or percentile values defined as an upper and lower limit, and a range of values in between.
	/// </summary>
	public sealed class ColorScaleConditionalFormat : ThresholdConditionBase
	{
		#region Constants

		internal const string MinimumThresholdPropertyName = "MinimumThreshold";
		internal const string MaximumThresholdPropertyName = "MaximumThreshold";
		internal const string MidpointThresholdPropertyName = "MidpointThreshold";

		#endregion // Constants

		#region Member Variables

		private ColorScaleType _colorScaleType;
		private ColorScaleCriterion _minimumThreshold;
		private ColorScaleCriterion _maximumThreshold;
		private ColorScaleCriterion _midpointThreshold;

		#endregion // Member Variables

		#region Constructor

		private ColorScaleConditionalFormat()
		{
		}

		/// <summary>
		/// All three criteria are created even for a two-color scale, so the midpoint object is
		/// never null after this constructor. Each criterion sets its own default value type when
		/// it is created.
		/// </summary>
		internal ColorScaleConditionalFormat( System.Collections.Generic.IList<WorksheetRegion> regions, ColorScaleType colorScaleType = ColorScaleType.TwoColor )
			: base( regions, FormatConditionType.ColorScale )
		{
			this._colorScaleType = colorScaleType;
			this._maximumThreshold = new ColorScaleCriterion( this, ColorScaleCriterionThreshold.Maximum );
			this._minimumThreshold = new ColorScaleCriterion( this, ColorScaleCriterionThreshold.Minimum );
			this._midpointThreshold = new ColorScaleCriterion( this, ColorScaleCriterionThreshold.Midpoint );
		}

        #endregion // Constructor

        #region Properties

        #region ColorScaleType

        /// <summary>
        /// Returns the type of color scale.
        /// </summary>
        public ColorScaleType ColorScaleType
        {
            get { return this._colorScaleType; }
        }

        #endregion //ColorScaleType

        #region MaximumThreshold

        /// <summary>
        /// Returns the maximum criterion for the color scale.
        /// </summary>
        public ColorScaleCriterion MaximumThreshold
        {
            get { return this._maximumThreshold; }
        }

        #endregion //MaximumThreshold

        #region MidpointThreshold

        /// <summary>
        /// Returns the threshold values, which determine where the color scale changes from one color to the next, for a midpoint value in the color scale.
        /// </summary>
        public ColorScaleCriterion MidpointThreshold
        {
            get { return this._midpointThreshold; }
        }

        #endregion //MidpointThreshold

        #region MinimumThreshold

        /// <summary>
        /// Returns the minimum criterion for the color scale.
        /// </summary>
        public ColorScaleCriterion MinimumThreshold
        {
            get { return this._minimumThreshold; }
        }

        #endregion //MinimumThreshold

        #endregion //Properties

        #region Base Class Overrides

        #region CreateInstance

        internal override ConditionBase CreateInstance()
        {
            return new ColorScaleConditionalFormat();
        }

        #endregion //CreateInstance

        #region DirtyCachedValues

        internal override void DirtyCachedValues()
        {
            // The resolved threshold values live in the criteria, so dirtying this format means
            // clearing their caches.
            this.ClearCachedValues();
        }

        #endregion //DirtyCachedValues

        #region HasCrossSheetReference 
        
        internal override bool HasCrossSheetReference
        {
            get
            {
                if (base.HasCrossSheetReference)
                    return true;

                if (this._minimumThreshold != null && this._minimumThreshold.HasCrossSheetReference)
                    return true;

                // The midpoint counts only on a three-color scale, because only that kind of scale
                // reads it when evaluating cells.
                if (this._colorScaleType == ColorScaleType.ThreeColor && this._midpointThreshold != null && this._midpointThreshold.HasCrossSheetReference )
                    return true;

                if (this._maximumThreshold != null && this._maximumThreshold.HasCrossSheetReference)
                    return true;

                return false;
            }
        }

        #endregion //HasCrossSheetReference

        #region InitializeFrom

        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            base.InitializeFrom(source, keepSourceFormatting);
            ColorScaleConditionalFormat colorScaleFormat = source as ColorScaleConditionalFormat;
            this._colorScaleType = colorScaleFormat._colorScaleType;

            // Each criterion is cloned with this instance as its owner, so its later change
            // notifications reach the new format and not the source.
            if (colorScaleFormat._maximumThreshold != null)
                this._maximumThreshold = colorScaleFormat._maximumThreshold.Clone(this, keepSourceFormatting);

            if (colorScaleFormat._midpointThreshold != null)
                this._midpointThreshold = colorScaleFormat._midpointThreshold.Clone(this, keepSourceFormatting);

            if (colorScaleFormat._minimumThreshold != null)
                this._minimumThreshold = colorScaleFormat._minimumThreshold.Clone(this, keepSourceFormatting);

        }

        #endregion //InitializeFrom

        #region IterateFormulas

        internal override void IterateFormulas(System.Action<Worksheet, Formula> callback)
        {
            base.IterateFormulas(callback);

            // All three criteria are visited, including the midpoint of a two-color scale, so
            // formulas held there are seen as well.
            if (null != this._minimumThreshold)
                this._minimumThreshold.IterateFormulas(callback);

            if (null != this._maximumThreshold)
                this._maximumThreshold.IterateFormulas(callback);

            if (null != this._midpointThreshold)
                this._midpointThreshold.IterateFormulas(callback);
        }

        #endregion //IterateFormulas

        #region MeetsCriteria


        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, Infragistics.Documents.Excel.FormulaUtilities.CalcEngine.RefBase cellRef)
        {
            // Cells that ShouldProcessCell rejects, and values that cannot be compared as numbers
            // (NaN), get no color.
            if (false == this.ShouldProcessCell(cellRef) )
                return ConditionMatchResult.NoMatch;

            double cellVal = ConditionBase.GetCellValueForComparison(this.Workbook, cellValue, cellRef, null);
            if (double.IsNaN(cellVal))
                return ConditionMatchResult.NoMatch;

			// Thresholds are resolved per cell because a criterion's value can depend on the
			// cell's row and column.
			double lowerThreshold = this.GetResolvedConditionValue(rowIndex, columnIndex, this.MinimumThreshold.InternalConditionValue, cellRef);
			double upperThreshold = this.GetResolvedConditionValue(rowIndex, columnIndex, this.MaximumThreshold.InternalConditionValue, cellRef);
			if (double.IsNaN(lowerThreshold) || double.IsNaN(upperThreshold))
				return ConditionMatchResult.NoMatch;

            WorkbookColorInfo color = null;

			// The upper bound is tested first, so when both bounds are equal, a value at or beyond
			// them takes the maximum color.
			if (upperThreshold <= cellVal)
                color = this.MaximumThreshold.FormatColor;
            else if (lowerThreshold >= cellVal)
                color = this.MinimumThreshold.FormatColor;
            else
            {
                WorkbookColorInfo lowerColor = null;
                WorkbookColorInfo upperColor = null;

                // On a two-color scale the midpoint is NaN, so the code below blends straight from
                // the minimum color to the maximum color.
                double midPoint = (this.ColorScaleType == ColorScaleType.ThreeColor) ? this.GetResolvedConditionValue(rowIndex, columnIndex, this.MidpointThreshold.InternalConditionValue, cellRef) : Double.NaN;
				double lowValue = 0;
				double highValue = 0;
                if ( false == double.IsNaN(midPoint) )
                {
                    // A value exactly at the midpoint takes the midpoint color without blending.
                    if (midPoint == cellVal)
                        lowerColor = upperColor = this.MidpointThreshold.FormatColor;
                    else if (midPoint > cellVal)
                    {
						lowValue = lowerThreshold;
						highValue = midPoint;
                        lowerColor = this.MinimumThreshold.FormatColor;
                        upperColor = this.MidpointThreshold.FormatColor;
                    }
                    else
                    {
						lowValue = midPoint;
						highValue = upperThreshold;
                        lowerColor = this.MidpointThreshold.FormatColor;
                        upperColor = this.MaximumThreshold.FormatColor;
                    }
                }
                else
                {
					lowValue = lowerThreshold;
					highValue = upperThreshold;
                    lowerColor = this.MinimumThreshold.FormatColor;
                    upperColor = this.MaximumThreshold.FormatColor;
                }

				// A zero range would divide by zero in the percent calculation, so in that case
				// the lower color is used as is.
				double thresholdRange = highValue - lowValue;
                // These tests read FormatColor, not FormatColorResolved, so an unset end color
                // makes the other end's color apply unchanged.
                if (lowerColor == null)
                    color = upperColor;
                else if (upperColor == null)
                    color = lowerColor;
                else if (lowerColor == upperColor || thresholdRange == 0)
                    color = lowerColor;
                else
                {
                    System.Drawing.Color rgbLowerColor = lowerColor.GetResolvedColor(this.Workbook);
                    System.Drawing.Color rgbUpperColor = upperColor.GetResolvedColor(this.Workbook);

                    double fromCellValue = cellVal - lowValue;
                    // Example: thresholds 0 and 100 with a cell value of 25 give percent 0.25; on
                    // a three-color scale with midpoint 50, the value 75 gives (75 - 50) / 50 =
                    // 0.5 between the midpoint and maximum colors.
                    double percent = Math.Abs( fromCellValue / thresholdRange );

                    System.Drawing.Color newColor = System.Drawing.Color.FromArgb(
                        InterpolateColorValue(rgbLowerColor.A, rgbUpperColor.A, percent),
                        InterpolateColorValue(rgbLowerColor.R, rgbUpperColor.R, percent),
                        InterpolateColorValue(rgbLowerColor.G, rgbUpperColor.G, percent),
                        InterpolateColorValue(rgbLowerColor.B, rgbUpperColor.B, percent)
                        );
                    color = new WorkbookColorInfo(newColor);
                }

            }

            // When both end colors are unset, the cell gets no color.
            if (color == null)
                return ConditionMatchResult.NoMatch;

            return new ConditionMatchResult(color);
        }

        #endregion //MeetsCriteria

        #region OnCellInRegionChanged

        internal override void OnCellInRegionChanged()
        {
            base.OnCellInRegionChanged();
            // Caches are cleared after the base handling, so the next evaluation resolves
            // thresholds from the new cell values.
            this.ClearCachedValues();
        }

        #endregion //OnCellInRegionChanged

        #region OnRemoved

        internal override void OnRemoved()
        {
            base.OnRemoved();
            this.ClearCachedValues();
        }

        #endregion //OnRemoved

        #region OnUndoRemove

        internal override void OnUndoRemove()
        {
            base.OnUndoRemove();
        }

        #endregion //OnUndoRemove

        #region ShiftFormulasImpl

        internal override void ShiftFormulasImpl(Action<ISupportFormulaShifts, object, string> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
        {
            // The criteria formulas are shifted before the base shifts its own.
            if (this._minimumThreshold != null)
                ((ISupportFormulaShifts)this._minimumThreshold).ShiftFormulas(callback, shiftOperation, operationOverride);

            if (this._maximumThreshold != null)
                ((ISupportFormulaShifts)this._maximumThreshold).ShiftFormulas(callback, shiftOperation, operationOverride);

            if (this._midpointThreshold != null)
                ((ISupportFormulaShifts)this._midpointThreshold).ShiftFormulas(callback, shiftOperation, operationOverride);

            base.ShiftFormulasImpl(callback, shiftOperation, operationOverride);
        }

        #endregion //ShiftFormulasImpl

        #endregion //Base Class Overrides

        #region Methods

        #region ClearCachedValues

        /// <summary>
        /// Each criterion clears its own cache; null checks cover the window before the constructor
        /// or InitializeFrom has set the fields.
        /// </summary>
        internal void ClearCachedValues()
        {
            if (this._minimumThreshold != null)
                this._minimumThreshold.ClearCache();

            if (this._midpointThreshold != null)
                this._midpointThreshold.ClearCache();

            if (this._maximumThreshold != null)
                this._maximumThreshold.ClearCache();
        }

        #endregion //ClearThresholdValues

        #region InterpolateColorValue

        private byte InterpolateColorValue(byte from, byte to, double percent)
        {
            // Example: channel from 200 to 100 at percent 0.25 gives delta -100, numerator -25
            // (the int cast truncates toward zero), so the result is 175.
            int delta = to - from;

            if( 0 == delta )
                return from;

            int numerator = (int)(delta * percent);
			return (byte)(from + numerator);
        }

		#endregion //InterpolateColor

		#region OnCriterionPropertyChange

		internal void OnCriterionPropertyChange(ColorScaleCriterion sender, string propertyName)
		{
			Workbook workbook = this.Workbook;
			// No notification is raised when there is no workbook or while the workbook is
			// loading.
			if (null != workbook && workbook.IsLoading == false)
			{
				string name = null;
				switch (sender.Threshold)
				{
					case ColorScaleCriterionThreshold.Minimum:
						name = ColorScaleConditionalFormat.MinimumThresholdPropertyName;
						break;
					case ColorScaleCriterionThreshold.Maximum:
						name = ColorScaleConditionalFormat.MaximumThresholdPropertyName;
						break;
					case ColorScaleCriterionThreshold.Midpoint:
						// A two-color scale has no midpoint, so a change reported for the midpoint
						// criterion throws instead of raising a notification.
						if ( this._colorScaleType == ColorScaleType.TwoColor )
							throw new System.Exception( "This instance supports only the minimum and maximum thresholds." );

						name = ColorScaleConditionalFormat.MidpointThresholdPropertyName;
						break;
				}

				// Example: a color change on the maximum criterion raises
				// "MaximumThreshold.FormatColor".
				this.RaisePropertyChangedNotification(string.Format("{0}.{1}", name, propertyName));
			}
		}

        #endregion //OnCriterionPropertyChange
        #endregion //Methods

    }
	#endregion //ColorScaleConditionalFormat
}
