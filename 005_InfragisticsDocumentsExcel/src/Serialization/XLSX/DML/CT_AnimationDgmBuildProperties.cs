using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	// Заключение: определение сборки для анимации графики SmartArt
	// Документы: ISO/IEC 29500-1:2008
	// Описание: Определяет свойства построения анимации графики SmartArt
	// Имя: bldProps Элемент
	//  Представление XML элемента bldProps:
	//   <xsd:element name="bldProps" type="CT_AnimationDgmBuildProperties"/>
	//  Имя элемента: bldProps
	//  Пространство имен: http://purl.oclc.org/ooxml/drawingml/main
	// Определение информации Namespace:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AnimationDgmBuildProperties
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AnimationDgmBuildProperties
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	// Поле Bld в классе CT_AnimationDgmBuildProperties соответствует атрибуту bld. Тип Данных: ST_AnimationDgmBuildType
	// Поле Rev в классе CT_AnimationDgmBuildProperties соответствует атрибуту rev. Тип Данных: boolean Атрибут По умолчанию: false
	internal class CT_AnimationDgmBuildProperties
	{
		#region Значения атрибутов

		/// <summary>
		/// This is the schema default only. Read leaves rev null when the attribute is absent, and
		/// does not substitute this value.
		/// </summary>
		internal const bool DefaultRev = false;
		
		#endregion // Значения атрибутов

		#region Информация о базовом типе

		ST_AnimationDgmBuildType bldField;

		System.Nullable<bool> revField;

		public CT_AnimationDgmBuildProperties()
			: base()
		{
		}

		#endregion // Информация о базовом типе

		#region свойства, связанные со структурой XSD

		public ST_AnimationDgmBuildType Bld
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

		public System.Nullable<bool> Rev
		{
			get
			{
				return this.revField;
			}
			set
			{
				this.revField = value;
			}
		}

		#pragma warning disable 0109

		new internal static void Read(XmlPartManagerBase partManager, out ST_AnimationDgmBuildType bld, out System.Nullable<bool> rev)
		{
			// Null results mean the attribute was absent, so Write can later omit it and preserve
			// the source.
			bld = null;
			rev = (System.Nullable<bool>)null;
			
			foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo qni = av.AttributeName;

				String propertyName = qni.GetStrictQualifiedName(partManager.DocumentManager);			

				switch (propertyName)
				{
					case "bld":
						// The string is parsed as a union type. An unrecognised text still yields
						// an object, with both of its values null.
						bld = ST_AnimationDgmBuildType.Parse(av.Value);				
						break;
					case "rev":
						// Boolean text is parsed by ST_OnOff.
						rev = ST_OnOff.ParseBool(av.Value);				
						break;
				}
			}
		}
		/// <summary>
		/// Writes only the attributes that are set, bld first and then rev. The element is left
		/// open for the caller.
		/// </summary>
		new internal static void Write(XmlPartManagerBase partManager, string elementName, ST_AnimationDgmBuildType bld = null, System.Nullable<bool> rev = null)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			String strValue = null;
			String strAttributeValue = null;

			if (bld != null)
			{
				strAttributeValue = "bld";
				strValue = bld.ToXLSX();
				partManager.XmlWriteManager.WriteAttribute(strAttributeValue, strValue);
			}
			if (rev.HasValue)
			{
				strAttributeValue = "rev";
				strValue = ST_OnOff.ToString(rev.Value);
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
