/*
 * Reads and writes a font size held as a double in a single val attribute.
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
	internal class CT_FontSize
	{
		/// <summary>
		/// Gets or sets the Val attribute.
		/// </summary>
		public double Val { get; set; }

		#region Internal static Read method
		internal static void Read( XmlPartManagerBase partManager, out double val )
		{
			// If the element has no val attribute, the size comes back as 0.
			val = default( double );

			foreach ( var attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				String attributeName = attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
				switch ( attributeName )
				{
					case "val":
						// The invariant culture makes '.' the decimal separator whatever the
						// machine's culture, so "10.5" reads as 10.5.
						val = Double.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					default:
						break;
				}
			}
		}
		#endregion

		#region Internal static Write method
		internal static void Write( XmlPartManagerBase partManager, String elementName, double val )
		{
			// Opens the element but does not end it.
			partManager.XmlWriteManager.WriteStartElement( elementName, null );
			String attributeValue = null;
			String attributeName = null;

			attributeName = "val";
			// The "R" round-trip format writes enough digits for the text to parse back to the
			// same double, so 11 becomes "11" and 10.5 becomes "10.5". val is written
			// unconditionally, even when it is 0.
			attributeValue = val.ToString( "R", System.Globalization.CultureInfo.InvariantCulture );
			{
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}
		}
		#endregion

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
