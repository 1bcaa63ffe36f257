/*
 * Wraps the list of OLAP slicer cache level entries together with an optional count. Read returns
 * count from the current element's attributes, or null when it is absent. Write starts the named
 * element and adds count only when it has a value. Neither method handles the Level list.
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

	internal class CT_OlapSlicerCacheLevelsData { 
	private List<CT_OlapSlicerCacheLevelData> levelField;
	private System.Nullable<uint> countField;
		public CT_OlapSlicerCacheLevelsData()
		{
		}
		

		public List<CT_OlapSlicerCacheLevelData> Level 
		{
			get {return this.levelField;}
			set {this.levelField = value;}
		}

		public System.Nullable<uint> Count 
		{
			get {return this.countField;}
			set {this.countField=value;}
		}
		#region Serialization / Deserialization methods
		internal static void Read(XmlPartManagerBase partManager, out System.Nullable<uint> count)

		{
			// Null rather than 0 marks a missing count, so count="0" and a missing attribute stay
			// distinguishable.
			count = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{				
		QualifiedNameInfo attrName = attribute.AttributeName;
				switch(attrName.GetStrictQualifiedName(partManager.DocumentManager))
				{
		case "count":
					// Non-numeric text or a value above 4294967295 throws.
					count = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
					break;
				}
			}
		}
		
		/// <summary>
		/// count defaults to null, so calling Write with only the part manager and the name yields
		/// an element with no count attribute.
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
