/*
 * Models the geography settings of a chart-ex series: projection type, viewed region level,
 * culture language and region, an attribution string, and a geo cache child. Read scans the
 * current element's attributes into out values and builds an instance from them. The geo cache is
 * not an attribute and arrives later through SetProperty. Write starts a cx element and emits each
 * attribute only when its argument is non-null, so anything absent on read stays absent on write.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class CT_Geography : ISupportSetProperty
	{
		/// <summary>
		/// Never set by Read; assigned only through SetProperty.
		/// </summary>
		private CT_GeoCache geoCacheField;
		private ST_GeoProjectionType? projectionTypeField;
		private ST_GeoMappingLevel? viewedRegionTypeField;
		private string cultureLanguageField;
		private string cultureRegionField;
		private string attributionField;
		public CT_Geography()
		{
		}
		public CT_GeoCache GeoCache
		{
			get { return this.geoCacheField; }
			set { this.geoCacheField = value; }
		}
		public ST_GeoProjectionType? ProjectionType
		{
			get { return this.projectionTypeField; }
			set { this.projectionTypeField = value; }
		}
		public ST_GeoMappingLevel? ViewedRegionType
		{
			get { return this.viewedRegionTypeField; }
			set { this.viewedRegionTypeField = value; }
		}
		public string CultureLanguage
		{
			get { return this.cultureLanguageField; }
			set { this.cultureLanguageField = value; }
		}
		public string CultureRegion
		{
			get { return this.cultureRegionField; }
			set { this.cultureRegionField = value; }
		}
		public string Attribution
		{
			get { return this.attributionField; }
			set { this.attributionField = value; }
		}
		internal static CT_Geography Read(XmlPartManagerBase partManager)
		{
			ST_GeoProjectionType? projectionTypeVal = default(ST_GeoProjectionType?);
			ST_GeoMappingLevel? viewedRegionTypeVal = default(ST_GeoMappingLevel?);
			string cultureLanguageVal = null;
			string cultureRegionVal = null;
			string attributionVal = null;
			// The out-parameter overload does the parsing; this overload only packages its five
			// results into an instance.
			CT_Geography.Read(partManager, out projectionTypeVal, out viewedRegionTypeVal, out cultureLanguageVal, out cultureRegionVal, out attributionVal);
			return new CT_Geography()
			{
				Attribution = attributionVal,
				CultureLanguage = cultureLanguageVal,
				CultureRegion = cultureRegionVal,
				ProjectionType = projectionTypeVal,
				ViewedRegionType = viewedRegionTypeVal,
			};
		}
		internal static void Read(XmlPartManagerBase partManager, out ST_GeoProjectionType? projectionType, out ST_GeoMappingLevel? viewedRegionType, out string cultureLanguage, out string cultureRegion, out string attribution)
		{
			// Null defaults mark an attribute as absent, and Write relies on that to skip it.
			projectionType = default(ST_GeoProjectionType?);
			viewedRegionType = default(ST_GeoMappingLevel?);
			cultureLanguage = null;
			cultureRegion = null;
			attribution = null;

			foreach (AttributeValue a in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo att = a.AttributeName;
				// Names outside the switch are skipped, and a repeated name keeps its last value.
				switch (att.GetStrictQualifiedName(partManager.DocumentManager))
				{
				case "projectionType":
					projectionType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_GeoProjectionType>(a.Value, ST_GeoProjectionType.mercator);
					break;
				case "viewedRegionType":
					viewedRegionType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_GeoMappingLevel>(a.Value, ST_GeoMappingLevel.dataOnly);
					break;
				case "cultureLanguage":
					// String attributes are stored as given, without trimming or checks; an empty
					// attribute gives an empty string rather than null, and Write will then emit
					// it again.
					cultureLanguage = a.Value;
					break;
				case "cultureRegion":
					cultureRegion = a.Value;
					break;
				case "attribution":
					attribution = a.Value;
					break;
				}
			}
		}
		/// <summary>
		/// The parameter order here (attribution, cultureLanguage, cultureRegion) differs from
		/// Read's out order (cultureLanguage, cultureRegion, attribution). All three are strings,
		/// so a positional call that follows Read's order would swap values with no compile error.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager,
			string elementName,
			ST_GeoProjectionType? projectionType,
			ST_GeoMappingLevel? viewedRegionType,
			string attribution,
			string cultureLanguage,
			string cultureRegion)
		{
			// Attributes follow the parameter order, so the output order is projectionType,
			// viewedRegionType, attribution, cultureLanguage, cultureRegion.
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			{
				string elementText = null;
				string name = null;
				if ((projectionType.HasValue))
				{
					name = "projectionType";
					elementText = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_GeoProjectionType>(projectionType.Value);
					partManager.XmlWriteManager.WriteAttribute(name, elementText);

				}
			}

			{
				string elementText = null;
				string name = null;
				if ((viewedRegionType.HasValue))
				{
					name = "viewedRegionType";
					elementText = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_GeoMappingLevel>(viewedRegionType.Value);
					partManager.XmlWriteManager.WriteAttribute(name, elementText);

				}
			}

			{
				string elementText = null;
				string name = null;
				if ((attribution != null))
				{
					name = "attribution";
					elementText = attribution;
					partManager.XmlWriteManager.WriteAttribute(name, elementText);

				}
			}

			{
				string elementText = null;
				string name = null;
				if ((cultureLanguage != null))
				{
					name = "cultureLanguage";
					elementText = cultureLanguage;
					partManager.XmlWriteManager.WriteAttribute(name, elementText);

				}
			}

			{
				string elementText = null;
				string name = null;
				if ((cultureRegion != null))
				{
					name = "cultureRegion";
					elementText = cultureRegion;
					partManager.XmlWriteManager.WriteAttribute(name, elementText);

				}
			}

		}
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Only GeoCache is handled here; any other id is ignored.
			switch (propId)
			{
				case ElementPropertyIds.GeoCache: 
					// For a value of any other type, as yields null, which clears GeoCache instead
					// of throwing.
					this.GeoCache = value as CT_GeoCache;
				break;
			}
		}
		/// <summary>
		/// Returns the runtime type name, so a derived type reports its own name.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();        return type != null ? type.Name : base.ToString();
		}
	}
}
