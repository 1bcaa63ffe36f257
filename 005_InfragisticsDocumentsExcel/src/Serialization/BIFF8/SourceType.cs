/*
 * Source kinds as uint: Range 0, Sharepoint 1, XML 2, ExternalData 3.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8;

internal enum SourceType : uint
{
	Range			= 0,
	Sharepoint		= 1,
	XML				= 2,
	ExternalData	= 3
}
