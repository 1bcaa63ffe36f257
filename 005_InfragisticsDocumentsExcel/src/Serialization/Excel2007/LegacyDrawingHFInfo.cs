/*
 * Pairs the raw bytes of a VML drawing document with the legacy shape records that go with it;
 * both references are fixed at construction.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal class LegacyDrawingHFInfo
	{
		public readonly byte[] VmlDocumentContent;
		public readonly List<LegacyShapeData> ShapeData;

		public LegacyDrawingHFInfo(byte[] vmlDocumentContent, List<LegacyShapeData> shapeData)
		{
			this.VmlDocumentContent = vmlDocumentContent;
			this.ShapeData = shapeData;
		}
	}
}
