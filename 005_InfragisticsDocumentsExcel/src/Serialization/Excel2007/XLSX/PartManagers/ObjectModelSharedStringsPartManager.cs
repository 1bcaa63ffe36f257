/*
 * Reads and writes the workbook's shared string table. On load, each si start pushes a
 * FormattedStringElement, the formatted-string callbacks from ObjectModelCommonPartHelpers fill it
 * in, and the si end adds it to the load manager's SharedStringTable. The sst counts are read and
 * discarded. On save, sst is written with the save manager's counts, then every shared string as
 * an si, and finally the closing element.
 */
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal sealed class ObjectModelSharedStringsPartManager : SharedStringsPartManager
	{
		private ObjectModelSharedStringsPartManager()
		{
			// The si start and end callbacks work as a pair: the end callback finds the element
			// that the start callback pushed.
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/si", LoadSiElement, true);
			this.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/si", LoadSiEndElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sst", LoadSstElement, true);


			// Register the shared string and shared string table callbacks with the common part manager helpers.

			ObjectModelCommonPartHelpers.RegisterFormattedStringElementCallbacks(this);
		}

		public static readonly ObjectModelSharedStringsPartManager Instance = new ObjectModelSharedStringsPartManager();

		protected override WorkItem SaveCore(object context)
		{
			var saveManager = ExcelDocumentManager.SaveManager;

			// Save the 'sst' element.
			SpreadsheetMLMain.WriteSstElement(this, saveManager.TotalStringsUsedInDocument, (uint)saveManager.TotalSharedStringCount);

			// Read once, so every si written in this save follows the same setting.
			bool mustscrubCarriageReturns = saveManager.Workbook.ShouldRemoveCarriageReturnsOnSave;

			// Save the 'si' elements, possibly asynchronously after every interval of some number.
			int asyncStart = 0;
			return Async.ForEachSlice(saveManager.GetSharedStrings(), delegate (StringElement stringElement)
			{
				this.SaveSiElement(saveManager, stringElement, mustscrubCarriageReturns);

				const int asyncResultCount = 1000;
				// asyncStart counts 1 through 1001; on the 1001st string it resets to 0 and the
				// callback returns false, so false comes once per 1001 strings.
				if (asyncResultCount < ++asyncStart)
				{
					asyncStart = 0;
					return false;
				}

				return true;
			})
			.Then(() => XmlWriteManager.WriteEndElement());
		}

		private static void LoadSiElement(XmlPartManagerBase partManager)
		{
			partManager.ContextStack.Push(new FormattedStringElement());
		}

		private static void LoadSiEndElement(XmlPartManagerBase partManager)
		{
			var fsElement = partManager.ContextStack.Get<FormattedStringElement>();
			// With no FormattedStringElement on the context stack, nothing is added for this si.
			if (fsElement == null)
				return;

			StringElement element = fsElement;
			if (!fsElement.HasFormatting)
			{
				// A string with no formatting is stored as its unformatted clone.
				element = element.CloneAsUnformatted();
			}

			// Strings enter the table in si order, and cells that use a shared string refer to it
			// by that position.
			GetExcelDocumentManager(partManager).LoadManager.SharedStringTable.Add(element);
		}

		private static void LoadSstElement(XmlPartManagerBase partManager)
		{
			// Both counts are discarded; the table's size comes from the si elements actually
			// loaded.
			SpreadsheetMLMain.ReadSstElement(partManager, out _, out _);
		}

		private void SaveSiElement(WorkbookSaveManagerExcel2007 saveManager, StringElement element, bool removeCarriageReturns)
		{
			if (removeCarriageReturns)
			{
				// The element with carriage returns removed replaces the one passed in before it
				// is written.
				element = element.RemoveCarriageReturns(saveManager.Workbook);
			}

			ObjectModelCommonPartHelpers.SaveFormattedStringElement(this, saveManager, element, SpreadsheetMLMain.WriteSiElement);
		}

		public ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get { return GetExcelDocumentManager(this); }
		}

		private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}
	}
}
