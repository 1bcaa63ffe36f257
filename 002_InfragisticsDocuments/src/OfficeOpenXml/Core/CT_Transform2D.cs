namespace Infragistics.Documents.OfficeOpenXml.Core
{
    /// <summary>
    /// DrawingML Transform2D object.
    /// </summary>
    internal class CT_Transform2D
    {
        /// <summary>
        /// Default value of the horizontal flip attribute.
        /// </summary>
        public const bool DefaultHorizontalFlip = false;

        /// <summary>
        /// Default value of the vertical flip attribute.
        /// </summary>
        public const bool DefaultVerticalFlip = false;

        /// <summary>
        /// Default rotation
        /// </summary>
        public static ST_Angle DefaultRotation = ST_Angle.FromDegrees(0);

        /// <summary>
        /// Initializes a new instance of the <see cref="CT_Transform2D"/> class.
        /// </summary>
        public CT_Transform2D()
        {
            // All three optional settings start unspecified, so the Get...Resolved methods fall
            // back to the defaults until a value is read or assigned.
            HorizontalFlip = null;
            VerticalFlip = null;
            Rotation = null;
        }

        /// <summary>
        /// DrawingML extent.
        /// </summary>
        public CT_PositiveSize2D Extents { get; set; }

        /// <summary>
        /// Specifies whether a horizontal flip shall be applied to the graphic frame upon rendering.
        /// Null represents unspecified value.
        /// Gets a value indicating whether the horizontal flip resolved - whether the default value replaces the unspecified value.
        /// </summary>
        public bool? HorizontalFlip { get; set; }

        /// <summary>
        /// DrawingML offset.
        /// </summary>
        public CT_Point2D Offset { get; set; }

        /// <summary>
        /// Specifies rotation that is applied to the graphic frame when it is rendered.
        /// Null represents unspecified value.
        /// </summary>
        public ST_Angle? Rotation { get; set; }

        /// <summary>
        /// Specifies whether a vertical flip shall be applied to the graphic frame upon rendering.
        /// Null represents unspecified value.
        /// Gets a value indicating whether the vertical flip resolved - whether the default value replaces the unspecified value.
        /// </summary>
        public bool? VerticalFlip { get; set; }

        /// <summary>
        /// Gets the value of whether a horizontal flip shall be applied to the graphic frame upon rendering.
        /// </summary>
        public bool GetHorizontalFlipResolved()
        {
            // Null means the attribute was absent; the default applies only when resolving and is
            // not written back into the property.
            if (HorizontalFlip == null) return DefaultHorizontalFlip;
            return HorizontalFlip.Value;
        }

        /// <summary>
        /// Gets the value of whether a vertical flip shall be applied to the graphic frame upon rendering.
        /// </summary>
        public bool GetVerticalFlipResolved()
        {
            // Same rule as the horizontal flip: an unspecified value resolves to the default
            // without changing the property.
            if (VerticalFlip == null) return DefaultVerticalFlip;
            return VerticalFlip.Value;
        }

        /// <summary>
        /// Gets rotation that is applied to the graphic frame when it is rendered.
        /// </summary>
        public ST_Angle GetRotationResolved()
        {
            // DefaultRotation is a public static field that is not readonly, so an unspecified
            // rotation resolves to whatever it currently holds.
            if (Rotation == null) return DefaultRotation;
            return Rotation.Value;
        }
    }
}
