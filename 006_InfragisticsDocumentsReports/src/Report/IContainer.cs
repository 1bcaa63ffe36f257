/*
 * A named container that combines box settings (alignment, size, borders, margins, paddings,
 * background) with the full set of Add methods and a Measure call. Four Load overloads take their
 * input from a file name, a Stream, a TextReader or an XmlTextReader.
 */
namespace Infragistics.Documents.Reports.Report {
    using Graphics;
    using Infragistics.Documents.Reports.Report.Shapes;
    using Infragistics.Documents.Reports.Report.Text;
    using Infragistics.Documents.Reports.Report.QuickText;
    using Infragistics.Documents.Reports.Report.QuickList;
    using Infragistics.Documents.Reports.Report.QuickTable;
    using Infragistics.Documents.Reports.Report.Tree;
    using Infragistics.Documents.Reports.Report.Band;
    using Infragistics.Documents.Reports.Report.Table;
    using Infragistics.Documents.Reports.Report.Grid;
    using Infragistics.Documents.Reports.Report.Flow;
    using Infragistics.Documents.Reports.Report.List;
    using TOC;
    using Index;

    public interface IContainer {
        /// <summary>
        /// Read-only here, so the name cannot be changed through this interface once the container
        /// exists.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// The type is ContentAlignment, not the Alignment enum of this namespace.
        /// </summary>
        ContentAlignment Alignment { get; set; }
        Width Width { get; set; }
        Height Height { get; set; }
        Borders Borders { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        Background Background { get; set; }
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
        /// <summary>
        /// Containers nest, and each added one gets its own name and the same interface.
        /// </summary>
        IContainer AddContainer(string name);
        ICondition AddCondition(IContainer container, bool fit);
        IStretcher AddStretcher();
        void AddPageBreak();
        ITOC AddTOC();
        IIndex AddIndex();
        /// <summary>
        /// Measure takes no arguments, unlike IBlock.GetBounds, which needs a composition and a
        /// graphics.
        /// </summary>
        Size Measure();
        /// <summary>
        /// The Load overloads take a path, a Stream, a TextReader or a System.Xml XmlTextReader as
        /// their input source.
        /// </summary>
        void Load(string fileName);
        void Load(System.IO.Stream stream);
        void Load(System.IO.TextReader reader);
        void Load(System.Xml.XmlTextReader reader);
        /// <summary>
        /// Parent is typed object, so a caller must cast it to the owner's actual type.
        /// </summary>
        object Parent { get; }
    }
}
