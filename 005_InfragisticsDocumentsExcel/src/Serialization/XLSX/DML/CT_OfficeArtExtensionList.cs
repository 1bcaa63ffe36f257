using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	// Заметки: офисная графика
	// Документы: ISO/IEC 29500-1:2008
	// Описание: Список расширений офисной графики
	// Имя: extLst Элемент
	//  Представление XML элемента extLst:
	//   <xsd:element name="extLst" type="CT_OfficeArtExtensionList"/>
	//  Имя элемента: extLst
	//  Пространство имен: http://purl.oclc.org/ooxml/drawingml/main
	// Определение информации Namespace:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OfficeArtExtensionList
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OfficeArtExtensionList
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	internal class CT_OfficeArtExtensionList : ISupportSetProperty
	{
		#region Информация о базовом типе

		/// <summary>
		/// Created on first access through Group, so reads through that property never see null.
		/// </summary>
		EG_OfficeArtExtensionList _group = null;

		public CT_OfficeArtExtensionList()
			: base()
		{
		}

		#endregion // Информация о базовом типе

		#region Свойства, связанные с XSD структурными элементами
	
		/// <summary>
		/// Gets the group.
		/// </summary>
		public EG_OfficeArtExtensionList Group
		{
			get	
			{
				if (this._group == null)
					this._group = new EG_OfficeArtExtensionList();
				
				return this._group;
			}
		}
		#endregion

		#region ISupportSetProperty members

		/// <summary>
		/// Устанавливает значение данного объекта для указанного идентификатора.
		/// </summary>
		/// <param name="propId">Идентификатор свойства для установки.</param>
		/// <param name="value">Значение свойства для задания.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Only ids the group recognises are stored. Any other id is dropped without error.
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

		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, String elementName = "http://purl.oclc.org/ooxml/drawingml/main/extLst")
		{
			// A missing or empty extension list writes nothing, not even the list element itself.
			if (this.Group.Ext == null || this.Group.Ext.Count == 0)
				return;

			writer.WriteStartElement(elementName, "a");

			// Each extension is started by CT_OfficeArtExtension.Write with its Uri and closed
			// here. This keeps every child balanced before the list element closes.
			foreach (CT_OfficeArtExtension extensionElement in this.Group.Ext)
			{
				CT_OfficeArtExtension.Write(partManager, "http://purl.oclc.org/ooxml/drawingml/main/ext", extensionElement.Uri);
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		#endregion // Save
	}
}
