using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	// Заметки: координаты точки в трехмерном пространстве
	// Документы: ISO/IEC 29500-1:2008
	// Описание: координаты точки в трехмерном пространстве
	//  Пространство имен: http://purl.oclc.org/ooxml/drawingml/main
	// Определение информации Namespace:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Point3D
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Point3D
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	// Внимание! Длина 64-битовая
	internal class CT_Point3D
	{
		/// <summary>
		/// Coordinates are 64-bit, so values beyond the Int32 range survive a read and write round
		/// trip.
		/// </summary>
		private long xField;

		private long yField;

		private long zField;

		/// <summary>
		/// Gets or sets the X.
		/// </summary>
		public long X
		{
			get
			{
				return this.xField;
			}
			set
			{
				this.xField = value;
			}
		}

		/// <summary>
		/// Gets or sets the Y .
		/// </summary>
		public long Y
		{
			get
			{
				return this.yField;
			}
			set
			{
				this.yField = value;
			}
		}

		/// <summary>
		/// Gets or sets the Z.
		/// </summary>
		public long Z
		{
			get
			{
				return this.zField;
			}
			set
			{
				this.zField = value;
			}
		}

		#pragma warning disable 0109

		/// <summary>
		/// An attribute that is absent leaves its coordinate at 0. Attributes not named x, y or z
		/// are ignored.
		/// </summary>
		internal new static void Read(XmlPartManagerBase partManager, out long x, out long y, out long z)
		{
			x = 0;
			y = 0;
			z = 0;
			
			foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo qni = av.AttributeName;

				String propertyName = qni.GetStrictQualifiedName(partManager.DocumentManager);			

				switch (propertyName)
				{
					case "x":
						// Invariant culture keeps parsing independent of the thread culture. A
						// malformed or out-of-range value makes Int64.Parse throw.
						x = Int64.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "y":
						y = Int64.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "z":
						z = Int64.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		/// <summary>
		/// Writes x, y and z in that order, all unconditionally. The element is opened with the "a"
		/// prefix and left open for the caller.
		/// </summary>
		internal new static void Write(XmlPartManagerBase partManager, string elementName, long x, long y, long z)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			String strValue = null;
			String strAttributeValue = null;

			strAttributeValue = "x";
			strValue = x.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(strAttributeValue, strValue);

			strAttributeValue = "y";
			strValue = y.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(strAttributeValue, strValue);

			strAttributeValue = "z";
			strValue = z.ToString(System.Globalization.CultureInfo.InvariantCulture);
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
