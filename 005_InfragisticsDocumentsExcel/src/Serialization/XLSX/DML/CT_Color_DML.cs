using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	// Notes: Color
	// Documentation: ISO/IEC 29500-1:2008
	// Description: Color
	// Name: color Element
	//  XML представление Element color:
	//   <xsd:element name="color" type="CT_Color">
	//    <xsd:annotation>
	//     <xsd:documentation>
	//      Color
	//     </xsd:documentation>
	//    </xsd:annotation>
	//   </xsd:element>
	//  Имя элемента: color
	//  Пространство имен: http://purl.oclc.org/ooxml/drawingml/main
	// Namespace Info Определение:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Color
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	// Поле Group в классе CT_Color соответствует группе eg_ColorChoice: описывает выбор цвета
	// MaxOccurs: 1 MinOccurs: 1
	internal class CT_Color_DML : ISupportSetProperty
	{
		#region Base Class Properties

		/// <summary>
		/// Created on first access through Group, so callers through that property never see null.
		/// </summary>
		EG_ColorChoice_DML _group = null;

		#endregion // Base Class Properties

		#region Constructors

		/// <summary>
		/// Creates an instance of CT_Color.
		/// </summary>
		public CT_Color_DML()
		{
		}

		#endregion // Constructors
		
		#region Структурные XSD свойства

		public EG_ColorChoice_DML Group
		{
			get
			{
				if (this._group == null)
					this._group = new EG_ColorChoice_DML();

				return this._group;
			}
		}

		#endregion // Структурные XSD свойства

		#region ISupportSetProperty members
		/// <summary>
		/// Устанавливает значение для данного объекта для заданного идентификатора.
		/// </summary>
		/// <param name="propId">Идентификатор свойства для задания.</param>
		/// <param name="value">Значение свойства для задания.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Only ids the color choice group recognises are stored. Other ids are dropped without
			// error.
			if (this.Group.HasProperty(propId))
			{
				this.Group.SetProperty(propId, value);
				return;
			}
		}
		#endregion // ISupportSetProperty members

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

		#region Save

		/// <summary>
		/// Always writes the element with the "a" prefix, even when no color has been set. The
		/// group's content is nested inside it.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, String elementName)
		{
			writer.WriteStartElement(elementName, "a");

			if (this.Group != null)
			{
				this.Group.Save(partManager, saveManager, writer, null);
			}

			writer.WriteEndElement();
		}

		#endregion // Save
	}
}
