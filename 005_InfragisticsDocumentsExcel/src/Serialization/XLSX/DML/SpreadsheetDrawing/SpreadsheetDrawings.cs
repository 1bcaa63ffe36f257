using System; 
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;


using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.SpreadsheetDrawing {
	/// <summary>
	/// Complex Type for EG_Anchor
	/// </summary>
	internal class EG_Anchor_SpreadsheetDrawing 
	{										

        /// <summary>
        /// Constructor
        /// </summary>
		public EG_Anchor_SpreadsheetDrawing()
		{
		}
		
		/// <summary>
		/// The three anchor kinds are held side by side, and nothing here stops more than one of
		/// them being set.
		/// </summary>
		public CT_TwoCellAnchor TwoCellAnchor { get; set; }		

		public CT_OneCellAnchor OneCellAnchor { get; set; }		

		public CT_AbsoluteAnchor AbsoluteAnchor { get; set; }		
		
	}
	
	
	/// <summary>
/// Utility methods for the DML.SpreadsheetDrawing namespaces
/// </summary>
internal class DMLSpreadsheetDrawingUtils
{
/// <summary>
    /// The XML namespace prefix for the SpreadsheetDrawing namespace
    /// </summary>	
	public const string NamespacePrefix = "xdr";



}
}
