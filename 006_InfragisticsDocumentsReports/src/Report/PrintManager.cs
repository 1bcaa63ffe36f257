/*
 * Sends projected report pages to a printer through System.Drawing printing. A PrintDocument is
 * created per manager, and its page events are wired to this class. Print stores the page
 * collection and resets the page index. After that, for each page the framework raises
 * QueryPageSettings, which chooses paper, orientation and zero margins, and then PrintPage, which
 * draws the page and advances the index. The shared _index ties the two handlers to the same page.
 * Sizes are converted between report units and hundredths of an inch with the factor 100/72.
 */
namespace Infragistics.Documents.Reports.Report {
	
	using System;
	using System.Drawing.Printing;
	using System.Runtime.Versioning;
	using Infragistics.Documents.Reports.Report.Preferences.Printing;
	using Infragistics.Documents.Reports.Report.Projection;
	using PaperSize = Infragistics.Documents.Reports.Report.Preferences.Printing.PaperSize;
	
	
	[SupportedOSPlatform("windows")]
	internal class PrintManager {
		private Report _report;
		private PrintDocument _pd;
        /// <summary>
        /// The paper sizes are read after the printer name is applied, so they belong to the chosen
        /// printer rather than the default one.
        /// </summary>
        private PrinterSettings.PaperSizeCollection _paperSizes;
		private ProjectionPageCollection _pages;
		private int _index;
		public PrintManager(Report report, string printerName) {
			_report = report;
			_pd = new PrintDocument();
			_pd.QueryPageSettings += new QueryPageSettingsEventHandler(QueryPageSettings);
			_pd.PrintPage += new PrintPageEventHandler(PrintPage);
			if (printerName != null) {
				_pd.PrinterSettings.PrinterName = printerName;
			}
			_paperSizes = _pd.PrinterSettings.PaperSizes;
		}
		public void Print(ProjectionPageCollection pages) { 
			Print(pages, true);
		}
		/// <summary>
		/// The index is reset here so that the same manager can print again from the first page.
		/// </summary>
		public void Print(ProjectionPageCollection pages, bool showPrintStatusDialog) { 
			_pages = pages;
			_index = 0;
			if (!showPrintStatusDialog) {
				// Otherwise the PrintDocument keeps whatever print controller it already has.
				_pd.PrintController = new StandardPrintController();
			}
			_pd.Print();
		}

		/// <summary>
		/// Maps a named preference to a PaperKind and returns the printer's first paper of that
		/// kind. It returns null for Auto, Default or a kind the printer lacks.
		/// </summary>
		private System.Drawing.Printing.PaperSize GetPaperSize() {
			System.Drawing.Printing.PaperKind kind;
			PaperSize size = _report.Preferences.Printing.PaperSize;
			switch (size) {
				case PaperSize.Letter:
					kind = System.Drawing.Printing.PaperKind.Letter;
					break;
				case PaperSize.Legal:
					kind = System.Drawing.Printing.PaperKind.Legal;
					break;
				case PaperSize.Tabloid:
					kind = System.Drawing.Printing.PaperKind.Tabloid;
					break;
				case PaperSize.Ledger:
					kind = System.Drawing.Printing.PaperKind.Ledger;
					break;
				case PaperSize.Statement:
					kind = System.Drawing.Printing.PaperKind.Statement;
					break;
				case PaperSize.Executive:
					kind = System.Drawing.Printing.PaperKind.Executive;
					break;
				case PaperSize.Folio:
					kind = System.Drawing.Printing.PaperKind.Folio;
					break;
				case PaperSize.Quarto:
					kind = System.Drawing.Printing.PaperKind.Quarto;
					break;
				case PaperSize.A5:
					kind = System.Drawing.Printing.PaperKind.A5;
					break;
				case PaperSize.A4:
					kind = System.Drawing.Printing.PaperKind.A4;
					break;
				case PaperSize.A3:
					kind = System.Drawing.Printing.PaperKind.A3;
					break;
				default:
					return null;
			}
			foreach (System.Drawing.Printing.PaperSize item in _paperSizes) {
				if (kind == item.Kind) {
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns an exact width and height match at once. Otherwise it picks the paper that is at
		/// least as large in both dimensions with the smallest excess diagonal. E.g. for 850 by
		/// 1100 it prefers 850 by 1400 (excess 300) over 1100 by 1700 (excess about 650). It
		/// returns null if no paper is large enough.
		/// </summary>
		private System.Drawing.Printing.PaperSize GetPaperSize(float width, float height) {
            System.Drawing.Printing.PaperSize result = null;
			double minDiag = Double.MaxValue;
			foreach (System.Drawing.Printing.PaperSize item in _paperSizes) {
				float xDelta = item.Width - width;
				float yDelta = item.Height - height;
				if (xDelta == 0.0f && yDelta == 0.0f) {
					return item;
				}
				if (xDelta >= 0.0f && yDelta >= 0.0f) {
					double diag = Math.Sqrt(xDelta * xDelta + yDelta * yDelta);
					if (minDiag > diag) {
						minDiag = diag;
						result = item;
					}
				}
			}
			return result;
		}

		private void PrintPage(object sender, PrintPageEventArgs ev) {
            // _index still points at the page that QueryPageSettings just configured, because it
            // only advances at the end of this handler.
            ProjectionPage page = _pages[_index];
			Graphics.Graphics graphics = new Graphics.Graphics(ev.Graphics);
			if (_report.Preferences.Printing.FitToMargins) {
				if (ev.PageSettings.Landscape) {
					// The printable area, in hundredths of an inch, is converted with * 72 / 100
					// and divided by the page size to scale the page into it. In landscape, the
					// area's height is paired with the page width.
					float scaleX = ev.PageSettings.PrintableArea.Height * 72.0f / 100.0f / page.Width;
					float scaleY = ev.PageSettings.PrintableArea.Width * 72.0f / 100.0f / page.Height;
					graphics.Scale(scaleX, scaleY);
				}
				else {
					float scaleX = ev.PageSettings.PrintableArea.Width * 72.0f / 100 / page.Width;
					float scaleY = ev.PageSettings.PrintableArea.Height * 72.0f / 100.0f / page.Height;
					graphics.Scale(scaleX, scaleY);
				}
			}
			else {
				// Without fitting, the drawing is shifted back by the hard margins so that the
				// page origin lands on the paper's physical corner.
				float dx = -ev.PageSettings.HardMarginX * 72.0f / 100.0f;
				float dy = -ev.PageSettings.HardMarginY * 72.0f / 100.0f;
				graphics.Translate(dx, dy);
			}
			page.Draw(graphics);
			_index += 1;
			// Printing stops after the last page in the collection.
			if (_index < _pages.Count) {
				ev.HasMorePages = true;
			}
			else {
				ev.HasMorePages = false;
			}
		}

		private void QueryPageSettings(object sender, QueryPageSettingsEventArgs ev) {
			System.Drawing.Printing.PaperSize paperSize = null;
			float width = 0.0f;
			float height = 0.0f;
			switch (_report.Preferences.Printing.PaperSize) {
				case PaperSize.Auto:
					ProjectionPage page = _pages[_index];
					// E.g. a 612 by 792 page becomes 850 by 1100 hundredths of an inch. The
					// smaller side is always passed as the width, so the match is sought among
					// portrait-shaped papers.
					width = page.Width * 100.0f / 72.0f;
					height = page.Height * 100.0f / 72.0f;
					if (width < height) {
						paperSize = GetPaperSize(width, height);
					}
					else {
						paperSize = GetPaperSize(height, width);
					}
					break;
				// Default leaves width and height at zero, so Auto orientation then chooses
				// portrait.
				case PaperSize.Default:
					break;
				default:
					paperSize = GetPaperSize();
					if (paperSize != null) {
						width = paperSize.Width;
						height = paperSize.Height;
					}
					break;
			}
			// A null paper size is assigned as well when no match is found.
			ev.PageSettings.PaperSize = paperSize;
			switch (_report.Preferences.Printing.PaperOrientation) {
				case PaperOrientation.Auto:
					// For Auto paper, width and height here come from the unswapped page size, so
					// a page wider than tall prints landscape.
					if (width > height) {
						ev.PageSettings.Landscape = true;
					}
					else {
						ev.PageSettings.Landscape = false;
					}
					break;
				case PaperOrientation.Portrait:
					ev.PageSettings.Landscape = false;
					break;
				case PaperOrientation.Landscape:
					ev.PageSettings.Landscape = true;
					break;
				case PaperOrientation.Default:
					break;
			}
			// Margins are zeroed on every page, so placement depends only on the translation or
			// scaling done in PrintPage.
			ev.PageSettings.Margins.Left = 0;
			ev.PageSettings.Margins.Right = 0;
			ev.PageSettings.Margins.Top = 0;
			ev.PageSettings.Margins.Bottom = 0;
		}
	}
}
