namespace Infragistics.Documents.Excel
{
    #region WorksheetShapeGroup Class


    /// <summary>
    /// Arranges <see cref="WorksheetShape"/> objects into a group.
    /// </summary>
    /// <seealso cref="WorksheetShape"/>
    /// <seealso cref="DrawingCollection"/>
    /// <seealso cref="IClientAnchor"/>
    public class WorksheetShapeGroup : WorksheetShapeGroupBase
    {
        /// <summary>
        /// Creates a new instance of the WorksheetShapeGroup class.
        /// </summary>
        /// <seealso cref="WorksheetShapeGroup"/>
        public WorksheetShapeGroup()
        {
        }
		/// <summary>
		/// Internal overload that passes the loading flag to the base; callers outside the library
		/// use the public parameterless constructor.
		/// </summary>
		internal WorksheetShapeGroup(bool loading) : base( loading )
		{
		}
    } 
    #endregion WorksheetShapeGroup Class
}
