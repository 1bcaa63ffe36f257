/*
 * Declares a grid cell, obtained from AddCell on a grid row, header, footer or divider. A cell
 * takes content through the same broad set of Add methods a band body uses, and it spans columns
 * and rows through ColSpan and RowSpan. It has alignment, height, borders, paddings and background
 * settings, but no Width or Margins of its own.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report.Grid
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
    public interface IGridCell
    {
        ContentAlignment Alignment { get; set; }
        /// <summary>
        /// Both span counts are read/write, so a cell's extent can change after the cell is added.
        /// </summary>
        Int32 ColSpan { get; set; }
        Int32 RowSpan { get; set; }
        Height Height { get; set; }
        Borders Borders { get; set; }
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
        IContainer AddContainer(String name);
        ICondition AddCondition(IContainer container, Boolean fit);
        IStretcher AddStretcher();
        void AddDummy();
        void AddPageBreak();
        ITOC AddTOC();
        IIndex AddIndex();
        /// <summary>
        /// Typed IGridRow, so the owning grid is reached through the row's own Parent.
        /// </summary>
        IGridRow Parent { get; }
        /// <summary>
        /// Get-only, beside the settable Borders, so the resolved value is read here but never
        /// assigned through this interface.
        /// </summary>
        Borders BordersResolved { get; }
    }
}
