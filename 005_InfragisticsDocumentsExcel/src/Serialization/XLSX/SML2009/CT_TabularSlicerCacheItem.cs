/*
 * Models one item of a tabular slicer cache, made of a uint x plus the optional flags s and nd.
 * Read scans the current element's attributes and returns x, s and nd through out parameters.
 * Write starts the named element, adds nd and s only when they are non-null, and always adds x.
 */
using System;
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

	internal class CT_TabularSlicerCacheItem { 
	/// <summary>
	/// DefaultNd and DefaultS both hold false, and Read does not substitute them: it leaves s and
	/// nd null when their attributes are missing.
	/// </summary>
	internal const bool DefaultNd = false;
	internal const bool DefaultS = false;
	private uint xField;
	private System.Nullable<bool> sField;
	private System.Nullable<bool> ndField;
		public CT_TabularSlicerCacheItem()
		{
		}
		

		public uint X 
		{
			get {return this.xField;}
			set {this.xField = value;}
		}

		public System.Nullable<bool> S 
		{
			get {return this.sField;}
			set {this.sField=value;}
		}

		public System.Nullable<bool> Nd 
		{
			get {return this.ndField;}
			set {this.ndField=value;}
		}
		#region Serialization / Deserialization methods
		internal static void Read(XmlPartManagerBase partManager, out uint x, out System.Nullable<bool> s,  out System.Nullable<bool> nd)

		{
			// x starts at 0, so an element with no x attribute reads as x 0, while s and nd start
			// null.
			x = 0;
			s = null;
			nd = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{				
		QualifiedNameInfo attrName = attribute.AttributeName;
				switch(attrName.GetStrictQualifiedName(partManager.DocumentManager))
				{
		case "x":
					x = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
					break;
		case "s":
					// Both flags use ST_OnOff.ParseBool here and ST_OnOff.ToString in Write.
					s = ST_OnOff.ParseBool(attribute.Value);
					break;
		case "nd":
					nd = ST_OnOff.ParseBool(attribute.Value);
					break;
				}
			}
		}
		
		internal static void Write(XmlPartManagerBase partManager,  string elementName, System.Nullable<bool> nd, System.Nullable<bool> s, uint x)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, null);
				string attrStrValue;

			string attrName = null;
			
				if (nd != null)
				{
								attrName = "nd";
					attrStrValue  = ST_OnOff.ToString(nd.Value);
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
				if (s != null)
				{
								attrName = "s";
					attrStrValue  = ST_OnOff.ToString(s.Value);
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
				{
								// Example: nd null, s true and x 5 write s from
								// ST_OnOff.ToString(true), followed by x="5".
								attrName = "x";
					attrStrValue = x.ToString(CultureInfo.InvariantCulture);
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
		}
	#endregion

	}

#pragma warning restore
}
