/*
 * Draws a single image inside an area, with the optional clip, background and borders around it.
 * The image is fitted to the scene rectangle and shifted down by OffsetY.
 */
namespace Infragistics.Documents.Reports.Report.Projection.Image
{
    using Documents.Reports.Graphics;

    /// <summary>
    /// Represent report area for Image type
    /// </summary>
    internal class ImageArea : Area
    {
        #region Fields
        private Documents.Reports.Graphics.Image _image;
        private Documents.Reports.Graphics.Color _transparentColor;
        private float _alpha;
        private bool _keepRatio;
        private float _offsetY;
        #endregion

        #region Constructors
        public ImageArea(Documents.Reports.Graphics.Image image, Documents.Reports.Graphics.Color transparentColor, float alpha, bool keepRatio)
        {
            _image = image;
            _transparentColor = transparentColor;
            _alpha = alpha;
            _keepRatio = keepRatio;
        }
        #endregion
        #region Properties
        public float OffsetY
        {
            get { return _offsetY; }
            set { _offsetY = value; }
        }
        #endregion
        #region Virtual Method
        public override void Draw(IGraphics graphics)
        {
            if (_width <= 0 || _height <= 0) return;
            Documents.Reports.Graphics.Point point = ClientToView(0, 0);
            float x = point.X;
            float y = point.Y;
            if (!_fake)
            {
                graphics.SaveState();
                ClipBounds(graphics, x, y, _width, _height, _borders);
                DrawBackground(graphics, x, y, _width, _height, _background);
            }
            // Images with no width or height are skipped, which also keeps the ratio calculation
            // below from dividing by zero.
            if (_image.Width > 0 && _image.Height > 0)
            {
                float left = x + _scene.Left;
                float top = y + _scene.Top;
                float width = _scene.Width;
                float height = _scene.Height;
                // Keeping the ratio fixes the width to the scene and works out the height from it:
                // a 200x100 image in a scene 300 wide is drawn 150 high, whatever the scene height
                // is.
                if (_keepRatio) height = (float)_image.Height / (float)_image.Width * width;
                // Only an alpha strictly between 0 and 1 uses the blended overload; 0, 1 or any
                // value outside that range takes the plain call.
                if (_alpha > 0 && _alpha < 1)
                {
                    graphics.DrawImage(_image, left, top + _offsetY, width, height, _transparentColor, _alpha);
                }
                else graphics.DrawImage(_image, left, top + _offsetY, width, height, _transparentColor);
            }
            if (!_fake)
            {
                DrawBorders(graphics, x, y, _width, _height, _borders);
                graphics.RestoreState();
            }
        }
        #endregion
    }
}
