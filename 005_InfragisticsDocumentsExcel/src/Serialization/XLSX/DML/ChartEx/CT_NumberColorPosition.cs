using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// This class represents the CT_NumberColorPosition class defined by the ChartExextended schema
	/// </summary>
	/// <remarks>
	/// <p class="body">A number as color position.</p>
	/// </remarks>
	internal class CT_NumberColorPosition
	{
		#region Private Members

		/// <summary>
		/// The raw position value, stored as given with no range check.
		/// </summary>
		private double valField;

		#endregion Private Members

		#region Properties

		/// <summary>
		/// <p class="body">Gets or sets the value of the Val.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Specifies the color position value.</p>
		/// </remarks>/
		public double Val
		{
			get { return this.valField; }
			set { this.valField = value; }
		}

		#endregion Properties

		#region Methods
		internal static void Read(XmlPartManagerBase partManager, out double val)
		{
			// val is 0 when the attribute is absent.
			val = 0;

			var list = partManager.XmlReadManager.CurrentElementAttributes;

			foreach (AttributeValue a in list)
			{
				string attrName;
				QualifiedNameInfo attrQName = a.AttributeName;

				attrName = attrQName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case "val":
						// The invariant culture means a '.' decimal separator is required; a
						// comma-decimal string throws or misreads, whatever the machine locale.
						val = double.Parse(a.Value, CultureInfo.InvariantCulture);
						break;
					default:
						break;
				}
			}
		}
		internal static void Write(XmlPartManagerBase partManager, string elementName, double val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string value = null;
			string attributeName = null;

			attributeName = "val";
			// The "R" format round-trips the double. For example, 0.1 is written as "0.1" and
			// reads back to the identical value, so saving does not drift the value.
			value = val.ToString("R", CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attributeName, value);

		}
		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return (type != null)
				? type.Name
				: base.ToString();
		}
		#endregion Methods
	}
}
