using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using Infragistics.Documents.OfficeOpenXml.Core;

	// Заметки: Объединение типов схем в этом типе.
	// Документы: ISO/IEC 29500-1:2008
	// Описание: Анимация вида графика для отображения элементов графика.
	// Имя: ST_AnimationChartBuildType
	//  Представление XML Schema:
	//   <xsd:simpleType name="ST_AnimationChartBuildType">
	//    <xsd:annotation>
	//     <xsd:documentation>
	//      Анимация вида графика для отображения элементов графика
	//     </xsd:documentation>
	//    </xsd:annotation>
	//    <xsd:union memberTypes="ST_AnimationBuildType ST_AnimationChartOnlyBuildType"/>
	//   </xsd:simpleType>
	// Namespace информация Определение:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_AnimationChartBuildType
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_AnimationChartBuildType
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	// StringBasedTypeInfo:
	//  Атрибут базы: UNION_TYPED_ENUM
	internal class ST_AnimationChartBuildType
	{
		#region Базы класса свойств

		private System.Nullable<ST_AnimationBuildType> _value1;

		private System.Nullable<ST_AnimationChartOnlyBuildType> _value2;

		public System.Nullable<ST_AnimationBuildType> Value1
		{
			get
			{
				return _value1;
			}
			set
			{
				this._value1 = value;
			}
		}

		public System.Nullable<ST_AnimationChartOnlyBuildType> Value2
		{
			get
			{
				return _value2;
			}
			set
			{
				this._value2 = value;
			}
		}

		#endregion // Базы класса свойств

		internal static ST_AnimationChartBuildType Parse(string attributeValue)
		{
			return ParseInternal(attributeValue);
		}

		internal String ToXLSX()
		{
			return ToXLSXInternal();
		}

		/// <summary>
		/// Tries the shared build types first, ignoring case, so a name present in both enums lands
		/// in Value1. Text that matches neither enum yields an object with both values null.
		/// </summary>
		internal static ST_AnimationChartBuildType ParseInternal(string attributeValue)
		{
			ST_AnimationChartBuildType result = new ST_AnimationChartBuildType();

			ST_AnimationBuildType buildType;

			if (Enum.TryParse<ST_AnimationBuildType>(attributeValue, true, out buildType))
			{
				result.Value1 = buildType;
				return result;
			}
			ST_AnimationChartOnlyBuildType chartOnlyBuildType;

			if (Enum.TryParse<ST_AnimationChartOnlyBuildType>(attributeValue, true,
						 out chartOnlyBuildType))
			{
				result.Value2 = chartOnlyBuildType;
				return result;
			}

			return result;
		}

		internal String ToXLSXInternal()
		{
			// Value1 wins when both are set. The output is the enum member name.
			if (this.Value1 != null)
				return this.Value1.ToString();
			if (this.Value2 != null)
				return this.Value2.ToString();

			// A null result here reaches Write through bld.ToXLSX().
			return null;
		}
	}
}
