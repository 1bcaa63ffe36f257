/*
 * Represents a rectangular region of a projection page and paints its frame as a clip outline, a
 * background fill and border strokes. An area's Left and Top are relative to its parent
 * composition. LeftOffset, TopOffset and Page read from that parent, and ClientToView adds the
 * offsets to turn local coordinates into page coordinates. ResetScene shrinks the inner scene
 * rectangle by half of each border stroke and by the paddings, so content laid out in the scene
 * stays inside the frame. Draw saves the graphics state, clips to the possibly rounded outline,
 * fills the background, strokes the borders and restores the state. The three static helpers can
 * also be called on their own with explicit bounds.
 */
namespace Infragistics.Documents.Reports.Report.Projection
{
    using System;

    using Infragistics.Documents.Reports.Graphics;

    /// <summary>
    /// Rectangular area that belongs to a <see cref="ProjectionPage"/>.
    /// </summary>
    internal class Area
    {
        /// <summary>
        /// Default borders.
        /// </summary>
        protected static Borders _defaultBorders = new Borders();

        /// <summary>
        /// Default margins.
        /// </summary>
        protected static Margins _defaultMargins = new Margins();

        /// <summary>
        /// Default paddings.
        /// </summary>
        protected static Paddings _defaultPaddings = new Paddings();

        /// <summary>
        /// Default background.
        /// </summary>
        protected static Background _defaultBackground = new Background();

        /// <summary>
        /// Page.
        /// </summary>
        protected ProjectionPage _page;

        /// <summary>
        /// Parent.
        /// </summary>
        protected Composition _parent;

        /// <summary>
        /// Virtual scene.
        /// </summary>
        protected Scene _scene;

        /// <summary>
        /// Offset from the left.
        /// </summary>
        protected float _left;

        /// <summary>
        /// Offset from the top.
        /// </summary>
        protected float _top;

        /// <summary>
        /// Width.
        /// </summary>
        protected float _width;

        /// <summary>
        /// Height.
        /// </summary>
        protected float _height;

        /// <summary>
        /// Angle in degrees for content rotation around the top-left corner of the area.
        /// </summary>
        protected float _rotationAngle;

        /// <summary>
        /// Borders.
        /// </summary>
        protected Borders _borders;

        /// <summary>
        /// Paddings.
        /// </summary>
        protected Paddings _paddings;

        /// <summary>
        /// Background.
        /// </summary>
        protected Background _background;

        /// <summary>
        /// Area is empty.
        /// </summary>
        protected bool _empty;

        /// <summary>
        /// Area is fake and should be used to calculate position only.
        /// It would not have a visual representation.
        /// </summary>
        protected bool _fake;

        /// <summary>
        /// Margins.
        /// </summary>
        protected Margins _margins;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Area()
        {
            // Each new area gets its own scene but shares the static default borders, paddings,
            // background and margins objects with every other new area. Changing one of these in
            // place through a getter, instead of assigning a new object, alters what every area
            // still holding the default sees.
            _scene = new Scene();
            _borders = _defaultBorders;
            _paddings = _defaultPaddings;
            _background = _defaultBackground;
            _margins = _defaultMargins;
        }

        /// <summary>
        /// Maximum height.
        /// </summary>
        public const int MaxHeight = 65535;  

        /// <summary>
        /// Gets or sets the background.
        /// </summary>
        /// <value>The background.</value>
        public Background Background
        {
            // A new background is created only after the field has been set to null; until then
            // the getter returns the shared default assigned in the constructor.
            get
            {
                if (_background == null)
                {
                    _background = new Background();
                }
                return _background;
            }
            set
            {
                _background = value;
            }
        }

        /// <summary>
        /// Gets or sets the borders.
        /// </summary>
        /// <value>The borders.</value>
        public Borders Borders
        {
            // Unlike Background and Paddings, this getter returns null after a null assignment.
            // ResetScene, ClipBounds and DrawBorders all treat null borders as no borders and
            // square corners.
            get
            {
                return _borders;
            }
            set
            {
                _borders = value;
            }
        }

        /// <summary>
        /// Gets or sets the fake.
        /// </summary>
        /// <value>The fake.</value>
        public bool Fake
        {
            // A fake area still has a position and size for layout, but Draw paints nothing for
            // it.
            get
            {
                return _fake;
            }
            set
            {
                _fake = value;
            }
        }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        public float Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }

        /// <summary>
        /// Gets or sets the left.
        /// </summary>
        /// <value>The left.</value>
        public float Left
        {
            get
            {
                return _left;
            }
            set
            {
                _left = value;
            }
        }

        /// <summary>
        /// Gets the left offset.
        /// </summary>
        /// <value>The left offset.</value>
        public float LeftOffset
        {
            get
            {
                // A root area has offset 0. Otherwise the parent's Left is added to the parent's
                // own LeftOffset, so the value builds up along the parent chain. For example, a
                // parent with Left 10 and LeftOffset 5 gives 15.
                if (_parent != null)
                {
                    return _parent.Left + _parent.LeftOffset;
                }
                return 0;
            }
        }

        /// <summary>
        /// Gets or sets the paddings.
        /// </summary>
        /// <value>The paddings.</value>
        public Paddings Paddings
        {
            get
            {
                // This is lazily created the same way as Background, so the getter does not return
                // null even after a null assignment.
                if (_paddings == null)
                {
                    _paddings = new Paddings();
                }
                return _paddings;
            }
            set
            {
                _paddings = value;
            }
        }

        /// <summary>
        /// Gets or sets the page.
        /// </summary>
        /// <value>The page.</value>
        public ProjectionPage Page
        {
            get
            {
                // While a parent is set, the page comes from the parent and the _page field is
                // ignored. Setting Page on a child has no effect on this getter until Parent is
                // cleared.
                if (_parent != null)
                {
                    return _parent.Page;
                }
                return _page;
            }
            set
            {
                _page = value;
            }
        }

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public Composition Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        /// <summary>
        /// Gets or sets the rotation angle.
        /// </summary>
        /// <value>The rotation angle.</value>
        public float RotationAngle
        {
            get
            {
                return _rotationAngle;
            }
            set
            {
                _rotationAngle = value;
            }
        }

        /// <summary>
        /// Gets the scene.
        /// </summary>
        /// <value>The scene.</value>
        public Scene Scene
        {
            get
            {
                return _scene;
            }
        }

        /// <summary>
        /// Sets the margins.
        /// </summary>
        /// <value>The margins.</value>
        /// <remarks> 
        /// <p class="note">
        /// <b>Note: </b> This property is write-only as <see cref="Area"/> class does not
        /// support external margins getter. It has internal getter to be used in 
        /// calculation pipeline.
        /// </p>
        /// </remarks>
        public Margins Margins
        {
            // Null is accepted here; MarginsResolved substitutes the shared default when the field
            // is null.
            set
            {
                _margins = value;
            }
        }

        /// <summary>
        /// Internal layout reads margins through this property, which never returns null because a
        /// null field falls back to the shared static default.
        /// </summary>
        internal Margins MarginsResolved
        {
            get
            {
                if (_margins == null)
                {
                    return _defaultMargins;
                }
                return _margins;
            }
        }

        /// <summary>
        /// Gets or sets the top.
        /// </summary>
        /// <value>The top.</value>
        public float Top
        {
            get
            {
                return _top;
            }
            set
            {
                _top = value;
            }
        }

        /// <summary>
        /// Gets the top offset.
        /// </summary>
        /// <value>The top offset.</value>
        public float TopOffset
        {
            get
            {
                // Mirrors LeftOffset on the vertical axis: the parent's Top plus the parent's own
                // TopOffset, or 0 for a root area.
                if (_parent != null)
                {
                    return _parent.Top + _parent.TopOffset;
                }
                return 0;
            }
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        public float Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }

        /// <summary>
        /// Gets or sets the empty.
        /// </summary>
        /// <value>The empty.</value>
        public virtual bool Empty
        {
            get
            {
                return _empty;
            }
            set
            {
                _empty = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="Point"/> on a <see cref="ProjectionPage"/> that corresponds 
        /// to the specified point within the <see cref="Area"/>.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns></returns>
        public Point ClientToView(float x, float y)
        {
            // Example: an area with Left 20 and Top 30, whose parent has Left 10, Top 5 and zero
            // offsets, maps local (3, 4) to page (3 + 10 + 20, 4 + 5 + 30) = (33, 39).
            return new Point(x + LeftOffset + _left, y + TopOffset + _top);
        }

        /// <summary>
        /// Draws the area.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <remarks>
        /// <p class="body">
        /// Implementation should draw the area's conents and not its background and borders.
        /// </p>
        /// </remarks>
        public virtual void Draw(IGraphics graphics)
        {
            // Don't allow width or height to be 0
            if (_width <= 0 || _height <= 0)
            {
                // A zero or negative width or height skips all drawing, including the clip and the
                // state save, so no SaveState is left unbalanced.
                return;
            }

            // The SaveState and RestoreState pair brackets the clip set by ClipBounds. The clip
            // then applies to the background and borders of this area only and is gone before the
            // next area draws.
            if (!_fake)
            {
                // Save the clipping area
                graphics.SaveState();

                // Get the point on the view that corresponds to the current point in the area
                Point point = ClientToView(0, 0);
                // This is the area's outer top-left corner on the page. Background and borders use
                // the full width and height from here, not the smaller scene rectangle that
                // ResetScene computes.
                float left = point.X;
                float top = point.Y;

                // Draw the clipping area. Clipping is required so that the 
                // borders and content of the area do not overlap with neighboring 
                // areas.
                ClipBounds(graphics, left, top, _width, _height, _borders);
                // Now draw the background
                DrawBackground(graphics, left, top, _width, _height, _background);
                // Draw the borders (they may be thick and go over the clipping area
                DrawBorders(graphics, left, top, _width, _height, _borders);
                // Restore the clipping area
                graphics.RestoreState();
            }
        }

        /// <summary>
        /// Resets the scene.
        /// </summary>
        public virtual void ResetScene()
        {
            // The scene is reset to the full area size in local coordinates, then reduced per
            // border side and by the paddings. Example: width 100, left pen 2, right pen 4 and
            // paddings of 5 on each side give scene Left 0 + 1 + 5 = 6 and Width 100 - 1 - 2 - 10
            // = 87.
            _scene.Left = 0;
            _scene.Top = 0;
            _scene.Width = _width;
            _scene.Height = _height;
            // Only half a pen width is removed per side. DrawBorders strokes along the area's
            // edge, so half of each line falls inside the area and half outside. Sides without a
            // pen take no space.
            if (_borders != null)
            {
                // Left and top borders both move the origin and shrink the size; right and bottom
                // borders only shrink it.
                if (_borders.HasLeft && _borders.Left.Pen != null)
                {
                    _scene.Left += _borders.Left.Pen.Width / 2;
                    _scene.Width -= _borders.Left.Pen.Width / 2;
                }
                if (_borders.HasTop && _borders.Top.Pen != null)
                {
                    _scene.Top += _borders.Top.Pen.Width / 2;
                    _scene.Height -= _borders.Top.Pen.Width / 2;
                }
                if (_borders.HasRight && _borders.Right.Pen != null)
                {
                    _scene.Width -= _borders.Right.Pen.Width / 2;
                }
                if (_borders.HasBottom && _borders.Bottom.Pen != null)
                {
                    _scene.Height -= _borders.Bottom.Pen.Width / 2;
                }
            }
            // A null paddings field is skipped. Nothing is clamped, so borders and paddings wider
            // than the area leave a negative scene width or height.
            if (_paddings != null)
            {
                _scene.Left += _paddings.Left;
                _scene.Top += _paddings.Top;
                _scene.Width -= _paddings.Left + _paddings.Right;
                _scene.Height -= _paddings.Top + _paddings.Bottom;
            }
        }

        /// <summary>
        /// Clips the bounds.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="borders">The borders.</param>
        public static void ClipBounds(IGraphics graphics, float left, float top, float width, float height, Borders borders)
        {
            // Corners that are absent keep radius 0 and are therefore square.
            float tlRadius = 0, trRadius = 0, brRadius = 0, blRadius = 0;

            // Null borders give all four radii 0, so the clip is the plain rectangle.
            if (borders != null)
            {
                Corners corners = borders.Corners;
                if (corners.HasTopLeft)
                {
                    tlRadius = corners.TopLeft.Radius;
                }
                if (corners.HasTopRight)
                {
                    trRadius = corners.TopRight.Radius;
                }
                if (corners.HasBottomRight)
                {
                    brRadius = corners.BottomRight.Radius;
                }
                if (corners.HasBottomLeft)
                {
                    blRadius = corners.BottomLeft.Radius;
                }
            }
            // isRectangle is also passed to StartShape and selects the four-line path below
            // instead of the rounded outline.
            bool isRectangle = (tlRadius == 0 && trRadius == 0 && brRadius == 0 && blRadius == 0);
            
            graphics.StartShape(PaintMode.Filling, isRectangle);
            if (isRectangle)
            {
                // The rectangle is traced clockwise from the top-left corner and closed back to
                // it.
                float x1 = left;
                float y1 = top;
                float x2 = x1 + width;
                float y2 = y1 + height;
                graphics.MoveTo(x1, y1);
                graphics.LineTo(x2, y1);
                graphics.LineTo(x2, y2);
                graphics.LineTo(x1, y2);
                graphics.ClosePath();
            }
            else
            {
                // This path is the same outline that DrawBorders strokes, so the fill region and
                // the border strokes share one shape.
                float x = left;
                float y = top;

                // p1 to p8 are where the straight edges meet the corner arcs, clockwise from the
                // top: p1-p2 top, p3-p4 right, p5-p6 bottom, p7-p8 left. With left 0, top 0, width
                // 100, height 50 and all radii 10: p1 (10,0), p2 (90,0), p3 (100,10), p4 (100,40),
                // p5 (90,50), p6 (10,50), p7 (0,40), p8 (0,10).
                float p1x = x + tlRadius, p1y = y;
                float p2x = x + width - trRadius, p2y = y;
                float p3x = x + width, p3y = y + trRadius;
                float p4x = x + width, p4y = y + height - brRadius;
                float p5x = x + width - brRadius, p5y = y + height;
                float p6x = x + blRadius, p6y = y + height;
                float p7x = x, p7y = y + height - blRadius;
                float p8x = x, p8y = y + tlRadius;

                // Each corner gets two cubic Bézier control points. They stay 0 and are never used
                // when that corner's radius is 0.
                float p2_1x = 0, p2_1y = 0, p2_2x = 0, p2_2y = 0;
                float p3_1x = 0, p3_1y = 0, p3_2x = 0, p3_2y = 0;
                float p6_1x = 0, p6_1y = 0, p6_2x = 0, p6_2y = 0;
                float p7_1x = 0, p7_1y = 0, p7_2x = 0, p7_2y = 0;
                if (trRadius > 0)
                {
                    // Each corner block approximates a quarter circle from angle a1 to a2. The
                    // factor k = 4/3 × (1 − cos(θ/2)) / sin(θ/2) is the usual Bézier circle
                    // factor; for θ = π/2 it is 4/3 × 0.2929 / 0.7071 ≈ 0.5523.
                    float a1 = 0;
                    float a2 = (float)System.Math.PI / 2;
                    float s1 = (float)System.Math.Sin(a1), c1 = (float)System.Math.Cos(a1);
                    float s2 = (float)System.Math.Sin(a2), c2 = (float)System.Math.Cos(a2);
                    float k = 4 * (float)(1 - System.Math.Cos((a2 - a1) / 2)) / (float)System.Math.Sin((a2 - a1) / 2) / 3;
                    // These control points are first taken relative to the arc centre. The y terms
                    // are negated because page y grows downward while the angles are measured
                    // counter-clockwise.
                    p2_1x = trRadius * (c2 + k * s2);
                    p2_1y = -trRadius * (s2 - k * c2);
                    p2_2x = trRadius * (c1 - k * s1);
                    p2_2y = -trRadius * (s1 + k * c1);
                    // Shifting by the arc centre (p2x, p2y + r) places the controls at (p2x + kr,
                    // p2y) and (p3x, p3y − kr). With r = 10 these are (p2x + 5.52, p2y) and (p2x +
                    // 10, p2y + 4.48), and the curve ends at p3.
                    p2_1x += p2x;
                    p2_1y += p2y + trRadius;
                    p2_2x += p2x;
                    p2_2y += p2y + trRadius;
                }
                if (brRadius > 0)
                {
                    float a1 = (float)System.Math.PI * 0.5f * 3;
                    float a2 = (float)System.Math.PI * 2;
                    float s1 = (float)System.Math.Sin(a1), c1 = (float)System.Math.Cos(a1);
                    float s2 = (float)System.Math.Sin(a2), c2 = (float)System.Math.Cos(a2);
                    float k = 4 * (float)(1 - System.Math.Cos((a2 - a1) / 2)) / (float)System.Math.Sin((a2 - a1) / 2) / 3;
                    p3_1x = brRadius * (c2 + k * s2);
                    p3_1y = -brRadius * (s2 - k * c2);
                    p3_2x = brRadius * (c1 - k * s1);
                    p3_2y = -brRadius * (s1 + k * c1);
                    // The bottom-right arc's centre is (p4x − r, p4y). The curve runs from p4 to
                    // p5 with controls (p4x, p4y + kr) and (p5x + kr, p5y).
                    p3_1x += p4x - brRadius;
                    p3_1y += p4y;
                    p3_2x += p4x - brRadius;
                    p3_2y += p4y;
                }
                if (blRadius > 0)
                {
                    float a1 = (float)System.Math.PI;
                    float a2 = (float)System.Math.PI * 0.5f * 3;
                    float s1 = (float)System.Math.Sin(a1), c1 = (float)System.Math.Cos(a1);
                    float s2 = (float)System.Math.Sin(a2), c2 = (float)System.Math.Cos(a2);
                    float k = 4 * (float)(1 - System.Math.Cos((a2 - a1) / 2)) / (float)System.Math.Sin((a2 - a1) / 2) / 3;
                    p6_1x = blRadius * (c2 + k * s2);
                    p6_1y = -blRadius * (s2 - k * c2);
                    p6_2x = blRadius * (c1 - k * s1);
                    p6_2y = -blRadius * (s1 + k * c1);
                    // The bottom-left arc's centre is (p6x, p6y − r). The curve runs from p6 to p7
                    // with controls (p6x − kr, p6y) and (p7x, p7y + kr).
                    p6_1x += p6x;
                    p6_1y += p6y - blRadius;
                    p6_2x += p6x;
                    p6_2y += p6y - blRadius;
                }
                if (tlRadius > 0)
                {
                    float a1 = (float)System.Math.PI * 0.5f;
                    float a2 = (float)System.Math.PI;
                    float s1 = (float)System.Math.Sin(a1), c1 = (float)System.Math.Cos(a1);
                    float s2 = (float)System.Math.Sin(a2), c2 = (float)System.Math.Cos(a2);
                    float k = 4 * (float)(1 - System.Math.Cos((a2 - a1) / 2)) / (float)System.Math.Sin((a2 - a1) / 2) / 3;
                    p7_2x = tlRadius * (c2 + k * s2);
                    p7_2y = -tlRadius * (s2 - k * c2);
                    p7_1x = tlRadius * (c1 - k * s1);
                    p7_1y = -tlRadius * (s1 + k * c1);
                    // The top-left arc's centre is (p7x + r, p8y). p7_2 lands at (x, p8y − kr) and
                    // p7_1 at (p1x − kr, y). They are therefore used in the order p7_2 then p7_1
                    // when curving from p8 back to p1.
                    p7_2x += p7x + tlRadius;
                    p7_2y += p8y;
                    p7_1x += p7x + tlRadius;
                    p7_1y += p8y;
                }

                // The outline is traversed clockwise. Each straight edge is followed by that
                // corner's curve when its radius is positive; with a zero radius the next straight
                // edge starts at the same point.
                graphics.MoveTo(p1x, p1y);
                graphics.LineTo(p2x, p2y);
                if (trRadius > 0)
                {
                    graphics.CurveTo(p2_1x, p2_1y, p2_2x, p2_2y, p3x, p3y);
                }
                graphics.LineTo(p4x, p4y);
                if (brRadius > 0)
                {
                    graphics.CurveTo(p3_1x, p3_1y, p3_2x, p3_2y, p5x, p5y);
                }
                graphics.LineTo(p6x, p6y);
                if (blRadius > 0)
                {
                    graphics.CurveTo(p6_1x, p6_1y, p6_2x, p6_2y, p7x, p7y);
                }
                graphics.LineTo(p8x, p8y);
                if (tlRadius > 0)
                {
                    // The final curve returns to p1, where the path started, so ClosePath adds no
                    // visible segment for a rounded top-left corner.
                    graphics.CurveTo(p7_2x, p7_2y, p7_1x, p7_1y, p1x, p1y);
                }
                graphics.ClosePath();
            }
            graphics.EndShape();
        }

        /// <summary>
        /// Draws the background.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="background">The background.</param>
        public static void DrawBackground(IGraphics graphics, float left, float top, float width, float height, Background background)
        {
            // A null background draws nothing and leaves the graphics brush unchanged.
            if (background == null)
            {
                return;
            }
            // The brush fill and the drawing are independent: both run when both are set, and the
            // drawing is painted second, over the fill. The brush assigned here stays set on
            // graphics after the call.
            if (background.Brush != null)
            {
                graphics.Brush = background.Brush;
                graphics.FillRectangle(left, top, width, height);
            }
            // The drawing receives the same rectangle as the fill. Rounded corners are not cut out
            // by the fill or the drawing themselves; only a clip already active, such as the one
            // set in Draw, trims them.
            if (background.Drawing != null)
            {
                background.Drawing.OnDraw(graphics, left, top, width, height);
            }
        }

        /// <summary>
        /// Draws the borders.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        /// <param name="left">The left.</param>
        /// <param name="top">The top.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="borders">The borders.</param>
        public static void DrawBorders(IGraphics graphics, float left, float top, float width, float height, Borders borders)
        {
            // Radii are read the same way as in ClipBounds, so the strokes follow the clipped
            // outline.
            float tlRadius = 0, trRadius = 0, brRadius = 0, blRadius = 0;
            // corners stays null when borders is null, which is why every corner test below also
            // checks it.
            Corners corners = null;
            if (borders != null)
            {
                corners = borders.Corners;
                if (corners.HasTopLeft)
                {
                    tlRadius = corners.TopLeft.Radius;
                }
                if (corners.HasTopRight)
                {
                    trRadius = corners.TopRight.Radius;
                }
                if (corners.HasBottomRight)
                {
                    brRadius = corners.BottomRight.Radius;
                }
                if (corners.HasBottomLeft)
                {
                    blRadius = corners.BottomLeft.Radius;
                }
            }
            // This is the fast path: all corners are square, all four sides are present, and their
            // pens compare equal and are not null. The frame is then stroked as one closed
            // rectangle, so all four corners join inside a single path.
            if (tlRadius == 0 && trRadius == 0 && brRadius == 0 && blRadius == 0
                && borders != null && borders.HasAll && borders.Top.Pen != null
                && borders.Top.Pen == borders.Right.Pen
                && borders.Top.Pen == borders.Bottom.Pen
                && borders.Top.Pen == borders.Left.Pen)
            {
                float x1 = left;
                float y1 = top;
                float x2 = x1 + width;
                float y2 = y1 + height;
                graphics.Pen = borders.Top.Pen;
                graphics.StartShape(PaintMode.Stroking);
                graphics.MoveTo(x1, y1);
                graphics.LineTo(x2, y1);
                graphics.LineTo(x2, y2);
                graphics.LineTo(x1, y2);
                graphics.ClosePath();
                graphics.EndShape();
                return;
            }

            float x = left;
            float y = top;

            // These are the same eight edge and arc points as in ClipBounds.
            float p1x = x + tlRadius, p1y = y;
            float p2x = x + width - trRadius, p2y = y;
            float p3x = x + width, p3y = y + trRadius;
            float p4x = x + width, p4y = y + height - brRadius;
            float p5x = x + width - brRadius, p5y = y + height;
            float p6x = x + blRadius, p6y = y + height;
            float p7x = x, p7y = y + height - blRadius;
            float p8x = x, p8y = y + tlRadius;

            float p2_1x = 0, p2_1y = 0, p2_2x = 0, p2_2y = 0;
            float p3_1x = 0, p3_1y = 0, p3_2x = 0, p3_2y = 0;
            float p6_1x = 0, p6_1y = 0, p6_2x = 0, p6_2y = 0;
            float p8_1x = 0, p8_1y = 0, p8_2x = 0, p8_2y = 0;
            // These are the same quarter-circle controls as in ClipBounds: p8_1 and p8_2 here
            // equal p7_2 and p7_1 there.
            if (tlRadius > 0)
            {
                float a1 = (float)System.Math.PI * 0.5f;
                float a2 = (float)System.Math.PI;
                float s1 = (float)System.Math.Sin(a1), c1 = (float)System.Math.Cos(a1);
                float s2 = (float)System.Math.Sin(a2), c2 = (float)System.Math.Cos(a2);
                float k = 4 * (float)(1 - System.Math.Cos((a2 - a1) / 2)) / (float)System.Math.Sin((a2 - a1) / 2) / 3;
                p8_1x = tlRadius * (c2 + k * s2);
                p8_1y = -tlRadius * (s2 - k * c2);
                p8_2x = tlRadius * (c1 - k * s1);
                p8_2y = -tlRadius * (s1 + k * c1);
                p8_1x += p8x + tlRadius;
                p8_1y += p8y;
                p8_2x += p8x + tlRadius;
                p8_2y += p8y;
            }
            // This is the top-right arc from p2 to p3, computed exactly as in ClipBounds.
            if (trRadius > 0)
            {
                float a1 = 0;
                float a2 = (float)System.Math.PI * 0.5f;
                float s1 = (float)System.Math.Sin(a1), c1 = (float)System.Math.Cos(a1);
                float s2 = (float)System.Math.Sin(a2), c2 = (float)System.Math.Cos(a2);
                float k = 4 * (float)(1 - System.Math.Cos((a2 - a1) / 2)) / (float)System.Math.Sin((a2 - a1) / 2) / 3;
                p2_1x = trRadius * (c2 + k * s2);
                p2_1y = -trRadius * (s2 - k * c2);
                p2_2x = trRadius * (c1 - k * s1);
                p2_2y = -trRadius * (s1 + k * c1);
                p2_1x += p2x;
                p2_1y += p2y + trRadius;
                p2_2x += p2x;
                p2_2y += p2y + trRadius;
            }
            // This is the bottom-right arc from p4 to p5, computed exactly as in ClipBounds.
            if (brRadius > 0)
            {
                float a1 = (float)System.Math.PI * 0.5f * 3;
                float a2 = (float)System.Math.PI * 2;
                float s1 = (float)System.Math.Sin(a1), c1 = (float)System.Math.Cos(a1);
                float s2 = (float)System.Math.Sin(a2), c2 = (float)System.Math.Cos(a2);
                float k = 4 * (float)(1 - System.Math.Cos((a2 - a1) / 2)) / (float)System.Math.Sin((a2 - a1) / 2) / 3;
                p3_1x = brRadius * (c2 + k * s2);
                p3_1y = -brRadius * (s2 - k * c2);
                p3_2x = brRadius * (c1 - k * s1);
                p3_2y = -brRadius * (s1 + k * c1);
                p3_1x += p4x - brRadius;
                p3_1y += p4y;
                p3_2x += p4x - brRadius;
                p3_2y += p4y;
            }
            // This is the bottom-left arc from p6 to p7, computed exactly as in ClipBounds.
            if (blRadius > 0)
            {
                float a1 = (float)System.Math.PI;
                float a2 = (float)System.Math.PI * 0.5f * 3;
                float s1 = (float)System.Math.Sin(a1), c1 = (float)System.Math.Cos(a1);
                float s2 = (float)System.Math.Sin(a2), c2 = (float)System.Math.Cos(a2);
                float k = 4 * (float)(1 - System.Math.Cos((a2 - a1) / 2)) / (float)System.Math.Sin((a2 - a1) / 2) / 3;
                p6_1x = blRadius * (c2 + k * s2);
                p6_1y = -blRadius * (s2 - k * c2);
                p6_2x = blRadius * (c1 - k * s1);
                p6_2y = -blRadius * (s1 + k * c1);
                p6_1x += p6x;
                p6_1y += p6y - blRadius;
                p6_2x += p6x;
                p6_2y += p6y - blRadius;
            }

            // The border is walked clockwise as eight segments: top, top-right arc, right,
            // bottom-right arc, bottom, bottom-left arc, left and top-left arc. firstLine is true
            // while a stroking shape is open. corner becomes true once the outline has been broken
            // anywhere, and this later prevents the path from being closed.
            bool firstLine = false, corner = false;
            // The top edge opens the first shape with its own pen. A missing top, or a top without
            // a pen, opens nothing and only marks a break.
            if (borders != null && borders.HasTop && borders.Top.Pen != null)
            {
                graphics.Pen = borders.Top.Pen;
                graphics.StartShape(PaintMode.Stroking);
                firstLine = true;
                graphics.MoveTo(p1x, p1y);
                graphics.LineTo(p2x, p2y);
            }
            else
            {
                corner = true;
            }
            // An arc is stroked only when its radius is positive and the corner has its own pen. A
            // zero-radius corner is skipped entirely, so the neighbouring edges can meet in one
            // path.
            if (trRadius > 0 && corners != null && corners.HasTopRight && corners.TopRight.Pen != null)
            {
                if (firstLine)
                {
                    // An open shape continues into the arc only when the top pen equals the arc's
                    // pen. Otherwise the shape is ended here, and a new one starts at p2 with the
                    // arc's pen.
                    if (borders == null || !borders.HasTop || borders.Top.Pen != corners.TopRight.Pen)
                    {
                        graphics.EndShape();
                        firstLine = false;
                        corner = true;
                    }
                }
                // Each new shape first moves to the segment's start point, so the stroke does not
                // connect back to where the previous shape ended.
                if (!firstLine)
                {
                    graphics.Pen = corners.TopRight.Pen;
                    graphics.StartShape(PaintMode.Stroking);
                    firstLine = true;
                    graphics.MoveTo(p2x, p2y);
                }
                graphics.CurveTo(p2_1x, p2_1y, p2_2x, p2_2y, p3x, p3y);
            }
            else if (firstLine && trRadius > 0)
            {
                // A rounded corner without a pen is left as a gap, so the open shape ends at p2
                // and the outline counts as broken.
                graphics.EndShape();
                firstLine = false;
                corner = true;
            }
            if (borders != null && borders.HasRight && borders.Right.Pen != null)
            {
                if (firstLine)
                {
                    // The right edge continues the open shape only when its pen equals the pen of
                    // the segment just before it. That segment is the top-right arc when that
                    // corner is rounded, and the top edge otherwise.
                    if (trRadius > 0 && (!borders.HasRight || corners == null || borders.Right.Pen != corners.TopRight.Pen)
                        || trRadius == 0 && (!borders.HasRight || !borders.HasTop || borders.Right.Pen != borders.Top.Pen))
                    {
                        graphics.EndShape();
                        firstLine = false;
                        corner = true;
                    }
                }
                if (!firstLine)
                {
                    graphics.Pen = borders.Right.Pen;
                    graphics.StartShape(PaintMode.Stroking);
                    firstLine = true;
                    graphics.MoveTo(p3x, p3y);
                }
                graphics.LineTo(p4x, p4y);
            }
            else
            {
                // A missing right edge ends any open shape and marks a break, whether or not the
                // adjacent corners are rounded.
                if (firstLine)
                {
                    graphics.EndShape();
                    firstLine = false;
                }
                corner = true;
            }
            if (brRadius > 0 && corners != null && corners.HasBottomRight && corners.BottomRight.Pen != null)
            {
                if (firstLine)
                {
                    // The bottom-right arc joins the open shape only when the right pen equals the
                    // arc's pen; otherwise a new shape starts at p4.
                    if (borders == null || !borders.HasRight || borders.Right.Pen != corners.BottomRight.Pen)
                    {
                        graphics.EndShape();
                        firstLine = false;
                        corner = true;
                    }
                }
                if (!firstLine)
                {
                    graphics.Pen = corners.BottomRight.Pen;
                    graphics.StartShape(PaintMode.Stroking);
                    firstLine = true;
                    graphics.MoveTo(p4x, p4y);
                }
                graphics.CurveTo(p3_1x, p3_1y, p3_2x, p3_2y, p5x, p5y);
            }
            else if (firstLine && brRadius > 0)
            {
                graphics.EndShape();
                firstLine = false;
                corner = true;
            }
            if (borders != null && borders.HasBottom && borders.Bottom.Pen != null)
            {
                if (firstLine)
                {
                    // The bottom edge compares its pen with the bottom-right arc's pen when that
                    // corner is rounded, and with the right edge's pen otherwise.
                    if (brRadius > 0 && (corners == null || !corners.HasBottomRight || borders.Bottom.Pen != corners.BottomRight.Pen)
                        || brRadius == 0 && (!borders.HasRight || borders.Bottom.Pen != borders.Right.Pen))
                    {
                        graphics.EndShape();
                        firstLine = false;
                        corner = true;
                    }
                }
                if (!firstLine)
                {
                    graphics.Pen = borders.Bottom.Pen;
                    graphics.StartShape(PaintMode.Stroking);
                    firstLine = true;
                    graphics.MoveTo(p5x, p5y);
                }
                graphics.LineTo(p6x, p6y);
            }
            else
            {
                if (firstLine)
                {
                    graphics.EndShape();
                    firstLine = false;
                }
                corner = true;
            }
            if (blRadius > 0 && corners != null && corners.HasBottomLeft && corners.BottomLeft.Pen != null)
            {
                if (firstLine)
                {
                    // The bottom-left arc joins the open shape only when the bottom pen equals the
                    // arc's pen; otherwise a new shape starts at p6.
                    if (borders == null || !borders.HasBottom || borders.Bottom.Pen != corners.BottomLeft.Pen)
                    {
                        graphics.EndShape();
                        firstLine = false;
                        corner = true;
                    }
                }
                if (!firstLine)
                {
                    graphics.Pen = corners.BottomLeft.Pen;
                    graphics.StartShape(PaintMode.Stroking);
                    firstLine = true;
                    graphics.MoveTo(p6x, p6y);
                }
                graphics.CurveTo(p6_1x, p6_1y, p6_2x, p6_2y, p7x, p7y);
            }
            else if (firstLine && blRadius > 0)
            {
                graphics.EndShape();
                firstLine = false;
                corner = true;
            }
            if (borders != null && borders.HasLeft && borders.Left.Pen != null)
            {
                if (firstLine)
                {
                    // The left edge compares its pen with the bottom-left arc's pen when that
                    // corner is rounded, and with the bottom edge's pen otherwise.
                    if (blRadius > 0 && (corners == null || !corners.HasBottomLeft || borders.Left.Pen != corners.BottomLeft.Pen)
                        || blRadius == 0 && (!borders.HasBottom || borders.Left.Pen != borders.Bottom.Pen))
                    {
                        graphics.EndShape();
                        firstLine = false;
                        corner = true;
                    }
                }
                if (!firstLine)
                {
                    graphics.Pen = borders.Left.Pen;
                    graphics.StartShape(PaintMode.Stroking);
                    firstLine = true;
                    graphics.MoveTo(p7x, p7y);
                }
                graphics.LineTo(p8x, p8y);
            }
            else
            {
                if (firstLine)
                {
                    graphics.EndShape();
                    firstLine = false;
                }
                corner = true;
            }
            if (tlRadius > 0 && corners != null && corners.HasTopLeft && corners.TopLeft.Pen != null)
            {
                if (firstLine)
                {
                    // The top-left arc joins only when the left pen matches; it ends at p1, where
                    // the top edge began.
                    if (borders == null || !borders.HasLeft || borders.Left.Pen != corners.TopLeft.Pen)
                    {
                        graphics.EndShape();
                        firstLine = false;
                        corner = true;
                    }
                }
                if (!firstLine)
                {
                    graphics.Pen = corners.TopLeft.Pen;
                    graphics.StartShape(PaintMode.Stroking);
                    firstLine = true;
                    graphics.MoveTo(p8x, p8y);
                }
                graphics.CurveTo(p8_1x, p8_1y, p8_2x, p8_2y, p1x, p1y);
            }
            else if (firstLine && tlRadius > 0)
            {
                graphics.EndShape();
                firstLine = false;
                corner = true;
            }
            // A shape that is still open at the end must be ended here, after the walk has
            // returned near p1.
            if (firstLine)
            {
                // The path is closed only when the outline was never broken, meaning one shape ran
                // from p1 all the way round. Example: pen P on all sides with only the top-left
                // rounded, also with pen P, gives one closed path. If the left pen were Q, the
                // outline would split at p7 and p8, and the last shape would be ended without
                // closing.
                if (!corner)
                {
                    graphics.ClosePath();
                }
                graphics.EndShape();
            }

        }
    }
}
