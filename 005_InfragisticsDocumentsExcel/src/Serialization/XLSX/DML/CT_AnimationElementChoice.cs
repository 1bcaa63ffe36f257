using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	// Заметки: выбор анимации
	// Документы: ISO/IEC 29500-1:2008
	// Описание: Анимация графиков и схем выбора в рамках диаграммы
	//  Имя элемента: elementChoice
	//  Пространство имен: http://purl.oclc.org/ooxml/drawingml/main
	// Определение информации Namespace:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AnimationElementChoice
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AnimationElementChoice
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	// Поле Item в классе CT_AnimationElementChoice содержит выбранный элемент анимации
	// MaxOccurs: 1 MinOccurs: 1
	internal class CT_AnimationElementChoice : ISupportSetProperty
	{
		#region Информация о базовом типе

		/// <summary>
		/// Untyped, so any animation element object can be stored here.
		/// </summary>
		object itemField;

		public object Item
		{
			get
			{
				return this.itemField;
			}
			set
			{
				this.itemField = value;
			}
		}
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

		#region ISupportSetProperty Members

		/// <summary>
		/// Ignores every id, so Item changes only through direct assignment.
		/// </summary>
		void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
		{
		}

		#endregion
	}
}
