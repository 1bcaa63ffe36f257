namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents a text that is displayed next to the associated axis object or data point.
	/// </summary>
	public class ChartLabelBase : ChartTextAreaBase
	{
		#region Constants
		/// <summary>
		/// Starts at 15 like ChartTitle's ids, leaving room for the base text area ids.
		/// </summary>
		private const int NumberFormatID = 15;
		private const int NumberFormatLinkedID = NumberFormatID + 1;
		internal const int NextChartLabelBaseID = NumberFormatLinkedID + 1;
		#endregion
		#region Member Variables

		private string _numberFormat;
		private bool _numberFormatLinked;

		#endregion  // Member Variables

		#region Constructor
		internal ChartLabelBase( IChartObject owner )
			: base( owner )
		{
		}
		#endregion //Constructor



        #region NumberFormat

        /// <summary>
        /// Returns/sets the Excel number format to apply to labels.
        /// </summary>
        /// 
        /// <seealso cref="NumberFormatLinked"/>
        public string NumberFormat
		{
			get
			{
				return this._numberFormat;
			}
			set
			{
				// Null and empty strings are stored as given; no format validation happens here.
				if ( value != this._numberFormat )
                    this.SetProperty(this, NumberFormatID, ref this._numberFormat, value);
			}
		} 
        #endregion //NumberFormat

        #region NumberFormatLinked

        /// <summary>
        /// Returns/sets whether the number format of the parent object of the text should be linked to the number format of the values after each recalculation.
        /// </summary>
        /// 
        /// <seealso cref="NumberFormat"/>
        public bool NumberFormatLinked
		{
			get
			{
				return this._numberFormatLinked;
			}
			set
			{
				if ( value != this._numberFormatLinked )
                    this.SetProperty(this, NumberFormatLinkedID, ref this._numberFormatLinked, value);
			}
		}
        #endregion //NumberFormatLinked
    }
}
