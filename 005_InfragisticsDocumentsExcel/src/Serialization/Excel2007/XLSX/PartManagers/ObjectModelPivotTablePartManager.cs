/*
 * Keeps a pivot table definition part as a cached unknown structure so it can be written back,
 * while linking it into the object model. On load, the structure is stored, each differential
 * format in its formats list is resolved to a WorksheetCellFormatData tag, and a PivotTableInfo
 * pairing it with its pivot cache definition is added to the worksheet on top of the parent part
 * stack. On save, SaveCore writes the structure and recreates the relationship to the cache
 * definition part. The dxf tags set at load are read by TryOverwriteRoundTripData to rewrite dxfId
 * attributes against the saved workbook's dxf table.
 */
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal sealed class ObjectModelPivotTablePartManager : PivotTablePartManager
	{
		private ObjectModelPivotTablePartManager()
		{
		}

		public static readonly ObjectModelPivotTablePartManager Instance = new ObjectModelPivotTablePartManager();

		/// <summary>
		/// Every element, whatever its name, is cached, so the definition is kept whole instead of
		/// being parsed into the object model.
		/// </summary>
		public override UnknownElementAction GetUnknownElementAction(string strictElementName)
		{
			return UnknownElementAction.CacheStructure;
		}

		public override void OnUnknownStructureLoaded(UnknownStructure unknownStructure)
		{
			this.LoadedData = unknownStructure;

			// The tags must be attached now, while the load manager can resolve dxf ids, because
			// the save pass reads them back from each format element.
			this.GatherDxfs(unknownStructure);

			Worksheet worksheet = this.GetOwningWorksheet();
			// With no owning worksheet the pivot table is not registered, although LoadedData and
			// the dxf tags are already set.
			if (worksheet == null) return;

			// May be null when there is no matching relationship or its data is not
			// RoundTripControlData.
			RoundTripControlData cacheDefinition = this.GetAssociatedPivotCacheDefinition();
			worksheet.AddPivotTable(new PivotTableInfo(unknownStructure, cacheDefinition));
		}

		private RoundTripControlData GetAssociatedPivotCacheDefinition()
		{
			var manager = this.DocumentManager;
			var pivotCacheDefinitionPartManager = ObjectModelPivotCacheDefinitionPartManager.Instance;

			string pivotCacheDefinitionRelationshipType = pivotCacheDefinitionPartManager.GetRelationshipType(manager.Conformance);

			// Only the first internal relationship of the cache definition type counts; external
			// relationships are skipped.
			var relationship = manager.ActivePart.GetRelationships()
				.Where(r => r.TargetMode == RelationshipTargetMode.Internal)
				.Where(r => r.RelationshipType == pivotCacheDefinitionRelationshipType)
				.FirstOrDefault();

			if (relationship == null)
				return null;

			return manager.GetPartData(relationship) as RoundTripControlData;
		}

		private Worksheet GetOwningWorksheet()
		{
			var documentManager = this.ExcelDocumentManager;
			WorkbookLoadManagerExcel2007 loadManager = documentManager.LoadManager;

			if (documentManager.ParentPartStack.Count == 0)
				return null;

			// Peek leaves the stack unchanged; the parent part's URI is the key used to find the
			// sheet loaded for it.
			var parentPart = documentManager.ParentPartStack.Peek();
			string parentPartUri = parentPart.Uri.ToString();

			return (Worksheet)loadManager.GetSheet(parentPartUri);
		}

		private void GatherDxfs(UnknownStructure unknownStructure)
		{
			var documentManager = this.ExcelDocumentManager;
			WorkbookLoadManagerExcel2007 loadManager = documentManager.LoadManager;

			// Only a pivotTableDefinition root, compared by strict qualified name, is scanned; any
			// other root leaves every element untagged.
			if (unknownStructure.RootElement.ElementName.GetStrictQualifiedName(documentManager) != "http://purl.oclc.org/ooxml/spreadsheetml/main/pivotTableDefinition")
				return;

			UnknownElementCache formats = unknownStructure.RootElement.GetChild("http://purl.oclc.org/ooxml/spreadsheetml/main/formats", documentManager);
			if (formats == null)
				return;

			var formatElements = formats.GetChildren("http://purl.oclc.org/ooxml/spreadsheetml/main/format", documentManager);
			foreach (var formatElement in formatElements)
			{
				WorksheetCellFormatData dxf;
				// A format whose dxf cannot be resolved gets no tag, so its dxfId is later written
				// back unchanged.
				if (WorkbookLoadManagerExcel2007.TryGetDxf(formatElement, documentManager, out dxf))
					formatElement.RoundTripTag = dxf;
			}
		}

		protected override WorkItem SaveCore(object context)
		{
			// Save the pivot table data.
			var data = context as PivotTableInfo;
			if (data == null)
				return null;

			// PivotTableData is cast to UnknownStructure, the type stored by
			// OnUnknownStructureLoaded.
			this.XmlWriteManager.WriteUnknownStructure((UnknownStructure)data.PivotTableData);

			// Save the pivot cache definition
			if (data.PivotCacheDefinitionData != null)
			{
				var manager = this.ExcelDocumentManager;
				var pivotCacheDefinitionPartManager = ObjectModelPivotCacheDefinitionPartManager.Instance;

				var cacheDefinitionRelationshipUri = manager.GetPartUri(data.PivotCacheDefinitionData);
				// A null URI means the cache definition has no part in this save, so no
				// relationship is created.
				if (cacheDefinitionRelationshipUri != null)
					manager.CreateInternalRelationship(cacheDefinitionRelationshipUri, pivotCacheDefinitionPartManager);
			}

			return null;
		}

		public override OverwriteRoundTripDataResult TryOverwriteRoundTripData(UnknownElementCache elementData, Stack<UnknownElementCache> ancestorStack)
		{
			var manager = this.ExcelDocumentManager;

			string elementName = elementData.ElementName.GetStrictQualifiedName(manager);
			if (elementName == "http://purl.oclc.org/ooxml/spreadsheetml/main/format")
			{
				var dxf = elementData.RoundTripTag as WorksheetCellFormatData;
				if (dxf != null)
				{
					// The id comes from the save's dxf table, so a format loaded with dxfId 3
					// whose dxf is given id 0 on save is written with dxfId 0.
					uint dxfId = manager.SaveManager.AddDxf(dxf);

					for (int i = 0; i < elementData.Attributes.Count; i++)
					{
						var attrib = elementData.Attributes[i];
						// Matched by local name only, and only the first such attribute is
						// replaced; without one the dxf is still added but the element stays as it
						// was.
						if (attrib.AttributeName.LocalName == "dxfId")
						{
							elementData.Attributes[i] = new AttributeValue(attrib.AttributeName, dxfId.ToString());
							break;
						}
					}
				}
			}

			// The element is only changed in place, so NothingWritten is returned in every case.
			return OverwriteRoundTripDataResult.NothingWritten;
		}

		public ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get { return GetExcelDocumentManager(this); }
		}

		private static ObjectModelExcelDocumentManager GetExcelDocumentManager(PartManagerBase partManager)
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}
	}
}
