/*
 * Models the externalData element of a chart, which carries a relationship id and an optional
 * autoUpdate flag. It reads or writes those attributes through the part manager's XML reader and
 * writer. Read and Write are static and work on raw values, while instances only keep AutoUpdate
 * and Id for the in-memory chart tree.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using System.Xml.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_ExternalData

	/// <remarks/>
	internal class CT_ExternalData : ISupportSetProperty
	{
		#region Variables

		#region Element Variables
		// <complex Property>
		private CT_Boolean autoUpdateField;

		// <complex Property>
		private string idField; 
		#endregion //Element Variables
		#endregion //Variables

		#region Properties
		#region Element Properties
		/// <remarks/>
		public CT_Boolean AutoUpdate
		{
			get
			{
				return this.autoUpdateField;
			}
			set
			{
				this.autoUpdateField = value;
			}
		}

		/// <remarks/>
		public string Id
		{
			get
			{
				return this.idField;
			}
			set
			{
				this.idField = value;
			}
		} 
		#endregion // Element Properties
		#endregion //Properties	

		#region Methods
		#region Read
		internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out bool? autoUpdate, out string id)
		{
			// Both outputs start as null, so a caller can tell an absent attribute from one that
			// was present. A repeated attribute overwrites, so the last occurrence wins.
			autoUpdate = null;
			id = null;

			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
                var attInfo = attribute.AttributeName;
                // Matching uses the strict qualified name, the namespace URI plus the local name,
                // so an attribute is recognised whatever prefix the file bound to that namespace.
                // Any other attribute is skipped.
                switch (attInfo.GetStrictQualifiedName(partManager.DocumentManager))
                {
                    case "http://schemas.openxmlformats.org/officeDocument/2006/relationships:id":
                        id = attribute.Value;
                        break;
                    case "http://purl.oclc.org/ooxml/drawingml/chart/autoUpdate":
                        autoUpdate = ST_OnOff.ParseBool(attribute.Value);
                        break;
                }
			}
		} 
		#endregion // Read

		#region Write
		internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, string id)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			string valueStr = null;
			string attrName = null;
			// Only the relationship id is emitted, and only when it is non-null. autoUpdate is not
			// written here, and no end-element call is made, so the element is left open.
			if (id != null)
			{
				attrName = "http://schemas.openxmlformats.org/officeDocument/2006/relationships:id";
				valueStr = id;
				partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			} 
		} 
		#endregion // Write

		#region SetProperty Method
		/// <summary>
		/// Implementation of ISupportSetProperty.SetProperty.
		/// </summary>
		/// <param name="propId"></param>
		/// <param name="value"></param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Only the autoUpdate child is accepted and every other id is ignored. Id is never set
			// here, so it has to be assigned through its property.
			if (propId == ElementPropertyIds.DmlChartExtDataAutoUpdate)
			{
				this.AutoUpdate = value as CT_Boolean;
				return;
			}
		}
		#endregion //SetProperty Method 
		#endregion //Methods

		#region ToString
		/// <summary>
		/// Returns a friendly display string.
		/// </summary>
		/// <returns>The name of this type.</returns>
		public override string ToString()
		{
			Type tType = this.GetType();
			return (tType != null)
				? tType.Name
				: base.ToString();
		}
		#endregion //ToString
    }

	#endregion //CT_ExternalData
}
