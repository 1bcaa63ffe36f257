/*
 * Declares a site, an element whose Add methods each take left and top floats, with a second
 * overload of each that also takes an angle. Content enters through these positioned Add methods
 * and through the get-only Shapes collection. The quick, text-only, chain, condition, stretcher
 * and page-break entries of other containers have no counterpart here. AddSite returns ISite, so
 * sites can hold sites.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Band;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Shapes;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Table;

namespace Infragistics.Documents.Reports.Report
{
    public interface ISite
    {
        Width Width { get; set; }
        Height Height { get; set; }
        Borders Borders { get; set; }
        Margins Margins { get; set; }
        Paddings Paddings { get; set; }
        Background Background { get; set; }
        /// <summary>
        /// Get-only, so callers work with the IShapes instance the site returns rather than
        /// assigning their own.
        /// </summary>
        IShapes Shapes { get; }
        /// <summary>
        /// Each element kind comes in a pair: the shorter overload takes only left and top, and the
        /// longer one also takes an angle as a float.
        /// </summary>
        IText AddText(float left, float top);
        IText AddText(float left, float top, float angle);
        IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image, float left, float top);
        IImage AddImage(Infragistics.Documents.Reports.Graphics.Image image, float left, float top, float angle);
        IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile, float left, float top);
        IMetafile AddMetafile(Infragistics.Documents.Reports.Graphics.Metafile metafile, float left, float top, float angle);
        IRule AddRule(float left, float top);
        IRule AddRule(float left, float top, float angle);
        IGroup AddGroup(float left, float top);
        IGroup AddGroup(float left, float top, float angle);
        IBand AddBand(float left, float top);
        IBand AddBand(float left, float top, float angle);
        ITable AddTable(float left, float top);
        ITable AddTable(float left, float top, float angle);
        IGrid AddGrid(float left, float top);
        IGrid AddGrid(float left, float top, float angle);
        IFlow AddFlow(float left, float top);
        IFlow AddFlow(float left, float top, float angle);
        IList AddList(float left, float top);
        IList AddList(float left, float top, float angle);
        ITree AddTree(float left, float top);
        ITree AddTree(float left, float top, float angle);
        ISite AddSite(float left, float top);
        ISite AddSite(float left, float top, float angle);
        ICanvas AddCanvas(float left, float top);
        ICanvas AddCanvas(float left, float top, float angle);
        /// <summary>
        /// Typed as Object, so callers cast to learn what holds this site.
        /// </summary>
        Object Parent { get; }
    }
}
