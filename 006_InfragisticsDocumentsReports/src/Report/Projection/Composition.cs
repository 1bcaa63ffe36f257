/*
 * Holds a list of child areas laid out inside a scene, draws them in order with optional per-child
 * rotation, and can be rolled back to an earlier point. Mark pushes the current child count and
 * active height onto a stack, and Rollback pops the newest entry, trimming children added since
 * then and restoring that height, so each Rollback undoes the latest unmatched Mark. SaveScene and
 * RestoreScene push and pop the scene the same way, which lets a caller narrow the layout
 * rectangle for a while. The static AlignHorizontal and AlignVertical place the children inside
 * the scene using their margins, either stacked along the layout axis or each aligned across it.
 */
namespace Infragistics.Documents.Reports.Report.Projection
{
    using System;
    using System.Collections.Generic;
    using Infragistics.Documents.Reports.Graphics;
    /// <summary>
    /// Represents a container of areas.
    /// </summary>
    internal class Composition : Area
    {
        #region Fields

        /// <summary>
        /// Height already used up in the scene; ResidualHeight subtracts it from the scene height,
        /// and Rollback resets it from a marker.
        /// </summary>
        protected float _activeHeight;
        /// <summary>
        /// Saved scenes with the newest on top; SaveScene pushes and RestoreScene pops.
        /// </summary>
        protected Stack<Scene> _scenes;
        protected AreaCollection _content;
        /// <summary>
        /// Rollback points made by Mark, each holding the content count and active height at that
        /// moment.
        /// </summary>
        protected Stack<Marker> _markers;

        #endregion

        #region Constructors and finalizers

        public Composition()
            : base()
        {
            _scenes = new Stack<Scene>(); 
            _content = new AreaCollection();
            _markers = new Stack<Marker>();
        }

        #endregion

        #region Properties

        public float ActiveHeight
        {
            get { return _activeHeight; }
            set { _activeHeight = value; }
        }

        public AreaCollection Content
        {
            get { return _content; }
        }

        /// <summary>
        /// Space left for more content: a scene height of 500 with an active height of 320 gives
        /// 180, and the value turns negative once content overruns the scene.
        /// </summary>
        public float ResidualHeight
        {
            get
            {
                return _scene.Height - _activeHeight;
            }
        }

        /// <summary>
        /// The area is empty when it is flagged so directly, or when every child reports empty, so
        /// a composition with no children counts as empty.
        /// </summary>
        public override bool Empty
        {
            get
            {
                if (_empty) return true;
                foreach (var area in _content)
                {
                    if (!area.Empty) return false;
                }
                return true;
            }
            set
            {
                _empty = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Nothing is drawn when either dimension is zero or negative. A non-fake composition saves
        /// the graphics state and clips to its bounds before the children draw, then restores it
        /// after the borders, so the clip stays local; a fake composition draws only its children.
        /// </summary>
        public override void Draw(IGraphics graphics)
        {
            if (_width <= 0 || _height <= 0) return;
            Point point = ClientToView(0, 0);
            float x = point.X;
            float y = point.Y;
            if (!_fake)
            {
                graphics.SaveState();
                ClipBounds(graphics, x, y, _width, _height, _borders);
                DrawBackground(graphics, x, y, _width, _height, _background);
            }
            foreach (var area in _content)
            {
                // Each rotated child gets its own saved state and is rotated about its top-left
                // corner in view coordinates, so the rotation does not carry over to later
                // siblings.
                if (area.RotationAngle == 0)
                {
                    area.Draw(graphics);
                }
                else
                {
                    graphics.SaveState();
                    graphics.Rotate(x + area.Left, y + area.Top, area.RotationAngle);
                    area.Draw(graphics);
                    graphics.RestoreState();
                }
            }
            // Borders come after the children so they are painted on top of them.
            if (!_fake)
            {
                DrawBorders(graphics, x, y, _width, _height, _borders);
                graphics.RestoreState();
            }
        }

        /// <summary>
        /// Markers nest: a later Rollback undoes only back to the most recent Mark.
        /// </summary>
        public void Mark()
        {
            _markers.Push(new Marker(_content.Count, _activeHeight));
        }

        /// <summary>
        /// With no saved scene this does nothing, and the current scene stays in place.
        /// </summary>
        public void RestoreScene()
        {
            if (_scenes.Count > 0)
            {
                _scene = _scenes.Pop();
            }
        }

        /// <summary>
        /// Rolls back all bricks placed after the last marker.
        /// </summary>
        public void Rollback()
        {
            // Without a pending marker Rollback does nothing. With a marker at index 3 and 7
            // children, it removes children 3 to 6 (four items) and restores the height saved with
            // that marker.
            if (_markers.Count > 0)
            {
                var marker = _markers.Pop();
                _content.RemoveRange(marker.Index, _content.Count - marker.Index);
                _activeHeight = marker.ActiveHeight;
            }
        }

        /// <summary>
        /// The current scene is pushed and replaced by a copy with the same bounds, so the caller
        /// can shrink or move the copy and later get the original back unchanged through
        /// RestoreScene.
        /// </summary>
        public void SaveScene()
        {
            _scenes.Push(_scene);
            _scene = new Scene(_scene.Left, _scene.Top, _scene.Width, _scene.Height);
        }

        /// <summary>
        /// In vertical layout each child starts at the scene left plus its left margin and is then
        /// shifted within the width between its own margins; Justify and Left add no shift there.
        /// In other layouts the children are packed left to right with their margins, and the
        /// unused scene width becomes a shift: half of it for Center, all of it for Right, or split
        /// into count - 1 gaps for Justify. For example, a scene 300 wide with two children 100
        /// wide and no margins leaves 100: Center moves both by 50, Right moves both by 100, and
        /// Justify moves only the second, by 100.
        /// </summary>
        public static void AlignHorizontal(Composition composition, ContentAlignment alignment, Layout layout)
        {
            int count = composition.Content.Count;
            if (count == 0) return;
            if (layout == Layout.Vertical)
            {
                float xNext = composition.Scene.Left;
                foreach (var area in composition.Content)
                {
                    area.Left = xNext + area.MarginsResolved.Left;
                }
                foreach (var area in composition.Content)
                {
                    // Each child's available width leaves out its own margins, so a child wider
                    // than that gets a negative shift.
                    float width = composition.Scene.Width - area.MarginsResolved.Left - area.MarginsResolved.Right;
                    switch (alignment.Horizontal)
                    {
                        case Alignment.Center:
                            area.Left += (width - area.Width) / 2;
                            break;
                        case Alignment.Right:
                            area.Left += (width - area.Width);
                            break;
                    }
                }
            }
            else
            {
                float width = composition.Scene.Width;
                float xNext = composition.Scene.Left;
                foreach (var area in composition.Content)
                {
                    xNext += area.MarginsResolved.Left;
                    area.Left = xNext;
                    xNext += area.Width + area.MarginsResolved.Right;
                    width -= area.Width + area.MarginsResolved.Left + area.MarginsResolved.Right;
                }
                // With a single child the leftover is not divided and index 0 gives no shift, so a
                // lone justified child stays at the left.
                if (alignment.Horizontal == Alignment.Justify && count > 1) width /= (count - 1);
                int index = 0;
                foreach (var area in composition.Content)
                {
                    switch (alignment.Horizontal)
                    {
                        case Alignment.Center:
                            area.Left += width / 2;
                            break;
                        case Alignment.Right:
                            area.Left += width;
                            break;
                        case Alignment.Justify:
                            area.Left += width * index;
                            break;
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// Works like AlignHorizontal on the vertical axis. In vertical layout the children are
        /// stacked top to bottom and the unused height drives Middle, Bottom or Justify; otherwise
        /// each child is placed at the scene top and aligned within the scene height minus its own
        /// margins. For example, a scene 200 high with three children 40 high and no margins leaves
        /// 80; Justify splits that into 40 per gap, giving tops of 0, 80 and 160.
        /// </summary>
        public static void AlignVertical(Composition composition, ContentAlignment alignment, Layout layout)
        {
            int count = composition.Content.Count;
            if (count == 0) return;
            if (layout == Layout.Vertical)
            {
                float height = composition.Scene.Height;
                float yNext = composition.Scene.Top;
                foreach (var area in composition.Content)
                {
                    yNext += area.MarginsResolved.Top;
                    area.Top = yNext;
                    yNext += area.Height + area.MarginsResolved.Bottom;
                    height -= area.Height + area.MarginsResolved.Top + area.MarginsResolved.Bottom;
                }
                if (alignment.Vertical == Alignment.Justify && count > 1) height /= (count - 1);
                int index = 0;
                foreach (var area in composition.Content)
                {
                    switch (alignment.Vertical)
                    {
                        case Alignment.Middle:
                            area.Top += height / 2;
                            break;
                        case Alignment.Bottom:
                            area.Top += height;
                            break;
                        case Alignment.Justify:
                            area.Top += height * index;
                            break;
                    }
                    index++;
                }
            }
            else
            {
                float yNext = composition.Scene.Top;
                foreach (var area in composition.Content)
                {
                    area.Top = yNext + area.MarginsResolved.Top;
                }
                foreach (var area in composition.Content)
                {
                    float height = composition.Scene.Height - area.MarginsResolved.Top - area.MarginsResolved.Bottom;
                    switch (alignment.Vertical)
                    {
                        case Alignment.Middle:
                            area.Top += (height - area.Height) / 2;
                            break;
                        case Alignment.Bottom:
                            area.Top += (height - area.Height);
                            break;
                    }
                }
            }
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Snapshot taken by Mark: the child count to cut back to and the active height to restore.
        /// </summary>
        protected class Marker
        {
            #region Fields
            
            private int _index;
            private float _activeHeight;
            
            #endregion

            #region Constructors and finalizers
            
            public Marker(int index, float activeHeight)
            {
                _index = index;
                _activeHeight = activeHeight;
            }
            
            #endregion

            #region Properties
            
            public float ActiveHeight
            {
                get
                {
                    return _activeHeight;
                }
            }

            public int Index
            {
                get
                {
                    return _index;
                }
            }
            
            #endregion
        }

        #endregion
    }
}
