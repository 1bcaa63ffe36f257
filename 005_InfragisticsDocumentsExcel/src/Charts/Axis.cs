using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using Infragistics.Documents.Excel.Serialization;
using System;
using System.Collections.Generic;
using System.Diagnostics;


namespace Infragistics.Documents.Excel.Charts
{
    /// <summary>
	/// Represents a series of tick-mark labels, along with the corresponding
	/// tick marks and gridlines, on the X-, Y-, or Z-axis of a chart.
	/// </summary>
    [DebuggerDisplay("{DebuggerDisplayString}")]
	public class Axis : ChartObject
	{
		#region Private Members

			#region Constants

		private const int AxisBetweenCategoriesID = 0;
		private const int AxisTitleID = 1;
		private const int BaseUnitID = 2;
		private const int BaseUnitIsAutoID = 3;
		private const int CategoryTypeID = 4;
		private const int CrossesID = 5;
		private const int CrossesAtID = 6;
		private const int DisplayUnitID = 7;
		private const int DisplayUnitCustomID = 8;
		private const int DisplayUnitLabelID = 9;
		private const int GapWidthID = 10;
		private const int LogBaseID = 11;
		private const int MajorGridLinesID = 12;
		private const int MajorTickMarkID = 13;
		private const int MajorUnitID = 14;
		private const int MajorUnitIsAutoID = 15;
		private const int MajorUnitScaleID = 16;
		private const int MaximumScaleID = 17;
		private const int MaximumScaleIsAutoID = 18;
		private const int MinimumScaleID = 19;
		private const int MinimumScaleIsAutoID = 20;
		private const int MinorGridLinesID = 21;
		private const int MinorTickMarkID = 22;
		private const int MinorUnitID = 23;
		private const int MinorUnitIsAutoID = 24;
		private const int MinorUnitScaleID = 25;
		private const int PositionID = 26;
		private const int ReversePlotOrderID = 27;
		private const int ScaleTypeID = 28;
		private const int TickLabelPositionID = 29;
		private const int TickLabelSpacingID = 30;
		private const int TickLabelSpacingIsAutoID = 31;
		private const int TickLinesID = 32;
		private const int TickMarkSpacingID = 33;
		private const int VisibleID = 34;
		private const int NextID = 35;

		internal const double DefaultMajorUnit = 1.0;
		internal const double DefaultMinorUnit = 0.2;

		internal const int PRIMARY_CATEGORY_AXIS_ID = 0;
		internal const int PRIMARY_VALUE_AXIS_ID = 1;
		internal const int SECONDARY_VALUE_AXIS_ID = 2; 
		internal const int SECONDARY_CATEGORY_AXIS_ID = 3;
		/// <summary>
		/// The series axis shares its id with the secondary category axis.
		/// </summary>
		internal const int SERIES_AXIS_ID = 3;

		#pragma warning disable 1591 // XML Comments

		/// <summary>
		/// The maximum value supported by <see cref="GapWidth"/>.
		/// </summary>
		internal const double MaximumGapWidth = 500.0;

			#endregion Constants


			#region Private

		[Flags]
		private enum BitValues : short
		{
			AxisBetweenCategories = 0x1,
			BaseUnitIsAuto			= 0x2,
			MajorUnitIsAuto		= 0x4,
			MaximumScaleIsAuto		= 0x8,
			MinimumScaleIsAuto		= 0x10,
			MinorUnitIsAuto		= 0x20,
			ReversePlotOrder		= 0x40,
			TickLabelSpacingIsAuto	= 0x80,
			Visible				= 0x100
		}

		/// <summary>
		/// Every auto flag and Visible start on; AxisBetweenCategories and ReversePlotOrder start
		/// off.
		/// </summary>
		private static readonly BitValues DefaultBitValues = BitValues.BaseUnitIsAuto | BitValues.MajorUnitIsAuto | BitValues.MaximumScaleIsAuto | BitValues.MinimumScaleIsAuto | BitValues.MinorUnitIsAuto | BitValues.TickLabelSpacingIsAuto | BitValues.Visible;

		private BitValues _bits = DefaultBitValues;
		private AxisGroup _axisGroup;
		private ChartTitle _axisTitle;
		private TimeUnit _baseUnit;
		private CategoryType _categoryType = CategoryType.AutomaticScale;
		private AxisCrosses _crosses = AxisCrosses.Automatic;
		private double _crossesAt = -1.0;
		private Axis _crossAxis;
		private DisplayUnit _displayUnit = Charts.DisplayUnit.None;
		private double _displayUnitCustom = 0.0;
		private DisplayUnitLabel _displayUnitLabel = null;
		private double? _gapWidth = null;
		private double _logBase = 10.0;
		private ChartGridLines _majorGridLines = null;
		private TickMark _majorTickMark = TickMark.Cross;
		private double _majorUnit = DefaultMajorUnit;
		private TimeUnit _majorUnitScale = TimeUnit.Months;
		private double _maximumScale;
		private double _minimumScale;
		private ChartGridLines _minorGridLines = null;
		private TickMark _minorTickMark = TickMark.Inside;
		private double _minorUnit = DefaultMinorUnit;
		private TimeUnit _minorUnitScale;
		private AxisPosition _position;
		private ScaleType _scaleType = ScaleType.Linear;
		private TickLabelPosition _tickLabelPosition = TickLabelPosition.NextToAxis;
		private TickLabels _tickLabels = null;
		private int _tickLabelSpacing = 1;
		private ChartTickLines _tickLines = null;
		private int _tickMarkSpacing = 1;
		private AxisType _type;


		/// <summary>
		/// Initializes a new instance of the <see cref="Axis"/> class.
		/// </summary>
		/// <param name="owner">Reference to the owner object</param>
		/// <param name="type">The axis type.</param>
		/// <param name="group">The axis group</param>
		internal Axis(IChartObject owner, AxisType type, AxisGroup group)
			: base(owner)
		{
			this._axisGroup = group;
			this._type = type;

			// A secondary category axis starts hidden and crosses at the maximum, unlike every
			// other axis.
			if (type == AxisType.Category && group == AxisGroup.Secondary)
			{
				this._crosses = AxisCrosses.Maximum;
				this.SetBit(BitValues.Visible, false);
			}
		}



		#endregion Private

		#endregion Private Members

		#region Internal methods

		internal override void IterateFormulasImpl(Action<Sheet, Formula> callback)
		{
			ChartTitle axisTitle = this._axisTitle;

			if (axisTitle != null)
				axisTitle.IterateFormulasImpl(callback);

			DisplayUnitLabel displayUnitLabel = this._displayUnitLabel;

			if (displayUnitLabel != null)
				displayUnitLabel.IterateFormulasImpl(callback);
		}

		internal override bool IsReferencingAnythingInRegionImpl(Worksheet ws, WorksheetRegionAddress region)
		{
			ChartTitle axisTitle = this._axisTitle;

			if ((axisTitle != null) && axisTitle.IsReferencingAnythingInRegionImpl(ws, region))
				return true;

			DisplayUnitLabel displayUnitLabel = this._displayUnitLabel;

			if ((displayUnitLabel != null) && displayUnitLabel.IsReferencingAnythingInRegionImpl(ws, region))
				return true;

			return false;
		}

		internal override void OnShiftRegionImpl(Action<IChartObject, object> callback, CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride)
		{
			ChartTitle axisTitle = this._axisTitle;

			if (axisTitle != null)
				axisTitle.OnShiftRegionImpl(callback, shiftOperation, operationOverride);

			DisplayUnitLabel displayUnitLabel = this._displayUnitLabel;

			if (displayUnitLabel != null)
				displayUnitLabel.OnShiftRegionImpl(callback, shiftOperation, operationOverride);
		}

		internal override void VerifyFormulasImpl(Worksheet removedWorksheet)
		{
			ChartTitle axisTitle = this._axisTitle;

			if (axisTitle != null)
				axisTitle.VerifyFormulasImpl(removedWorksheet);

			DisplayUnitLabel displayUnitLabel = this._displayUnitLabel;

			if (displayUnitLabel != null)
				displayUnitLabel.VerifyFormulasImpl(removedWorksheet);
		}


		#endregion Internal methods

		#region Public Properties

        #region AxisBetweenCategories

		/// <summary>
		/// Gets or sets if the data on the chart will be centered between the two category axis tick marks.
		/// </summary>
		public bool AxisBetweenCategories
		{
			get
			{
				return GetBit(BitValues.AxisBetweenCategories);
			}
			set
			{
				SetBooleanProperty(AxisBetweenCategoriesID, BitValues.AxisBetweenCategories, value);
			}
		}
        #endregion //AxisBetweenCategories

        #region AxisGroup

		/// <summary>
		/// Gets the axis group.
		/// </summary>
		/// <returns>Returns the <see cref="AxisGroup"/> value.</returns>
		public AxisGroup AxisGroup { get { return this._axisGroup; } }
        #endregion //AxisGroup

        #region AxisTitle

		/// <summary>
		/// Gets or sets the axis title
		/// </summary>
		public ChartTitle AxisTitle
		{
			get
			{
				return this._axisTitle;
			}
			// The new title is verified against this owner and attached before the old one is
			// detached. Reassigning the same instance does nothing.
			set
			{
				ChartTitle oldVal = this._axisTitle;

				if (value != oldVal)
				{
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}
					
					if (oldVal != null)
						oldVal.Initialize(null);

					this.SetProperty(AxisTitleID, ref _axisTitle, value);
				}
			}
		}
        #endregion //AxisTitle

        #region BaseUnit

		/// <summary>
		/// Gets or sets the time unit of the base unit of a value axis or date category axis.
		/// </summary>
		/// <value>
		/// One of the enumeration <see cref="TimeUnit"/> values.
		/// </value>
		/// <exception cref="NotSupportedException">
		/// <list type="bullet">
		/// <item><description>This operation is supported only if <see cref="Type">Category</see> is set to the <see cref="AxisType.Value"/></description></item>
		/// <item><description>This operation is supported only if <see cref="CategoryType"/> is set to the <see cref="Charts.CategoryType.AutomaticScale"/></description></item>
		/// </list>
		/// </exception>
		/// <seealso cref="BaseUnitIsAuto"/>
		public TimeUnit BaseUnit
		{
			get
			{
				return this._baseUnit;
			}
			set
			{
				if (value != this._baseUnit)
				{
					Utilities.VerifyEnumValue(value);
					VerifyChartTypeIsModifiable();
					// The value is stored first, and then the auto flag is cleared; both steps
					// raise change notifications.
					this.SetProperty(BaseUnitID, ref this._baseUnit, value);

					// setting the property explicitly turns off the automatic value
					//
					this.BaseUnitIsAuto = false;
				}
			}
		}
        #endregion //BaseUnit

        #region BaseUnitIsAuto

		/// <summary>
		/// Gets or sets if the time unit of the base unit of a value axis or date category axis is calculated automatically
		/// </summary>
		/// <value>
		/// The default value for this property is true which means that time unit of the base unit of a value axis or date category axis is calculated automatically
		/// by the application.
		/// </value>
		/// <seealso cref="BaseUnit"/>
		public bool BaseUnitIsAuto
		{
			get
			{
				return GetBit(BitValues.BaseUnitIsAuto);
			}
			set
			{
				SetBooleanProperty(BaseUnitIsAutoID, BitValues.BaseUnitIsAuto, value);
			}
		}
        #endregion //BaseUnitIsAuto

        #region CategoryType

		/// <summary>
		/// Gets or sets the category type.
		/// </summary>
		/// <value>
		/// Gets or sets one of the enumeration <see cref="CategoryType"/> values.
		/// </value>
		/// <seealso cref="BaseUnit"/>
		public CategoryType CategoryType
		{
			get
			{
				return this._categoryType;
			}
			set
			{
				if (value != this._categoryType)
					this.SetEnumProperty(CategoryTypeID, ref this._categoryType, value);
			}
		}
        #endregion //CategoryType

        #region Crosses

		/// <summary>
		/// Gets or sets the where the axis crosses the crossing axis.
		/// </summary>
		public AxisCrosses Crosses
		{
			get
			{
				return this._crosses;
			}
			set
			{
				if (value != this._crosses)
					this.SetEnumProperty(CrossesID, ref this._crosses, value);
			}
		}
        #endregion //Crosses

        #region CrossesAt

		/// <summary>
		/// Gets or sets the value on the value axis where the perpendicular axis crosses it.
		/// </summary>
		public double CrossesAt
		{
			// The field starts at -1 to mean that no crossing value has been set, and the getter
			// reports 0 for it or for NaN.
			get
			{
				// the getter never returns a negative value
				if (!(this._crossesAt >= 0))
					return 0;

				return this._crossesAt;
			}
			set
			{
				this.SetCrossesAt(value);
			}
		}

		/// <summary>
		/// Setting a crossing value also switches Crosses to Custom unless setCrosses is false, for
		/// example when the value is loaded together with its own Crosses setting.
		/// </summary>
		internal void SetCrossesAt(double value, bool setCrosses = true)
		{
			if (value != _crossesAt)
			{
				this.SetProperty(CrossesAtID, ref this._crossesAt, value);

				if (setCrosses)
				{
					this.SetProperty(CrossesID, ref this._crosses, AxisCrosses.Custom);
				}
			}
		}

		/// <summary>
		/// The value applies only when Crosses is Custom and a value of 0 or more was stored.
		/// Otherwise it is null.
		/// </summary>
		internal double? CrossesAtResolved
		{
			get
			{
				return this.Crosses != AxisCrosses.Custom
					? null
					: this._crossesAt >= 0
						? this._crossesAt
						: null;
			}		
		}
        #endregion //CrossesAt

        #region CrossAxis

		internal Axis CrossAxis
		{
			get
			{
				return this._crossAxis;
			}
			// An axis cannot cross itself, and a cross axis must belong to the same owner. The
			// change raises no property notification.
			set
			{
				if (value != this._crossAxis)
				{
					if (value != null)
					{
						if (value == this)
						{
							throw new ArgumentException();
						}

						VerifyOwner(value.Owner, Owner);
					}

					this._crossAxis = value;
				}
			}
		}

		/// <summary>
		/// Finds the axis this one crosses. An explicit CrossAxis wins. Otherwise the axis is
		/// picked from the chart's axes by type and group, falling back across groups when the
		/// usual partner is absent. Returns null when there is no chart or axis collection, or when
		/// no candidate exists.
		/// </summary>
		internal Axis CrossAxisResolved   
		{
			get
			{
				if (this.CrossAxis != null)
					return this.CrossAxis;

				WorksheetChart chart = this.Chart;
				AxisCollection axisCol = chart != null ? chart.AxisCollection : null;

				if (axisCol == null)
					return null;

				#region Calculate common state

				bool isSeriesAxis = this.Type == AxisType.SeriesAxis;
				bool primaryGroup = this.AxisGroup == AxisGroup.Primary;
				bool secondaryGroup = !primaryGroup;
				bool categoryType = (this.Type == AxisType.Category);
				bool valueType = !categoryType && !isSeriesAxis;

				// do not call accessor
				Axis primaryCategory = axisCol[AxisType.Category, AxisGroup.Primary];
				Axis primaryValue = axisCol[AxisType.Value, AxisGroup.Primary];
				Axis secondaryCategory = axisCol[AxisType.Category, AxisGroup.Secondary];
				Axis secondaryCategoryForValue = secondaryCategory;
				Axis secondaryValue = axisCol[AxisType.Value, AxisGroup.Secondary];

				#endregion //Calculate common state

				Axis result = null;

				// A series axis has Type SeriesAxis, which counts as neither category nor value,
				// so the branches below leave this result alone.
				if (isSeriesAxis)
				{		
					result = primaryValue != null ? primaryValue :
						secondaryValue != null ? secondaryValue :
						primaryCategory;
				}

				// [primary value axis] <-> [primary category axis]
				//
                if (primaryGroup && categoryType)
                {
                    result = primaryValue;
                }
                else // [secondary value axis] <->[secondary category axis]
                if (secondaryGroup && categoryType)
                {
                    // A secondary category axis falls back to the primary value axis when there is
                    // no secondary value axis.
                    result = secondaryValue != null ? secondaryValue : primaryValue;
                }
                else // [primary value axis] <-> [primary category axis]
                if (primaryGroup && valueType)
                {
                    // A primary value axis with no primary category axis crosses the secondary
                    // value axis.
                    result = primaryCategory != null ? primaryCategory : secondaryValue;
                }
                else // [secondary value axis] <-> [secondary category axis]
                if (secondaryGroup && valueType)
                {
                    // valueAxis needs to use secondary category axis as a cross axis ,otherwise axis crossing couldn't work, since it could not be processed
                    // by Excel. In Excel you can not have cross axis on the other AxisGroup
					result = secondaryCategoryForValue != null ? secondaryCategoryForValue : primaryCategory != null ? primaryCategory : primaryValue;
                }

				return result;
			}
		}

		/// <summary>
		/// Numeric id used to refer to this axis from its cross axis. The series axis and the
		/// secondary category axis share id 3. The final -1 is unreachable, because the group and
		/// type checks cover every case.
		/// </summary>
		internal int AxisID
		{
			get
			{
				bool seriesType = Type == AxisType.SeriesAxis;
				bool primaryGroup = AxisGroup == AxisGroup.Primary;
				bool secondaryGroup = !primaryGroup;
				bool categoryType = (Type == AxisType.Category);
				bool valueType = !categoryType;

				if (seriesType)
					return SERIES_AXIS_ID; // 3


				// [primary category axis]==0
				if (primaryGroup && categoryType)
					return PRIMARY_CATEGORY_AXIS_ID; // 0

				// [primary value axis]==1
				if (primaryGroup && valueType)
					return PRIMARY_VALUE_AXIS_ID; // 1

				// [secondary category axis]==3
				if (secondaryGroup && categoryType)
					return SECONDARY_CATEGORY_AXIS_ID; // 3

				// [secondary value axis]==2
				if (secondaryGroup && valueType)
					return SECONDARY_VALUE_AXIS_ID; // 2

				return -1;
			}
		}

		/// <summary>
		/// The argument is ignored; the id always comes from this axis's own resolved cross axis.
		/// </summary>
		internal uint? GetCrossAxisID(Axis axis)
		{
			Axis crossAxis = this.CrossAxisResolved;

			if (crossAxis == null)
				return null;

			return (uint)crossAxis.AxisID;
		}
        #endregion //CrossAxis

        #region DisplayUnit

		/// <summary>
		/// Gets or sets a value indicating how the value axis should be scaled.
		/// </summary>
		public DisplayUnit DisplayUnit
		{
			get
			{
				return this._displayUnit;
			}
			set
			{
				if (value != this._displayUnit)
					this.SetEnumProperty(DisplayUnitID, ref this._displayUnit, value);
			}
		}
        #endregion //DisplayUnit

        #region DisplayUnitCustom

		/// <summary>
		/// Gets or sets the display unit factor to use with the custom option.
		/// </summary>
		public double DisplayUnitCustom
		{
			get
			{
				return this._displayUnitCustom;
			}
			set
			{
				if (value != this._displayUnitCustom)
				{
					this.SetProperty(DisplayUnitCustomID, ref this._displayUnitCustom, value,
						(double v) =>
						{
							// The custom factor must lie between 0 and 1e308.
							Infragistics.Documents.Core.Utilities.VerifyValueInRange<double>(v, "DisplayUnitCustom", 0.0, 1e+308);
						});
				}
			}
		}
		#endregion //DisplayUnitCustom

        #region DisplayUnitLabel

		/// <summary>
		/// Gets or sets a <see cref="DisplayUnitLabel"/> class used to set the attributes for the text label used when the value axis is displaying values in scaled mode.
		/// </summary>
		public DisplayUnitLabel DisplayUnitLabel
		{
			get
			{
				return this._displayUnitLabel;
			}
			set
			{
				DisplayUnitLabel oldVal = this._displayUnitLabel;

				if (value != oldVal)
				{
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					if (oldVal != null)
						oldVal.Initialize(null);

					this.SetProperty(DisplayUnitLabelID, ref this._displayUnitLabel, value);
				}
			}
		}
		#endregion //DisplayUnitLabel

        #region GapWidth

		/// <summary>
		/// Gets or sets the gap width.
		/// </summary>
		public double? GapWidth
		{
			get
			{
				return this._gapWidth;
			}
			set
			{
				if (value != this._gapWidth)
				{
					this.SetProperty(GapWidthID, ref this._gapWidth, value,
						(double? v) =>
						{
							if (v != null)
							{
								// Null is allowed and means no gap width is set. Otherwise the
								// value must be from 0 to 500.
								if (v.Value < 0.0 || v.Value > MaximumGapWidth)
									throw new ArgumentOutOfRangeException("value");
							}
						});
				}
			}
		}
		#endregion //GapWidth

        #region LogBase

		/// <summary>
		/// Gets or sets the log base.
		/// </summary>
		public double LogBase
		{
			get
			{
				return this._logBase;
			}
			set
			{
				if (value != this._logBase)
				{
					this.SetProperty(LogBaseID, ref this._logBase, value,
						(double v) =>
						{
							// Bases below 2 are rejected. There is no upper limit.
							if (v < 2.0)
								throw new ArgumentOutOfRangeException();
						});
				}
			}
		}
		#endregion //LogBase

        #region MajorGridLines

		/// <summary>
		/// Represents the major <see cref="ChartGridLines">GridLines</see>. 
		/// </summary>
		public ChartGridLines MajorGridLines
		{
			get
			{
				return this._majorGridLines;
			}
			set
			{
				ChartGridLines oldVal = this._majorGridLines;

				if (value != oldVal)
				{
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this,GridLineType.Major);
					}

					if (oldVal != null)
						oldVal.Initialize(null);

					this.SetProperty(MajorGridLinesID, ref this._majorGridLines, value);

				}
			}
		}
		#endregion //MajorGridLines

        #region MajorTickMark

		/// <summary>
		/// Gets or sets a value indicating the major tick markers type displayed on the axis.
		/// </summary>
		/// <value>
		/// One of the <see cref="TickMark"/> values. Default value is <see cref="TickMark.Cross"/>
		/// </value>
		public TickMark MajorTickMark
		{
			get
			{
				return this._majorTickMark;
			}
			set
			{
				if (value != this._majorTickMark)
					this.SetEnumProperty(MajorTickMarkID, ref this._majorTickMark, value);
			}
		}
		#endregion //MajorTickMark

        #region MajorUnit

		/// <summary>
		/// Gets or sets the major unit scale.
		/// </summary>
		/// <seealso cref="MajorUnitIsAuto"/>
		/// <seealso cref="CategoryType"/>
		public double MajorUnit
		{
			get
			{
				return this._majorUnit;
			}
			internal set
			{
				if (value != this._majorUnit)
				{
					this.SetProperty(MajorUnitID, ref this._majorUnit, value);
				}
			}
		}
		#endregion //MajorUnit

        #region MajorUnitIsAuto

		/// <summary>
		/// Gets or sets if the automatic major unit scale is used.
		/// </summary>
		/// <seealso cref="MajorUnit"/>
		public bool MajorUnitIsAuto
		{
			get
			{
				return GetBit(BitValues.MajorUnitIsAuto);
			}
			set
			{
				SetBooleanProperty(MajorUnitIsAutoID, BitValues.MajorUnitIsAuto, value);
			}
		}
		#endregion //MajorUnitIsAuto

        #region MajorUnitScale

		/// <summary>
		/// Gets or sets the major unit scale.
		/// </summary>
		/// <value>One of the <see cref="TimeUnit"/> enumeration values. Default value is <see cref="TimeUnit.Months"/></value>
		/// <seealso cref="BaseUnit"/>
		public TimeUnit MajorUnitScale
		{
			get
			{
				return this._majorUnitScale;
			}
			set
			{
				if (value != this._majorUnitScale)
					this.SetEnumProperty(MajorUnitScaleID, ref this._majorUnitScale, value);
			}
		}
		#endregion //MajorUnitScale

        #region MaximumScale

		/// <summary>
		/// Gets or sets the maximum scale.
		/// </summary>
		/// <seealso cref="MaximumScaleIsAuto"/>
		public double MaximumScale
		{
			get
			{
				return this._maximumScale;
			}
			set
			{
				if (value != this._maximumScale)
				{
					VerifyChartTypeIsModifiable();
					this.SetProperty(MaximumScaleID, ref this._maximumScale, value);

					// setting the property explicitly turns off the automatic value
					//
					this.MaximumScaleIsAuto = false;
				}
			}
		}
		#endregion //MaximumScale

        #region MaximumScaleIsAuto

		/// <summary>
		/// Gets or sets if the maximum scale is calculated automatically
		/// </summary>
		/// <remarks>
		/// The default value for this property is true which means that maximum scale for the value axis will be calculated automatically
		/// by the application.
		/// </remarks>
		public bool MaximumScaleIsAuto
		{
			get
			{
				return GetBit(BitValues.MaximumScaleIsAuto);
			}
			set
			{
				SetBooleanProperty(MaximumScaleIsAutoID, BitValues.MaximumScaleIsAuto, value);
			}
		}
		#endregion //MaximumScaleIsAuto

        #region MinimumScale

		/// <summary>
		/// Gets or sets the minimum scale.
		/// </summary>
		/// <seealso cref="MinimumScaleIsAuto"/>
		public double MinimumScale
		{
			get
			{
				return this._minimumScale;
			}
			set
			{
				if (value != this._minimumScale)
				{
					VerifyChartTypeIsModifiable();
					this.SetProperty(MinimumScaleID, ref this._minimumScale, value);

					// setting the property explicitly turns off the automatic value
					//
					this.MinimumScaleIsAuto = false;
				}
			}
		}
		#endregion //MinimumScale

        #region MinimumScaleIsAuto

		/// <summary>
		/// Gets or sets if the minimum scale is calculated automatically
		/// </summary>
		/// <value>
		/// The default value for this property is true which means that minimum scale for the value axis will be calculated automatically
		/// by the application.
		/// </value>
		public bool MinimumScaleIsAuto
		{
			get
			{
				return GetBit(BitValues.MinimumScaleIsAuto);
			}
			set
			{
				SetBooleanProperty(MinimumScaleIsAutoID, BitValues.MinimumScaleIsAuto, value);
			}
		}
		#endregion //MinimumScaleIsAuto

        #region MinorGridLines

		/// <summary>
		/// Represents the minor <see cref="ChartGridLines">GridLines</see>. 
		/// </summary>
		public ChartGridLines MinorGridLines
		{
			get
			{
				return this._minorGridLines;
			}
			set
			{
				ChartGridLines oldVal = this._minorGridLines;

				if (value != oldVal)
				{
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this, GridLineType.Minor);
					}

					if (oldVal != null)
						oldVal.Initialize(null);

					this.SetProperty(MinorGridLinesID, ref this._minorGridLines, value);

				}
			}
		}
		#endregion //MinorGridLines

        #region MinorTickMark

		/// <summary>
		/// Gets or sets a value indicating the minor tick markers types displayed on the axis.
		/// </summary>
		/// <value>
		/// One of the <see cref="TickMark"/> values.
		/// </value>
		public TickMark MinorTickMark
		{
			get
			{
				return this._minorTickMark;
			}
			set
			{
				if (value != this._minorTickMark)
					this.SetEnumProperty(MinorTickMarkID, ref this._minorTickMark, value);
			}
		}
		#endregion //MinorTickMark

        #region MinorUnit

		/// <summary>
		/// Gets or sets the minor unit scale.
		/// </summary>
		/// <seealso cref="MinorUnitIsAuto"/>
		public double MinorUnit
		{
			get
			{
				return this._minorUnit;
			}
			internal set
			{
				if (value != this._minorUnit)
				{
					this.SetProperty(MinorUnitID, ref this._minorUnit, value);
				}
			}
		}
		#endregion //MinorUnit

        #region MinorUnitIsAuto

		/// <summary>
		/// Gets or sets if the automatic minor unit scale is used.
		/// </summary>
		/// <seealso cref="MinorUnit"/>
		public bool MinorUnitIsAuto
		{
			get
			{
				return GetBit(BitValues.MinorUnitIsAuto);
			}
			set
			{
				SetBooleanProperty(MinorUnitIsAutoID, BitValues.MinorUnitIsAuto, value);
			}
		}
		#endregion //MinorUnitIsAuto

        #region MinorUnitScale

		/// <summary>
		/// Gets or sets the minor unit scale.
		/// </summary>
		/// <value>One of the enumeration <see cref="TimeUnit"/> values.</value>
		public TimeUnit MinorUnitScale
		{
			get
			{
				return this._minorUnitScale;
			}
			set
			{
				if (value != this._minorUnitScale)
					this.SetEnumProperty(MinorUnitScaleID, ref this._minorUnitScale, value);
			}
		}
		#endregion //MinorUnitScale

        #region Position

		/// <summary>
		/// Gets or sets the axis position.
		/// </summary>
		/// <value>Gets or sets one of the enumeration <see cref="AxisPosition"/> values.</value>
		public AxisPosition Position
		{
			get
			{
				return this._position;
			}
			set
			{
				if (value != this._position)
					this.SetEnumProperty(PositionID, ref this._position, value);
			}
		}
		#endregion //Position

        #region ReversePlotOrder

		/// <summary>
		/// Gets or sets whether the categories are plotted in reverse order.
		/// </summary>
		public bool ReversePlotOrder
		{
			get
			{
				return GetBit(BitValues.ReversePlotOrder);
			}
			set
			{
				SetBooleanProperty(ReversePlotOrderID, BitValues.ReversePlotOrder, value);
			}
		}
		#endregion //ReversePlotOrder

        #region ScaleType

		/// <summary>
		/// Gets or sets the scale type.
		/// </summary>
		/// <value>
		/// Gets or sets one of the enumeration <see cref="ScaleType"/> values.
		/// </value>
		public ScaleType ScaleType
		{
			get
			{
				return this._scaleType;
			}
			set
			{
				if (value != this._scaleType)
					this.SetEnumProperty(ScaleTypeID, ref this._scaleType, value);
			}
		}
		#endregion //ScaleType

        #region TickLabelPosition

		/// <summary>
		/// Gets or sets a value indicating where the tick-mark labels are placed.
		/// </summary>
		/// <value>One of the <see cref="TickLabelPosition"/> values.</value>
		public TickLabelPosition TickLabelPosition
		{
			get
			{
				return this._tickLabelPosition;
			}
			set
			{
				if (value != this._tickLabelPosition)
					this.SetEnumProperty(TickLabelPositionID, ref this._tickLabelPosition, value);
			}
		}
		#endregion //TickLabelPosition

        #region TickLabels

		/// <summary>
		/// Gets the <see cref="TickLabels"></see> object which represents the attributes for the tick-mark labels. 
		/// </summary>
		public TickLabels TickLabels
		{
			// The TickLabels object is created lazily on first read. ResolveLabelFormat reads the
			// field directly so that it does not create one.
			get
			{
				if (this._tickLabels == null)
					this._tickLabels = new TickLabels(this);

				return this._tickLabels;
			}
		}
		#endregion //TickLabels

        #region TickLabelSpacing

		/// <summary>
		/// Gets or sets the tick-mark label spacing.
		/// </summary>
		/// <value>An integer value from 1 to 31999.</value>
		/// <seealso cref="TickLabelSpacingIsAuto"/>
		public int TickLabelSpacing
		{
			get
			{
				return this._tickLabelSpacing;
			}
			set
			{
				if (value != this._tickLabelSpacing)
				{
					// The range is checked before the chart-type check, so an out-of-range value
					// throws even on a chart that cannot be modified.
					Infragistics.Documents.Core.Utilities.VerifyValueInRange<int>(value, "TickLabelSpacing", 1, 31999);
					VerifyChartTypeIsModifiable();
					this.SetProperty(TickLabelSpacingID, ref this._tickLabelSpacing, value);
					this.TickLabelSpacingIsAuto = false;
				}
			}
		}
		#endregion //TickLabelSpacing

        #region TickLabelSpacingIsAuto

		/// <summary>
		/// Gets or sets a value indicating if caption labels are placed automatically.
		/// </summary>
		/// <value>
		/// The default value for this property is true which means that captions labels are placed automatically.
		/// </value>
		public bool TickLabelSpacingIsAuto
		{
			get
			{
				return GetBit(BitValues.TickLabelSpacingIsAuto);
			}
			set
			{
				SetBooleanProperty(TickLabelSpacingIsAutoID, BitValues.TickLabelSpacingIsAuto, value);
			}
		}
		#endregion //TickLabelSpacingIsAuto

        #region TickLines

		/// <summary>
		/// Gets the <see cref="ChartTickLines"/> object which represents the attributes of the ticmarks on the selected axis.
		/// </summary>
		public ChartTickLines TickLines
		{
			get
			{
				return this._tickLines;
			}
			set
			{
				if (value != this._tickLines)
				{
					if (value != null)
					{
						VerifyOwner(value.Owner, this.Owner);
						value.Initialize(this);
					}

					if (this._tickLines != null)
						this._tickLines.Initialize(null);

					this.SetProperty(TickLinesID, ref this._tickLines, value);

				}
			}
		}
		#endregion //TickLines

        #region TickMarkSpacing

		/// <summary>
		/// Gets or sets a value indicating the space between tickmarks and the axis labels.
		/// </summary>
		/// <value>An integer value from 1 to 31999. Default value is 1</value>
		public int TickMarkSpacing
		{
			get
			{
				return this._tickMarkSpacing;
			}
			set
			{
				if (value != this._tickMarkSpacing)
				{
					this.SetProperty(TickMarkSpacingID, ref this._tickMarkSpacing, value,
						(int v) => {
							Infragistics.Documents.Core.Utilities.VerifyValueInRange<int>(v, "TickMarkSpacing", 1, 31999); 
						});
				}
			}
		}
		#endregion //TickMarkSpacing

        #region Type

		/// <summary>
		/// Gets the type of the axis
		/// </summary>
		public AxisType Type
		{
			get
			{
				return this._type;
			}
		}
        #endregion //Type

        #region Visible

		/// <summary>
		/// Gets or sets a boolean value indicating if this axis should be displayed.
		/// </summary>
		public bool Visible
		{
			get
			{
				return GetBit(BitValues.Visible);
			}
			set
			{
				SetBooleanProperty(VisibleID, BitValues.Visible, value);
			}
		}

		#endregion //Visible

		#endregion //Public Properties

		#region Internal methods

		internal string DebuggerDisplayString 
		{
			get
			{
				Axis axis = this.CrossAxisResolved;
				string axisInfo = axis == null ? "NULL" : String.Format("[{0}, {1}]", axis.Type, axis.AxisGroup);

				return String.Format("[{0}, {1}] ID={2}; CrossAxis={3}"
					, this.Type
					, this.AxisGroup
					, this.AxisID
					, axisInfo);
			}
		}

		/// <summary>
		/// A logarithmic scale clamps the value to at least 1. For example, 0.5 resolves to 1.
		/// </summary>
		internal double MaximumScaleResolved
		{
			get
			{
				double ret = this.MaximumScale;

				if (this._scaleType == ScaleType.Logarithmic)
					ret = Math.Max(ret, 1);

				return ret;
			}
		}

		/// <summary>
		/// The same clamp as the maximum: a logarithmic minimum below 1 resolves to 1.
		/// </summary>
		internal double MinimumScaleResolved
		{
			get
			{
				double ret = this.MinimumScale;

				if (this._scaleType == ScaleType.Logarithmic)
					ret = Math.Max(ret, 1);

				return ret;
			}
		}

		#region SetMinorMajorUnit

		/// <summary>
		/// Sets the major and minor units.
		/// </summary>
		/// <param name="majorUnit">The major unit value.</param>
		/// <param name="minorUnit">The minor unit value.</param>
		/// <exception cref="Exception"><paramref name="majorUnit"/> is less than or equal to the <paramref name="minorUnit"/></exception>
		public void SetMajorMinorUnit(double majorUnit, double minorUnit)
		{
			if (majorUnit <= minorUnit)
				throw new Exception(Utilities.GetString("LE_Axis_MajorMinorUnit"));

			if (majorUnit != this._majorUnit)
			{
				this.SetProperty(MajorUnitID, ref this._majorUnit, majorUnit);
				this.SetBooleanProperty(MajorUnitIsAutoID, BitValues.MajorUnitIsAuto, false);
			}

			if (minorUnit != this._minorUnit)
			{
				this.SetProperty(MinorUnitID, ref this._minorUnit, minorUnit);
				this.SetBooleanProperty(MinorUnitIsAutoID, BitValues.MinorUnitIsAuto, false);
			}

		}

		/// <summary>
		/// A null unit means automatic. A value is stored as given without the major/minor check,
		/// and it clears the matching auto flag.
		/// </summary>
		internal void DeserializeMajorMinorUnit(double? majorUnit, double? minorUnit)
		{
			if (majorUnit != null)
			{
				this.SetProperty(MajorUnitID, ref this._majorUnit, majorUnit.Value);
				this.SetBooleanProperty(MajorUnitIsAutoID, BitValues.MajorUnitIsAuto, false);
			}
			else
				this.SetBooleanProperty(MajorUnitIsAutoID, BitValues.MajorUnitIsAuto, true);


			if (minorUnit != null)
			{
				this.SetProperty(MinorUnitID, ref this._minorUnit, minorUnit.Value);
				this.SetBooleanProperty(MinorUnitIsAutoID, BitValues.MinorUnitIsAuto, false);
			}
			else
				this.SetBooleanProperty(MinorUnitIsAutoID, BitValues.MinorUnitIsAuto, true);

		}

		/// <summary>
		/// Returns null for any unit left on automatic, so only explicit units are written back.
		/// </summary>
		internal void GetMinorMajorUnit(out double? majorUnit, out double? minorUnit)
		{
			majorUnit = null;
			minorUnit = null;

			if (!this.MajorUnitIsAuto)
				majorUnit = this.MajorUnit;

			if (!this.MinorUnitIsAuto)
				minorUnit = this.MinorUnit;

		}
		#endregion //SetMinorMajorUnit

		/// <summary>
		/// Gets all series which is attached to this axis.
		/// </summary>
		/// <returns>Returns the generated list of series.</returns>
		internal List<Series> GetSeries()
		{
			List<Series> retVal = new List<Series>();

			Func<Series, bool> visitor =
				delegate(Series series)
				{
					retVal.Add(series);
					return true;
				};

			this.VisitSeries(visitor);

			return retVal;
		}

		/// <summary>
		/// Get the first series which is attached to this axis.
		/// </summary>
		/// <returns>Returns the first series which is attached to this axis.</returns>
		internal Series GetFirstSeries()
		{
			Series retVal = null;

			Func<Series, bool> visitor =
				delegate(Series series)
				{
					retVal = series;
					return false;
				};

			this.VisitSeries(visitor);

			return retVal;
		}

		/// <summary>
		/// Re-parents the axis and may move it to another group. Its type stays the same.
		/// </summary>
		internal void Initialize(IChartObject owner, AxisGroup group)
		{
			this.Initialize(owner);
			this._axisGroup = group;
		}

		#endregion //Internal methods

		#region Private

		#region ResolveLabelFormat

		/// <summary>
		/// Resolves the formatter for tick labels. An explicit, valid NumberFormat on TickLabels
		/// wins when it is not linked. Otherwise a linked axis takes the format of the first cell
		/// feeding the first series in its group. The fallback is workbook format 0. Returns null
		/// only when the axis has no sheet or workbook.
		/// </summary>
		internal ValueFormatter ResolveLabelFormat()
		{
			Sheet sheet = this.Sheet;
			Workbook workbook = sheet != null ? sheet.Workbook : null;

			if (workbook == null)
				return null;

			// When no TickLabels object was ever created, the label format counts as linked to the
			// source cells.
			bool linked = this._tickLabels != null ? this._tickLabels.NumberFormatLinked : true;
			string formatStr = this._tickLabels != null && !linked ? this._tickLabels.NumberFormat : null;

			ValueFormatter valueformatter = null;

			if (!String.IsNullOrEmpty(formatStr))
				valueformatter = new ValueFormatter(workbook, formatStr, workbook.CultureResolved);

			// An explicit format string that does not parse is dropped, so a linked axis can still
			// fall back to the cell format.
			if (valueformatter != null && !valueformatter.IsValid)
				valueformatter = null;

			if (linked && valueformatter == null)
			{
				Series firstSeries = this.GetFirstSeries();
				SingleTargetFormula source = null;

				if (firstSeries != null)
				{
					// A category axis reads its format from the series XValues, and any other axis
					// type reads it from the series Values.
					if (this._type == AxisType.Category)
					{
						XValues xvalues = firstSeries.XValues;

						if (xvalues != null && xvalues._formula != null)
							source = xvalues._formula;
					}
					else
					{
						SeriesValues values = firstSeries != null ? firstSeries.Values : null;

						if (values != null && values._formula != null)
							source = values._formula;
					}
				}

				if (source != null)
				{
					IWorksheetCellFormat cellFormat = this.GetFirstCellFormat(source);

					if (cellFormat != null)
					{
						valueformatter = new ValueFormatter(workbook, cellFormat.FormatString, workbook.CultureResolved);
					}
				}

			}

			// This also catches a cell format string that proved invalid, so the method never
			// returns an invalid formatter.
			if (valueformatter == null || !valueformatter.IsValid)
				valueformatter = workbook.Formats.GetValueFormatter(0);

			return valueformatter;
		}

		/// <summary>
		/// Evaluates the series formula and reads the resolved format of the top-left cell of the
		/// first region it references. Returns null when the formula yields no reference or no
		/// region.
		/// </summary>
		private IWorksheetCellFormat GetFirstCellFormat(SingleTargetFormula formula)
		{
			Sheet sheet = this.Sheet;

			IWorksheetCellFormat cellFormat = null;

			if (sheet != null && formula != null)
			{
				// The callback only captures the cell format, and its null return value is not
				// used. Only the first argument is examined.
				Func<IList<ExcelCalcValue>, object[]> delegateTestCallBack =
					delegate(IList<ExcelCalcValue> args)
					{
						ExcelCalcValue arg = args.Count > 0 ? args[0] : null;
						object argRef = (arg != null && arg.IsReference) ? arg.ToReference() : null;
						RefBase rb = argRef as RefBase;
						IList<WorksheetRegion> regions = rb != null ? rb.GetRegionGroup() : null;
						WorksheetRegion region = regions != null && regions.Count > 0 ? regions[0] : null;
						WorksheetRow row = region != null ? region.TopRow : null;

						if (row != null)
							cellFormat = row.GetResolvedCellFormat(region.FirstColumn);

						return null;
					};

				// Hidden-cell skipping follows the chart setting, so the cell chosen matches the
				// one the series would plot.
				object[] cellValues = SeriesValuesBase.GetCellValues(formula, sheet,
					WorksheetChart.GetShouldSkipHiddenCells(this), delegateTestCallBack);
			}

			return cellFormat;
		}

		#endregion //ResolveLabelFormat

		private bool GetBit(BitValues val)
		{
			return ((this._bits & val) == val);
		}

		private void SetBit(BitValues bit, bool val)
		{
			if (val)
				this._bits |= bit;
			else
				this._bits &= ~bit;
		}

		/// <summary>
		/// Checks mutability even when the value is unchanged, and raises a change notification
		/// only on an actual change.
		/// </summary>
		private void SetBooleanProperty(int propId, BitValues propBit, bool value)
		{
            this.VerifyIsMutable();

			bool currValue = this.GetBit(propBit);

			if (currValue == value)
				return;

			this.SetBit(propBit, value);
			((IChartObject)this).OnPropertyChanged();
		}

		/// <summary>
		/// Calls the callback for each series in this axis's group, in collection order, and stops
		/// when the callback returns false.
		/// </summary>
		private void VisitSeries(Func<Series, bool> callback)
		{
			List<Series> retVal = new List<Series>();

			WorksheetChart chart = this.Chart;

			if (chart != null)
			{
				foreach (Series series in chart.SeriesCollection)
				{
					bool keepIterating = true;

					if (series.AxisGroup == this.AxisGroup)
						keepIterating = callback(series);

					if (!keepIterating)
						break;
				}
			}
		}

		#endregion //Private

	}
}
