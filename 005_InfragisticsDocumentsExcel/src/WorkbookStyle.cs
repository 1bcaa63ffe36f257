using System;
using System.Diagnostics;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Abstract base class for a <see cref="WorkbookStyle"/>.
    /// </summary>
    public abstract class WorkbookStyle
    {
        #region Constructors

        /// <summary>
        /// The style always ends up owning a WorksheetCellFormatData. A data object is used as is,
        /// and a proxy contributes its element. Any other implementation has its settings copied
        /// onto a copy of the workbook's default element.
        /// </summary>
        internal WorkbookStyle(Workbook workbook, IWorksheetCellFormat styleFormat)
        {
            _workbook = workbook;

            WorksheetCellFormatData facade = styleFormat as WorksheetCellFormatData;
            if (facade == null)
            {
                WorksheetCellFormatProxy proxy = styleFormat as WorksheetCellFormatProxy;

                if (proxy != null)
                {
                    facade = proxy.Element;
                }
                else
                {
                    facade = workbook.CellFormats.DefaultElement.CloneInternal(workbook, false);
                    facade.SetFormatting(styleFormat);
                }
            }

            // A format that is already referenced, or that belongs to another workbook, is cloned
            // into this workbook. This way, editing the style cannot change another owner's
            // format.
            if (facade.ReferenceCount != 0 || _workbook != facade.Workbook)
                facade = facade.CloneInternal(workbook, false);

            _styleFormat = facade;
            _styleFormat.Type = WorksheetCellFormatType.StyleFormat;
            // The callback is how border changes on the style reach the worksheets' rows.
            _styleFormat.ValueChangeCallback = this.OnCellFormatValueChanged;
        }

        /// <summary>
        /// Adds a reference to the style format only while the style is in the collection. It must
        /// be paired with OnRemovedFromCollection.
        /// </summary>
        internal void OnAddedToCollection()
        {
            _styleFormat.IncrementReferenceCount();
        }

        /// <summary>
        /// Reacts only when the change involves border formatting. For the normal style, the top
        /// and bottom border thickness together set the default row flags on every worksheet. Any
        /// thick border sets both flags, and otherwise any medium border sets only the bottom flag.
        /// For example, a thin top with a medium bottom gives top false and bottom true.
        /// </summary>
        internal virtual void OnCellFormatValueChanged(WorksheetCellFormatOptions associatedStyleOption)
        {
            Workbook wb = this.Workbook;
            if (wb != null && (associatedStyleOption & WorksheetCellFormatOptions.ApplyBorderFormatting) != 0)
            {
                if (this.IsNormalStyle)
                {
                    bool hasThickTop;
                    bool hasThickBottom;

                    BorderThickness top = Utilities.GetThickness(this.StyleFormat.TopBorderStyle);
                    BorderThickness bottom = Utilities.GetThickness(this.StyleFormat.BottomBorderStyle);
                    if (top == BorderThickness.Thick || bottom == BorderThickness.Thick)
                    {
                        hasThickTop = true; 
                        hasThickBottom = true; 
                    }
                    else if (top == BorderThickness.Medium || bottom == BorderThickness.Medium)
                    {
                        hasThickTop = false; 
                        hasThickBottom = true; 
                    }
                    else
                    {
                        hasThickTop = false; 
                        hasThickBottom = false; 
                    }

                    foreach (Worksheet sheet in wb.Worksheets)
                    {
                        sheet.DefaultRowHasThickTop = hasThickTop;
                        sheet.DefaultRowHasThickBottom = hasThickBottom;
                    }
                }

                // Runs for every style, not just the normal one. Each row enumerated by each
                // worksheet's Rows gets its thicknesses dirtied.
                foreach (Worksheet sheet in wb.Worksheets)
                {
                    foreach (WorksheetRow row in sheet.Rows)
                        row.DirtyThicknesses(false, true);
                }
            }
        }

        /// <summary>
        /// Counts attached child formats. The base ShouldSaveIn2003 and ShouldSaveIn2007 save the
        /// style only while this count is above zero.
        /// </summary>
        internal void OnChildFormatAttached()
        {
            _referenceCount++;
        }

        internal void OnChildFormatDetached()
        {
            _referenceCount--;
        }

        internal void OnRemovedFromCollection()
        {
            _styleFormat.DecrementReferenceCount();
        }

        /// <summary>
        /// Returns the <see cref="WorksheetCellFormat"/> for this style.
        /// </summary>
        /// <value>Returns the <see cref="WorksheetCellFormat"/> for this style.</value>
        public IWorksheetCellFormat StyleFormat
        {
            get { return this.StyleFormatInternal; }
        }

        /// <summary>
        /// Returns true if this is a built-in style; otherwise, returns false.
        /// </summary>
        /// <value>Returns true if this is a built-in style; otherwise, returns false.</value>
        public abstract bool IsBuiltIn { get; }

        /// <summary>
        /// Returns or sets the name of the style.
        /// </summary>
        /// <value>Returns or sets the name of the style.</value>
        public abstract string Name { get; set; }

        internal virtual bool IsAutomatic
        {
            get { return false; }
        }

        internal bool IsHidden
        {
            get { return _isHidden; }
            set { _isHidden = value; }
        }

        internal abstract StyleCategory Category { get; }

        internal abstract bool IsNormalStyle { get; }

        internal virtual bool ShouldSaveIn2003
        {
            get { return _referenceCount > 0; }
        }

        internal virtual bool ShouldSaveIn2007
        {
            get { return _referenceCount > 0; }
        }

        internal WorksheetCellFormatData StyleFormatInternal
        {
            get { return _styleFormat; }
        }

        internal Workbook Workbook
        {
            get { return _workbook; }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// Resets the formatting options associated with this style.
        /// </summary>
        public abstract void Reset();

        #endregion // Methods

        #region Member Variables

        private bool _isHidden;
        private int _referenceCount;
        private WorksheetCellFormatData _styleFormat;
        private Workbook _workbook;

        internal const int MaxNameLength = 255;

        #endregion // Member Variables
    }

    [DebuggerDisplay("User defined style: {Name,nq}")]
    internal class WorkbookUserDefinedStyle : WorkbookStyle
    {
        #region Member Variables

        private string _name;

        #endregion // Member Variables

        #region Constructors

        internal WorkbookUserDefinedStyle(Workbook workbook, IWorksheetCellFormat styleFormat, string name)
            : base(workbook, styleFormat)
        {
            _name = name;
        }

        #endregion // Constructors

        #region Properties

        internal override StyleCategory Category
        {
            get { return StyleCategory.Custom; }
        }

        /// <summary>
        /// Returns true if this is a built-in style; otherwise, returns false.
        /// </summary>
        /// <value>Returns true if this is a built-in style; otherwise, returns false.</value>
        public override bool IsBuiltIn
        {
            get { return false; }
        }

        internal override bool IsNormalStyle
        {
            get { return false; }
        }

        /// <summary>
        /// Returns or sets the name of the style.
        /// </summary>
        /// <value>Returns or sets the name of the style.</value>
        public override string Name
        {
            get { return _name; }
            set
            {
                if (_name == value)
                    return;

                // A rename that differs only in letter case, compared with the workbook culture,
                // skips validation. Any other new name is validated before it is stored.
                if (StringUtilities.StringCompare(_name, value, this.Workbook.CultureResolved, System.Globalization.CompareOptions.IgnoreCase) != 0)
                    this.Workbook.Styles.ValidateNewStyleName(value, "value");

                string oldName = _name;

                _name = value;

                // The collection is notified after _name already holds the new value, and it
                // receives the old name as an argument.
                this.Workbook.Styles.OnStyleRenamed(this, oldName);
            }
        }

        /// <summary>
        /// User-defined styles are always saved, whatever their reference count.
        /// </summary>
        internal override bool ShouldSaveIn2003
        {
            get { return true; }
        }

        internal override bool ShouldSaveIn2007
        {
            get { return true; }
        }

        #endregion // Properties

        #region Methods

        public override void Reset()
        {
            // Reset only sets the format options to None.
            this.StyleFormatInternal.FormatOptions = WorksheetCellFormatOptions.None;
        }

        #endregion // Methods
    }

}
