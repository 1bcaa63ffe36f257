/*
 * Carries the relationship ids that the worksheet writer passes to its drawing, legacy drawing and
 * legacy header/footer elements.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	#region SheetRelationships

	internal class SheetRelationships
	{
		public string DrawingRelationshipId;
		public string LegacyDrawingRelationshipId;
		public string LegacyDrawingHFRelationshipId;
	}

	#endregion //SheetRelationships

}
