using System; 
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;


using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;


namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.SpreadsheetDrawing
{ 
	/// <summary>
	/// Complex Type for CT_Drawing
	/// </summary>
	internal class CT_Drawing_SpreadsheetDrawing
	{                
		/// <summary>
		/// Created on first read of Group and kept for the life of this object, so callers never
		/// see a null Group.
		/// </summary>
		private EG_Anchor_SpreadsheetDrawing _group;			
        /// <summary>
		/// Constructor
		/// </summary>
		public CT_Drawing_SpreadsheetDrawing()
		{
		}
					
		/// <summary>
		/// Gets the Group instance
		/// </summary>
		public EG_Anchor_SpreadsheetDrawing Group
        {
			get
            {
				// Lazy creation: a drawing that is never asked for its anchor group never
				// allocates one.
				if (this._group == null)
                {
					this._group = new EG_Anchor_SpreadsheetDrawing();
                }					
				return this._group;
			}
        }					
		
		/// <summary>
		/// Returns a String that represents the current CT_Drawing_SpreadsheetDrawing object.
		/// </summary>
		/// <returns>A String that represents the current CT_Drawing_SpreadsheetDrawing object.</returns>
		public override string ToString()
		{					
			// GetType never returns null for a live instance, so this always returns the bare type
			// name.
			Type type = this.GetType();
			if (type != null)
				return type.Name;
			else
				return base.ToString();
		}
		
	}
}
