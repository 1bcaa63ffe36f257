/*
 * Declares the contract for a section footer created by ISection.AddFooter. It has a Repeat flag,
 * a float Height and a shapes collection, and it places content by absolute left and top
 * coordinates. Each content kind is offered in a plain form and in a form that also takes an
 * angle. Its members match ISectionHeader one for one, so callers can fill either with the same
 * code; changing one without the other breaks that symmetry.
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
	public interface ISectionFooter
	{
		/// <summary>
		/// Only declared here; whether the footer is emitted once or on more pages is decided by
		/// the implementing class.
		/// </summary>
		bool Repeat
		{
			get;
			set;
		}

		/// <summary>
		/// A plain float, whereas segment and table footers use the Height type, so values cannot
		/// be passed between the two without conversion.
		/// </summary>
		float Height
		{
			get;
			set;
		}

		IShapes Shapes
		{
			get;
		}

		/// <summary>
		/// Every adder takes left and top, and its twin also takes an angle.
		/// </summary>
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
