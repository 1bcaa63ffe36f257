/*
 * Wraps the list of OLAP slicer cache selections together with an optional count attribute. Read
 * fills count from the current element's attributes. Write starts the named element and writes
 * count only when it has a value. Neither method reads or writes the Selection list or the
 * instance fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
using XL=Infragistics.Documents.Excel;
#pragma warning disable

	internal class CT_OlapSlicerCacheSelections { 
	private List<CT_OlapSlicerCacheSelection> selectionField;
	private System.Nullable<uint> countField;
		public CT_OlapSlicerCacheSelections()
		{
		}
		

		public List<CT_OlapSlicerCacheSelection> Selection 
		{
			get {return this.selectionField;}
			set {this.selectionField = value;}
		}

		public System.Nullable<uint> Count 
		{
			get {return this.countField;}
			set {this.countField=value;}
		}
		#region Serialization / Deserialization methods
		internal static void Read(XmlPartManagerBase partManager, out System.Nullable<uint> count)

		{
			// Starts null, so an element without count reads back as null rather than 0.
			count = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{				
		QualifiedNameInfo attrName = attribute.AttributeName;
				switch(attrName.GetStrictQualifiedName(partManager.DocumentManager))
				{
		case "count":
					// Parsed with invariant culture, so "12" gives 12, while text that is not a
					// whole number within uint range throws.
					count = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
					break;
				}
			}
		}
		
		/// <summary>
		/// Because count is optional, a call with only the part manager and the name produces the
		/// bare element.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager,  string elementName, System.Nullable<uint> count = default)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, null);
				string attrStrValue;

			string attrName = null;
			
				if (count != null)
				{
								attrName = "count";
					attrStrValue = count.Value.ToString(CultureInfo.InvariantCulture);
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
		}
	#endregion

	}

#pragma warning restore
}
