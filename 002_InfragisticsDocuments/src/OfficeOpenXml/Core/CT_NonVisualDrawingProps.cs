/*
 * Plain settable properties for a drawing element's non-visual data: Id, Name, Title, Descr, a
 * Hidden flag, and the HlinkClick and HlinkHover hyperlinks.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_NonVisualDrawingProps
	{
		public string Descr { get; set; }

		public bool Hidden { get; set; }

		public CT_Hyperlink HlinkClick { get; set; }

		public CT_Hyperlink HlinkHover { get; set; }

		public ST_DrawingElementId Id { get; set; }

		public string Name { get; set; }

		public string Title { get; set; }
	}
}
