/*
 * Substream type codes as ushort; Worksheet, Chart, MacroSheet and WorkspaceFile each set one bit,
 * while 0x0005 and 0x0006 set two.
 */
namespace Infragistics.Documents.Excel.Serialization;

internal enum SubstreamType : ushort
{
	WorkbookGlobals     = 0x0005,
	VisualBasicModule   = 0x0006,
	Worksheet           = 0x0010,
	Chart               = 0x0020,
	MacroSheet          = 0x0040,
	WorkspaceFile       = 0x0100
}
