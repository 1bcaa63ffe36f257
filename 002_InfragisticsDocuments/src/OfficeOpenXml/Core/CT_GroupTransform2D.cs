namespace Infragistics.Documents.OfficeOpenXml.Core
{
    /// <summary>
    /// DrawingML Transform2D object when used to stored the group of transform.
    /// </summary>
    internal class CT_GroupTransform2D : CT_Transform2D
    {
        /// <summary>
        /// DrawingML extent defined within this grouped transform.
        /// </summary>
        public CT_PositiveSize2D ChildExtents { get; set; }


        /// <summary>
        /// DrawingML offset defined within this grouped transform.
        /// </summary>
        public CT_Point2D ChildOffset { get; set; }
    }
}
