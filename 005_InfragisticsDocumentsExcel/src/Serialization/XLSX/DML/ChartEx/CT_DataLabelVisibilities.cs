using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// This class represents the CT_DataLabelVisibilities class defined by the ChartExextended schema
	/// </summary>
	/// <remarks>
	/// <p class="body">Visibilities of various data label elements.</p>
	/// </remarks>
	internal class CT_DataLabelVisibilities
	{
		#region Private Members

		/// <summary>
		/// Each flag is a nullable bool so that "not stated" stays distinct from false. Null values
		/// are never written back.
		/// </summary>
		private Nullable<bool> seriesNameField;
		private Nullable<bool> categoryNameField;
		private Nullable<bool> valueField;

		#endregion Private Members

		#region Properties

		/// <summary>
		/// <p class="body">Gets or sets the value of the SeriesName.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Specifies whether to show the series name in the data label.</p>
		/// </remarks>/
		public Nullable<bool> SeriesName
		{
			get { return this.seriesNameField; }
			set { this.seriesNameField = value; }
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the CategoryName.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Specifies whether to show the category name in the data label.</p>
		/// </remarks>/
		public Nullable<bool> CategoryName
		{
			get { return this.categoryNameField; }
			set { this.categoryNameField = value; }
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the Value.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Specifies whether to show the value of the data point in the data label.</p>
		/// </remarks>/
		public Nullable<bool> Value
		{
			get { return this.valueField; }
			set { this.valueField = value; }
		}

		#endregion Properties

		#region Methods
		/// <summary>
		/// All three outputs start as null; only the attributes actually present in the element are
		/// set.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out Nullable<bool> seriesName, out Nullable<bool> categoryName, out Nullable<bool> value)
		{
			seriesName = default(Nullable<bool>);
			categoryName = default(Nullable<bool>);
			value = default(Nullable<bool>);

			var list = partManager.XmlReadManager.CurrentElementAttributes;

			foreach (AttributeValue a in list)
			{
				string attrName;
				QualifiedNameInfo attrQName = a.AttributeName;

				attrName = attrQName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case "seriesName":
						// The value is parsed as an ST_OnOff boolean, not with bool.Parse.
						seriesName = ST_OnOff.ParseBool(a.Value);
						break;
					case "categoryName":
						categoryName = ST_OnOff.ParseBool(a.Value);
						break;
					case "value":
						value = ST_OnOff.ParseBool(a.Value);
						break;
					default:
						break;
				}
			}
		}
		/// <summary>
		/// Writes categoryName, seriesName and value in that order, each only when it is non-null.
		/// When all three are null the element carries no attributes. The element is started here
		/// but not ended.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<bool> categoryName = null, Nullable<bool> seriesName = null, Nullable<bool> value = null)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string value_string = null;
			string attributeName = null;

			if (categoryName != null)
			{
				attributeName = "categoryName";
				// Booleans are written through ST_OnOff so they use the same form that Read
				// accepts.
				value_string = ST_OnOff.ToString(categoryName.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value_string);
			}

			if (seriesName != null)
			{
				attributeName = "seriesName";
				value_string = ST_OnOff.ToString(seriesName.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value_string);
			}

			if (value != null)
			{
				attributeName = "value";
				value_string = ST_OnOff.ToString(value.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value_string);
			}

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
