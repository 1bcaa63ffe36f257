/*
 * Lists object kinds: a default plus font, brush, pen and image.
 */
namespace Infragistics.Documents.Reports.WMF
{
	internal enum ObjectType
	{
		Default,
		Font,
		Brush,
		Pen,
		Image
	}
}
