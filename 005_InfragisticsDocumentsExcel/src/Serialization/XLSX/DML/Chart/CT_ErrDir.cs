/*
 * Reads and writes an error bar direction kept in the val attribute of a chart element. The static
 * methods pass the value in and out through parameters and never touch an instance's Val.
 */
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
	internal class CT_ErrDir
	{
		private ST_ErrDir valField;
		#region Properties

		public ST_ErrDir Val { get { return valField; } set { valField = value; } }

		#endregion // Properties

		#region Methods

		#region Internal Methods

		internal static void Read(
			XmlPartManagerBase partManager,
			out ST_ErrDir val)
		{
			// There is no DefaultVal constant here; x is the starting value, so a missing val
			// attribute reads as x.
			val = ST_ErrDir.x;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case XmlConstantsDocument.val:
						// x is also handed to the enum parser as its second argument. A repeated
						// val attribute leaves the last one.
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attribute.Value, ST_ErrDir.x);
						break;
				}
			}
		}


        /// <summary>
        /// Always writes val, even for x, in the c namespace, and leaves the element open for the
        /// caller to end.
        /// </summary>
        internal static void Write(
            XmlPartManagerBase partManager,
            string elementName,
			ST_ErrDir val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, XmlConstantsDocument.c);
			string attributeValue = null;
			string attributeName = null;

			attributeName = XmlConstantsDocument.val;
			attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString(val);
			partManager.XmlWriteManager.WriteAttribute(attributeName, attributeValue);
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
