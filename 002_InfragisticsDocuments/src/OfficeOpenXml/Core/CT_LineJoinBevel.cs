/*
 * A data-less marker for the bevel line join. Its only job is to route itself to the bevel
 * overload of a line-join visitor.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_LineJoinBevel
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_LineJoinBevel : IEG_LineJoinProperties
	{
		#region IEG_LineJoinProperties Members

		TResult IEG_LineJoinProperties.Accept<TArg, TResult>( IEG_LineJoinPropertiesVisitor<TArg, TResult> visitor, TArg argument )
		{
			return visitor.VisitCT_LineJoinBevel( this, argument );
		}

		#endregion //IEG_LineJoinProperties Members
	}
}
