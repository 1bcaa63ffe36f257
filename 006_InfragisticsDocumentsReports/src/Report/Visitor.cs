/*
 * Base for operations that walk the report's elements. It declares an empty Process and Exit
 * overload for each element type, so a derived visitor overrides only the pairs it needs. An
 * element calls back with itself, as Metafile.Process does, and compile-time overload resolution
 * picks the matching pair; any element type left unoverridden passes through with no effect.
 */
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Segment;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report.Shapes;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
namespace Infragistics.Documents.Reports.Report
{
    /// <summary>
    /// With no access modifier the class is internal; abstract stops it from being created
    /// directly, although it declares no abstract members.
    /// </summary>
    abstract class Visitor
    {
        /// <summary>
        /// The base keeps no fields, so any state a walk needs, such as depth or collected output,
        /// has to live in the derived visitor.
        /// </summary>
        public virtual void Process(Report report)
        {
        }

        /// <summary>
        /// Every hook returns void, so a visitor cannot use a return value to change which calls
        /// follow; that order is set by each element's Process override.
        /// </summary>
        public virtual void Exit(Report report)
        {
        }

        /// <summary>
        /// Section, Segment, QuickText, Band, Table and similar names are fully qualified because,
        /// inside this namespace, the bare name binds to the sub-namespace of the same name before
        /// the using directives are consulted.
        /// </summary>
        public virtual void Process(Infragistics.Documents.Reports.Report.Section.Section section)
        {
        }

        public virtual void Exit(Infragistics.Documents.Reports.Report.Section.Section section)
        {
        }

        /// <summary>
        /// Headers and footers have their own overloads, so a visitor can tell them apart from
        /// their parent without type tests.
        /// </summary>
        public virtual void Process(SectionHeader header)
        {
        }

        public virtual void Exit(SectionHeader header)
        {
        }

        public virtual void Process(SectionFooter footer)
        {
        }

        public virtual void Exit(SectionFooter footer)
        {
        }

        public virtual void Process(Stationery stationery)
        {
        }

        public virtual void Exit(Stationery stationery)
        {
        }

        /// <summary>
        /// A visitor may override Process without Exit or the other way round; the base bodies are
        /// empty, so calling base from an override adds nothing.
        /// </summary>
        public virtual void Process(Decoration decoration)
        {
        }

        public virtual void Exit(Decoration decoration)
        {
        }

        public virtual void Process(SectionPage page)
        {
        }

        public virtual void Exit(SectionPage page)
        {
        }

        public virtual void Process(Infragistics.Documents.Reports.Report.Segment.Segment segment)
        {
        }

        public virtual void Exit(Infragistics.Documents.Reports.Report.Segment.Segment segment)
        {
        }

        public virtual void Process(SegmentHeader header)
        {
        }

        public virtual void Exit(SegmentHeader header)
        {
        }

        public virtual void Process(SegmentFooter footer)
        {
        }

        public virtual void Exit(SegmentFooter footer)
        {
        }

        public virtual void Process(Infragistics.Documents.Reports.Report.QuickText.QuickText text)
        {
        }

        public virtual void Exit(Infragistics.Documents.Reports.Report.QuickText.QuickText text)
        {
        }

        /// <summary>
        /// Overloads differ only by parameter type, so the static type at the call site picks the
        /// pair; passing this from an element's own class gives the exact match.
        /// </summary>
        public virtual void Process(QuickImage image)
        {
        }

        public virtual void Exit(QuickImage image)
        {
        }

        public virtual void Process(Infragistics.Documents.Reports.Report.QuickList.QuickList list)
        {
        }

        public virtual void Exit(Infragistics.Documents.Reports.Report.QuickList.QuickList list)
        {
        }

        public virtual void Process(QuickListItem item)
        {
        }

        public virtual void Exit(QuickListItem item)
        {
        }

        public virtual void Process(Infragistics.Documents.Reports.Report.QuickTable.QuickTable table)
        {
        }

        public virtual void Exit(Infragistics.Documents.Reports.Report.QuickTable.QuickTable table)
        {
        }

        public virtual void Process(QuickTableHeader header)
        {
        }

        public virtual void Exit(QuickTableHeader header)
        {
        }

        public virtual void Process(QuickTableFooter footer)
        {
        }

        public virtual void Exit(QuickTableFooter footer)
        {
        }

        public virtual void Process(QuickTableDivider divider)
        {
        }

        public virtual void Exit(QuickTableDivider divider)
        {
        }

        public virtual void Process(QuickTableRow row)
        {
        }

        public virtual void Exit(QuickTableRow row)
        {
        }

        /// <summary>
        /// TextCell, ImageCell and ContainerCell each have their own pair, so cell kinds are
        /// handled separately without casts.
        /// </summary>
        public virtual void Process(TextCell cell)
        {
        }

        public virtual void Exit(TextCell cell)
        {
        }

        public virtual void Process(ImageCell cell)
        {
        }

        public virtual void Exit(ImageCell cell)
        {
        }

        public virtual void Process(ContainerCell cell)
        {
        }

        public virtual void Exit(ContainerCell cell)
        {
        }

        public virtual void Process(Infragistics.Documents.Reports.Report.Text.Text text)
        {
        }

        public virtual void Exit(Infragistics.Documents.Reports.Report.Text.Text text)
        {
        }

        public virtual void Process(Image image)
        {
        }

        public virtual void Exit(Image image)
        {
        }

        /// <summary>
        /// Metafile here binds to the internal layout block in this namespace, not the Graphics
        /// Metafile, which this file does not import.
        /// </summary>
        public virtual void Process(Metafile metafile)
        {
        }

        /// <summary>
        /// Metafile.Process calls Process and then Exit with no try/finally, so if a visitor's
        /// Process throws, Exit is skipped; a visitor that pairs state across the two must allow
        /// for that.
        /// </summary>
        public virtual void Exit(Metafile metafile)
        {
        }

        public virtual void Process(Rule rule)
        {
        }

        public virtual void Exit(Rule rule)
        {
        }

        public virtual void Process(Gap gap)
        {
        }

        public virtual void Exit(Gap gap)
        {
        }

        public virtual void Process(Dummy dummy)
        {
        }

        public virtual void Exit(Dummy dummy)
        {
        }

        public virtual void Process(Group group)
        {
        }

        public virtual void Exit(Group group)
        {
        }

        public virtual void Process(Chain chain)
        {
        }

        public virtual void Exit(Chain chain)
        {
        }

        public virtual void Process(Infragistics.Documents.Reports.Report.Band.Band band)
        {
        }

        public virtual void Exit(Infragistics.Documents.Reports.Report.Band.Band band)
        {
        }

        /// <summary>
        /// Band, Table, Grid and QuickTable each repeat the header, footer and divider pattern with
        /// their own types, so shared visitor logic must be called from each overload.
        /// </summary>
        public virtual void Process(BandHeader header)
        {
        }

        public virtual void Exit(BandHeader header)
        {
        }

        public virtual void Process(BandFooter footer)
        {
        }

        public virtual void Exit(BandFooter footer)
        {
        }

        public virtual void Process(BandDivider divider)
        {
        }

        public virtual void Exit(BandDivider divider)
        {
        }

        public virtual void Process(Infragistics.Documents.Reports.Report.Table.Table table)
        {
        }

        public virtual void Exit(Infragistics.Documents.Reports.Report.Table.Table table)
        {
        }

        public virtual void Process(TableHeader header)
        {
        }

        public virtual void Exit(TableHeader header)
        {
        }

        public virtual void Process(TableFooter footer)
        {
        }

        public virtual void Exit(TableFooter footer)
        {
        }

        public virtual void Process(TableDivider divider)
        {
        }

        public virtual void Exit(TableDivider divider)
        {
        }

        public virtual void Process(TableRow row)
        {
        }

        public virtual void Exit(TableRow row)
        {
        }

        public virtual void Process(TableCell cell)
        {
        }

        public virtual void Exit(TableCell cell)
        {
        }

        /// <summary>
        /// Grid and Flow also have column overloads, GridColumn and FlowColumn, alongside their
        /// other part types.
        /// </summary>
        public virtual void Process(Infragistics.Documents.Reports.Report.Grid.Grid grid)
        {
        }

        public virtual void Exit(Infragistics.Documents.Reports.Report.Grid.Grid grid)
        {
        }

        public virtual void Process(GridColumn column)
        {
        }

        public virtual void Exit(GridColumn column)
        {
        }

        public virtual void Process(GridHeader header)
        {
        }

        public virtual void Exit(GridHeader header)
        {
        }

        public virtual void Process(GridFooter footer)
        {
        }

        public virtual void Exit(GridFooter footer)
        {
        }

        public virtual void Process(GridDivider divider)
        {
        }

        public virtual void Exit(GridDivider divider)
        {
        }

        public virtual void Process(GridRow row)
        {
        }

        public virtual void Exit(GridRow row)
        {
        }

        public virtual void Process(GridCell cell)
        {
        }

        public virtual void Exit(GridCell cell)
        {
        }

        public virtual void Process(Infragistics.Documents.Reports.Report.Flow.Flow flow)
        {
        }

        public virtual void Exit(Infragistics.Documents.Reports.Report.Flow.Flow flow)
        {
        }

        public virtual void Process(FlowColumn column)
        {
        }

        public virtual void Exit(FlowColumn column)
        {
        }

        /// <summary>
        /// FlowColumnBreak, RowBreak and PageBreak are separate overloads, so a visitor can react
        /// to each kind of break on its own.
        /// </summary>
        public virtual void Process(FlowColumnBreak columnBreak)
        {
        }

        public virtual void Exit(FlowColumnBreak columnBreak)
        {
        }

        public virtual void Process(RowBreak rowBreak)
        {
        }

        public virtual void Exit(RowBreak rowBreak)
        {
        }

        public virtual void Process(Infragistics.Documents.Reports.Report.List.List list)
        {
        }

        public virtual void Exit(Infragistics.Documents.Reports.Report.List.List list)
        {
        }

        public virtual void Process(ListItem item)
        {
        }

        public virtual void Exit(ListItem item)
        {
        }

        public virtual void Process(Infragistics.Documents.Reports.Report.Tree.Tree tree)
        {
        }

        public virtual void Exit(Infragistics.Documents.Reports.Report.Tree.Tree tree)
        {
        }

        public virtual void Process(Node node)
        {
        }

        public virtual void Exit(Node node)
        {
        }

        public virtual void Process(Caption caption)
        {
        }

        public virtual void Exit(Caption caption)
        {
        }

        public virtual void Process(Site site)
        {
        }

        public virtual void Exit(Site site)
        {
        }

        public virtual void Process(Label label)
        {
        }

        public virtual void Exit(Label label)
        {
        }

        /// <summary>
        /// Shapes resolves through the enclosing namespace to
        /// Infragistics.Documents.Reports.Report.Shapes, naming the Line class there.
        /// </summary>
        public virtual void Process(Shapes.Line line)
        {
        }

        public virtual void Exit(Shapes.Line line)
        {
        }

        public virtual void Process(Polyline polyline)
        {
        }

        public virtual void Exit(Polyline polyline)
        {
        }

        public virtual void Process(Polygon polygon)
        {
        }

        public virtual void Exit(Polygon polygon)
        {
        }

        public virtual void Process(Rectangle rectangle)
        {
        }

        public virtual void Exit(Rectangle rectangle)
        {
        }

        public virtual void Process(Ellipse ellipse)
        {
        }

        public virtual void Exit(Ellipse ellipse)
        {
        }

        public virtual void Process(Arc arc)
        {
        }

        public virtual void Exit(Arc arc)
        {
        }

        public virtual void Process(Pie pie)
        {
        }

        public virtual void Exit(Pie pie)
        {
        }

        public virtual void Process(Path path)
        {
        }

        public virtual void Exit(Path path)
        {
        }

        public virtual void Process(Canvas canvas)
        {
        }

        public virtual void Exit(Canvas canvas)
        {
        }

        public virtual void Process(Rotator rotator)
        {
        }

        public virtual void Exit(Rotator rotator)
        {
        }

        public virtual void Process(Container container)
        {
        }

        public virtual void Exit(Container container)
        {
        }

        public virtual void Process(Condition condition)
        {
        }

        public virtual void Exit(Condition condition)
        {
        }

        public virtual void Process(Stretcher stretcher)
        {
        }

        public virtual void Exit(Stretcher stretcher)
        {
        }

        public virtual void Process(PageBreak pageBreak)
        {
        }

        public virtual void Exit(PageBreak pageBreak)
        {
        }

        /// <summary>
        /// TOC and Index share their names with their own namespaces, so the full path, ending in
        /// TOC.TOC or Index.Index, is needed to reach the class.
        /// </summary>
        public virtual void Process(Infragistics.Documents.Reports.Report.TOC.TOC toc)
        {
        }

        public virtual void Exit(Infragistics.Documents.Reports.Report.TOC.TOC toc)
        {
        }

        /// <summary>
        /// TOC and Index both define a class named Item, and both namespaces are imported, so the
        /// bare name Item would be ambiguous; each overload names its own.
        /// </summary>
        public virtual void Process(Infragistics.Documents.Reports.Report.TOC.Item item)
        {
        }

        public virtual void Exit(Infragistics.Documents.Reports.Report.TOC.Item item)
        {
        }

        public virtual void Process(Infragistics.Documents.Reports.Report.Index.Index index)
        {
        }

        public virtual void Exit(Infragistics.Documents.Reports.Report.Index.Index index)
        {
        }

        public virtual void Process(Infragistics.Documents.Reports.Report.Index.Item item)
        {
        }

        public virtual void Exit(Infragistics.Documents.Reports.Report.Index.Item item)
        {
        }

        /// <summary>
        /// Like every type above, Marker gets empty defaults; a new element type needs a pair added
        /// here, and existing visitors still compile and ignore it.
        /// </summary>
        public virtual void Process(Marker marker)
        {
        }

        public virtual void Exit(Marker marker)
        {
        }
    }
}
