using System; 
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;

using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;


namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	
	/// <summary>
	/// Complex Type for EG_BarChartShared
	/// </summary>
	internal class EG_BarChartShared 
	{
		/// <summary>
		/// Set once in the constructor, and the setter is private, so Save can walk the list
		/// without a null check.
		/// </summary>
		private List<CT_BarSer> _ser;
		
		
		/// <summary>
		/// Constructor
		/// </summary>
		public EG_BarChartShared()
		{
			// The list is created before any read, because SetProperty appends series to it
			// directly.
			this.Ser = new List<CT_BarSer>();
		}
		
		/// <summary>
		/// Gets/Sets the BarDir property.
		/// </summary>
		public CT_BarDir BarDir { get; set; }		
		
		/// <summary>
		/// Gets/Sets the Grouping property.
		/// </summary>
		public CT_BarGrouping Grouping { get; set; }		
		
		/// <summary>
		/// Gets/Sets the VaryColors property.
		/// </summary>
		public CT_Boolean VaryColors { get; set; }		
		
		/// <summary>
		/// Gets/Sets the Ser property.
		/// </summary>
		public List<CT_BarSer> Ser 
		{ 			
			// Element
    		// Namespace: http://purl.oclc.org/ooxml/drawingml/chart
			get { return this._ser; } 
			// The setter is private, so outside code can change the contents but cannot replace
			// the list or set it to null.
			private set { this._ser = value; }
		}
		
		/// <summary>
		/// Gets/Sets the DLbls property.
		/// </summary>
		public CT_DLbls DLbls { get; set; }
		
		/// <summary>
		/// Saves the current object into the excel package.
		/// </summary>
		/// <param name="partManager">The part manager.</param>
		/// <param name="saveManager">The save manager.</param>
		/// <param name="writer">The writer.</param>
		/// <param name="elementName">Name of the element.</param>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, 
		                  XmlWriteManager writer, string elementName = null)
		{
			
			// Elements are written in this fixed order: barDir, grouping, varyColors, ser, then
			// dLbls. Reordering the blocks changes the order of the elements in the output.
			if (this.BarDir != null)
			{
				// Write opens the element but leaves it open, so the call to WriteEndElement below
				// must follow it.
				CT_BarDir.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/chart/barDir", 
				                this.BarDir.Val);
				writer.WriteEndElement();
			}
			
			if (this.Grouping != null)
			{
				CT_BarGrouping.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/chart/grouping", 
				                this.Grouping.Val);
				writer.WriteEndElement();
			}
			
			if (this.VaryColors != null)
			{
				// ValResolved is passed rather than Val, so the element is written with the
				// resolved value.
				CT_Boolean.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/chart/varyColors", 
				                 "c", (CT_Boolean)this.VaryColors.ValResolved);
				writer.WriteEndElement();
			}
			
			// Series are written in list order, which is the order in which they were read or
			// added. An empty list writes no ser elements.
			foreach (var elem in this._ser)
			{
				DMLChartExtensions.Save(elem, partManager, saveManager, 
				                          writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");
			}
			
			// A null DLbls leaves out the dLbls element entirely.
			if (this.DLbls != null)
			{
				DMLChartExtensions.Save(this.DLbls, partManager, saveManager, writer, 
				                                "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");
			}
		}
		
		/// <summary>
		/// Sets the specified object to a property of the current object.
		/// </summary>
		/// <param name="propId">The property id.</param>
		/// <param name="value">The value to be set.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.BarDir:
				{
					this.BarDir = value as CT_BarDir;
					break;
				}
				case ElementPropertyIds.Grouping:
				{
					this.Grouping = value as CT_BarGrouping;
					break;
				}
				case ElementPropertyIds.VaryColors:
				{
					this.VaryColors = value as CT_Boolean;
					break;
				}
				case ElementPropertyIds.Ser:
				{
					// Each series is appended, so repeated Ser ids add more series. Scalar ids
					// replace the earlier value, so the last one read wins.
					this._ser.Add(value as CT_BarSer);
					break;
				}
				case ElementPropertyIds.DataLabels:
				{
					this.DLbls = value as CT_DLbls;
					break;
				}
			}
		}
		
		/// <summary>
		/// Determines if the current object has a property with the specified id.
		/// </summary>
		/// <param name="propId">The id of the property.</param>
		/// <returns>
		/// 	<c>true</c> if the object has a property with the specified id; otherwise, <c>false</c>.
		/// </returns>
		public bool HasProperty(ElementPropertyIds propId)
		{
			// These must list the same ids that SetProperty handles. An id accepted here but
			// missing there would be dropped without error.
			switch (propId)
			{
				case ElementPropertyIds.BarDir:
				case ElementPropertyIds.Grouping:
				case ElementPropertyIds.VaryColors:
				case ElementPropertyIds.Ser:
				case ElementPropertyIds.DataLabels:
				{
					return true;
				}
			}
			
			return false;
		}
		
	}
	
	/// <summary>
	/// Complex Type for EG_PieChartShared
	/// </summary>
	internal class EG_PieChartShared 
	{
		private List<CT_PieSer> _ser;
		
		
		/// <summary>
		/// Constructor
		/// </summary>
		public EG_PieChartShared()
		{
			// The list is created up front, because SetProperty appends to it without a null
			// check.
			this.Ser = new List<CT_PieSer>();
		}
				
		/// <summary>
		/// Gets/Sets the VaryColors property.
		/// </summary>
		public CT_Boolean VaryColors { get; set; }		
		
		/// <summary>
		/// Gets/Sets the Ser property.
		/// </summary>
		public List<CT_PieSer> Ser 
		{ 			
			// Element
    		// Namespace: http://purl.oclc.org/ooxml/drawingml/chart
			get { return this._ser; } 
			private set { this._ser = value; }
		}
		
		/// <summary>
		/// Gets/Sets the DLbls property.
		/// </summary>
		public CT_DLbls DLbls { get; set; }
		
		/// <summary>
		/// Saves the current object into the excel package.
		/// </summary>
		/// <param name="partManager">The part manager.</param>
		/// <param name="saveManager">The save manager.</param>
		/// <param name="writer">The writer.</param>
		/// <param name="elementName">Name of the element.</param>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, 
		                  XmlWriteManager writer, string elementName = null)
		{
						
			// The order is varyColors, ser, then dLbls. The pie group has no barDir or grouping
			// elements.
			if (this.VaryColors != null)
			{
				CT_Boolean.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/chart/varyColors", 
				                 "c", (CT_Boolean)this.VaryColors.ValResolved);
				writer.WriteEndElement();
			}
			
			// Series are written in list order, and an empty list writes nothing.
			foreach (var elem in this._ser)
			{
				DMLChartExtensions.Save(elem, partManager, saveManager, 
				                          writer, "http://purl.oclc.org/ooxml/drawingml/chart/ser");
			}
			
			if (this.DLbls != null)
			{
				DMLChartExtensions.Save(this.DLbls, partManager, saveManager, writer, 
				                                "http://purl.oclc.org/ooxml/drawingml/chart/dLbls");
			}
		}
		
		/// <summary>
		/// Sets the specified object to a property of the current object.
		/// </summary>
		/// <param name="propId">The property id.</param>
		/// <param name="value">The value to be set.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{				
				case ElementPropertyIds.Ser:
				{
					// Series accumulate, and a value that is not a pie series is appended as null.
					this._ser.Add(value as CT_PieSer);
					break;
				}
				case ElementPropertyIds.DataLabels:
				{
					this.DLbls = value as CT_DLbls;
					break;
				}
				case ElementPropertyIds.VaryColors:
				{
					this.VaryColors = value as CT_Boolean;
					break;
				}
			}
		}
		
		/// <summary>
		/// Determines if the current object has a property with the specified id.
		/// </summary>
		/// <param name="propId">The id of the property.</param>
		/// <returns>
		/// 	<c>true</c> if the object has a property with the specified id; otherwise, <c>false</c>.
		/// </returns>
		public bool HasProperty(ElementPropertyIds propId)
		{
			// These must match the ids that SetProperty handles for this class.
			switch (propId)
			{				
				case ElementPropertyIds.Ser:
				case ElementPropertyIds.DataLabels:
				case ElementPropertyIds.VaryColors:
				{
					return true;
				}
			}
			
			return false;
		}
		
	}
}
