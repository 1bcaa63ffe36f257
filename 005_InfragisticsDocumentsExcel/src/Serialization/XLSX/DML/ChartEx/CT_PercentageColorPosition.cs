using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// This class represents the CT_PercentageColorPosition class defined by the ChartEx schema
	/// </summary>
	/// <remarks>
	/// <p class="body">A percentage as color position.</p>
	/// </remarks>
	internal class CT_PercentageColorPosition
	{
		#region Private Members

		/// <summary>
		/// The percentage as written in the file; no scaling or range check is applied, so 50 stays
		/// 50 and is not turned into 0.5.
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
			// val is 0 when the attribute is missing.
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
						// The value is parsed with the invariant culture, so the file's '.'
						// decimal form is read the same way on every machine.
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
			// The "R" format lets the value round-trip exactly through save and load.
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
