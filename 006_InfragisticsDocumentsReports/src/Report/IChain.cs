/*
 * Content factory for a chain, in which each Add method returns the interface of the element it
 * adds for further setup. Compared with ICondition and IContainer, it has no AddChain, AddRotator
 * or AddPageBreak, and it has no box properties of its own.
 */
namespace Infragistics.Documents.Reports.Report {
    using QuickText;
    using QuickList;
    using QuickTable;
    using Text;
    using Infragistics.Documents.Reports.Report.Shapes;
    using Band;
    using Table;
    using Grid;
    using Flow;
    using List;
    using Tree;
    using TOC;
    using Index;
    using Graphics;

    public interface IChain {
        IQuickText AddQuickText(string text);
        IQuickImage AddQuickImage(Infragistics.Documents.Reports.Graphics.Image image);
        IQuickList AddQuickList();
        IQuickTable AddQuickTable();
        IText AddText();
        IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image);
        IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile);
        IRule AddRule();
        IGap AddGap();
        IGroup AddGroup();
        IBand AddBand();
        ITable AddTable();
        IGrid AddGrid();
        IFlow AddFlow();
        IList AddList();
        ITree AddTree();
        ISite AddSite();
        ICanvas AddCanvas();
        /// <summary>
        /// The string argument corresponds to the read-only Name that IContainer exposes.
        /// </summary>
        IContainer AddContainer(string name);
        /// <summary>
        /// Takes an existing container plus a fit flag instead of creating new content.
        /// </summary>
        ICondition AddCondition(IContainer container, bool fit);
        IStretcher AddStretcher();
        ITOC AddTOC();
        IIndex AddIndex();
        /// <summary>
        /// Parent is typed object, so a caller must cast it to use it.
        /// </summary>
        object Parent { get; }
    }
}
