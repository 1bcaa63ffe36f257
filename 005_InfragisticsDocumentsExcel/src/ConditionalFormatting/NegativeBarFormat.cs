using System;
using System.Diagnostics.CodeAnalysis;



using Infragistics.Documents.Excel.Serialization;


namespace Infragistics.Documents.Excel.ConditionalFormatting
{
    #region NegativeBarFormat Class

    /// <summary>
    /// Represents the formatting of the bars drawn for negative values by a <see cref="DataBarConditionalFormat"/>.
    /// </summary>
    public class NegativeBarFormat
    {
        #region Constants

        internal const string BarColorPropertyName = "BarColor";
        internal const string BorderColorPropertyName = "BarBorderColor";
        internal const string BarColorTypePropertyName = "BarColorType";
        internal const string BorderColorTypePropertyName = "BarBorderColorType";

        internal const DataBarNegativeBarColorType DefaultBarColorTypeValue = DataBarNegativeBarColorType.Color;
        internal const DataBarNegativeBarColorType DefaultBorderColorTypeValue = DataBarNegativeBarColorType.SameAsPositive;

        #endregion //Constants

        #region Member Variables

        /// <summary>
        /// The default negative bar fill is the color built from 0xFF, 0x00, 0x00.
        /// </summary>
        private static readonly WorkbookColorInfo _defaultBarColor = new WorkbookColorInfo(Utilities.ColorFromArgb(0xFF, 0x00, 0x00));

        private DataBarConditionalFormat _owner;
        private Action<string> _propChangeCallback;
        private DataBarNegativeBarColorType _barBorderColorType;
        private DataBarNegativeBarColorType _barColorType;
        private WorkbookColorInfo _barBorderColor;
        private WorkbookColorInfo _barColor;

        #endregion //Member Variables

        #region Constructor

        /// <summary>
        /// These defaults must match the check in ShouldSerialize; otherwise a new format would be
        /// written out as non-default.
        /// </summary>
        internal NegativeBarFormat(DataBarConditionalFormat dataBar, Action<string> propChangeCallback)
        {
            _owner = dataBar;
            _propChangeCallback = propChangeCallback;

            _barColorType = DataBarNegativeBarColorType.Color;
            _barBorderColorType = DataBarNegativeBarColorType.SameAsPositive;
        }

        #endregion //Constructor

        #region Properties

        #region Public Properties

        #region BarBorderColorType

        /// <summary>
        /// Gets and sets how the border color of the negative data bar should be colored.
        /// </summary>
        public DataBarNegativeBarColorType BarBorderColorType
        {
            get { return _barBorderColorType; }
            // These setters call the property-change callback so the owner is notified.
            set
            {
                if (value != _barBorderColorType)
                {
                    _barBorderColorType = value;
                    this.RaisePropertyChangedNotification(BorderColorTypePropertyName);
                }
            }
        }

        #endregion //BarBorderColorType

        #region BarColorType

        /// <summary>
        /// Gets and sets how the fill color of the negative data bar should be colored.
        /// </summary>
        public DataBarNegativeBarColorType BarColorType
        {
            get { return _barColorType; }
            set
            {
                if (value != _barColorType)
                {
                    _barColorType = value;
                    this.RaisePropertyChangedNotification(BarColorTypePropertyName);
                }
            }
        }

        #endregion //BarColorType

        #region BarBorderColor

        /// <summary>
        /// Gets and sets the specific border color for the negative value bar
        /// </summary>
        public WorkbookColorInfo BarBorderColor
        {
            get
            {
                return _barBorderColor;
            }
            set
            {
                if (value != _barBorderColor)
                {
                    _barBorderColor = value;
                    this.RaisePropertyChangedNotification(BorderColorPropertyName);
                }
            }
        }

        #endregion //BarBorderColor

        #region BarBorderColorResolved

        /// <summary>
        /// Gets the resolved border color for the negative value bar.
        /// </summary>
        internal WorkbookColorInfo BarBorderColorResolved
        {
            get
            {
                WorkbookColorInfo resolvedColor = null;

                switch (this.BarBorderColorType)
                {
                    // SameAsPositive takes the owner data bar's resolved border color, so this
                    // changes whenever the owner's color changes.
                    case DataBarNegativeBarColorType.SameAsPositive:
                        resolvedColor = _owner.BarBorderColorResolved;
                        break;

                    default:
                        // With any other type, the specific color is used. If it is null, the data
                        // bar default border color is used.
                        resolvedColor = _barBorderColor != null ? _barBorderColor : DataBarConditionalFormat.DefaultBarBorderColor;
                        break;
                }

                return resolvedColor;
            }
        }

        #endregion //BarBorderColorResolved

        #region BarColor

        /// <summary>
        /// Gets and sets the specific fill color for the negative value bar
        /// </summary>
        public WorkbookColorInfo BarColor
        {
            get
            {
                return _barColor;
            }
            set
            {
                if (value != _barColor)
                {
                    _barColor = value;
                    this.RaisePropertyChangedNotification(BarColorPropertyName);
                }
            }
        }

        #endregion //BarColor

        #region BarColorResolved

        /// <summary>
        /// Gets the resolved fill color for the negative value bar.
        /// </summary>
        internal WorkbookColorInfo BarColorResolved
        {
            get
            {
                WorkbookColorInfo resolvedColor = null;

                switch (this.BarColorType)
                {
                    case DataBarNegativeBarColorType.SameAsPositive:
                        resolvedColor = _owner.BarColorResolved;
                        break;

                    default:
                        // A null specific fill falls back to the shared default negative bar
                        // color.
                        resolvedColor = _barColor != null ? _barColor : DefaultBarColor;
                        break;
                }

                return resolvedColor;
            }
        }

        #endregion //BarColorResolved

        #region DefaultBarColor

        internal static WorkbookColorInfo DefaultBarColor
        {
            get { return _defaultBarColor; }
        }

        #endregion // DefaultBarColor

        #endregion //Public Properties

        #endregion //Properties

        #region Methods

        #region Internal Methods

        #region Clone

        /// <summary>
        /// Clones this NegativeBarFormat instance. Creates a new NegativeBarFormat instance, copies the current state of the NegativeBarFormat object to it and returns it.
        /// </summary>
        internal NegativeBarFormat Clone(DataBarConditionalFormat targetOwner, bool keepSourceFormatting)
        {
            // The clone reports property changes to the target owner, not to this instance's
            // owner.
            NegativeBarFormat nbFormat = new NegativeBarFormat(targetOwner, new Action<string>(targetOwner.OnNegativeBarFormatPropertyChanged));

            // If keepSourceFormatting param is true resolve any WorkbookColorInfos before assigning 
            // them to the new CF.
            // 
            nbFormat._barBorderColor = keepSourceFormatting ? Utilities.ToResolved(_barBorderColor, _owner.Workbook) : this._barBorderColor;
            nbFormat._barBorderColorType = this._barBorderColorType;

            nbFormat._barColor = keepSourceFormatting ? Utilities.ToResolved(_barColor, _owner.Workbook) : this._barColor;
            nbFormat._barColorType = this._barColorType;

            return nbFormat;
        }
        #endregion // Clone

        #region RaisePropertyChangedNotification

        private void RaisePropertyChangedNotification(string propName)
        {
            if (_propChangeCallback != null)
                _propChangeCallback(propName);
        }

        #endregion //RaisePropertyChangedNotification

        #region ShouldSerialize

        /// <summary>
        /// Returns false only when all four settings are still at their constructor defaults, so an
        /// unchanged format is left out of the file.
        /// </summary>
        internal bool ShouldSerialize()
        {
            bool hasDefaultValues =
                _barColorType == DataBarNegativeBarColorType.Color &&
                _barBorderColorType == DataBarNegativeBarColorType.SameAsPositive &&
                this._barColor == null &&
                this._barBorderColor == null;

            return true == hasDefaultValues ? false : true;
        }

        #endregion // ShouldSerialize

        #endregion //Internal Methods

        #endregion //Methods
    }

    #endregion //NegativeBarFormat Class
}
