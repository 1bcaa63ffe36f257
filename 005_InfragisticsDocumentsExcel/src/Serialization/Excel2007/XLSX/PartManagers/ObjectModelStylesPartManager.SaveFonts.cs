using System;
using Infragistics.Documents.Excel;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal partial class ObjectModelStylesPartManager
	{
		#region SaveFontsElement

		/// <summary>
		/// Writes the fonts in the order of the save manager's font list, whose positions are the
		/// font ids of the xfs.
		/// </summary>
		private void SaveFontsElement(WorkbookSaveManagerExcel2007 saveManager)
		{
			NamespaceDefinitions.SpreadsheetMLMain.WriteFontsElement(this, (uint)saveManager.Fonts.Count);
			saveManager.Fonts.ForEach(f => ObjectModelCommonPartHelpers.SaveFontElementHelper(this, f));
			base.XmlWriteManager.WriteEndElement();
		}

		#endregion SaveFontsElement
	}
}
