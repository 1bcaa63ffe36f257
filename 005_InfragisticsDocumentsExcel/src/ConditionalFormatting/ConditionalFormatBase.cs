using System.Collections.Generic;

namespace Infragistics.Documents.Excel.ConditionalFormatting
{
	/// <summary>
    /// An abstract class which serves as the base class for conditional formatting classes that contain cell formatting information.
    /// </summary>
	#region ConditionalFormatBase

	public abstract class ConditionalFormatBase : ConditionBase, IWorksheetCellFormatProxyOwner
    {
        private ConditionalFormatOwnedFormatProxy _cellFormatProxy;
        private double _cachedValue = double.NaN;
        private WorksheetCellFormatData _cellFormatData;

		#region Constructor

		/// <summary>
		/// Constructor for creating new ConditionBase - others call this one
		/// </summary>
		/// <remarks>
		/// This is needed for cloning
		/// </remarks>
		protected ConditionalFormatBase()
		{
		}


		/// <summary>
		/// Constructor for creating new ConditionBase
		/// </summary>
		/// <param name="regions">The regions the condition applies to.</param>
		/// <param name="conditionType">The type of condition being created</param>
		internal ConditionalFormatBase( IList<WorksheetRegion> regions, FormatConditionType conditionType )
			: base( regions, conditionType )
        {

		}

		#endregion //Constructor

		#region Base Class Overrides

        #region OnCellInRegionChanged

        internal override void OnCellInRegionChanged()
        {
            this.DirtyCachedValues();
        }

        #endregion //OnCellInRegionChanged
		
		#region OnRemoved

		internal override void OnRemoved()
        {
            base.OnRemoved();
            this.DirtyCachedValues();
        }

        #endregion //OnRemoved

		#endregion //Base Class Overrides

		#region Properties

        #region CellFormat

        /// <summary>
        /// Returns the object that describes how to format a cell.
        /// </summary>
        /// <remarks>
        /// <p class="body">When you set a property on this object, it does not apply directly to any worksheet cell but instead describes what formatting should be applied to a cell whose value meets the criteria of this condition.</p>
        /// </remarks>
        public IWorksheetCellFormat CellFormat
        {
            get 
            {
                // The proxy is created lazily and only once a workbook exists. Before that,
                // CellFormat returns null.
                if (this._cellFormatProxy == null && this.Workbook != null)
                    this._cellFormatProxy = new ConditionalFormatOwnedFormatProxy(this.Workbook.DifferentialCellFormats, this);

                return this._cellFormatProxy;
            }
        }

        #endregion //CellFormat

        internal double CachedValue
        {
            get { return this._cachedValue; }
            set { this._cachedValue = value; }
        }

        internal WorksheetCellFormatData CellFormatData
        {
            get
            {
                if (null == this._cellFormatData && this.Workbook != null)
                {
                    // The format data is created lazily as a differential format.
                    // HasCellFormatData lets callers test for it without creating it.
                    this._cellFormatData = this.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);
                }

                return this._cellFormatData;
            }
            set
            {
                this._cellFormatData = value;
            }
        }

        internal bool HasCellFormatData
        {
            get { return null != this._cellFormatData; }
        }

		#endregion //Properties

		#region Methods

        #region DirtyCachedValues

        internal override void DirtyCachedValues()
        {
            this._cachedValue = double.NaN;
        }

        #endregion //DirtyCachedValues

        #region InitializeFrom











        internal override void InitializeFrom(ConditionBase source, bool keepSourceFormatting)
        {
            base.InitializeFrom(source, keepSourceFormatting);
            ConditionalFormatBase formatCondition = source as ConditionalFormatBase;

            // The source's format data is cloned into this workbook, so the two conditions never
            // share one format instance.
            if (null != formatCondition._cellFormatData)
            {
                this._cellFormatData = formatCondition._cellFormatData.CloneInternal(this.Workbook, keepSourceFormatting);
            }
        }

		#endregion //InitializeFrom
		#endregion //Methods

		#region IWorksheetCellFormatProxyOwner Members

		/// <summary>
		/// Border resolution never looks at adjacent cells for a conditional format, so null is
		/// returned.
		/// </summary>
		WorksheetCellFormatData IWorksheetCellFormatProxyOwner.GetAdjacentFormatForBorderResolution(WorksheetCellFormatProxy sender, CellFormatValue borderValue)
		{
			return null;
		}

		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanged(WorksheetCellFormatProxy sender, CellFormatValue values, CellFormatValueChangedOptions options)
		{
		}

		void IWorksheetCellFormatProxyOwner.OnCellFormatValueChanging(WorksheetCellFormatProxy sender, CellFormatValue values)
		{
		}

		void IWorksheetCellFormatProxyOwner.VerifyFormatOptions(WorksheetCellFormatProxy sender, WorksheetCellFormatOptions formatOptions)
		{
		}

        #endregion
    }
	#endregion //ConditionalFormatBase
}
