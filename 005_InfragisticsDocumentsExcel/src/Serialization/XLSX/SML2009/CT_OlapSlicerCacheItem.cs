/*
 * Models one item of an OLAP slicer cache, made of the strings n and c, an nd flag and a list of
 * parent entries. Read scans the current element's attributes by strict qualified name and returns
 * n, c and nd through out parameters. Write starts the named element and emits whichever of c, nd
 * and n are non-null. Neither method handles the P list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System.Xml.Schema;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
using XL=Infragistics.Documents.Excel;
#pragma warning disable

	internal class CT_OlapSlicerCacheItem { 
	/// <summary>
	/// Holds false, but Read does not substitute it and leaves nd null when the attribute is
	/// absent.
	/// </summary>
	internal const bool DefaultNd = false;
	private List<CT_OlapSlicerCacheItemParent> pField;
	private string nField;
	private string cField;
	private System.Nullable<bool> ndField;
		public CT_OlapSlicerCacheItem()
		{
		}
		

		public List<CT_OlapSlicerCacheItemParent> P 
		{
			get {return this.pField;}
			set {this.pField = value;}
		}

		public string N 
		{
			get {return this.nField;}
			set {this.nField = value;}
		}

		public string C 
		{
			get {return this.cField;}
			set {this.cField = value;}
		}

		public System.Nullable<bool> Nd 
		{
			get {return this.ndField;}
			set {this.ndField=value;}
		}
		#region Serialization / Deserialization methods
		internal static void Read(XmlPartManagerBase partManager, out string n, out string c,  out System.Nullable<bool> nd)

		{
			n = null;
			c = null;
			// All outputs start null, so an element without these attributes yields three nulls,
			// and unknown attribute names are skipped.
			nd = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{				
		QualifiedNameInfo attrName = attribute.AttributeName;
				switch(attrName.GetStrictQualifiedName(partManager.DocumentManager))
				{
		case "n":
					n = attribute.Value;
					break;
		case "c":
					c = attribute.Value;
					break;
		case "nd":
					// nd goes through ST_OnOff.ParseBool on read and ST_OnOff.ToString on write,
					// so both directions use the same on/off conversion.
					nd = ST_OnOff.ParseBool(attribute.Value);
					break;
				}
			}
		}
		
		internal static void Write(XmlPartManagerBase partManager,  string elementName, string c, System.Nullable<bool> nd, string n)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, null);
				string attrStrValue;

			string attrName = null;
			
				if (c != null)
				{
								attrName = "c";
					attrStrValue = c;
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
				if (nd != null)
				{
								attrName = "nd";
					attrStrValue  = ST_OnOff.ToString(nd.Value);
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
				if (n != null)
				{
								attrName = "n";
					attrStrValue = n;
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
		}
	#endregion

	}

#pragma warning restore
}
