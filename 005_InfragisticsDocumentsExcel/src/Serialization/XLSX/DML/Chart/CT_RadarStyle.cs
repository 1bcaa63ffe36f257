/*
 * Represents the radarStyle element and converts it to and from XML. Read scans the current
 * element's attributes for val, and Write emits a c-prefixed element carrying val as an attribute.
 * Both static helpers work on a plain ST_RadarStyle value rather than on an instance.
 */
#region Using directives

using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_RadarStyle Class

	internal class CT_RadarStyle
	{
		#region Constants

		/// <summary>
		/// Matches the standard value Read starts from and passes as the parse fallback.
		/// </summary>
		internal const ST_RadarStyle DefaultVal = ST_RadarStyle.standard;

		#endregion // Constants

		#region Member Variables

		private ST_RadarStyle valField;

		#endregion // Member Variables

		#region Constructor
		public CT_RadarStyle()
		{
		}
		#endregion // Constructor

		#region Val

		public ST_RadarStyle Val
		{
			get
			{
				return this.valField;
			}
			set
			{
				this.valField = value;
			}
		}

		#endregion //Val


		#region  Static Methods

		#region Read
		internal static void Read(XmlPartManagerBase partManager, out ST_RadarStyle val)
		{



			// Starting at standard means a radarStyle element without val still yields a value;
			// attributes other than val are ignored.
			val = ST_RadarStyle.standard;
			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// Process attributes on the current element
				switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{



					case "val":
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_RadarStyle>(attribute.Value, ST_RadarStyle.standard);
						break;



				}
			}
		}
		#endregion //Read

		#region Write
		internal static void Write(XmlPartManagerBase partManager, string elementName, ST_RadarStyle val)
		{



			string namespaceString = null;
			string value = null;

			// The element is opened with the given name under the c prefix, and val is written
			// every time, even when it equals the default.
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");

			namespaceString = null;
			value = null;

			// Write property as Xml attribute
			namespaceString = null;
			value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_RadarStyle>(val);
			partManager.XmlWriteManager.WriteAttribute("val", value);



		}
		#endregion //Write

		#endregion // Static Methods

		public override string ToString()
		{
			Type type = this.GetType();
			if (type != null)
				return type.Name;

			return base.ToString();
		}
	}

	#endregion //CT_RadarStyle Class
}
