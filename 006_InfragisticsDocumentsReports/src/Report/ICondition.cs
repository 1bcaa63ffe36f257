namespace Infragistics.Documents.Reports.Report {
    using QuickText;
    using QuickList;
    using QuickTable;
    using Text;
    using Report.Shapes;
    using Band;
    using Table;
    using Grid;
    using Flow;
    using List;
    using Tree;
    using Graphics;
    using TOC;
    using Index;

    /// <summary>
    /// Builder for conditional content. It accepts chains, rotators and page breaks, which IChain
    /// does not.
    /// </summary>
    public interface ICondition {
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
        ICondition AddCondition(IContainer container, bool fit);
        IStretcher AddStretcher();
        void AddPageBreak();
        ITOC AddTOC();
        IIndex AddIndex();
    }
}
