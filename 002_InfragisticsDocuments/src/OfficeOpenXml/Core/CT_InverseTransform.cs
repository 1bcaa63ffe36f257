namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	///  Transform Inverse
	/// </summary> 
	internal class CT_InverseTransform {
	}
}
