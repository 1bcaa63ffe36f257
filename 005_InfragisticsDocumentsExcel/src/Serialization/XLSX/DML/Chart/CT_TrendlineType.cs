using System;
using System.Windows.Markup;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using Infragistics.Documents.Excel.Serialization.Common;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <summary>
	/// Holds the trendline type element of a chart, whose single val attribute is an
	/// ST_TrendlineType value.
	/// </summary>
	internal class CT_TrendlineType
	{
		/// <summary>
		/// Value this type treats as the default. Read starts from it.
		/// </summary>
		internal const ST_TrendlineType DefaultVal = ST_TrendlineType.linear;

		private ST_TrendlineType valField;
		#region Properties

		public ST_TrendlineType Val { get { return valField; } set { valField = value; } }

		#endregion // Properties

		#region Methods

		#region Internal Methods

		/// <summary>
		/// Scans the current element's attributes and returns the parsed val. If val is absent, the
		/// result stays the default.
		/// </summary>
		internal static void Read(
			XmlPartManagerBase partManager,
			out ST_TrendlineType val)
		{
			val = DefaultVal;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// Names are compared in their strict qualified form, so only the val attribute is
				// matched and any other attribute is ignored.
				var attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case XmlConstantsDocument.val:
						// Text that does not parse as the enum falls back to the default, so a bad value
						// does not stop the load.
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attribute.Value, DefaultVal);
						break;
				}
			}
		}


        /// <summary>
        /// Opens the element in the chart namespace and writes val. The element is left open for
        /// the caller.
        /// </summary>
        internal static void Write(
            XmlPartManagerBase partManager,
            string elementName,
			ST_TrendlineType val)
		{
			#region body

			partManager.XmlWriteManager.WriteStartElement(elementName, XmlConstantsDocument.c);
			string attributeValue = null;
			string attributeName = null;

			attributeName = XmlConstantsDocument.val;
			attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(val);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);

			#endregion // body
		}


		#endregion // Internal Methods

		#region Overridden Methods


		public override string ToString()
		{
			Type type = GetType();
			return type == null ? base.ToString() : type.Name;
		}

		#endregion // Overridden Methods

		#endregion // Methods
	}
}
