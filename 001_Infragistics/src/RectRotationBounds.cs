namespace Infragistics
{
    /// <summary>
    /// Class for resolving the max bounds of a rect after it has rotated, skewed or transformed
    /// </summary>
    public class RectRotationBounds
    {
        public float minX;
        public float minY;
        public float maxX;
        public float maxY;
        public float width;
        public float height;
    }
}
