using System;
using System.Collections.Generic;
using System.Globalization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// This class represents the CT_DataPoint class defined by the ChartEx schema
	/// </summary>
	/// <remarks>
	/// <p class="body">Data Point formatting.</p>
	/// </remarks>
	internal class CT_DataPoint : ISupportSetProperty
	{
		#region Constructor
		/// <summary>
		/// Creates an instance of the <see cref="CT_DataPoint"/> class.
		/// </summary>
		public CT_DataPoint()
		{
			// ExtLst always exists, so SetProperty can append extensions directly.
			this.ExtLst = new List<CT_Extension>();
		}
		#endregion //Constructor

		#region Private Members

		/// <summary>
		/// Idx identifies which point in the series this formatting applies to.
		/// </summary>
		private uint idxField;

		#endregion Private Members

		#region Properties

		/// <summary>
		/// <p class="body">Gets or sets the value of the SpPr.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">The visual formatting of the data point.</p>
		/// </remarks>/
		public CT_ShapeProperties_DML SpPr
		{
			get;
			set;
		}
		/// <summary>
		/// <p class="body">Gets the value of the ExtLst.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Extension list for supporting future expansion.</p>
		/// </remarks>/
		public List<CT_Extension> ExtLst
		{
			get;
			private set;
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the Idx.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Data Point index, should be sequential.</p>
		/// </remarks>/
		public uint Idx
		{
			get { return this.idxField; }
			set { this.idxField = value; }
		}

		#endregion Properties

		#region Methods
		internal static void Read(XmlPartManagerBase partManager, out uint idx)
		{
			// idx stays 0 if the attribute is missing.
			idx = 0;

			var list = partManager.XmlReadManager.CurrentElementAttributes;

			foreach (AttributeValue a in list)
			{
				string attrName;
				QualifiedNameInfo attrQName = a.AttributeName;

				attrName = attrQName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case "idx":
						// Invariant parsing of an unsigned value: a negative, non-numeric or
						// too-large string throws instead of being clamped.
						idx = uint.Parse(a.Value, CultureInfo.InvariantCulture);
						break;
					default:
						break;
				}
			}
		}
		/// <summary>
		/// Starts the element with only the idx attribute and leaves it open; idx is always
		/// written.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, uint idx)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string value = null;
			string attributeName = null;

			attributeName = "idx";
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
			// Extensions accumulate; SpPr is replaced by the last value given. Ids not listed here
			// are ignored.
			switch (propId)
			{
				case ElementPropertyIds.Extension:
					this.ExtLst.Add(value as CT_Extension);
					break;

				case ElementPropertyIds.ShapeProperties_DML:
					this.SpPr = value as CT_ShapeProperties_DML;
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
