using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	// Заметки: Цвет
	// Документы: ISO/IEC 29500-1:2008
	// Описание: Список недавно использованных цветов
	//  Имя элемента: ColorMRU
	//  Пространство имен: http://purl.oclc.org/ooxml/drawingml/main
	// Определение информации Namespace:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorMRU
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ColorMRU
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	// Поле Group в классе CT_ColorMRU соответствует группе eg_ColorChoice: описывает выбор цвета
	internal class CT_ColorMRU : ISupportSetProperty
	{
		#region Информация о базовом типе

		/// <summary>
		/// Created on first access through Group, so callers through that property never see null.
		/// </summary>
		EG_ColorChoice_DML _group = null;

		#endregion // Информация о базовом типе

		#region Конструкторы

		/// <summary>
		/// Создает экземпляр CT_ColorMRU.
		/// </summary>
		public CT_ColorMRU()
		{
		}
		#endregion // Конструкторы		
		
		#region свойства, связанные со структурой XSD

		public EG_ColorChoice_DML Group
		{
			get
			{
				if (this._group == null)
					this._group = new EG_ColorChoice_DML();
				
				return this._group;
			}
		}
		#endregion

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
	}
}
