/*
 * Describes the divider part a band exposes through IBand.Divider. It repeats the band's
 * decoration properties and a subset of its Add methods, and adds an Inner flag and a Layout
 * choice of Horizontal or Vertical. It has no Width, Parent or Measure. It also has no chain,
 * condition, stretcher, dummy, page-break, table-of-contents or index entries.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report.Band;

namespace Infragistics.Documents.Reports.Report.Band
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
    public interface IBandDivider
    {
        Boolean Inner { get; set; }
        Layout Layout { get; set; }
        ContentAlignment Alignment { get; set; }
        Height Height { get; set; }
        Borders Borders { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        Background Background { get; set; }
        IQuickText AddQuickText(String text);
        IQuickImage AddQuickImage(Image image);
        IQuickList AddQuickList();
        IQuickTable AddQuickTable();
        IText AddText();
        IImage AddImage(Image image);
        IMetafile AddMetafile(Metafile metafile);
        IRule AddRule();
        IGap AddGap();
        IGroup AddGroup();
        /// <summary>
        /// Returns a full IBand, which does offer the entries this divider lacks, so they can be
        /// placed inside a nested band.
        /// </summary>
        IBand AddBand();
        ITable AddTable();
        IGrid AddGrid();
        IFlow AddFlow();
        IList AddList();
        ITree AddTree();
        ISite AddSite();
        ICanvas AddCanvas();
        IRotator AddRotator();
        IContainer AddContainer(String name);
    }
}
