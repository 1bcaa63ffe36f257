/*
 * Models one level of OLAP slicer cache data: its unique name, source caption, count, sort order,
 * cross-filter setting and a list of ranges. Read walks the current element's attributes and
 * returns the five scalar values through out parameters. It parses count as an invariant-culture
 * uint and converts the two enums through XmlNamespaceDefinitionBase. Write mirrors Read in a
 * different attribute order, emitting strings and nullable values only when set, while count is
 * always written. Neither method reads or writes the Ranges list.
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

	internal class CT_OlapSlicerCacheLevelData { 
	/// <summary>
	/// Holds showItemsWithDataAtTop, but Read does not apply it and leaves crossFilter null when
	/// the attribute is missing.
	/// </summary>
	internal const ST_SlicerCacheCrossFilter DefaultCrossFilter = ST_SlicerCacheCrossFilter.showItemsWithDataAtTop;
	/// <summary>
	/// Holds natural, but when sortOrder is absent Read leaves the output null rather than using
	/// this value.
	/// </summary>
	internal const ST_OlapSlicerCacheSortOrder DefaultSortOrder = ST_OlapSlicerCacheSortOrder.natural;
	private List<CT_OlapSlicerCacheRange> rangesField;
	private string uniqueNameField;
	private string sourceCaptionField;
	private uint countField;
	private System.Nullable<ST_OlapSlicerCacheSortOrder> sortOrderField;
	private System.Nullable<ST_SlicerCacheCrossFilter> crossFilterField;
		public CT_OlapSlicerCacheLevelData()
		{
		}
		

		public List<CT_OlapSlicerCacheRange> Ranges 
		{
			get {return this.rangesField;}
			set {this.rangesField = value;}
		}

		public string UniqueName 
		{
			get {return this.uniqueNameField;}
			set {this.uniqueNameField = value;}
		}

		public string SourceCaption 
		{
			get {return this.sourceCaptionField;}
			set {this.sourceCaptionField = value;}
		}

		public uint Count 
		{
			get {return this.countField;}
			set {this.countField = value;}
		}

		public System.Nullable<ST_OlapSlicerCacheSortOrder> SortOrder 
		{
			get {return this.sortOrderField;}
			set {this.sortOrderField=value;}
		}

		public System.Nullable<ST_SlicerCacheCrossFilter> CrossFilter 
		{
			get {return this.crossFilterField;}
			set {this.crossFilterField=value;}
		}
		#region Serialization / Deserialization methods
		internal static void Read(XmlPartManagerBase partManager, out string uniqueName, out string sourceCaption, out uint count, out System.Nullable<ST_OlapSlicerCacheSortOrder> sortOrder,  out System.Nullable<ST_SlicerCacheCrossFilter> crossFilter)

		{
			uniqueName = null;
			sourceCaption = null;
			// count defaults to 0 while sortOrder and crossFilter default to null. Callers can
			// therefore tell an absent enum attribute from a present one, but they cannot tell an
			// absent count from count="0".
			count = 0;
			sortOrder = null;
			crossFilter = null;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{				
		QualifiedNameInfo attrName = attribute.AttributeName;
				switch(attrName.GetStrictQualifiedName(partManager.DocumentManager))
				{
		case "uniqueName":
					uniqueName = attribute.Value;
					break;
		case "sourceCaption":
					sourceCaption = attribute.Value;
					break;
		case "count":
					// Text outside the uint range, such as "-1" or "4294967296", throws.
					count = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
					break;
		case "sortOrder":
					// XmlNamespaceDefinitionBase.ParseAttributeEnumValue converts both enum
					// attributes, with natural passed as the second argument here and none passed
					// for crossFilter.
					sortOrder = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_OlapSlicerCacheSortOrder>(attribute.Value, ST_OlapSlicerCacheSortOrder.natural);
					break;
		case "crossFilter":
					crossFilter = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SlicerCacheCrossFilter>(attribute.Value, ST_SlicerCacheCrossFilter.none);
					break;
				}
			}
		}
		
		internal static void Write(XmlPartManagerBase partManager,  string elementName, System.Nullable<ST_SlicerCacheCrossFilter> crossFilter, System.Nullable<ST_OlapSlicerCacheSortOrder> sortOrder, string sourceCaption, uint count, string uniqueName)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, null);
				string attrStrValue;

			string attrName = null;
			
				// Example: crossFilter null, sortOrder null, sourceCaption null, count 0 and
				// uniqueName "u" write only count="0" and uniqueName="u".
				if (crossFilter != null)
				{
								attrName = "crossFilter";
					attrStrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_SlicerCacheCrossFilter>(crossFilter.Value);
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
				if (sortOrder != null)
				{
								attrName = "sortOrder";
					attrStrValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_OlapSlicerCacheSortOrder>(sortOrder.Value);
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
				if (sourceCaption != null)
				{
								attrName = "sourceCaption";
					attrStrValue = sourceCaption;
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
				{
								// count has no null check, so it is emitted even when it is 0.
								attrName = "count";
					attrStrValue = count.ToString(CultureInfo.InvariantCulture);
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
				if (uniqueName != null)
				{
								attrName = "uniqueName";
					attrStrValue = uniqueName;
					partManager.XmlWriteManager.WriteAttribute(attrName, attrStrValue);
				}
		}
	#endregion

	}

#pragma warning restore
}
