using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	// Заметки: масштаб по двум осям
	// Документы: ISO/IEC 29500-1:2008
	// Описание: Масштаб по двум осям
	// Имя: scale2D Элемент
	//  Представление XML элемента scale2D:
	//   <xsd:element name="scale2D" type="CT_Scale2D"/>
	//  Имя элемента: scale2D
	//  Пространство имен: http://purl.oclc.org/ooxml/drawingml/main
	// Определение информации Namespace:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Scale2D
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Scale2D
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	internal class CT_Scale2D : ISupportSetProperty
	{		
		#region Информация о базовом типе

		/// <summary>
		/// Sx and Sy stay null until they are set directly or through SetProperty.
		/// </summary>
		CT_Ratio sxField;

		CT_Ratio syField;

		public CT_Scale2D()
			: base()
		{
		}

		#endregion // Информация о базовом типе

		#region свойства базового типа

		/// <summary>
		/// Gets or sets the Sx.
		/// </summary>
		public CT_Ratio Sx
		{
			get
			{
				return this.sxField;
			}
			set
			{
				this.sxField = value;
			}
		}

		/// <summary>
		/// Gets or sets the Sy.
		/// </summary>
		public CT_Ratio Sy
		{
			get
			{
				return this.syField;
			}
			set
			{
				this.syField = value;
			}
		}

		#endregion // свойства базового типа

		#region ISupportSetProperty members

		/// <summary>
		/// Устанавливает значение данного объекта для указанного идентификатора.
		/// </summary>
		/// <param name="propId">Идентификатор свойства для установки.</param>
		/// <param name="value">Значение свойства для задания.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// The value is cast with "as", so a value of another type stores null. Ids other than
			// Sx and Sy are ignored.
			switch (propId)
			{
				case ElementPropertyIds.DMLScale2DSx:
					this.Sx = value as CT_Ratio;
					break;
				case ElementPropertyIds.DMLScale2DSy:
					this.Sy = value as CT_Ratio;
					break;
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
