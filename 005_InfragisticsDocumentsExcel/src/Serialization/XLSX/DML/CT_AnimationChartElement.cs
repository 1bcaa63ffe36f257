using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	// Заметки: анимация элементов диаграммы для отображения одного или нескольких элементов диаграммы и их содержимого
	// Документы: ISO/IEC 29500-1:2008
	// Описание: Анимация элементов графика для отображения одного или нескольких элементов графиков и их содержимого
	//  Имя элемента: chart
	//  Пространство имен: http://purl.oclc.org/ooxml/drawingml/main
	// Определение информации Namespace:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AnimationChartElement
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AnimationChartElement
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	// Поле BldStep в классе CT_AnimationChartElement соответствует атрибуту bldStep. Тип данных: ST_ChartBuildStep
	// Поле CategoryIdx в классе CT_AnimationChartElement соответствует атрибуту categoryIdx. Тип Данных: int/Int32 Атрибут по умолчанию: -1
	// Поле SeriesIdx в классе CT_AnimationChartElement соответствует атрибуту seriesIdx. Тип Данных: int/Int32 Атрибут по умолчанию: -1
	internal class CT_AnimationChartElement
	{
		#region Значения атрибутов

		/// <summary>
		/// These -1 defaults are not applied by Read. An absent index stays null and is not written
		/// back.
		/// </summary>
		internal const int DefaultCategoryIdx = -1;

		internal const int DefaultSeriesIdx = -1;

		#endregion // Значения атрибутов

		#region Информация о базовом типе

		System.Nullable<int> seriesIdxField;

		System.Nullable<int> categoryIdxField;

		ST_ChartBuildStep bldStepField;
		
		public CT_AnimationChartElement()
			: base()
		{
		}

		#endregion // Информация о базовом типе

		#region свойства, связанные со структурой XSD

		public System.Nullable<int> SeriesIdx
		{
			get
			{
				return this.seriesIdxField;
			}
			set
			{
				this.seriesIdxField = value;
			}
		}

		public System.Nullable<int> CategoryIdx
		{
			get
			{
				return this.categoryIdxField;
			}
			set
			{
				this.categoryIdxField = value;
			}
		}

		public ST_ChartBuildStep BldStep
		{
			get
			{
				return this.bldStepField;
			}
			set
			{
				this.bldStepField = value;
			}
		}

		#pragma warning disable 0109

		new internal static void Read(XmlPartManagerBase partManager, out System.Nullable<int> seriesIdx, out System.Nullable<int> categoryIdx, out ST_ChartBuildStep bldStep)
		{
			seriesIdx = (System.Nullable<int>)null;
			categoryIdx = (System.Nullable<int>)null;
			// When bldStep is absent, it takes category.
			bldStep = ST_ChartBuildStep.category;
			
			foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo qni = av.AttributeName;

				String propertyName = qni.GetStrictQualifiedName(partManager.DocumentManager);			

				switch (propertyName)
				{
					case "seriesIdx":
						// Invariant culture parsing is used. A malformed or out-of-range index
						// makes Int32.Parse throw.
						seriesIdx = Int32.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "categoryIdx":
						categoryIdx = Int32.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "bldStep":
						// category is passed as the fallback value for text that is not a known
						// step.
						bldStep = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_ChartBuildStep>(av.Value, ST_ChartBuildStep.category);				
						break;
				}
			}
		}
		/// <summary>
		/// The parameter order is categoryIdx then seriesIdx, the reverse of Read's order. Indexes
		/// are written only when they have a value.
		/// </summary>
		new internal static void Write(XmlPartManagerBase partManager, string elementName, System.Nullable<int> categoryIdx, System.Nullable<int> seriesIdx, ST_ChartBuildStep bldStep)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			String strValue = null;
			String strAttributeValue = null;

			if (categoryIdx.HasValue)
			{
				strAttributeValue = "categoryIdx";
				strValue = categoryIdx.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(strAttributeValue, strValue);
			}
			if (seriesIdx.HasValue)
			{
				strAttributeValue = "seriesIdx";
				strValue = seriesIdx.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(strAttributeValue, strValue);
			}
			// bldStep is always written, even when it was absent on read, because Read supplied
			// category as its value.
			strAttributeValue = "bldStep";
			strValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_ChartBuildStep>(bldStep);
			partManager.XmlWriteManager.WriteAttribute(strAttributeValue, strValue);
		}
		#pragma warning restore 0109

		#endregion

		#region ToString

		/// <summary>
		/// Возвращает строковое представление текущего объекта.
		/// </summary>
		/// <returns>Строковое представление текущего элемента.</returns>
		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}

		#endregion // ToString
	}
}
