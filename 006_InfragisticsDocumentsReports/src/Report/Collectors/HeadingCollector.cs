/*
 * Walks a report as a visitor and records each text marked as a heading, in visit order. Each one
 * becomes a Heading carrying its level number and the text itself. Only Text elements are
 * examined, and the result is read from Headings after the walk.
 */
using Format = Infragistics.Documents.Reports.Graphics;
using Flow = Infragistics.Documents.Reports.Report.Flow;
using Grid = Infragistics.Documents.Reports.Report.Grid;
using Headings = Infragistics.Documents.Reports.Report.Headings;
using List = Infragistics.Documents.Reports.Report.List;
using QuickList = Infragistics.Documents.Reports.Report.QuickList;
using QuickText = Infragistics.Documents.Reports.Report.QuickText;
using Section = Infragistics.Documents.Reports.Report.Section;
using ShapeClasses = Infragistics.Documents.Reports.Report.Shapes;
using Text = Infragistics.Documents.Reports.Report.Text;
using Table = Infragistics.Documents.Reports.Report.Table;
using TOC = Infragistics.Documents.Reports.Report.TOC;
using Tree = Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report.Collectors
{
	internal class HeadingCollector : Visitor
	{
		/// <summary>
		/// Unlike the other collectors, this list keeps duplicates: a text visited twice is added
		/// twice.
		/// </summary>
		private Headings.HeadingCollection			_headings;

		public HeadingCollector()
		{
			_headings		= new Headings.HeadingCollection();
		}

		public Headings.HeadingCollection Headings
		{
			get { return _headings; }
		}

		#region Visitor members

		public override void Process( Text.Text text )
		{
			// Maps H1 through H9 to levels 1 to 9. Any other heading value matches no case and
			// adds nothing, which is what happens for ordinary text. Example: a text whose heading
			// is H3 adds Heading(3, text).
			switch( text.Heading )
			{
				case TextHeading.H1 :
					_headings.Add( new Headings.Heading( 1, text ) );
					break;
				case TextHeading.H2 :
					_headings.Add( new Headings.Heading( 2, text ) );
					break;
				case TextHeading.H3 :
					_headings.Add( new Headings.Heading( 3, text ) );
					break;
				case TextHeading.H4 :
					_headings.Add( new Headings.Heading( 4, text ) );
					break;
				case TextHeading.H5 :
					_headings.Add( new Headings.Heading( 5, text ) );
					break;
				case TextHeading.H6 :
					_headings.Add( new Headings.Heading( 6, text ) );
					break;
				case TextHeading.H7 :
					_headings.Add( new Headings.Heading( 7, text ) );
					break;
				case TextHeading.H8 :
					_headings.Add( new Headings.Heading( 8, text ) );
					break;
				case TextHeading.H9 :
					_headings.Add( new Headings.Heading( 9, text ) );
					break;
			}
		}
		
		#endregion
	}
}
