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

		internal override TResult Accept<TArg, TResult>(IWorksheetShapeVisitor<TArg, TResult> visitor, TArg argument = default(TArg))
		{
			return visitor.VisitWorksheetShapeGroup(this, argument);
		}

		/// <summary>A group is stored as a group shape (msosptNotPrimitive) in .xls files.</summary>
		internal override ShapeType? Type2003
		{
			get { return ShapeType.NotPrimitive; }
		}

		/// <summary>A group (grpSp) has no preset geometry in .xlsx files.</summary>
		internal override Infragistics.Documents.OfficeOpenXml.Core.ST_ShapeType? Type2007
		{
			get { return null; }
		}
    } 
    #endregion WorksheetShapeGroup Class
}
