using System;
using System.Runtime.Versioning;
using d2d = System.Drawing.Drawing2D;

namespace Infragistics.Documents.Reports.Graphics
{
    /// <summary>
    /// Represents a simple path. A path is a series of connected commands.
    /// </summary>
    public class Path
    {
        /// <summary>
        /// Starts as Alternate. Winding is used for any fill mode that is not Alternate.
        /// </summary>
        private FillMode _mode;
        private CommandCollection _commands;

        /// <summary>
        /// Initializes a new instance of the <see cref="Infragistics.Documents.Reports.Graphics.Path"/> class.
        /// </summary>
        public Path()
        {
            _mode = FillMode.Alternate;
            _commands = new CommandCollection();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Infragistics.Documents.Reports.Graphics.Path"/> class using the specified GDI+ path.
        /// </summary>
        /// <param name="path">The GDI+ path.</param>
        public Path(d2d.GraphicsPath path)
            : this()
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            if (path.FillMode == d2d.FillMode.Alternate)
            {
                _mode = FillMode.Alternate;
            }
            else
            {
                _mode = FillMode.Winding;
            }
            int src = 0;
            int count = path.PointCount;
            System.Drawing.PointF p0;
            System.Drawing.PointF p1;
            System.Drawing.PointF p2;
            byte cmd;
            byte[] types = path.PathTypes;
            System.Drawing.PointF[] points = path.PathPoints;
            while (src < count)
            {
                cmd = types[src];
                // The low 3 bits of a GDI+ point type give its kind: 0 start, 1 line, 3 Bezier.
                // The 0x80 flag marks the last point of a closed subpath. Other kinds are ignored
                // and do not advance src.
                switch (cmd & 0x07)
                {
                    case 0:
                        p0 = points[src++];
                        this.MoveTo(p0.X, p0.Y);
                        break;
                    case 1:
                        p0 = points[src++];
                        this.LineTo(p0.X, p0.Y);
                        break;
                    // A Bezier segment takes three consecutive points, and each of them also
                    // carries type 3. The close flag is read from the last of the three.
                    case 3:
                        p0 = points[src++];
                        p1 = points[src++];
                        p2 = points[src++];
                        cmd = types[src - 1];
                        this.CurveTo(p0.X, p0.Y, p1.X, p1.Y, p2.X, p2.Y);
                        break;
                }
                if ((cmd & 0x80) == 0x80)
                {
                    this.ClosePath();
                }
            }
        }

        internal CommandCollection Commands
        {
            get { return _commands; }
        }

        /// <summary>
        /// Gets and sets the fill mode for this path.
        /// </summary>
        public FillMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Creates a copy of this path.
        /// </summary>
        /// <returns>A copy of this path.</returns>
        public Path Clone()
        {
            // Commands are cloned one by one, so the copy shares no commands with the original.
            Path path = new Path();
            path.Mode = _mode;
            foreach (IPathCommand command in _commands)
            {
                path.Commands.Add(command.Clone());
            }
            return path;
        }

        /// <summary>
        /// Closes the current path.
        /// </summary>
        public void ClosePath()
        {
            _commands.Add(new ClosePathCommand());
        }

        /// <summary>
        /// Appends a Bezier curve to the current path.
        /// </summary>
        /// <param name="x1">The first x-coordinate of the curve.</param>
        /// <param name="y1">The first y-coordinate of the curve.</param>
        /// <param name="x2">The second x-coordinate of the curve.</param>
        /// <param name="y2">The second y-coordinate of the curve.</param>
        /// <param name="x3">The third x-coordinate of the curve.</param>
        /// <param name="y3">The third y-coordinate of the curve.</param>
        public void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3)
        {
            _commands.Add(new CurveToCommand(x1, y1, x2, y2, x3, y3));
        }

        /// <summary>
        /// Returns a rectangle that bounds the entire path.
        /// </summary>
        /// <returns>The path bounds.</returns>
        public Rectangle GetBounds()
        {
            // An empty path, or one with only close commands, yields an empty rectangle at 0,0.
            float left = 0;
            float top = 0;
            float right = 0;
            float bottom = 0;
            bool first = true;
            foreach (IPathCommand command in _commands)
            {
                switch (command.Type)
                {
                    case CommandType.MoveTo:
                        MoveToCommand moveTo = (MoveToCommand)command;
                        if (first)
                        {
                            left = moveTo.X;
                            top = moveTo.Y;
                            right = left;
                            bottom = top;
                            first = false;
                        }
                        else
                        {
                            left = Math.Min(left, moveTo.X);
                            top = Math.Min(top, moveTo.Y);
                            right = Math.Max(right, moveTo.X);
                            bottom = Math.Max(bottom, moveTo.Y);
                        }
                        break;
                    case CommandType.LineTo:
                        LineToCommand lineTo = (LineToCommand)command;
                        if (first)
                        {
                            left = lineTo.X;
                            top = lineTo.Y;
                            right = left;
                            bottom = top;
                            first = false;
                        }
                        else
                        {
                            left = Math.Min(left, lineTo.X);
                            top = Math.Min(top, lineTo.Y);
                            right = Math.Max(right, lineTo.X);
                            bottom = Math.Max(bottom, lineTo.Y);
                        }
                        break;
                    case CommandType.CurveTo:
                        CurveToCommand curveTo = (CurveToCommand)command;
                        // When a curve is the first command, only its first point initializes the
                        // bounds. Its second and third points are not included.
                        if (first)
                        {
                            left = curveTo.X1;
                            top = curveTo.Y1;
                            right = left;
                            bottom = top;
                            first = false;
                        }
                        else
                        {
                            // Bounds use the control points, which contain the curve, so the
                            // result can be larger than the drawn curve.
                            left = Math.Min(left, curveTo.X1);
                            top = Math.Min(top, curveTo.Y1);
                            right = Math.Max(right, curveTo.X1);
                            bottom = Math.Max(bottom, curveTo.Y1);
                            left = Math.Min(left, curveTo.X2);
                            top = Math.Min(top, curveTo.Y2);
                            right = Math.Max(right, curveTo.X2);
                            bottom = Math.Max(bottom, curveTo.Y2);
                            left = Math.Min(left, curveTo.X3);
                            top = Math.Min(top, curveTo.Y3);
                            right = Math.Max(right, curveTo.X3);
                            bottom = Math.Max(bottom, curveTo.Y3);
                        }
                        break;
                }
            }
            // Width and height are the extent between the extremes, so they are never negative.
            return new Rectangle(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// Appends a line to the current path.
        /// </summary>
        /// <param name="x">The x-coordinate of the line.</param>
        /// <param name="y">The y-coordinate of the line.</param>
        public void LineTo(float x, float y)
        {
            _commands.Add(new LineToCommand(x, y));
        }

        /// <summary>
        /// Sets the current point.
        /// </summary>
        /// <param name="x">The x-coordinate of the point.</param>
        /// <param name="y">The y-coordinate of the point.</param>
        public void MoveTo(float x, float y)
        {
            _commands.Add(new MoveToCommand(x, y));
        }

        /// <summary>
        /// Render the path to the specified graphics.
        /// </summary>
        /// <param name="graphics">The interface to the graphics to use to render the path.</param>
        public void Playback(IGraphics graphics)
        {
            // Marks an open figure. Only the first MoveTo of a figure fixes its start point, and
            // ClosePath returns there.
            bool _isOperational = false;
            float x_moveto = 0f;
            float y_moveto = 0f;
            float x_curpos = 0f;
            float y_curpos = 0f;

            foreach (IPathCommand command in _commands)
            {
                switch (command.Type)
                {
                    case CommandType.MoveTo:
                        MoveToCommand moveTo = (MoveToCommand)command;
                        if (!_isOperational)
                        {
                            x_moveto = moveTo.X;
                            y_moveto = moveTo.Y;
                            _isOperational = true;
                        }
                        x_curpos = moveTo.X;
                        y_curpos = moveTo.Y;
                        graphics.MoveTo(x_curpos, y_curpos);
                        break;
                    case CommandType.LineTo:
                        LineToCommand lineTo = (LineToCommand)command;
                        // A line or curve with no open figure starts one at the current position.
                        // After a close, that is the previous figure's start, but the start point
                        // is not updated.
                        if (!_isOperational)
                        {
                            graphics.MoveTo(x_curpos, y_curpos);
                            _isOperational = true;
                        }
                        graphics.LineTo(lineTo.X, lineTo.Y);
                        x_curpos = lineTo.X;
                        y_curpos = lineTo.Y;
                        break;
                    case CommandType.CurveTo:
                        CurveToCommand curveTo = (CurveToCommand)command;
                        if (!_isOperational)
                        {
                            graphics.MoveTo(x_curpos, y_curpos);
                            _isOperational = true;
                        }
                        graphics.CurveTo(curveTo.X1, curveTo.Y1, curveTo.X2, curveTo.Y2, curveTo.X3, curveTo.Y3);
                        x_curpos = curveTo.X3;
                        y_curpos = curveTo.Y3;
                        break;
                    case CommandType.ClosePath:
                        if (_isOperational)
                        {
                            // An explicit line back to the start is drawn before closing, so the
                            // surface closes onto the same start point recorded here.
                            graphics.LineTo(x_moveto, y_moveto);
                            graphics.ClosePath();
                            _isOperational = false;
                        }
                        // After a close the current position returns to the figure's start, even
                        // when no figure was open.
                        x_curpos = x_moveto;
                        y_curpos = y_moveto;
                        break;
                }
            }
        }

        /// <summary>
        /// Creates an equivalent GDI+ path for this simple path.
        /// </summary>
        /// <returns>The converted path.</returns>
        [SupportedOSPlatform("windows")]
        public d2d.GraphicsPath ToNative()
        {
            var native = new d2d.GraphicsPath();
            bool _isOperational = false;
            float x_moveto = 0f;
            float y_moveto = 0f;
            float x_curpos = 0f;
            float y_curpos = 0f;

            foreach (IPathCommand command in _commands)
            {
                switch (command.Type)
                {
                    case CommandType.MoveTo:
                        MoveToCommand moveTo = (MoveToCommand)command;
                        // Later MoveTo commands within an open figure keep the figure's start
                        // point; they begin a new GDI+ figure but add no segment.
                        if (!_isOperational)
                        {
                            x_moveto = moveTo.X;
                            y_moveto = moveTo.Y;
                            _isOperational = true;
                        }
                        native.StartFigure();
                        x_curpos = moveTo.X;
                        y_curpos = moveTo.Y;
                        break;
                    case CommandType.LineTo:
                        LineToCommand lineTo = (LineToCommand)command;
                        if (!_isOperational)
                        {
                            native.StartFigure();
                            _isOperational = true;
                        }
                        // GDI+ segments need explicit start points, so the tracked current
                        // position is passed for each line and curve.
                        native.AddLine(x_curpos, y_curpos, lineTo.X, lineTo.Y);
                        x_curpos = lineTo.X;
                        y_curpos = lineTo.Y;
                        break;
                    case CommandType.CurveTo:
                        CurveToCommand curveTo = (CurveToCommand)command;
                        if (!_isOperational)
                        {
                            native.StartFigure();
                            _isOperational = true;
                        }
                        native.AddBezier(x_curpos, y_curpos, curveTo.X1, curveTo.Y1, curveTo.X2, curveTo.Y2, curveTo.X3, curveTo.Y3);
                        x_curpos = curveTo.X3;
                        y_curpos = curveTo.Y3;
                        break;
                    case CommandType.ClosePath:
                        if (_isOperational)
                        {
                            // An explicit closing line is added before CloseFigure to match the
                            // closing line drawn in Playback.
                            native.AddLine(x_curpos, y_curpos, x_moveto, y_moveto);
                            native.CloseFigure();
                            _isOperational = false;
                        }
                        x_curpos = x_moveto;
                        y_curpos = y_moveto;
                        break;
                }
            }
            if (_mode == FillMode.Alternate)
            {
                native.FillMode = d2d.FillMode.Alternate;
            }
            else
            {
                native.FillMode =d2d.FillMode.Winding;
            }
            return native;
        }
    }
}
