/*
 * Writes a font's vertical alignment setting as a single val attribute; the class has no Read
 * method.
 */
using System;

using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

#pragma warning disable 0108 // Suppress "hides inherited member warnings"
#pragma warning disable 1591 // Suppress "missing xml comment" warnings

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_VerticalAlignFontProperty
	{
		/// <summary>
		/// Gets or sets the Val attribute.
		/// </summary>
		public ST_VerticalAlignRun Val { get; set; }

		#region Internal static Write method
		/// <summary>
		/// val is not nullable, so the attribute is always written, as text from
		/// GetEnumAttributeString. The element is opened but not ended.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, String elementName, ST_VerticalAlignRun val )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, null );
			String attributeValue = null;
			String attributeName = null;

			attributeName = "val";
			attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_VerticalAlignRun>( val );
			{
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}
		}
		#endregion

		/// <summary>
		/// Returns the runtime type name.
		/// </summary>
		public override string ToString()
		{
			Type thisType = this.GetType();
			if ( thisType != null )
			{
				return thisType.Name;
			}

			return base.ToString();
		}
	}
}
