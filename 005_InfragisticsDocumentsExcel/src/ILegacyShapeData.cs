/*
 * Shape data exposing a formula, FmlaMacro, that can be read and set.
 */
namespace Infragistics.Documents.Excel
{
	internal interface ILegacyShapeData
	{
		Formula FmlaMacro { get; set; }
	}
}
