/*
 * Holds the page setup shared by sheet print options: paper, orientation, margins, header and
 * footer text, copies, resolution, page numbering, how notes and errors print, and printer
 * settings kept from a loaded file. The constructor stores the sheet and calls the virtual
 * ResetCore, so a derived override runs before the derived constructor body, and every default is
 * set once construction ends. InitializeFrom copies every value from another instance.
 * ShouldSerializePageSetupInfo reports whether any value it checks differs from the defaults that
 * ResetCore sets.
 */
using System;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The page setup of a sheet: paper, orientation, margins, headers and footers.
	/// </summary>
	public abstract class PrintOptionsBase
	{
		/// <summary>
		/// Defaults that ResetCore gives the margins; the margin setters themselves accept any
		/// value.
		/// </summary>
		internal const double DefaultLeftRightMargin = 0.7;
		internal const double DefaultTopBottomMargin = 0.75;
		internal const double DefaultHeaderFooterMargin = 0.3;

		private readonly Sheet _sheet;
		private readonly bool _isOwnedByCustomView;
		private PaperSize _paperSize;
		private PrintNotes _printNotes;
		private PrintErrors _printErrors;
		private Orientation _orientation;

		internal PrintOptionsBase(Sheet sheet, bool isOwnedByCustomView)
		{
			_sheet = sheet;
			_isOwnedByCustomView = isOwnedByCustomView;
			// Virtual call: a derived ResetCore runs here, before the derived constructor body, so
			// it must not depend on state that body sets.
			this.ResetCore();
		}

		#region Properties

		internal Sheet Sheet
		{
			get { return _sheet; }
		}

		public bool AlignHeadersAndFootersWithMargins { get; set; }
		public double BottomMargin { get; set; }
		public bool DraftQuality { get; set; }
		public string Footer { get; set; }
		public double FooterMargin { get; set; }
		public string Header { get; set; }
		public double HeaderMargin { get; set; }
		public double LeftMargin { get; set; }
		public int NumberOfCopies { get; set; }
		public PageNumbering PageNumbering { get; set; }
		public bool PrintInBlackAndWhite { get; set; }
		public int Resolution { get; set; }
		public double RightMargin { get; set; }
		public bool ScaleHeadersAndFootersWithDocument { get; set; }
		public int StartPageNumber { get; set; }
		public double TopMargin { get; set; }
		public int VerticalResolution { get; set; }

		public PrintNotes PrintNotes
		{
			get { return _printNotes; }
			set
			{
				Utilities.VerifyEnumValue(value);
				_printNotes = value;
			}
		}

		public PrintErrors PrintErrors
		{
			get { return _printErrors; }
			set
			{
				Utilities.VerifyEnumValue(value);
				_printErrors = value;
			}
		}

		/// <summary>The paper printed on.</summary>
		public PaperSize PaperSize
		{
			get { return _paperSize; }
			set
			{
				Utilities.VerifyEnumValue(value);
				_paperSize = value;
			}
		}

		/// <summary>The direction of the page.</summary>
		public Orientation Orientation
		{
			get { return _orientation; }
			set
			{
				Utilities.VerifyEnumValue(value);
				_orientation = value;
			}
		}

		internal Orientation OrientationResolved
		{
			// Default is read as Portrait wherever a concrete direction is needed.
			get { return _orientation == Orientation.Default ? Orientation.Portrait : _orientation; }
		}

		// The printer settings part of a loaded file, kept for the next save.
		internal BinaryData PrinterSettings { get; set; }

		#endregion // Properties

		#region Methods

		protected virtual void ResetCore()
		{
			this.AlignHeadersAndFootersWithMargins = true;
			this.BottomMargin = DefaultTopBottomMargin;
			this.TopMargin = DefaultTopBottomMargin;
			this.LeftMargin = DefaultLeftRightMargin;
			this.RightMargin = DefaultLeftRightMargin;
			this.HeaderMargin = DefaultHeaderFooterMargin;
			this.FooterMargin = DefaultHeaderFooterMargin;
			this.DraftQuality = false;
			this.Footer = null;
			this.Header = null;
			this.NumberOfCopies = 1;
			this.PageNumbering = PageNumbering.Automatic;
			this.PrintInBlackAndWhite = false;
			this.Resolution = 0;
			this.VerticalResolution = 0;
			this.ScaleHeadersAndFootersWithDocument = true;
			this.StartPageNumber = 1;
			// The enum fields are set directly, so these known values skip the setter checks.
			_paperSize = PaperSize.Letter;
			_orientation = Orientation.Default;
			_printNotes = PrintNotes.DontPrint;
			_printErrors = PrintErrors.PrintAsDisplayed;
			// Clearing the kept printer settings means a reset sheet no longer forces the page
			// setup to be written.
			this.PrinterSettings = null;
		}

		internal virtual void InitializeFrom(PrintOptionsBase source)
		{
			this.AlignHeadersAndFootersWithMargins = source.AlignHeadersAndFootersWithMargins;
			this.BottomMargin = source.BottomMargin;
			this.TopMargin = source.TopMargin;
			this.LeftMargin = source.LeftMargin;
			this.RightMargin = source.RightMargin;
			this.HeaderMargin = source.HeaderMargin;
			this.FooterMargin = source.FooterMargin;
			this.DraftQuality = source.DraftQuality;
			this.Footer = source.Footer;
			this.Header = source.Header;
			this.NumberOfCopies = source.NumberOfCopies;
			this.PageNumbering = source.PageNumbering;
			this.PrintInBlackAndWhite = source.PrintInBlackAndWhite;
			this.Resolution = source.Resolution;
			this.VerticalResolution = source.VerticalResolution;
			this.ScaleHeadersAndFootersWithDocument = source.ScaleHeadersAndFootersWithDocument;
			this.StartPageNumber = source.StartPageNumber;
			// The enum values are copied through the fields, so the source's values are taken
			// without the setter checks.
			_paperSize = source._paperSize;
			_orientation = source._orientation;
			_printNotes = source._printNotes;
			_printErrors = source._printErrors;
			this.PrinterSettings = source.PrinterSettings;
		}

		// True when the page setup differs from the defaults and must be written.
		internal virtual bool ShouldSerializePageSetupInfo()
		{
			// Compares against the values ResetCore sets; margins, header, footer and the two
			// header/footer flags are not part of this test, so changing only those leaves it
			// false.
			return _paperSize != PaperSize.Letter || _orientation != Orientation.Default || this.NumberOfCopies != 1 ||
				this.Resolution != 0 || this.VerticalResolution != 0 || this.DraftQuality || this.PrintInBlackAndWhite ||
				this.PageNumbering != PageNumbering.Automatic || this.StartPageNumber != 1 || this.PrinterSettings != null ||
				_printNotes != PrintNotes.DontPrint || _printErrors != PrintErrors.PrintAsDisplayed;
		}

		#endregion // Methods
	}
}
