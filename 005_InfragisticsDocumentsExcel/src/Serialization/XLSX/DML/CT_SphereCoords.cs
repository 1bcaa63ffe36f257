/*
 * Converts a spherical coordinate triple of integers (lat, lon, rev) between the current XML
 * element's attributes and plain values. Read scans the attributes of the element the reader is on
 * and returns the three numbers. Write opens a new element with the "a" prefix and puts all three
 * back as attributes. Write does not close the element, so the caller must end it.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	// Заметки: описывает сферические координаты
	// Документы: ISO/IEC 29500-1:2008
	// Описание: Сферические координаты
	//  Пространство имен: http://purl.oclc.org/ooxml/drawingml/main
	// Определение информации Namespace:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SphereCoords
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SphereCoords
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	internal class CT_SphereCoords
	{
		private int latField;

		private int lonField;

		private int revField;

		/// <summary>
		/// Gets or sets the Lat.
		/// </summary>
		public int Lat
		{
			get
			{
				return this.latField;
			}
			set
			{
				this.latField = value;
			}
		}

		/// <summary>
		/// Gets or sets the Lon.
		/// </summary>
		public int Lon
		{
			get
			{
				return this.lonField;
			}
			set
			{
				this.lonField = value;
			}
		}

		/// <summary>
		/// Gets or sets the Rev.
		/// </summary>
		public int Rev
		{
			get
			{
				return this.revField;
			}
			set
			{
				this.revField = value;
			}
		}

		#pragma warning disable 0109

		/// <summary>
		/// Each output starts at 0, so a missing attribute reads as 0. Attributes are matched by
		/// their strict qualified name, and unknown names are ignored. If a name repeats, the last
		/// value wins.
		/// </summary>
		new internal static void Read(XmlPartManagerBase partManager, out int lat, out int lon,out int rev)
		{
			lat = 0;
			lon = 0;
			rev = 0;
			
			foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo qni = av.AttributeName;

				String propertyName = qni.GetStrictQualifiedName(partManager.DocumentManager);

				switch (propertyName)
				{
					case "lat":
						// Parsing with the invariant culture reads a value such as "-5400000" the
						// same way under any thread culture. Text that is not a number throws, and
						// so does a number outside the Int32 range.
						lat = Int32.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "lon":
						lon = Int32.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "rev":
						rev = Int32.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		/// <summary>
		/// All three attributes are written on every call, even when a value is 0. They always
		/// appear in the order lat, lon, rev.
		/// </summary>
		new internal static void Write(XmlPartManagerBase partManager, string elementName, int lat, int lon, int rev)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			String strValue = null;
			String strAttributeValue = null;

			strAttributeValue = "lat";
			strValue = lat.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(strAttributeValue, strValue);

			strAttributeValue = "lon";
			strValue = lon.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(strAttributeValue, strValue);

			strAttributeValue = "rev";
			strValue = rev.ToString(System.Globalization.CultureInfo.InvariantCulture);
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
			// For an instance this returns the type name, "CT_SphereCoords".
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}

		#endregion // ToString
	}
}
