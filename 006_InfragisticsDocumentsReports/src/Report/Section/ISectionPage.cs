/*
 * Declares the contract for an explicitly added page in a section, as returned by the
 * ISection.AddPage overloads. The page has its own settable Width and Height, a Blank flag, and
 * borders, margins, paddings and background that mirror the section's Page-prefixed properties.
 * Content goes on at absolute coordinates through paired overloads, one with and one without an
 * angle. Drawn primitives go through Shapes.
 */
using System.Collections.Generic;
using Infragistics.Documents.Reports.Report.Shapes;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report;

namespace Infragistics.Documents.Reports.Report.Section
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	public interface ISectionPage
	{
		/// <summary>
		/// Only declared here; how a blank page is treated is left to the implementation.
		/// </summary>
		bool Blank
		{
			get;
			set;
		}
		
		/// <summary>
		/// Settable even when the page came from an AddPage overload that took a PageSize or
		/// explicit dimensions, so this contract does not fix the size chosen at creation.
		/// </summary>
		float Width
		{
			get;
			set;
		}

		float Height
		{
			get;
			set;
		}

		Borders Borders
		{
			get;
			set;
		}

		Margins Margins
		{
			get;
			set;
		}

		Paddings Paddings
		{
			get;
			set;
		}

		Background Background
		{
			get;
			set;
		}

		/// <summary>
		/// Getter only: callers add primitives to the supplied collection instead of replacing it.
		/// </summary>
		IShapes Shapes
		{
			get;
		}

		IText AddText( float left, float top );
		IText AddText( float left, float top, float angle );
		IImage AddImage( Image image, float left, float top );
		IImage AddImage( Image image, float left, float top, float angle );
		IMetafile AddMetafile( Metafile metafile, float left, float top );
		IMetafile AddMetafile( Metafile metafile, float left, float top, float angle );
		IRule AddRule( float left, float top );
		IRule AddRule( float left, float top, float angle );
		IGroup AddGroup( float left, float top );
		IGroup AddGroup( float left, float top, float angle );
		IBand AddBand( float left, float top );
		IBand AddBand( float left, float top, float angle );
		ITable AddTable( float left, float top );
		ITable AddTable( float left, float top, float angle );
		IGrid AddGrid( float left, float top );
		IGrid AddGrid( float left, float top, float angle );
		IFlow AddFlow( float left, float top );
		IFlow AddFlow( float left, float top, float angle );
		IList AddList( float left, float top );
		IList AddList( float left, float top, float angle );
		ITree AddTree( float left, float top );
		ITree AddTree( float left, float top, float angle );
		ISite AddSite( float left, float top );
		ISite AddSite( float left, float top, float angle );
		ICanvas AddCanvas( float left, float top );
		ICanvas AddCanvas( float left, float top, float angle );
	}
}
