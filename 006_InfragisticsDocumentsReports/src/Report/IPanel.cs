/*
 * Internal contract for placing content at given coordinates. Every Add method takes left and top
 * values, and each one has an overload that adds an angle. It offers only these positioned element
 * kinds, with no quick elements, gaps, conditions or containers. Content exposes an
 * ElementCollection and Shapes exposes an IShapes.
 */
namespace Infragistics.Documents.Reports.Report {
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
    using System.Collections.Generic;
    using Graphics;
    using Shapes;
    using Text;
    using Band;
    using Table;
    using Grid;
    using Flow;
    using List;
    using Tree;

    interface IPanel {
        /// <summary>
        /// Getter-only, like Content and Shapes, so none of the three can be replaced through this
        /// interface.
        /// </summary>
        AttachedProperties AttachedProperties { get; }
        ElementCollection Content { get; }
        IShapes Shapes { get; }
        /// <summary>
        /// Each pair's second overload adds an angle after the left and top position.
        /// </summary>
        IText AddText(float left, float top);
        IText AddText(float left, float top, float angle);
        /// <summary>
        /// The image and metafile overloads take the source object first, then the position and an
        /// optional angle.
        /// </summary>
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
    }
}
