using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using Infragistics.Documents.OfficeOpenXml.Core;

	// Notes: This type is a union of schema types.
	// Documentation: ISO/IEC 29500-1:2008
	// Description: The build type for the animation of SmartArt graphics.
	// Name: ST_AnimationDgmBuildType
	//  XML Schema:
	//   <xsd:simpleType name="ST_AnimationDgmBuildType">
	//    <xsd:annotation>
	//     <xsd:documentation>
	//      Анимация типа строения графика SmartArt
	//     </xsd:documentation>
	//    </xsd:annotation>
	//    <xsd:union memberTypes="ST_AnimationBuildType ST_AnimationDgmOnlyBuildType"/>
	//   </xsd:simpleType>
	// Namespace Info Определение:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_AnimationDgmBuildType
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_AnimationDgmBuildType
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	// StringBasedTypeInfo:
	//  Атрибут базы: UNION_TYPED_ENUM
	internal class ST_AnimationDgmBuildType
	{
		#region Base Class Properties

		private System.Nullable<ST_AnimationBuildType> _value1;

		private System.Nullable<ST_AnimationDgmOnlyBuildType> _value2;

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

		public System.Nullable<ST_AnimationDgmOnlyBuildType> Value2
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

		#endregion // Base Class Properties

		internal static ST_AnimationDgmBuildType Parse(string attributeValue)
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
		internal static ST_AnimationDgmBuildType ParseInternal(string attributeValue)
		{
			ST_AnimationDgmBuildType result = new ST_AnimationDgmBuildType();

			ST_AnimationDgmOnlyBuildType dgmOnlyBuildType;
			ST_AnimationBuildType buildType;

			if (Enum.TryParse<ST_AnimationBuildType>(attributeValue, true, out buildType))
			{
				result.Value1 = buildType;
				return result;
			}

			if (Enum.TryParse<ST_AnimationDgmOnlyBuildType>(attributeValue, true,
						 out dgmOnlyBuildType))
			{
				result.Value2 = dgmOnlyBuildType;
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
