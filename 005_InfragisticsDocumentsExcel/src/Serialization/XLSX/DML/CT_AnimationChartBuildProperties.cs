using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	// Заметки: определяет свойства построения анимации диаграмм
	// Документы: ISO/IEC 29500-1:2008
	// Описание: Определяет свойства построения анимации диаграмм
	// Имя: bldProps Элемент
	//  Представление XML элемента bldProps:
	//   <xsd:element name="bldProps" type="CT_AnimationChartBuildProperties"/>
	//  Имя элемента: bldProps
	//  Пространство имен: http://purl.oclc.org/ooxml/drawingml/main
	// Определение информации Namespace:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AnimationChartBuildProperties
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AnimationChartBuildProperties
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	// Поле AnimBg в классе CT_AnimationChartBuildProperties соответствует атрибуту animBg. Тип Данных: boolean Атрибут По Умолчанию: true
	// Поле Bld в классе CT_AnimationChartBuildProperties соответствует атрибуту bld. Тип Данных: ST_AnimationChartBuildType
	internal class CT_AnimationChartBuildProperties
	{
		#region Значения атрибутов

		/// <summary>
		/// This is the schema default only. Read leaves animBg null when the attribute is absent.
		/// </summary>
		internal const bool DefaultAnimBg = true;

		#endregion // Значения атрибутов

		#region Информация о базовом типе

		ST_AnimationChartBuildType bldField;

		System.Nullable<bool> animBgField;
		
		public CT_AnimationChartBuildProperties()
			: base()
		{
		}

		#endregion // Информация о базовом типе

		#region свойства, связанные со структурой XSD

		public ST_AnimationChartBuildType Bld
		{
			get
			{
				return this.bldField;
			}
			set
			{
				this.bldField = value;
			}
		}

		public System.Nullable<bool> AnimBg
		{
			get
			{
				return this.animBgField;
			}
			set
			{
				this.animBgField = value;
			}
		}

		#pragma warning disable 0109

		new internal static void Read(XmlPartManagerBase partManager, out ST_AnimationChartBuildType bld, out System.Nullable<bool> animBg)
		{
			bld = null;
			// Null results mean the attribute was absent, so an omitted attribute is not written
			// back.
			animBg = (System.Nullable<bool>)null;
			
			foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo qni = av.AttributeName;

				String propertyName = qni.GetStrictQualifiedName(partManager.DocumentManager);			

				switch (propertyName)
				{
					case "bld":
						// The string is parsed as a union type. Unrecognised text yields an object
						// with both of its values null.
						bld = ST_AnimationChartBuildType.Parse(av.Value);				
						break;
					case "animBg":
						animBg = ST_OnOff.ParseBool(av.Value);				
						break;
				}
			}
		}
		/// <summary>
		/// The parameter order is animBg then bld, the reverse of Read's out order, and animBg is
		/// written first. Only attributes that are set are written, and the element is left open.
		/// </summary>
		new internal static void Write(XmlPartManagerBase partManager, string elementName, System.Nullable<bool> animBg = null, ST_AnimationChartBuildType bld = null)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			String strValue = null;
			String strAttributeValue = null;

			if (animBg.HasValue)
			{
				strAttributeValue = "animBg";
				strValue = ST_OnOff.ToString(animBg.Value);
				partManager.XmlWriteManager.WriteAttribute(strAttributeValue, strValue);
			}
			if (bld != null)
			{
				strAttributeValue = "bld";
				strValue = bld.ToXLSX();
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
