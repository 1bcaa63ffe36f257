/*
 * Reads and writes a byte value held in the val attribute of a chart element. Read starts from
 * DefaultVal, 2, and both methods are static, passing the value through parameters instead of Val.
 */
using System;
using System.Globalization;
using System.Windows.Markup;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using Infragistics.Documents.Excel.Serialization.Common;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	internal class CT_Period
	{
		/// <summary>
		/// Value this type treats as the default. Read starts from it when val is absent.
		/// </summary>
		internal const byte DefaultVal = 2;

		private byte valField;
		#region Properties

		public byte Val { get { return valField; } set { valField = value; } }

		#endregion // Properties

		#region Methods

		#region Internal Methods

		/// <summary>
		/// Returns the parsed val attribute, or DefaultVal when the attribute is absent.
		/// </summary>
		internal static void Read(
			XmlPartManagerBase partManager,
			out byte val)
		{
			val = DefaultVal;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attributeName = attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
				switch (attributeName)
				{
					case XmlConstantsDocument.val:
						// Parsed as an invariant byte, so "5" gives 5. Text outside 0 to 255, or
						// text that is not numeric, throws, and the exception leaves Read.
						val = byte.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
				}
			}
		}


		/// <summary>
		/// Writes val every time, even when it equals DefaultVal (2 becomes "2"), and leaves the
		/// element open for the caller.
		/// </summary>
		internal static void Write(
			XmlPartManagerBase partManager,
            string elementName, 
			byte val)
		{
			#region body

			partManager.XmlWriteManager.WriteStartElement(elementName, XmlConstantsDocument.c);
			string attributeValue = null;
			string attributeName = null;

			attributeName = XmlConstantsDocument.val;
			attributeValue = val.ToString(CultureInfo.InvariantCulture);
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

		#endregion	// Overridden Methods

		#endregion // Methods
	}
}
