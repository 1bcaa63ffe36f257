/*
 * Rotator element with box settings, a Backward flag and a subset of the Add methods. Compared
 * with IContainer, it has no AddChain, AddRotator, AddPageBreak, AddTOC or AddIndex, and no
 * Measure or Load.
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

    public interface IRotator {
        ContentAlignment Alignment { get; set; }
        Width Width { get; set; }
        Height Height { get; set; }
        Borders Borders { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        Background Background { get; set; }
        /// <summary>
        /// Backward is a bool flag, and no other interface here has it.
        /// </summary>
        bool Backward { get; set; }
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
        /// A rotator can hold a named container or a condition, and both of those offer AddRotator,
        /// so rotators nest only through them.
        /// </summary>
        IContainer AddContainer(string name);
        ICondition AddCondition(IContainer container, bool fit);
        IStretcher AddStretcher();
        object Parent { get; }
    }
}
