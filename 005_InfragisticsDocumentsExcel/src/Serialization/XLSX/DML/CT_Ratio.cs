using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	// Заметки: описывает вычисленную пропорцию
	// Документы: ISO/IEC 29500-1:2008
	// Описание: Элемент, который определяет вычисленную пропорцию из атрибутов n и d
	// Имя: ratio Элемент
	//  Представление XML элемента ratio:
	//   <xsd:element name="ratio" type="CT_Ratio"/>
	//  Имя элемента: ratio
	//  Пространство имен: http://purl.oclc.org/ooxml/drawingml/main
	// Определение информации Namespace:
	//  Имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Ratio
	//  Полное имя типа: Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Ratio
	//  Пространство имен: Infragistics.Documents.Excel.Serialization.XLSX.DML
	internal class CT_Ratio
	{
		private long nField;

		private long dField;

		/// <summary>
		/// Gets or sets the N.
		/// </summary>
		public long N
		{
			get
			{
				return this.nField;
			}
			set
			{
				this.nField = value;
			}
		}

		/// <summary>
		/// Gets or sets the D.
		/// </summary>
		public long D
		{
			get
			{
				return this.dField;
			}
			set
			{
				this.dField = value;
			}
		}

		#pragma warning disable 0109

		/// <summary>
		/// Reads n and d from the current element's attributes. An absent attribute leaves its
		/// output at 0, and attributes with any other name are ignored.
		/// </summary>
		new internal static void Read(XmlPartManagerBase partManager, out long n, out long d)
		{
			n = 0;
			d = 0;
			
			foreach (AttributeValue av in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo qni = av.AttributeName;

				String propertyName = qni.GetStrictQualifiedName(partManager.DocumentManager);			

				switch (propertyName)
				{
					case "n":
						// Invariant culture keeps parsing independent of the thread culture. A
						// non-integer or out-of-range value makes Int64.Parse throw.
						n = Int64.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					case "d":
						d = Int64.Parse(av.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		/// <summary>
		/// The parameter order is d then n, and d is written first. The element is opened with the
		/// "a" prefix and left open for the caller to close.
		/// </summary>
		internal new static void Write(XmlPartManagerBase partManager, string elementName, long d, long n)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "a");
			String strValue = null;
			String strAttributeValue = null;

			strAttributeValue = "d";
			strValue = d.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(strAttributeValue, strValue);

			strAttributeValue = "n";
			strValue = n.ToString(System.Globalization.CultureInfo.InvariantCulture);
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
			// Reports the runtime type name, so a derived type shows its own name.
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}

		#endregion // ToString
	}
}
