/*
 * Declares one list item, returned by IList.AddItem, whose Parent is typed IList. An item has no
 * size or decoration properties of its own, only KeepSolid and KeepWithNext flags. It takes
 * content through the full set of Add methods a band body offers, including conditions,
 * stretchers, page breaks, a table of contents and an index. AddList returns a new IList, which is
 * how lists nest.
 */
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report.List
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
    public interface IListItem
    {
        bool KeepSolid { get; set; }
        bool KeepWithNext { get; set; }
        IQuickText AddQuickText(string text);
        IQuickImage AddQuickImage(Image image);
        IQuickList AddQuickList();
        IQuickTable AddQuickTable();
        IText AddText();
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
        /// The container passed in can be one that AddContainer on this item returned earlier.
        /// </summary>
        ICondition AddCondition(IContainer container, bool fit);
        IStretcher AddStretcher();
        void AddDummy();
        void AddPageBreak();
        ITOC AddTOC();
        IIndex AddIndex();
        IList Parent { get; }
    }
}
