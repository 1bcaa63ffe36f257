/*
 * Models a slicer cache over a tabular source: an item collection, an extension list, a pivot
 * cache id, and sort order, custom-list sort, show-missing and cross-filter settings. Read walks
 * the current element's attributes by strict qualified name and returns the five scalar values
 * through out parameters. It parses the id as an invariant-culture uint, the booleans through
 * ST_OnOff and the enums through XmlNamespaceDefinitionBase. Write starts the named element, emits
 * each nullable value only when set, and then always emits pivotCacheId. Neither method handles
 * Items or ExtLst.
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

	internal class CT_TabularSlicerCache { 
	/// <summary>
	/// Read does not apply these four Default constants, and it returns null for any of these
	/// attributes that is absent.
	/// </summary>
	internal const ST_SlicerCacheCrossFilter DefaultCrossFilter = ST_SlicerCacheCrossFilter.showItemsWithDataAtTop;
	internal const bool DefaultShowMissing = true;
	internal const bool DefaultCustomListSort = true;
	internal const ST_TabularSlicerCacheSortOrder DefaultSortOrder = ST_TabularSlicerCacheSortOrder.ascending;
	private CT_TabularSlicerCacheItems itemsField;
	private CT_ExtensionList extLstField;
	private uint pivotCacheIdField;
	private System.Nullable<ST_TabularSlicerCacheSortOrder> sortOrderField;
	private System.Nullable<bool> customListSortField;
	private System.Nullable<bool> showMissingField;
	private System.Nullable<ST_SlicerCacheCrossFilter> crossFilterField;
		public CT_TabularSlicerCache()
		{
		}
		

		public CT_TabularSlicerCacheItems Items 
		{
			get {return this.itemsField;}
			set {this.itemsField = value;}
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

		public System.Nullable<ST_TabularSlicerCacheSortOrder> SortOrder 
		{
			get {return this.sortOrderField;}
			set {this.sortOrderField=value;}
		}

		public System.Nullable<bool> CustomListSort 
		{
			get {return this.customListSortField;}
			set {this.customListSortField=value;}
		}

		public System.Nullable<bool> ShowMissing 
		{
			get {return this.showMissingField;}
			set {this.showMissingField=value;}
		}

		public System.Nullable<ST_SlicerCacheCrossFilter> CrossFilter 
		{
			get {return this.crossFilterField;}
			set {this.crossFilterField=value;}
		}
		#region Serialization / Deserialization methods
		internal static void Read(XmlPartManagerBase partManager, out uint pivotCacheId, out System.Nullable<ST_TabularSlicerCacheSortOrder> sortOrder,  out System.Nullable<bool> customListSort,  out System.Nullable<bool> showMissing,  out System.Nullable<ST_SlicerCacheCrossFilter> crossFilter)

		{
			// Only pivotCacheId is a plain uint, so a missing id reads as 0, which cannot be told
			// apart from pivotCacheId="0". The other four outputs stay null when their attributes
			// are missing.
			pivotCacheId = 0;
			sortOrder = null;
			customListSort = null;
			showMissing = null;
			crossFilter = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{				
		QualifiedNameInfo attrName = attribute.AttributeName;
				switch(attrName.GetStrictQualifiedName(partManager.DocumentManager))
				{
		case "pivotCacheId":
					// Non-numeric or out-of-range text, such as "-1", throws rather than being
					// skipped.
					pivotCacheId = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
					break;
		case "sortOrder":
					// The sort order enum is parsed with ascending as the second argument, and
					// crossFilter below is parsed with none.
					sortOrder = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_TabularSlicerCacheSortOrder>(attribute.Value, ST_TabularSlicerCacheSortOrder.ascending);
					break;
		case "customListSort":
					// customListSort and showMissing both go through ST_OnOff.ParseBool, and Write
					// turns them back into text with ST_OnOff.ToString.
					customListSort = ST_OnOff.ParseBool(attribute.Value);
					break;
		case "showMissing":
					showMissing = ST_OnOff.ParseBool(attribute.Value);
					break;
		case "crossFilter":
					crossFilter = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SlicerCacheCrossFilter>(attribute.Value, ST_SlicerCacheCrossFilter.none);
					break;
				}
			}
		}
		
		internal static void Write(XmlPartManagerBase partManager,  string elementName, System.Nullable<ST_SlicerCacheCrossFilter> crossFilter, System.Nullable<bool> customListSort, System.Nullable<bool> showMissing, System.Nullable<ST_TabularSlicerCacheSortOrder> sortOrder, uint pivotCacheId)
		{
			// The element is started here and left open, and the attributes follow in the order
			// crossFilter, customListSort, showMissing, sortOrder, pivotCacheId.
			partManager.XmlWriteManager.WriteStartElement(elementName, null);
				string attrStrValue;

			string attrName = null;
			
				// Example: crossFilter null, customListSort null, showMissing false, sortOrder
				// null and pivotCacheId 2 write showMissing from ST_OnOff.ToString(false), then
				// pivotCacheId="2".
				if (crossFilter != null)
				{
								attrName = "crossFilter";
					attrStrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_SlicerCacheCrossFilter>(crossFilter.Value);
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
				if (customListSort != null)
				{
								attrName = "customListSort";
					attrStrValue  = ST_OnOff.ToString(customListSort.Value);
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
				if (showMissing != null)
				{
								attrName = "showMissing";
					attrStrValue  = ST_OnOff.ToString(showMissing.Value);
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
				if (sortOrder != null)
				{
								attrName = "sortOrder";
					attrStrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_TabularSlicerCacheSortOrder>(sortOrder.Value);
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
				{
								// No null check applies to pivotCacheId, so it is always written,
								// including when it is 0.
								attrName = "pivotCacheId";
					attrStrValue = pivotCacheId.ToString(CultureInfo.InvariantCulture);
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
		}
	#endregion

	}

#pragma warning restore
}
