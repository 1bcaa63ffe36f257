namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_ComplementTransform
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_ComplementTransform
	{
	}
}
