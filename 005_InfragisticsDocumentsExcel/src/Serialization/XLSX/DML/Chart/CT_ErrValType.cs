/*
 * Reads and writes an error value type carried in the val attribute of a chart element, with
 * DefaultVal as the starting point for Read. The static Read and Write work on a value supplied by
 * the caller and never touch an instance's Val field.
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
	internal class CT_ErrValType
	{
		/// <summary>
		/// Value this type treats as the default. Read starts from it.
		/// </summary>
		internal const ST_ErrValType DefaultVal = ST_ErrValType.fixedVal;

		private ST_ErrValType valField;
		#region Properties

		public ST_ErrValType Val { get { return valField; } set { valField = value; } }

		#endregion // Properties

		#region Methods

		#region Internal Methods

		/// <summary>
		/// Returns the parsed val attribute, or DefaultVal when the attribute is absent.
		/// </summary>
		internal static void Read(
			XmlPartManagerBase partManager,
			out ST_ErrValType val)
		{
			val = DefaultVal;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// Names are compared in strict qualified form resolved through the document
				// manager, so only the attribute that resolves to val is used. Other attributes
				// are skipped, and a repeated val leaves the last one.
				var attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case XmlConstantsDocument.val:
						// Text that does not parse as the enum also gives DefaultVal.
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attribute.Value, DefaultVal);
						break;
				}
			}
		}


		/// <summary>
		/// Writes the enum's attribute text even when it equals DefaultVal, and leaves the element
		/// open so the caller can end it.
		/// </summary>
		internal static void Write(
			XmlPartManagerBase partManager,
            string elementName,
			ST_ErrValType val)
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

		/// <summary>
		/// Returns the simple class name, CT_ErrValType.
		/// </summary>
		public override string ToString()
		{
			Type type = GetType();
			return type == null ? base.ToString() : type.Name;
		}

		#endregion // Overridden Methods

		#endregion // Methods
	}
}
