/*
 * Defines a tree caption as a container: box properties such as layout, alignment, size, borders,
 * margins, paddings and background, plus one factory method per kind of child element. Most Add
 * methods return an interface to the new element so the caller can go on setting it up; AddDummy
 * and AddPageBreak return nothing. AddCondition links to an existing IContainer, which
 * AddContainer can supply, along with a fit flag.
 */
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;

namespace Infragistics.Documents.Reports.Report.Tree
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	public interface ICaption
	{

		Layout Layout { get; set; }
		ContentAlignment Alignment { get; set; }
		Width Width { get; set; }
		Height Height { get; set; }
		Borders Borders { get; set; }
		Margins Margins { get; set; }
		Paddings Paddings { get; set; }
		Background Background { get; set; }
		bool KeepSolid { get; set; }

		IQuickText AddQuickText(string text);
		IQuickImage AddQuickImage(Image image);
		IQuickList AddQuickList();
		IQuickTable AddQuickTable();
		Text.IText AddText();
		/// <summary>
		/// Image and Metafile resolve to the Graphics types through the alias directives above, not
		/// to any same-named type from the other imported namespaces.
		/// </summary>
		IImage AddImage(Image image);
		IMetafile AddMetafile(Metafile metafile);
		IRule AddRule();
		IGap AddGap();
		IGroup AddGroup();
		IChain AddChain();
		IBand AddBand();
		ITable AddTable();
		IGrid AddGrid();
		IFlow AddFlow();
		IList AddList();
		ITree AddTree();
		ISite AddSite();
		ICanvas AddCanvas();
		IRotator AddRotator();
		IContainer AddContainer(string name);
		/// <summary>
		/// The container argument is an IContainer already created elsewhere, such as by
		/// AddContainer.
		/// </summary>
		ICondition AddCondition(IContainer container, bool fit);
		IStretcher AddStretcher();
		void AddDummy();
		void AddPageBreak();
		ITOC AddTOC();
		IIndex AddIndex();
	}
}
