/*
 * Models a slicer cache backed by an OLAP source, made of levels data, selections, an extension
 * list and a pivot cache id. The static Read pulls pivotCacheId from the current element's
 * attributes through the part manager's read manager. The static Write starts a named element and
 * emits that id. Neither method touches the instance fields, which are set and read only through
 * the properties.
 */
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

	internal class CT_OlapSlicerCache { 
	private CT_OlapSlicerCacheLevelsData levelsField;
	private CT_OlapSlicerCacheSelections selectionsField;
	private CT_ExtensionList extLstField;
	private uint pivotCacheIdField;
		public CT_OlapSlicerCache()
		{
		}
		

		public CT_OlapSlicerCacheLevelsData Levels 
		{
			get {return this.levelsField;}
			set {this.levelsField = value;}
		}

		public CT_OlapSlicerCacheSelections Selections 
		{
			get {return this.selectionsField;}
			set {this.selectionsField = value;}
		}

		public CT_ExtensionList ExtLst 
		{
			get {return this.extLstField;}
			set {this.extLstField=value;}
		}

		public uint PivotCacheId 
		{
			get {return this.pivotCacheIdField;}
			set {this.pivotCacheIdField = value;}
		}
		#region Serialization / Deserialization methods
		internal static void Read(XmlPartManagerBase partManager, out uint pivotCacheId)

		{
			// Starts at 0, so a missing pivotCacheId attribute yields 0, and attributes with any
			// other name fall through the switch and are ignored.
			pivotCacheId = 0;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{				
		QualifiedNameInfo attrName = attribute.AttributeName;
				switch(attrName.GetStrictQualifiedName(partManager.DocumentManager))
				{
		case "pivotCacheId":
					// Parsed with invariant culture, so "7" gives 7, while text that is not a
					// whole number in uint range throws instead of being skipped.
					pivotCacheId = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
					break;
				}
			}
		}
		
		internal static void Write(XmlPartManagerBase partManager,  string elementName, uint pivotCacheId)
		{
			// The element is started here but not ended.
			partManager.XmlWriteManager.WriteStartElement(elementName, null);
				string attrStrValue;

			string attrName = null;
			
				{
								// pivotCacheId is written with no condition, so a value of 0 still
								// produces pivotCacheId="0".
								attrName = "pivotCacheId";
					attrStrValue = pivotCacheId.ToString(CultureInfo.InvariantCulture);
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
		}
	#endregion

	}

#pragma warning restore
}
