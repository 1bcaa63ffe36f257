using System;
using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// This class represents the CT_DataLabels class defined by the ChartEx schema
	/// </summary>
	/// <remarks>
	/// <p class="body">Data labels for a Chart.</p>
	/// </remarks>
	internal class CT_DataLabels : ChartExDataLabelBase, ISupportSetProperty
	{
		#region Constructor
		/// <summary>
		/// Creates an instance of the <see cref="CT_DataLabels"/> class.
		/// </summary>
		public CT_DataLabels()
			: base()
		{
			// Both lists start empty, so SetProperty can append to them without a null check.
			this.DataLabels = new List<CT_DataLabel>();
			this.HiddenDataLabels = new List<CT_DataLabelHidden>();
		}
		#endregion //Constructor

		#region Properties
		/// <summary>
		/// <p class="body">Gets the value of the DataLabels.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Specifies a list of all data labels that are shown per data point.</p>
		/// <p class="body">When not specified default data label properties of the parent will be used.</p>
		/// </remarks>/
		public List<CT_DataLabel> DataLabels
		{
			get;
			private set;
		}
		/// <summary>
		/// <p class="body">Gets the value of the HiddenDataLabels.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Specifies a list of data labels that are hidden.</p>
		/// </remarks>/
		public List<CT_DataLabelHidden> HiddenDataLabels
		{
			get;
			private set;
		}
		#endregion Properties

		#region Methods
		/// <summary>
		/// Reads only the pos attribute of the current element; unknown attributes are ignored, and
		/// pos stays null when it is absent.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out ST_DataLabelPos? pos)
		{
			pos = default(ST_DataLabelPos?);

			var list = partManager.XmlReadManager.CurrentElementAttributes;

			foreach (AttributeValue a in list)
			{
				string attrName;
				QualifiedNameInfo attrQName = a.AttributeName;

				attrName = attrQName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case "pos":
						// A value that is not a known ST_DataLabelPos name is passed to the parser
						// with bestFit as its fallback.
						pos = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DataLabelPos>(a.Value, ST_DataLabelPos.bestFit);
						break;
					default:
						break;
				}
			}
		}
		/// <summary>
		/// Starts the element in the cx prefix and writes its attributes, but does not end it. pos
		/// is written only when it has a value, so an unset position is left out of the file.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_DataLabelPos? pos = null)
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

		}

		/// <summary>
		/// Sets the property with the specified Id to the specified value.
		/// </summary>
		/// <param name="propId">The id of the property.</param>
		/// <param name="value">The new value of the property.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// The shared label settings from the base class are tried first. Only ids it does not
			// take fall through to the list cases below.
			if (this.SetPropertyCore(propId, value))
			{
				return;
			}

			switch (propId)
			{
				case ElementPropertyIds.DataLabel_ChartEx:
					// Each call appends, so repeated labels accumulate in document order. A value
					// of the wrong type is stored as a null entry, because the cast uses 'as'.
					this.DataLabels.Add(value as CT_DataLabel);
					break;

				case ElementPropertyIds.HiddenDataLabel_ChartEx:
					// The same append rule applies here; there is no check for duplicates.
					this.HiddenDataLabels.Add(value as CT_DataLabelHidden);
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
