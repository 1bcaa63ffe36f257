namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_GrayscaleTransform
	/// </summary>
	/// <remarks>
	/// Reference from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_GrayscaleTransform
	{
	}
}
