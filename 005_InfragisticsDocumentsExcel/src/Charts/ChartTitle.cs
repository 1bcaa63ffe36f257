/*
 * Models a chart or axis title, adding an overlay flag and resolving the title's font from its
 * configured default font merged with fixed fallback values. Whether the title is an axis title
 * depends on its owner being an Axis. That choice sets both the fallback font size and the
 * position passed to the base ShouldSerialize overload.
 */
using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.Charts
{
	/// <summary>
	/// Represents a chart title or Axis title.
	/// </summary>
	public class ChartTitle : ChartTextAreaBase
	{
		static ChartTitle()
		{
		}
		#region Constants

		private const int OverlayID		= 15;
		internal const int NextChartTitleID	= OverlayID + 1;
		#endregion
		#region Member Variables

		private bool _overlay;
		/// <summary>
		/// Fallback font built once per instance by DefaultFontResolved and never hooked to change
		/// callbacks.
		/// </summary>
		private WorkbookFontProxy	_defaultFontUltimateDefaults;

		#endregion  // Member Variables

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public ChartTitle()
			: base( null )
		{
		}
		#endregion //Constructor

		#region DefaultFontResolved

		internal IWorkbookFont DefaultFontResolved
		{
			get
			{
				Workbook workbook = this.Workbook;

				if ( this._defaultFontUltimateDefaults == null )
				{					
					// With no workbook the font is null, ResolveUltimateDefaults ignores it, and
					// creation is retried on the next read.
					this._defaultFontUltimateDefaults = this.GetWorkbookFont(this.Workbook, false);
                    this.ResolveUltimateDefaults(this._defaultFontUltimateDefaults);
				}

				// The configured DefaultFont is listed before the fallback font when the two are
				// merged.
				IWorkbookFont[] otherFonts = new IWorkbookFont[]
				{ 
					this.DefaultFont, 
					this._defaultFontUltimateDefaults
				};

				return Utilities.MergeWorkbookFont(otherFonts, workbook);
			}
		}
		#endregion // DefaultFontResolved

		#region IsAxisTitle

		internal bool IsAxisTitle { get { return this.Owner as Axis != null; } }

		#endregion  // IsAxisTitle

		#region Overlay

		/// <summary>
		/// Returns/sets whether to overlay the title text over the chart instead of resizing the chart to accommodate the new title.
		/// </summary>
		public bool Overlay
		{
			get
			{
				return this._overlay;
			}
			set
			{
				if ( this._overlay != value )
                    this.SetProperty(this, OverlayID, ref this._overlay, value);
			}
		}
		#endregion //Overlay



        #region Methods

		#region ResolveUltimateDefaults

        internal void ResolveUltimateDefaults(IWorkbookFont font)
		{
			if (null == font)
				return;

			// Only values still at Default are replaced, so explicit settings are kept.
			if (font.Bold == ExcelDefaultableBoolean.Default)
				font.Bold = ExcelDefaultableBoolean.False;

			if (font.Italic == ExcelDefaultableBoolean.Default)
				font.Italic = ExcelDefaultableBoolean.False;

			if (font.UnderlineStyle == FontUnderlineStyle.Default)
				font.UnderlineStyle = FontUnderlineStyle.None;

			if (font.Strikeout == ExcelDefaultableBoolean.Default)
				font.Strikeout = ExcelDefaultableBoolean.False;

			if (font.Height <= 0)
			{
				// value for standard size chart
				int pointSize = this.IsAxisTitle ? 9 : 14;
				// Height is 20 times the point size, so an axis title gets 180 and a chart title
				// gets 280.
				font.Height = 20 * pointSize;
			}
		}
		#endregion // ResolveUltimateDefaults

		#region ShouldSerialize

		internal bool ShouldSerialize()
		{
			// The two position values are passed unchanged to the base overload.
			ElementPosition position = this.IsAxisTitle ? (ElementPosition)( -4105 ) : (ElementPosition)( 100 );
			return this.ShouldSerialize( false, position );
		}
		#endregion // ShouldSerialize

        #endregion //Methods

    }
}
