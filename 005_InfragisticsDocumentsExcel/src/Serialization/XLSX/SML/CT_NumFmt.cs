/*
 * Reads and writes a number format entry, a numeric id and a format code string, both stored as
 * attributes of one element. Values pass through out parameters and arguments rather than the
 * instance properties.
 */
using System;

using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

#pragma warning disable 0108 // Suppress "hides inherited member warnings"
#pragma warning disable 1591 // Suppress "missing xml comment" warnings

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_NumFmt
	{
		/// <summary>
		/// Gets or sets the NumFmtId attribute.
		/// </summary>
		public UInt32 NumFmtId { get; set; }

		/// <summary>
		/// Gets or sets the FormatCode attribute.
		/// </summary>
		public String FormatCode { get; set; }

		#region Internal static Read method

		internal static void Read( XmlPartManagerBase partManager, out UInt32 numFmtId, out String formatCode )
		{
			// A missing numFmtId reads as 0 and a missing formatCode reads as null.
			numFmtId = default( UInt32 );
			formatCode = default( String );

			foreach ( var attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo attributeName = attribute.AttributeName;
				switch ( attributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "numFmtId":
						// Invariant parsing turns "7" into 7; a negative or non-numeric id makes
						// UInt32.Parse throw.
						numFmtId = UInt32.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "formatCode":
						// The format code is taken verbatim, with no parsing or checking.
						formatCode = attribute.Value;
						break;
					default:
						break;
				}
			}
		}
		#endregion // Read

		#region Internal static Write method
		internal static void Write( XmlPartManagerBase partManager, String elementName, String formatCode, UInt32 numFmtId )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, null );
			String attributeValue = null;
			String attributeName = null;

			// formatCode is written first and only when non-null, while numFmtId after it is
			// always written, so a null code yields an element that carries numFmtId alone.
			if ( formatCode != null )
			{
				attributeName = "formatCode";
				attributeValue = formatCode;
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			attributeName = "numFmtId";
			attributeValue = numFmtId.ToString( System.Globalization.CultureInfo.InvariantCulture );
			{
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}
		}
		#endregion // Write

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
