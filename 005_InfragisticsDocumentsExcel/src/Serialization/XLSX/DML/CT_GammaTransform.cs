using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	// Документы: ISO/IEC 29500-1:2008
	// Имя: gammaTransform Элемент
	//  Представление XML элемента gammaTransform:
	//   <xsd:element name="gammaTransform" type="CT_GammaTransform"/>
	//  Имя элемента: gammaTransform
	//  Пространство имен: http://purl.oclc.org/ooxml/drawingml/main
	// Определение информации Namespace:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GammaTransform
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GammaTransform
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	internal class CT_GammaTransform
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
