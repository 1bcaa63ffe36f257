/*
 * Miter line join whose only data is an optional miter limit; null means no limit value was given.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_LineJoinMiterProperties
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_LineJoinMiterProperties : IEG_LineJoinProperties
	{
		#region Public Properties
		/// <summary>
		/// lim
		/// </summary>
		/// <value>
		/// ST_PositivePercentage
		/// </value>
		public ST_PositivePercentage? Lim { get; set; }
		#endregion // Public Properties

		#region IEG_LineJoinProperties Members

		/// <summary>
		/// Routes to the miter overload, so a visitor can read Lim together with the join type.
		/// </summary>
		TResult IEG_LineJoinProperties.Accept<TArg, TResult>( IEG_LineJoinPropertiesVisitor<TArg, TResult> visitor, TArg argument )
		{
			return visitor.VisitCT_LineJoinMiterProperties( this, argument );
		}

		#endregion //IEG_LineJoinProperties Members
	}
}
