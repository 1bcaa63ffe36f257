/*
 * Internal block contract: settable margins, resolved margins, and bounds computed from a
 * composition and a graphics.
 */
namespace Infragistics.Documents.Reports.Report {
    using Graphics;
    using Projection;
    
    interface IBlock {
        Margins Margins { get; set; }
        Bounds GetBounds(Composition composition, IGraphics graphics);
        Margins MarginsResolved { get; }
    }
}
