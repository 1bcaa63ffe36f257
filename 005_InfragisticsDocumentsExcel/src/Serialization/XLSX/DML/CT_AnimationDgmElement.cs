using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	// Заметки: анимация элемент графика SmartArt для показа одного или нескольких элементов графика SmartArt и их содержимого
	// Документы: ISO/IEC 29500-1:2008
	// Описание: Элемент графика SmartArt для отображения одного или нескольких элементов графиков и их содержимого
	// Имя: dgm Элемент
	//  Имя элемента: dgm
	//  Пространство имен: http://purl.oclc.org/ooxml/drawingml/main
	// Определение информации Namespace:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AnimationDgmElement
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AnimationDgmElement
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	// Поле BldStep в классе CT_AnimationDgmElement соответствует атрибуту bldStep. Тип Данных: ST_DgmBuildStep Атрибут По Умолчанию: sp
	// Поле Id в классе CT_AnimationDgmElement соответствует атрибуту id. Атрибут По Умолчанию: {00000000-0000-0000-0000-000000000000}
	internal class CT_AnimationDgmElement
	{
		#region Значения атрибутов

		internal const ST_DgmBuildStep DefaultBldStep = ST_DgmBuildStep.sp;

		/// <summary>
		/// This is the schema default only. Read leaves id null when the attribute is absent, and
		/// Write then omits it.
		/// </summary>
		internal const string DefaultId = "{00000000-0000-0000-0000-000000000000}";

		#endregion // Значения атрибутов

		#region Информация о базовом типе

		string idField;

		System.Nullable<ST_DgmBuildStep> bldStepField;

		public CT_AnimationDgmElement()
			: base()
		{
		}
		#endregion // Информация о базовом типе

		#region свойства, связанные со структурой XSD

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

		public System.Nullable<ST_DgmBuildStep> BldStep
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

		new internal static void Read(XmlPartManagerBase partManager, out string id, out System.Nullable<ST_DgmBuildStep> bldStep)
		{
			id = null;
			bldStep = (System.Nullable<ST_DgmBuildStep>)null;
			
			foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo qni = av.AttributeName;

				String propertyName = qni.GetStrictQualifiedName(partManager.DocumentManager);			

				switch (propertyName)
				{
					case "id":
						// The id text is kept exactly as read, with no format check.
						id = av.Value;		
						break;
					case "bldStep":
						// sp is passed as the fallback value for text that is not a known step.
						bldStep = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DgmBuildStep>(av.Value, ST_DgmBuildStep.sp);				
						break;
				}
			}
		}
		/// <summary>
		/// Writes only the attributes that are set, bldStep before id. The element is left open for
		/// the caller.
		/// </summary>
		new internal static void Write(XmlPartManagerBase partManager, string elementName, System.Nullable<ST_DgmBuildStep> bldStep = null, string id = null)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			String strValue = null;
			String strAttributeValue = null;

			if (bldStep.HasValue)
			{
				strAttributeValue = "bldStep";
				strValue = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_DgmBuildStep>(bldStep.Value);
				partManager.XmlWriteManager.WriteAttribute(strAttributeValue, strValue);
			}
			if (id != null)
			{
				strAttributeValue = "id";
				strValue = id;
				partManager.XmlWriteManager.WriteAttribute(strAttributeValue, strValue);
			}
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
