/*
 * Content factory offering the same Add methods as IContainer, each returning the handle of the
 * added element except AddPageBreak. Unlike IContainer, it has no Parent, box properties, Measure
 * or Load.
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
    using Graphics;
    using TOC;
    using Index;

    public interface ICondition {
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
        /// A condition can hold another condition, so conditions can nest.
        /// </summary>
        ICondition AddCondition(IContainer container, bool fit);
        IStretcher AddStretcher();
        /// <summary>
        /// Returns nothing, so a page break leaves no handle to configure afterwards.
        /// </summary>
        void AddPageBreak();
        ITOC AddTOC();
        IIndex AddIndex();
    }
}
