namespace Infragistics
{
    /// <summary>
    /// Horizontal is the default value.
    /// </summary>
    public enum Orientation
    {
        Horizontal,
        Vertical
    }
}
