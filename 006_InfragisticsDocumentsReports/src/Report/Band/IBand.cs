/*
 * Declares the contract for a band: a content element with a header, footer and divider part
 * beside its body, plus size, border, margin, padding and background settings. Header, Footer and
 * Divider are get-only, so a caller configures the parts the band hands out instead of assigning
 * new ones. Most Add methods return an interface for the element they add, and AddBand returns
 * IBand, so bands can hold bands. AddDummy and AddPageBreak return nothing.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Flow;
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

namespace Infragistics.Documents.Reports.Report.Band
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
    public interface IBand
    {
        ContentAlignment Alignment { get; set; }
        IBandHeader Header { get; }
        IBandFooter Footer { get; }
        IBandDivider Divider { get; }
        Width Width { get; set; }
        Height Height { get; set; }
        Borders Borders { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        Background Background { get; set; }
        Boolean KeepSolid { get; set; }
        Boolean Stretch { get; set; }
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
        /// Needs an IContainer, such as one returned by AddContainer, so a container is added
        /// before a condition that refers to it.
        /// </summary>
        ICondition AddCondition(IContainer container, Boolean fit);
        IStretcher AddStretcher();
        void AddDummy();
        void AddPageBreak();
        ITOC AddTOC();
        IIndex AddIndex();
        /// <summary>
        /// Takes no bounds or available-space argument; callers get a Size back without supplying
        /// layout limits.
        /// </summary>
        Size Measure();
        /// <summary>
        /// Typed as Object, so callers cast to learn the owning element's kind.
        /// </summary>
        Object Parent { get; }
    }
}
