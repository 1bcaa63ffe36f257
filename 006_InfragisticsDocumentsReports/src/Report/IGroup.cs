/*
 * Group element with Layout, Alignment, box settings and KeepSolid, every Add method that
 * IContainer has plus AddDummy, and Measure and Parent. Unlike IContainer, it has no Name and no
 * Load overloads, so its content comes only from the Add calls.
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

    public interface IGroup {
        /// <summary>
        /// Layout is a separate setting from Alignment, and IGroup is the only interface here that
        /// has it.
        /// </summary>
        Layout Layout { get; set; }
        ContentAlignment Alignment { get; set; }
        Width Width { get; set; }
        Height Height { get; set; }
        Borders Borders { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        Background Background { get; set; }
        /// <summary>
        /// KeepSolid is a plain flag, and no other interface in this namespace has it.
        /// </summary>
        bool KeepSolid { get; set; }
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
        ICondition AddCondition(IContainer container, bool fit);
        IStretcher AddStretcher();
        /// <summary>
        /// AddDummy returns void, so the added item cannot be configured afterwards. Only IGroup
        /// offers it.
        /// </summary>
        void AddDummy();
        void AddPageBreak();
        ITOC AddTOC();
        IIndex AddIndex();
        /// <summary>
        /// Measure takes no arguments, as in IContainer.
        /// </summary>
        Size Measure();
        object Parent { get; }
    }
}
