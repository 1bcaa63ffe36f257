using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	// Документы: ISO/IEC 29500-1:2008
	// Имя: invGammaTransform Элемент
	//  Представление XML элемента invGammaTransform:
	//   <xsd:element name="invGammaTransform" type="CT_InverseGammaTransform"/>
	//  Имя элемента: invGammaTransform
	//  Пространство имен: http://purl.oclc.org/ooxml/drawingml/main
	// Определение информации Namespace:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InverseGammaTransform
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InverseGammaTransform
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	internal class CT_InverseGammaTransform
	{
		#region ToString

		/// <summary>
		/// Возвращает строковое представление текущего объекта.
		/// </summary>
		/// <returns>Строковое представление текущего элемента.</returns>
		public override string ToString()
		{
			// Reports the runtime type name. This element carries no attributes or children of its
			// own in this class.
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}

		#endregion // ToString
	}
}
