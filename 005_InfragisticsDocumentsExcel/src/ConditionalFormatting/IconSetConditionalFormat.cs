/*
 * Implements an icon-set conditional format, which gives each qualifying cell one icon from an
 * ordered set according to numeric thresholds. The format owns an IconSetCriterionCollection with
 * one criterion per icon. Changing IconSet rebuilds that collection from GetIcons, and toggling
 * IsReverseOrder swaps the icons among the existing criteria. MeetsCriteria resolves each
 * criterion's threshold, walks the criteria from the last index down, and reports the first one
 * the cell value passes, falling back to index 0. Formula iteration, formula shifting and
 * cross-sheet checks combine the base class's work with the same work on the criteria, while
 * GetIcons and GetIndexOfIcon are static tables linking sets to their icons and icons back to a
 * set and position.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
 using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;
using System.Linq;
using System.Text;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    /// <summary>
    /// Represents an IconSet conditional format.
    /// </summary>
    public sealed class IconSetConditionalFormat : ThresholdConditionBase
    {
        #region Member Variables

        /// <summary>
        /// Names used for property-change notifications; SetIconSetCore raises IconSetPropertyName
        /// when the set is replaced.
        /// </summary>
        internal const string IconSetPropertyName = "IconSet";
        internal const string IconCriteriaPropertyName = "IconCriteria";
        internal const string IsReverseOrderPropertyName = "IsReverseOrder";
        internal const string ShowValuePropertyName = "ShowValue";
        /// <summary>
        /// Same value as the default iconSet argument of the internal constructor.
        /// </summary>
        internal const FormatConditionIconSet DefaultIconSetPropertyValue = FormatConditionIconSet.IconSet3TrafficLights1;

        /// <summary>
        /// Read and written only through IsPercentile and copied by InitializeFrom; MeetsCriteria
        /// does not consult it.
        /// </summary>
        private bool _isPercentile;
        /// <summary>
        /// Records which way the icons currently run; the icons themselves are moved inside
        /// _iconCriteria when this changes.
        /// </summary>
        private bool _isReverseOrder;
        /// <summary>
        /// Copied into the CellIconInfo that MeetsCriteria returns; formats built by the internal
        /// constructor start with true.
        /// </summary>
        private bool _showValue;
        /// <summary>
        /// Stays null for instances made by the private constructor until InitializeFrom copies a
        /// source's criteria, which is why the overrides below test it before use.
        /// </summary>
        private IconSetCriterionCollection _iconCriteria;
        private FormatConditionIconSet _iconSet;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Parameterless form returned by CreateInstance; leaves every flag false and the criteria
        /// null for InitializeFrom to fill.
        /// </summary>
        private IconSetConditionalFormat()
        {
        }

        /// <summary>
        /// Creating the collection runs InitializeCriteria, so a new format already holds one
        /// criterion per icon with evenly spaced percentage thresholds; three icons give 0, 33 and
        /// 66.
        /// </summary>
        internal IconSetConditionalFormat(IList<WorksheetRegion> regions, FormatConditionIconSet iconSet = FormatConditionIconSet.IconSet3TrafficLights1)
            : base(regions, FormatConditionType.IconSets)
        {
            _iconSet = iconSet;
            _showValue = true;
            _iconCriteria = new IconSetCriterionCollection(this, iconSet);
        }

        #endregion // Constructor

        #region Base class overrides

        #region CreateInstance

        /// <summary>
        /// Blank instance whose criteria stay null until InitializeFrom copies them from a source.
        /// </summary>
        internal override ConditionBase CreateInstance()
        {
            return new IconSetConditionalFormat();
        }

        #endregion // CreateInstance

        #region DirtyCachedValues

        /// <summary>
        /// Clears each criterion's cached values through ClearCachedValues; nothing happens while
        /// the criteria are null.
        /// </summary>
        internal override void DirtyCachedValues()
        {
            ClearCachedValues();
        }

        #endregion // DirtyCachedValues

        #region InitializeFrom

        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            // Base state is copied before this class's own fields.
            base.InitializeFrom(source, keepSourceFormatting);

            IconSetConditionalFormat sourceIconSetCF = source as IconSetConditionalFormat;
            // The source must be an IconSetConditionalFormat; the assertion checks this only in
            // debug builds, and a null cast result would fail on the next line.
            Debug.Assert(sourceIconSetCF != null);

            this._iconSet = sourceIconSetCF._iconSet;
            this._isPercentile = sourceIconSetCF._isPercentile;
            this._isReverseOrder = sourceIconSetCF._isReverseOrder;
            this._showValue = sourceIconSetCF._showValue;
            // Clone builds a collection for the source's icon set and then replaces its items with
            // copies of the source's criteria bound to the new collection, so those criteria carry
            // over instead of being reset to defaults. When the source has no criteria, this
            // format keeps the ones it already had.
            if (sourceIconSetCF._iconCriteria != null)
                this._iconCriteria = sourceIconSetCF._iconCriteria.Clone(this, sourceIconSetCF._iconSet);
        }

        #endregion // InitializeFrom

        #region IterateFormulas

        internal override void IterateFormulas(Action<Worksheet, Formula> callback)
        {
            // Base formulas are reported first, then each criterion's formulas in index order.
            base.IterateFormulas(callback);

            if ( _iconCriteria != null )
                this._iconCriteria.IterateFormulas( callback );
        }

        #endregion // IterateFormulas

        #region ShiftFormulasImpl

        internal override void ShiftFormulasImpl( Action<ISupportFormulaShifts, object, string> callback,
            CellShiftOperation shiftOperation, ICellShiftOperationOverride operationOverride )
        {
            // Criterion formulas are shifted before the base class shifts its own.
            if ( _iconCriteria != null )
               ((ISupportFormulaShifts)_iconCriteria).ShiftFormulas( callback, shiftOperation, operationOverride );

            base.ShiftFormulasImpl( callback, shiftOperation, operationOverride );
        }

        #endregion // ShiftFormulasImpl

        #region HasCrossSheetReference

        internal override bool HasCrossSheetReference
        {
            get
            {
                // True as soon as either the base formulas or any criterion formula refers to
                // another sheet; false when the criteria are null and the base finds none.
                if (base.HasCrossSheetReference)
                    return true;

                return _iconCriteria != null && _iconCriteria.HasCrossSheetReference;
            }
        }

        #endregion // HasCrossSheetReference

        #endregion // Base class overrides

        #region Properties

        #region IconCriteria

        /// <summary>
        /// Used to access the icon specific details and threshold for each of the icons that will 
        /// be displayed based on the result of the comparisons and comparison value
        /// </summary>
        public IconSetCriterionCollection IconCriteria
        {
            // No setter: the reference changes only in InitializeFrom, while IconSet changes
            // reinitialise the same collection in place.
            get { return _iconCriteria; }
        }

        #endregion //IconCriteria

        #region IconSet

        /// <summary>
        /// Identifies the icon set to use for the conditional format.
        /// </summary>
        public FormatConditionIconSet IconSet
        {
            get
            {
                return this._iconSet;
            }
            set
            {
                // Assigning the current set does nothing, so existing criteria are not
                // reinitialised.
                if (value != _iconSet)
                {
                    // IconSetNoIcon is refused before any state changes, so a failed assignment
                    // leaves both the set and the criteria as they were.
                    if (value == FormatConditionIconSet.IconSetNoIcon)
                    {
						throw new Exception(Utilities.GetString("LE_IconSetInvalid"));
                    }

                    SetIconSetCore(value, true);
                }
            }
        }

        
        /// <summary>
        /// With initializeCriteria false, only the field changes: the criteria are not rebuilt and
        /// no notification is raised. With true, InitializeCriteria reuses the existing criterion
        /// objects when the icon count is unchanged, or replaces them all with default percentage
        /// thresholds when it differs; going from 3 to 5 icons gives 0, 20, 40, 60 and 80. Only
        /// after that is IconSetPropertyName raised, so listeners see the rebuilt criteria.
        /// </summary>
        private void SetIconSetCore(FormatConditionIconSet value, bool initializeCriteria)
        {
            _iconSet = value;

            if (initializeCriteria)
                this.IconCriteria.InitializeCriteria(value);

            if (initializeCriteria)
                RaisePropertyChangedNotification(IconSetPropertyName);            
        }

        #endregion //IconSet

        #region IsCustom

        /// <summary>
        /// Determines whether one or more of the icons in the IconCriteria collection has a custom icon defined
        /// </summary>
        /// <remarks>
        /// <p class="body">This property can be used to determine whether the IconSet is considered custom as there is no
        /// IconSet specific to it. This function looks at the IconDisplayed for each item in the collection and if a custom icon 
        /// is specified for any of them then this returns true.</p>
        /// </remarks>
        public bool IsCustom
        {
            get
            {
                // The collection returns true at the first criterion whose IsCustom is set, and
                // false for an empty collection.
                return this.IconCriteria.HasCustomIcon;
            }
        }

        #endregion //IsCustom

        #region IsPercentile

        /// <summary>
        /// Gets or sets a value representing whether the thresholds are based on percentile based values relative to the cell values when the rule is defined.
        /// </summary>
        internal bool IsPercentile
        {
            get { return _isPercentile; }
            set { _isPercentile = value; }
        }

        #endregion //IsPercentile

        #region IsReverseOrder

        /// <summary>
        /// Gets or sets whether the icons are displayed in the reverse order in the cell.
        /// </summary>
        public bool IsReverseOrder
        {
            get
            {
                return this._isReverseOrder;
            }
            set
            {
                // Setting the current value is ignored, so repeated assignments do not flip the
                // icons back and forth.
                if (value != this._isReverseOrder)
                {
                    // Only the icons move; thresholds and comparisons stay at their positions.
                    // With three icons, the icon formerly shown for the highest band is now shown
                    // for the lowest. The workbook is notified by the collection, not by this
                    // setter.
                    this.IconCriteria.ReverseOrderOfIcons();
                    this._isReverseOrder = value;
                }
            }
        }

        #endregion //IsReverseOrder

        #region ShowValue

        /// <summary>
        /// Gets or sets a value indicating if the cell values should be displayed along with the icons.
        /// </summary>
        public bool ShowValue
        {
            get
            {
                return this._showValue;
            }
            set
            {
                // Only stored; it reaches cells through the CellIconInfo that MeetsCriteria
                // builds.
                if (value != this._showValue)
                {
                    this._showValue = value;
                }
            }
        }

        #endregion //ShowValue

        #endregion //Properties

        #region Methods

        #region Private/Internal Methods

        #region ClearCachedValues

        private void ClearCachedValues()
        {
            if (this._iconCriteria != null)
                this._iconCriteria.ClearCachedValues();
        }

        #endregion //ClearCachedValues

        #region GetIcons

        /// <summary>
        /// Returns a list of <see cref="FormatConditionIcon"/>s that are used for the specified <see cref="FormatConditionIconSet"/>.
        /// </summary>
        internal static FormatConditionIcon[] GetIcons(FormatConditionIconSet iconSet, bool reverse = false)
        {
            // Index 0 holds the icon that MeetsCriteria gives to the lowest band and the last
            // index the highest; IconSet3Arrows, for example, runs red down, yellow side, green
            // up.
            FormatConditionIcon[] icons = null;

            switch (iconSet)
            {
                case FormatConditionIconSet.IconSet3Arrows:
                    icons = new FormatConditionIcon[3] { FormatConditionIcon.RedDownArrow, FormatConditionIcon.YellowSideArrow, FormatConditionIcon.GreenUpArrow };
                    break;
                case FormatConditionIconSet.IconSet3ArrowsGray:
                    icons = new FormatConditionIcon[3] { FormatConditionIcon.GrayDownArrow, FormatConditionIcon.GraySideArrow, FormatConditionIcon.GrayUpArrow };
                    break;
                case FormatConditionIconSet.IconSet3Flags:
                    icons = new FormatConditionIcon[3] { FormatConditionIcon.RedFlag, FormatConditionIcon.YellowFlag, FormatConditionIcon.GreenFlag };
                    break;
                case FormatConditionIconSet.IconSet3TrafficLights1:
                    icons = new FormatConditionIcon[3] { FormatConditionIcon.RedCircleWithBorder, FormatConditionIcon.YellowCircle, FormatConditionIcon.GreenCircle };
                    break;
                case FormatConditionIconSet.IconSet3TrafficLights2:
                    icons = new FormatConditionIcon[3] { FormatConditionIcon.RedTrafficLight, FormatConditionIcon.YellowTrafficLight, FormatConditionIcon.GreenTrafficLight };
                    break;
                case FormatConditionIconSet.IconSet3Signs:
                    icons = new FormatConditionIcon[3] { FormatConditionIcon.RedDiamond, FormatConditionIcon.YellowTriangle, FormatConditionIcon.GreenCircle };
                    break;
                case FormatConditionIconSet.IconSet3Symbols:
                    icons = new FormatConditionIcon[3] { FormatConditionIcon.RedCrossSymbol, FormatConditionIcon.YellowExclamationSymbol, FormatConditionIcon.GreenCheckSymbol };
                    break;
                case FormatConditionIconSet.IconSet3Symbols2:
                    icons = new FormatConditionIcon[3] { FormatConditionIcon.RedCross, FormatConditionIcon.YellowExclamation, FormatConditionIcon.GreenCheck };
                    break;
                case FormatConditionIconSet.IconSet4Arrows:
                    icons = new FormatConditionIcon[4] { FormatConditionIcon.RedDownArrow, FormatConditionIcon.YellowDownInclineArrow, FormatConditionIcon.YellowUpInclineArrow, FormatConditionIcon.GreenUpArrow };
                    break;
                case FormatConditionIconSet.IconSet4ArrowsGray:
                    icons = new FormatConditionIcon[4] { FormatConditionIcon.GrayDownArrow, FormatConditionIcon.GrayDownInclineArrow, FormatConditionIcon.GrayUpInclineArrow, FormatConditionIcon.GrayUpArrow };
                    break;
                case FormatConditionIconSet.IconSet4RedToBlack:
                    icons = new FormatConditionIcon[4] { FormatConditionIcon.BlackCircle, FormatConditionIcon.GrayCircle, FormatConditionIcon.PinkCircle, FormatConditionIcon.RedCircle };
                    break;
                case FormatConditionIconSet.IconSet4Rating:
                    icons = new FormatConditionIcon[4] { FormatConditionIcon.OneBar, FormatConditionIcon.TwoBars, FormatConditionIcon.ThreeBars, FormatConditionIcon.FourBars };
                    break;
                case FormatConditionIconSet.IconSet4TrafficLights:
                    icons = new FormatConditionIcon[4] { FormatConditionIcon.BlackCircleWithBorder, FormatConditionIcon.RedCircleWithBorder, FormatConditionIcon.YellowCircle, FormatConditionIcon.GreenCircle };
                    break;
                case FormatConditionIconSet.IconSet5Arrows:
                    icons = new FormatConditionIcon[5] { FormatConditionIcon.RedDownArrow, FormatConditionIcon.YellowDownInclineArrow, FormatConditionIcon.YellowSideArrow, FormatConditionIcon.YellowUpInclineArrow, FormatConditionIcon.GreenUpArrow };
                    break;
                case FormatConditionIconSet.IconSet5ArrowsGray:
                    icons = new FormatConditionIcon[5] { FormatConditionIcon.GrayDownArrow, FormatConditionIcon.GrayDownInclineArrow, FormatConditionIcon.GraySideArrow, FormatConditionIcon.GrayUpInclineArrow, FormatConditionIcon.GrayUpArrow };
                    break;
                case FormatConditionIconSet.IconSet5Rating:
                    icons = new FormatConditionIcon[5] { FormatConditionIcon.ZeroBars, FormatConditionIcon.OneBar, FormatConditionIcon.TwoBars, FormatConditionIcon.ThreeBars, FormatConditionIcon.FourBars };
                    break;
                case FormatConditionIconSet.IconSet5Quarters:
                    icons = new FormatConditionIcon[5] { FormatConditionIcon.WhiteCircleAllWhiteQuarters, FormatConditionIcon.CircleWithThreeWhiteQuarters, FormatConditionIcon.CircleWithTwoWhiteQuarters, FormatConditionIcon.CircleWithOneWhiteQuarter, FormatConditionIcon.BlackCircle };
                    break;
                case FormatConditionIconSet.IconSet3Stars:
                    icons = new FormatConditionIcon[3] { FormatConditionIcon.SilverStar, FormatConditionIcon.HalfGoldStar, FormatConditionIcon.GoldStar };
                    break;
                case FormatConditionIconSet.IconSet3Triangles:
                    icons = new FormatConditionIcon[3] { FormatConditionIcon.RedDownTriangle, FormatConditionIcon.YellowDash, FormatConditionIcon.GreenUpTriangle };
                    break;
                case FormatConditionIconSet.IconSet5Boxes:
                    icons = new FormatConditionIcon[5] { FormatConditionIcon.ZeroFilledBoxes, FormatConditionIcon.OneFilledBox, FormatConditionIcon.TwoFilledBoxes, FormatConditionIcon.ThreeFilledBoxes, FormatConditionIcon.FourFilledBoxes };
                    break;
                // IconSetNoIcon yields the single NoCellIcon entry, unlike the three-, four- or
                // five-icon sets above.
                case FormatConditionIconSet.IconSetNoIcon:
                    icons = new FormatConditionIcon[] { FormatConditionIcon.NoCellIcon };
                    break;
                // An unrecognised set gives an empty array, so InitializeCriteria creates no
                // criteria and MeetsCriteria then returns NoMatch.
                default:
                    icons = new FormatConditionIcon[0];
                    break;
            }

            // Each call builds a fresh array, and Reverse builds another, so callers can modify
            // the result without affecting later calls.
            if (!reverse)
                return icons;

            return Reverse(icons);
        }

        /// <summary>
        /// Element i moves to Length - 1 - i in a new array: [A, B, C] becomes [C, B, A], and an
        /// empty input gives an empty output.
        /// </summary>
        private static FormatConditionIcon[] Reverse(FormatConditionIcon[] values)
        {
            FormatConditionIcon[] array = new FormatConditionIcon[values.Length];

            for (int i = 0; i < values.Length; i++)
            {
                int newIndex = values.Length - i - 1;
                array[newIndex] = values[i];
            }

            return array;
        }

        #endregion // GetIcons

        #region GetIndexOfIcon

        /// <summary>
        /// Returns the icon's position in iconSet. If the icon is not there, iconSet is switched
        /// through the ref parameter to the set the table below assigns to the icon, and the lookup
        /// is repeated. NoCellIcon always gives -1.
        /// </summary>
        internal static int GetIndexOfIcon(FormatConditionIcon icon, ref FormatConditionIconSet iconSet)
        {
            if (FormatConditionIcon.NoCellIcon == icon)
                return -1;

            // First looks only in the set the caller passed.
            FormatConditionIcon[] icons = IconSetConditionalFormat.GetIcons(iconSet);
            for (int i = 0; i < icons.Length; i++)
            {
                if (icon == icons[i])
                    return i;
            }

			// Kept so that an icon whose home set has just been searched, or that has no home set,
			// ends with -1 instead of recursing again.
			FormatConditionIconSet originalIconSet = iconSet;
            // Each icon maps to exactly one home set; icons that appear in several sets, such as
            // RedDownArrow or GreenCircle, map to IconSet3Arrows and IconSet3TrafficLights1
            // respectively.
            switch (icon)
            {
                case FormatConditionIcon.BlackCircle:
                    iconSet = FormatConditionIconSet.IconSet5Quarters;
                    break;
                case FormatConditionIcon.BlackCircleWithBorder:
                    iconSet = FormatConditionIconSet.IconSet4TrafficLights;
                    break;
                case FormatConditionIcon.CircleWithOneWhiteQuarter:
                    iconSet = FormatConditionIconSet.IconSet5Quarters;
                    break;
                case FormatConditionIcon.CircleWithThreeWhiteQuarters:
                    iconSet = FormatConditionIconSet.IconSet5Quarters;
                    break;
                case FormatConditionIcon.CircleWithTwoWhiteQuarters:
                    iconSet = FormatConditionIconSet.IconSet5Quarters;
                    break;
                case FormatConditionIcon.FourBars:
                    iconSet = FormatConditionIconSet.IconSet4Rating;
                    break;
                case FormatConditionIcon.FourFilledBoxes:
                    iconSet = FormatConditionIconSet.IconSet5Boxes;
                    break;
                case FormatConditionIcon.GoldStar:
                    iconSet = FormatConditionIconSet.IconSet3Stars;
                    break;
                case FormatConditionIcon.GrayCircle:
                    iconSet = FormatConditionIconSet.IconSet4RedToBlack;
                    break;
                case FormatConditionIcon.GrayDownArrow:
                    iconSet = FormatConditionIconSet.IconSet3ArrowsGray;
                    break;
                case FormatConditionIcon.GrayDownInclineArrow:
                    iconSet = FormatConditionIconSet.IconSet4ArrowsGray;
                    break;
                case FormatConditionIcon.GraySideArrow:
                    iconSet = FormatConditionIconSet.IconSet3ArrowsGray;
                    break;
                case FormatConditionIcon.GrayUpArrow:
                    iconSet = FormatConditionIconSet.IconSet3ArrowsGray;
                    break;
                case FormatConditionIcon.GrayUpInclineArrow:
                    iconSet = FormatConditionIconSet.IconSet4ArrowsGray;
                    break;
                case FormatConditionIcon.GreenCheck:
                    iconSet = FormatConditionIconSet.IconSet3Symbols2;
                    break;
                case FormatConditionIcon.GreenCheckSymbol:
                    iconSet = FormatConditionIconSet.IconSet3Symbols;
                    break;
                case FormatConditionIcon.GreenCircle:
                    iconSet = FormatConditionIconSet.IconSet3TrafficLights1;
                    break;
                case FormatConditionIcon.GreenFlag:
                    iconSet = FormatConditionIconSet.IconSet3Flags;
                    break;
                case FormatConditionIcon.GreenTrafficLight:
                    iconSet = FormatConditionIconSet.IconSet3TrafficLights2;
                    break;
                case FormatConditionIcon.GreenUpArrow:
                    iconSet = FormatConditionIconSet.IconSet3Arrows;
                    break;
                case FormatConditionIcon.GreenUpTriangle:
                    iconSet = FormatConditionIconSet.IconSet3Triangles;
                    break;
                case FormatConditionIcon.HalfGoldStar:
                    iconSet = FormatConditionIconSet.IconSet3Stars;
                    break;
                case FormatConditionIcon.OneBar:
                    iconSet = FormatConditionIconSet.IconSet4Rating;
                    break;
                case FormatConditionIcon.OneFilledBox:
                    iconSet = FormatConditionIconSet.IconSet5Boxes;
                    break;
                case FormatConditionIcon.PinkCircle:
                    iconSet = FormatConditionIconSet.IconSet4RedToBlack;
                    break;
                case FormatConditionIcon.RedCircle:
                    iconSet = FormatConditionIconSet.IconSet4RedToBlack;
                    break;
                case FormatConditionIcon.RedCircleWithBorder:
                    iconSet = FormatConditionIconSet.IconSet3TrafficLights1;
                    break;
                case FormatConditionIcon.RedCross:
                    iconSet = FormatConditionIconSet.IconSet3Symbols2;
                    break;
                case FormatConditionIcon.RedCrossSymbol:
                    iconSet = FormatConditionIconSet.IconSet3Symbols;
                    break;
                case FormatConditionIcon.RedDiamond:
                    iconSet = FormatConditionIconSet.IconSet3Signs;
                    break;
                case FormatConditionIcon.RedDownArrow:
                    iconSet = FormatConditionIconSet.IconSet3Arrows;
                    break;
                case FormatConditionIcon.RedDownTriangle:
                    iconSet = FormatConditionIconSet.IconSet3Triangles;
                    break;
                case FormatConditionIcon.RedFlag:
                    iconSet = FormatConditionIconSet.IconSet3Flags;
                    break;
                case FormatConditionIcon.RedTrafficLight:
                    iconSet = FormatConditionIconSet.IconSet3TrafficLights2;
                    break;
                case FormatConditionIcon.SilverStar:
                    iconSet = FormatConditionIconSet.IconSet3Stars;
                    break;
                case FormatConditionIcon.ThreeBars:
                    iconSet = FormatConditionIconSet.IconSet4Rating;
                    break;
                case FormatConditionIcon.ThreeFilledBoxes:
                    iconSet = FormatConditionIconSet.IconSet5Boxes;
                    break;
                case FormatConditionIcon.TwoBars:
                    iconSet = FormatConditionIconSet.IconSet4Rating;
                    break;
                case FormatConditionIcon.TwoFilledBoxes:
                    iconSet = FormatConditionIconSet.IconSet5Boxes;
                    break;
                case FormatConditionIcon.WhiteCircleAllWhiteQuarters:
                    iconSet = FormatConditionIconSet.IconSet5Quarters;
                    break;
                case FormatConditionIcon.YellowCircle:
                    iconSet = FormatConditionIconSet.IconSet3TrafficLights1;
                    break;
                case FormatConditionIcon.YellowDash:
                    iconSet = FormatConditionIconSet.IconSet3Triangles;
                    break;
                case FormatConditionIcon.YellowDownInclineArrow:
                    iconSet = FormatConditionIconSet.IconSet4Arrows;
                    break;
                case FormatConditionIcon.YellowExclamation:
                    iconSet = FormatConditionIconSet.IconSet3Symbols2;
                    break;
                case FormatConditionIcon.YellowExclamationSymbol:
                    iconSet = FormatConditionIconSet.IconSet3Symbols;
                    break;
                case FormatConditionIcon.YellowFlag:
                    iconSet = FormatConditionIconSet.IconSet3Flags;
                    break;
                case FormatConditionIcon.YellowSideArrow:
                    iconSet = FormatConditionIconSet.IconSet3Arrows;
                    break;
                case FormatConditionIcon.YellowTrafficLight:
                    iconSet = FormatConditionIconSet.IconSet3TrafficLights2;
                    break;
                case FormatConditionIcon.YellowTriangle:
                    iconSet = FormatConditionIconSet.IconSet3Signs;
                    break;
                case FormatConditionIcon.YellowUpInclineArrow:
                    iconSet = FormatConditionIconSet.IconSet4Arrows;
                    break;
                case FormatConditionIcon.ZeroBars:
                    iconSet = FormatConditionIconSet.IconSet5Rating;
                    break;
                case FormatConditionIcon.ZeroFilledBoxes:
                    iconSet = FormatConditionIconSet.IconSet5Boxes;
                    break;
                // Icons not listed leave iconSet unchanged, so the check below returns -1.
                default:
                    break;
            }
            
            // Gives -1 with the caller's iconSet unchanged. Otherwise, at most one further call
            // happens, because that call either finds the icon or maps to the same set again.
            // Example: GrayCircle looked up in IconSet3Arrows is not found, iconSet becomes
            // IconSet4RedToBlack, and the recursive call returns 1.
            if (originalIconSet == iconSet)
				return -1;

            return IconSetConditionalFormat.GetIndexOfIcon(icon, ref iconSet);
        }

        #endregion // GetIndexOfIcon

        #region OnCriterionPropertyChanged

        /// <summary>
        /// Builds an indexed path so listeners can tell which criterion changed: a property named P
        /// on the criterion at index 2 is reported as IconCriteria[2].P.
        /// </summary>
        internal void OnCriterionPropertyChanged(IconCriterion sender, string propertyName)
        {
            Workbook workbook = this.Workbook;
            // Nothing is raised when there is no workbook or while it is loading.
            if (workbook != null && !workbook.IsLoading)
            {
                string propName = string.Format("IconCriteria[{0}].{1}", sender.Index, propertyName);

                RaisePropertyChangedNotification(propName);
            }
        }

        #endregion //OnCriterionPropertyChanged

        #region MeetsCriteria

        /// <summary>
        /// Picks the icon for one cell by testing the resolved thresholds from the highest band
        /// downward.
        /// </summary>
        internal override ConditionMatchResult MeetsCriteria(object cellValue, int rowIndex, int columnIndex, RefBase cellRef)
        {
            int iconCount = this.IconCriteria.Count;
            // No criteria, or a cell that ShouldProcessCell excludes, means no icon.
            if (iconCount == 0 || !this.ShouldProcessCell(cellRef))
                return ConditionMatchResult.NoMatch;

            double cellValueDbl = ConditionBase.GetCellValueForComparison(this.Workbook, cellValue, cellRef, null);

            // A NaN from GetCellValueForComparison means there is no number to compare, so no icon
            // is given.
            if (double.IsNaN(cellValueDbl))
                return ConditionMatchResult.NoMatch;

            // Thresholds are resolved once per call into these arrays before any comparison runs.
            double[] cachedAllValues = new double[iconCount];
            IconCriterion[] cachedCriteria = new IconCriterion[iconCount];

            int criteriaIndex = 0;
            foreach (IconCriterion criterion in this.IconCriteria)
            {
                cachedCriteria[criteriaIndex] = criterion;
				// The threshold for index 0 never decides anything, because the loop below accepts
				// index 0 unconditionally, so it is set to 0 without being resolved.
				if (criteriaIndex == 0)
				{
					cachedAllValues[0] = 0;
				}
				else
					cachedAllValues[criteriaIndex] = this.GetResolvedConditionValue(rowIndex, columnIndex, criterion.InternalConditionValue, cellRef);

                ++criteriaIndex;
			}

            // Walks from the highest band down, and the first criterion whose threshold is met
            // wins. With thresholds resolving to 0, 10 and 20 and GreaterEqual comparisons, 15
            // fails 20 and passes 10, giving index 1; 20 gives index 2; 5 falls through to index
            // 0.
            for (int i = iconCount - 1; i >= 0; i--)
            {
                IconCriterion criteria = cachedCriteria[i];
                double icCriteriaValue = cachedAllValues[i];
                bool match;
                // Any comparison other than GreaterEqual is treated as strictly greater, so with
                // that comparison a value of exactly 10 drops to the band below a threshold of 10.
                if (criteria.Comparison == ThresholdComparison.GreaterEqual)
                    match = cellValueDbl >= icCriteriaValue;
                else
                    match = cellValueDbl > icCriteriaValue;

                // The i == 0 test guarantees that any numeric value reaching the loop receives the
                // lowest icon at minimum.
                if (match || i == 0)
                    return new ConditionMatchResult(new CellIconInfo(criteria.IconSet, criteria.Icon, criteria.IndexInIconSet, this.ShowValue));
            }

            return ConditionMatchResult.NoMatch;
        }

        #endregion // MeetsCriteria

        #endregion // Private/Internal Methods

        #endregion // Methods
    }
}
