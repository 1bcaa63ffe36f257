/*
 * Enumerates picture fills as bytes starting at 1, so default zero matches no member.
 */
namespace Infragistics.Documents.Excel.Charts;

public enum PictureType : byte
{
	Stretch = 1,
	Stack,
	Scale
}
