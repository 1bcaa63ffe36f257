using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	// Заметки: описывает вектор в трехмерном пространстве
	// Документы: ISO/IEC 29500-1:2008
	// Описание: Вектор в трехмерном пространстве
	//  Пространство имен: http://purl.oclc.org/ooxml/drawingml/main
	// Определение информации Namespace:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Vector3D
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Vector3D
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	// Внимание! Длина 64-битовая
	internal class CT_Vector3D
	{
		private long dxField;

		private long dyField;

		private long dzField;

		/// <summary>
		/// Gets or sets the Dx.
		/// </summary>
		public long Dx
		{
			get
			{
				return this.dxField;
			}
			set
			{
				this.dxField = value;
			}
		}

		/// <summary>
		/// Gets or sets the Dy.
		/// </summary>
		public long Dy
		{
			get
			{
				return this.dyField;
			}
			set
			{
				this.dyField = value;
			}
		}

		/// <summary>
		/// Gets or sets the Dz.
		/// </summary>
		public long Dz
		{
			get
			{
				return this.dzField;
			}
			set
			{
				this.dzField = value;
			}
		}

		/// <summary>
		/// Wraps the out-parameter overload into a new object. For example, an element with only
		/// dx="5" yields Dx 5, Dy 0, Dz 0.
		/// </summary>
		internal static CT_Vector3D Read(XmlPartManagerBase partManager)
		{
			long dx;
			long dy;
			long dz;
			CT_Vector3D.Read(partManager, out dx, out dy, out dz);
			return new CT_Vector3D() { Dx = dx, Dy = dy, Dz = dz };
		}

		#pragma warning disable 0109

		/// <summary>
		/// Absent attributes leave their component at 0. Attributes not named dx, dy or dz are
		/// ignored.
		/// </summary>
		new internal static void Read(XmlPartManagerBase partManager, out long dx, out long dy, out long dz)
		{
			dx = 0;
			dy = 0;
			dz = 0;
			
			foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo qni = av.AttributeName;

				String propertyName = qni.GetStrictQualifiedName(partManager.DocumentManager);			

				switch (propertyName)
				{
					case "dx":
						// Invariant culture keeps parsing independent of the thread culture. A
						// malformed or out-of-range value makes Int64.Parse throw.
						dx = Int64.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "dy":
						dy = Int64.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "dz":
						dz = Int64.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		/// <summary>
		/// All three components are always written, in the order dx, dy, dz. The element is left
		/// open for the caller to close.
		/// </summary>
		internal new static void Write(XmlPartManagerBase partManager, string elementName, long dx, long dy, long dz)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			String strValue = null;
			String strAttributeValue = null;

			strAttributeValue = "dx";
			strValue = dx.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(strAttributeValue, strValue);

			strAttributeValue = "dy";
			strValue = dy.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(strAttributeValue, strValue);

			strAttributeValue = "dz";
			strValue = dz.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(strAttributeValue, strValue);
        }

		#pragma warning restore 0109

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
