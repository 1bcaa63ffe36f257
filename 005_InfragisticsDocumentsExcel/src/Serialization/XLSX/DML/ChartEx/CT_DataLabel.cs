using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// This class represents the CT_DataLabel class defined by the ChartEx schema
	/// </summary>
	/// <remarks>
	/// <p class="body">Data Label for an individual data point.</p>
	/// </remarks>
	internal class CT_DataLabel : ChartExDataLabelBase, ISupportSetProperty
	{
		#region Constructor
		/// <summary>
		/// Creates an instance of the <see cref="CT_DataLabel"/> class.
		/// </summary>
		public CT_DataLabel()
			: base()
		{
		}
		#endregion //Constructor

		#region Properties
		/// <summary>
		/// <p class="body">Gets or set the value of the Idx.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Specifies the data point.</p>
		/// </remarks>/
		public uint Idx
		{
			get;
			set;
		}
		#endregion Properties

		#region Methods
		internal static void Read(XmlPartManagerBase partManager, out uint idx, out ST_DataLabelPos? pos)
		{
			// idx defaults to 0 when the attribute is absent, so a missing idx reads the same as a
			// label for the first point.
			idx = 0;
			pos = default(ST_DataLabelPos?);

			var list = partManager.XmlReadManager.CurrentElementAttributes;

			foreach (AttributeValue a in list)
			{
				string attrName;
				QualifiedNameInfo attrQName = a.AttributeName;

				attrName = attrQName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case "idx":
						// uint.Parse throws on a negative, non-numeric or out-of-range value
						// rather than falling back to 0.
						idx = uint.Parse(a.Value, CultureInfo.InvariantCulture);
						break;
					case "pos":
						// An unknown position string goes to the parser with bestFit as its
						// fallback.
						pos = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DataLabelPos>(a.Value, ST_DataLabelPos.bestFit);
						break;
					default:
						break;
				}
			}
		}
		/// <summary>
		/// Starts the element without ending it. pos is optional and written only when set; idx is
		/// always written, even when it is 0.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_DataLabelPos? pos, uint idx)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string value = null;
			string attributeName = null;

			if (pos != null)
			{
				attributeName = "pos";
				value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_DataLabelPos>(pos.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value);
			}

			attributeName = "idx";
			// The invariant culture keeps the digits free of any locale-specific formatting.
			value = idx.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attributeName, value);

		}

		/// <summary>
		/// Sets the property with the specified Id to the specified value.
		/// </summary>
		/// <param name="propId">The id of the property.</param>
		/// <param name="value">The new value of the property.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Ids not listed here are ignored without error. Each 'as' cast leaves the property
			// null when the value has another type.
			switch (propId)
			{
				case ElementPropertyIds.NumberFormat_ChartEx:
					this.NumFmt = value as CT_NumberFormat;
					break;

				case ElementPropertyIds.ShapeProperties_DML:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;

				case ElementPropertyIds.TextBody_DML:
					this.TxPr = value as CT_TextBody_DML;
					break;

				case ElementPropertyIds.DataLabelVisibilities_ChartEx:
					this.Visibility = value as CT_DataLabelVisibilities;
					break;

				case ElementPropertyIds.String_ChartEx_Separator:
					this.Separator = value as string;
					break;

				case ElementPropertyIds.Extension:
					// ExtLst is appended to, not replaced. The list itself comes from the base
					// class.
					this.ExtLst.Add(value as CT_Extension);
					break;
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
