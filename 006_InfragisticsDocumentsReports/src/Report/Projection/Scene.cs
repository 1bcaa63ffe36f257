/*
 * A mutable rectangle given by left, top, width and height that serves as the layout and drawing
 * bounds of an area. Compositions copy one when saving a scene, and the alignment and drawing code
 * reads its edges to place children and images. The parameterless constructor leaves all four
 * values at zero.
 */
namespace Infragistics.Documents.Reports.Report.Projection
{
    internal class Scene
    {
        #region Fields

        private float _left;
        private float _top;
        private float _width;
        private float _height;

        #endregion
        
        #region Constructors and finalizers

        public Scene()
        {
        }

        public Scene(float left, float top, float width, float height)
        {
            _left = left;
            _top = top;
            _width = width;
            _height = height;
        }

        #endregion

        #region Properties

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
        #endregion
    }
}
