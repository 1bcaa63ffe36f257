/*
 * Declares a flow element that gains columns through AddColumn and takes explicit column and row
 * breaks. It also offers the same broad set of Add methods a band body has. Each IFlowColumn leads
 * back to its flow through a Parent typed IFlow. Unlike IBand, it has no header, footer, divider
 * or Stretch flag. ApplyPattern takes a FlowPattern, and Measure returns a Size without taking any
 * bounds.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Tree;

namespace Infragistics.Documents.Reports.Report.Flow
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
    public interface IFlow
    {
        ContentAlignment Alignment { get; set; }
        Width Width { get; set; }
        Height Height { get; set; }
        Borders Borders { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        Background Background { get; set; }
        Boolean KeepSolid { get; set; }
        IFlowColumn AddColumn();
        /// <summary>
        /// AddColumnBreak and AddRowBreak return nothing, so a break cannot be configured after it
        /// is added.
        /// </summary>
        void AddColumnBreak();
        void AddRowBreak();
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
        /// <summary>
        /// The IContainer argument can come from AddContainer on this flow, so that call goes
        /// first.
        /// </summary>
        ICondition AddCondition(IContainer container, Boolean fit);
        IStretcher AddStretcher();
        void AddDummy();
        void AddPageBreak();
        ITOC AddTOC();
        IIndex AddIndex();
        void ApplyPattern(FlowPattern pattern);
        Size Measure();
        Object Parent { get; }
    }
}
