/*
 * Reads and writes an error bar type kept in the single val attribute of a chart element. Read and
 * Write are static and work on values passed in, not on an instance's Val. A caller therefore
 * reads into a local and assigns it, or passes Val to Write.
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
	internal class CT_ErrBarType
	{
		internal const ST_ErrBarType DefaultVal = ST_ErrBarType.both;

		private ST_ErrBarType valField;
		#region Properties

		public ST_ErrBarType Val { get { return valField; } set { valField = value; } }

		#endregion // Properties

		#region Methods

		#region Internal Methods

		internal static void Read(
			XmlPartManagerBase partManager,
			out ST_ErrBarType val)
		{
			// Starts at both, the same value as DefaultVal, so an element without a val attribute
			// reads as both.
			val = ST_ErrBarType.both;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				// Only the attribute whose strict qualified name is val is used; others are
				// skipped, and if val appears twice the last one wins.
				switch (attributeName)
				{
					case XmlConstantsDocument.val:
						// Both is also handed to the enum parser as its second argument.
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue(attribute.Value, ST_ErrBarType.both);
						break;
				}
			}
		}


		/// <summary>
		/// Opens the element in the c namespace and writes val even when it equals DefaultVal. The
		/// element is left open, so the caller must end it.
		/// </summary>
		internal static void Write(
			XmlPartManagerBase partManager,
            string elementName,
			ST_ErrBarType val)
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

		#endregion	// Overridden Methods

		#endregion // Methods
	}
}
