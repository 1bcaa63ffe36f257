/*
 * Holds one point of a color scale: its threshold value, kept in the inherited
 * InternalConditionValue, and an optional fill color. Changes to either are forwarded to the
 * owning ColorScaleConditionalFormat, which raises the notifications. When no color is set,
 * FormatColorResolved supplies a built-in color chosen by the scale type and by which threshold
 * this is. ValidateValueType limits which value types each threshold position accepts.
 */
namespace Infragistics.Documents.Excel.ConditionalFormatting
{




	/// <summary>
	/// A class representing a color scale criterion which is used by the <see cref="ColorScaleConditionalFormat"/> and defines the threshold values for a point along a color gradient and the formatting to be applied on the cell's background.
	/// </summary>
	#region ColorScaleCriterion

	public sealed class ColorScaleCriterion : CriterionBase
	{
		#region Constants

		internal const string FormatColorPropertyName = "FormatColor";

		#endregion // Constants

		#region Member Variables

		/// <summary>
		/// Receives every change notification from this criterion and supplies the workbook and the
		/// color scale type.
		/// </summary>
		private ColorScaleConditionalFormat _owner;
		private ColorScaleCriterionThreshold _threshold;
		private WorkbookColorInfo _formatColor;

		/// <summary>
		/// Shared fallback colors returned by GetDefaultColor, one set for two-color scales and one
		/// for three-color scales.
		/// </summary>
		private static readonly WorkbookColorInfo _defaultColorMin2Color = new WorkbookColorInfo(System.Drawing.Color.FromArgb(255, 255, 113, 40));
		private static readonly WorkbookColorInfo _defaultColorMax2Color = new WorkbookColorInfo(System.Drawing.Color.FromArgb(255, 255, 239, 156));

		private static readonly WorkbookColorInfo _defaultColorMin3Color = new WorkbookColorInfo(System.Drawing.Color.FromArgb(255, 248, 105, 107));
		private static readonly WorkbookColorInfo _defaultColorMid3Color = new WorkbookColorInfo(System.Drawing.Color.FromArgb(255, 255, 235, 132));
		private static readonly WorkbookColorInfo _defaultColorMax3Color = new WorkbookColorInfo(System.Drawing.Color.FromArgb(255, 99, 190, 123));
		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates an instance of the ColorScaleCriterion.
		/// </summary>
		/// <param name="owner"><see cref="ColorScaleConditionalFormat"/> that owns the instance of the ColorScaleCriterion.</param>
		/// <param name="threshold">The <see cref="ColorScaleCriterionThreshold"/> value of the criterion.</param>
		internal ColorScaleCriterion(
			ColorScaleConditionalFormat owner,
			ColorScaleCriterionThreshold threshold)
		{
			this._owner = owner;
			this._threshold = threshold;

			// Default threshold values: the lowest value for the minimum, the 50th percentile for
			// the midpoint, and the highest value for the maximum.
			switch (this._threshold)
			{
				case ColorScaleCriterionThreshold.Minimum:
					this.InternalConditionValue.InitializeValue(FormatConditionValueType.LowestValue);
					break;
				case ColorScaleCriterionThreshold.Midpoint:
					this.InternalConditionValue.InitializeValue(50d, FormatConditionValueType.Percentile);
					break;
				case ColorScaleCriterionThreshold.Maximum:
					this.InternalConditionValue.InitializeValue(FormatConditionValueType.HighestValue);
					break;
			}
		}

		#endregion // Constructor

		#region Properties

		#region Owner

		internal override ThresholdConditionBase Owner
		{
			get { return this._owner; }
		}

		#endregion //Owner

		#region FormatColor

		/// <summary>
		/// WorkbookColorInfo object for the fill of the <see cref="ColorScaleCriterion"/>
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value for this parameter is determined by the type of threshold, the type of color scale, as well as the color theme of the workbook. If this values has not been explicitly set, the string <b>null</b> will be returned.</p>
		/// </remarks>
		public WorkbookColorInfo FormatColor
		{
			get { return this._formatColor; }
			set
			{
				// The owner is notified only when the color actually changes, and only if an owner
				// is attached.
				if (value != this._formatColor)
				{
					this._formatColor = value;

					if (this._owner != null)
						this._owner.OnCriterionPropertyChange(this, FormatColorPropertyName);
				}
			}
		}

		#endregion // FormatColor

		#region FormatColorResolved

		internal WorkbookColorInfo FormatColorResolved
		{
			// An explicit color wins; otherwise the default for this threshold and the owner's
			// scale type is used, which is null for the midpoint of a two-color scale.
			get { return this._formatColor != null ? this._formatColor : this.GetDefaultColor(this.Threshold, this._owner.ColorScaleType); }
		}

		#endregion // FormatColor

		#region Threshold

		/// <summary>
		/// The <see cref="ColorScaleCriterionThreshold"/> value of the criterion.
		/// </summary>
		internal ColorScaleCriterionThreshold Threshold
		{
			get { return this._threshold; }
		}

		#endregion // Threshold

		#endregion // Properties

		#region Methods

		#region Clone

		internal ColorScaleCriterion Clone(ColorScaleConditionalFormat targetOwner, bool keepSourceFormatting)
		{
			// The constructor first applies the threshold defaults, and InitializeFrom then
			// overwrites them with the source's value and color.
			ColorScaleCriterion clone = new ColorScaleCriterion(targetOwner, this._threshold);
			clone.InitializeFrom(this, keepSourceFormatting);
			return clone;
		}

		#endregion //Clone

		#region GetDefaultColor

		private WorkbookColorInfo GetDefaultColor(ColorScaleCriterionThreshold threshold, ColorScaleType type)
		{
			// Stays null for combinations that have no default, such as the midpoint of a
			// two-color scale.
			WorkbookColorInfo returnValue = null;
			switch (type)
			{
				case ColorScaleType.TwoColor:
					switch (threshold)
					{
						case ColorScaleCriterionThreshold.Minimum:
							returnValue = ColorScaleCriterion._defaultColorMin2Color;
							break;
						case ColorScaleCriterionThreshold.Maximum:
							returnValue = ColorScaleCriterion._defaultColorMax2Color;
							break;
					}
					break;
				case ColorScaleType.ThreeColor:
					switch (threshold)
					{
						case ColorScaleCriterionThreshold.Minimum:
							returnValue = ColorScaleCriterion._defaultColorMin3Color;
							break;
						case ColorScaleCriterionThreshold.Midpoint:
							returnValue = ColorScaleCriterion._defaultColorMid3Color;
							break;
						case ColorScaleCriterionThreshold.Maximum:
							returnValue = ColorScaleCriterion._defaultColorMax3Color;
							break;
					}
					break;
			}

			return returnValue;
		}

		#endregion //GetDefaultColor

		#region InitializeFrom

		internal override void InitializeFrom(CriterionBase source, bool keepSourceFormatting)
		{
			base.InitializeFrom(source, keepSourceFormatting);
			ColorScaleCriterion criterionSource = source as ColorScaleCriterion;
			this._threshold = criterionSource._threshold;
			// With keepSourceFormatting the color is converted by Utilities.ToResolved against the
			// source owner's workbook, or null when there is no owner; otherwise the same color
			// object is reused.
			this._formatColor = keepSourceFormatting ? Utilities.ToResolved(criterionSource._formatColor, criterionSource._owner != null ? criterionSource._owner.Workbook : null) : criterionSource._formatColor;
		}

		#endregion //InitializeFrom

		#region OnConditionValuePropertyChanged

		internal override void OnConditionValuePropertyChanged(ConditionValue sender, string propertyName)
		{
			// Forwarded to the owner, which throws if this is the midpoint of a two-color scale.
			this._owner.OnCriterionPropertyChange(this, propertyName);
		}

		#endregion //OnConditionValuePropertyChanged

		#region ValidateValueType

		internal override void ValidateValueType(ConditionValue sender, double value, FormatConditionValueType valueType)
		{
			// HighestValue is accepted only on the maximum and LowestValue only on the minimum;
			// the automatic minimum and maximum types are always rejected, and all other types
			// pass.
			bool isMinimum = Threshold == ColorScaleCriterionThreshold.Minimum;
			bool isMaximum = Threshold == ColorScaleCriterionThreshold.Maximum;

			bool isMidPoint = isMaximum;
			bool isMinPoint = isMinimum;

			bool invalidValueType = false;
			switch (valueType)
			{
				case FormatConditionValueType.HighestValue:
					invalidValueType = !isMidPoint;
					break;
				case FormatConditionValueType.LowestValue:
					invalidValueType = !isMinPoint;
					break;
				case FormatConditionValueType.AutomaticMinimum:
				case FormatConditionValueType.AutomaticMaximum:
					invalidValueType = true;
					break;
			}

			if (invalidValueType)
				throw new System.ArgumentException(Utilities.GetString("LE_InvalidValueType", valueType));
		}

		#endregion //ValidateValueType

		#region ShouldSerialize

		#region ShouldSerializeFormatColor

		internal bool ShouldSerializeFormatColor()
		{
			// A color is written out only when it was set explicitly; defaults are not saved.
			return this._formatColor != null;
		}

		#endregion //ShouldSerializeFormatColor

		internal override bool ShouldSerialize()
		{
			// The criterion is saved when either the base data or an explicit color needs it.
			return base.ShouldSerialize() ||
				this.ShouldSerializeFormatColor();
		}

		#endregion //ShouldSerialize

		#endregion // Methods

		#region Properties


		#region HasCrossSheetReference
		/// <summary>
		/// Checks this criterion's formula against the owner's worksheet;
		/// ColorScaleConditionalFormat combines the results of its criteria.
		/// </summary>
		internal bool HasCrossSheetReference { get { return ConditionBase.HasCrossSheetReferenceHelper(this.Formula, this.Owner.Worksheet); } }
		#endregion // HasCrossSheetReference

		
		#endregion // Properties

		#region Object Overrides

		#region ToString

		public override string ToString()
		{
			// Produces text such as "Minimum: " followed by the value.
			return string.Format("{0}: {1}", this.Threshold, this.Value);
		}

		#endregion //ToString

		#endregion //Object Overrides
	}

	#endregion // ColorScaleCriterion
}
