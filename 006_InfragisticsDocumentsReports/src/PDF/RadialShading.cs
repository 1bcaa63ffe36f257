using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.PDF.Atoms;

namespace Infragistics.Documents.Reports.PDF
{
    /// <summary>
    /// Represents a radial shading.
    /// </summary>
    internal class RadialShading : Shading
    {
        /// <summary>
        /// The shading center.
        /// </summary>
        private Point _center;
        /// <summary>
        /// The shading radius.
        /// </summary>
        private float _radius;
        /// <summary>
        /// The focus position.
        /// </summary>
        private Point _focus;
        /// <summary>
        /// The gradient function.
        /// </summary>
        private GradientFunction _function;


        /// <summary>
        /// Initializes a new instance of the RadialShading class.
        /// </summary>
        /// <param name="center">The center position of the radial gradient.</param>
        /// <param name="radius">The shading radius.</param>
        /// <param name="focus">The focus position.</param>
        /// <param name="blend">The defining color blend.</param>
        public RadialShading(Point center, float radius, Point focus, ColorBlend blend)
        {
            if (center == null)
            {
                throw new System.ArgumentNullException("center");
            }
            if (focus == null)
            {
                throw new System.ArgumentNullException("focus");
            }

            _center = center;
            _radius = radius;
            _focus = focus;
            // The blend becomes a separate function object, added to the document in AddNotify so
            // the shading can refer to it.
            _function = new GradientFunction(blend);
        }


        /// <summary>
        /// Notifies that the object has been added to the document.
        /// </summary>
        public override void AddNotify()
        {
            _document.Add(_function);
        }

        /// <summary>
        /// Writes the atom contents to the PDF.
        /// </summary>
        /// <param name="writer">The PDF writer.</param>
        public override void Write(Writer writer)
        {
            writer.Write(_id);
            writer.Write(" 0 obj");
            writer.Write(ReportConstants.LineBreak);
            Dictionary d = new Dictionary();
            d.WrapBound = WrapBounds.Zoom;
            d.Add(new Name("ShadingType"), new Integer((int)ShadingType.Radial));
            // Colors are fixed to RGB, so the gradient function must output three components per
            // sample.
            d.Add(new Name("ColorSpace"), new Name("DeviceRGB"));
            d.Add(new Name("AntiAlias"), new Boolean(false));
            Array c = new Array();
            // Coords describe two circles: the outer one at the center with the given radius, and
            // an inner one of radius zero at the focus.
            c.Add(new Real(_center.X));
            c.Add(new Real(_center.Y));
            c.Add(new Real(_radius));
            c.Add(new Real(_focus.X));
            c.Add(new Real(_focus.Y));
            // A zero radius makes the gradient start from a single point at the focus and spread
            // out to the outer circle.
            c.Add(new Real(0));
            d.Add(new Name("Coords"), c);
            d.Add(new Name("Function"), new Reference(_function));
            // Both ends are extended, so the first and last colors fill the area before the focus
            // and beyond the outer circle.
            Array e = new Array();
            e.Add(new Boolean(true));
            e.Add(new Boolean(true));
            d.Add(new Name("Extend"), e);
            d.Write(writer);
            writer.Write(ReportConstants.LineBreak);
            writer.Write("endobj");
            writer.Write(ReportConstants.LineBreak);
        }
    } // RadialShading
}
