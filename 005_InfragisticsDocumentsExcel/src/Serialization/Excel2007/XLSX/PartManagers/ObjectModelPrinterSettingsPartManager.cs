/*
 * Part manager for printer settings parts that only supplies their content type; everything else
 * comes from PrinterSettingsPartManager.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	internal sealed class ObjectModelPrinterSettingsPartManager : PrinterSettingsPartManager
	{
		private ObjectModelPrinterSettingsPartManager()
		{
		}

		/// <summary>
		/// The constructor is private, so this is the only instance.
		/// </summary>
		public static readonly ObjectModelPrinterSettingsPartManager Instance = new ObjectModelPrinterSettingsPartManager();

		public override string ContentType
		{
			get { return "application/vnd.openxmlformats-officedocument.spreadsheetml.printerSettings"; }
		}
	}
}
