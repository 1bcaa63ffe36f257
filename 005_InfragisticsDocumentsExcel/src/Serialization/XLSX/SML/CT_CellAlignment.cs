/*
 * Carries a cell's alignment settings as nine optional attributes and moves them between XML and
 * plain values. Read walks the attributes of the element the read manager is positioned on and
 * hands back each known one through an out parameter, leaving every other output null. Write opens
 * an element with the given name and adds one attribute for each argument that has a value.
 * Neither static method reads or sets the instance properties, so callers copy values between the
 * out parameters, the properties and the Write arguments. The nullable types keep an absent
 * attribute apart from an explicit false or zero.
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
	/// <summary>
	/// Each property is null until set, which matches an attribute that was not present on the
	/// element.
	/// </summary>
	internal class CT_CellAlignment
	{
		/// <summary>
		/// Gets or sets the Horizontal attribute.
		/// </summary>
		public ST_HorizontalAlignment? Horizontal { get; set; }

		/// <summary>
		/// Gets or sets the Vertical attribute.
		/// </summary>
		public ST_VerticalAlignment? Vertical { get; set; }

		/// <summary>
		/// Gets or sets the TextRotation attribute.
		/// </summary>
		public UInt32? TextRotation { get; set; }

		/// <summary>
		/// Gets or sets the WrapText attribute.
		/// </summary>
		public Boolean? WrapText { get; set; }

		/// <summary>
		/// Gets or sets the Indent attribute.
		/// </summary>
		public UInt32? Indent { get; set; }

		/// <summary>
		/// Gets or sets the RelativeIndent attribute.
		/// </summary>
		public Int32? RelativeIndent { get; set; }

		/// <summary>
		/// Gets or sets the JustifyLastLine attribute.
		/// </summary>
		public Boolean? JustifyLastLine { get; set; }

		/// <summary>
		/// Gets or sets the ShrinkToFit attribute.
		/// </summary>
		public Boolean? ShrinkToFit { get; set; }

		/// <summary>
		/// Gets or sets the ReadingOrder attribute.
		/// </summary>
		public UInt32? ReadingOrder { get; set; }

		#region Internal static Read method

		/// <summary>
		/// The out parameters run in a different order from Write's arguments, which are
		/// alphabetical, so a positional call to one cannot be copied across to the other.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out ST_HorizontalAlignment? horizontal, out ST_VerticalAlignment? vertical, out UInt32? textRotation, out Boolean? wrapText, out UInt32? indent, out Int32? relativeIndent, out Boolean? justifyLastLine, out Boolean? shrinkToFit, out UInt32? readingOrder )
		{
			// All nine outputs start as null, so an attribute missing from the element reads back
			// as null rather than as zero or false.
			horizontal = null;
			vertical = null;
			textRotation = null;
			wrapText = null;
			indent = null;
			relativeIndent = null;
			justifyLastLine = null;
			shrinkToFit = null;
			readingOrder = null;

			// If an attribute appears more than once, the later one overwrites the earlier. Names
			// that match no case fall to default and are ignored.
			foreach ( var attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo attributeName = attribute.AttributeName;
				switch ( attributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "horizontal":
						// The enum's default value is passed to the parser as its second argument;
						// what comes back for an unrecognised token is decided inside that parser.
						horizontal = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_HorizontalAlignment>( attribute.Value, default( ST_HorizontalAlignment ) );
						break;
					case "vertical":
						vertical = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_VerticalAlignment>( attribute.Value, default( ST_VerticalAlignment ) );
						break;
					case "textRotation":
						// UInt32.Parse with the invariant culture reads "90" as 90. A negative
						// value throws OverflowException and non-numeric text throws
						// FormatException, which ends the whole read.
						textRotation = UInt32.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "wrapText":
						wrapText = ST_OnOff.ParseBool( attribute.Value );
						break;
					case "indent":
						indent = UInt32.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "relativeIndent":
						// relativeIndent is the only signed value here, so "-1" parses to -1
						// instead of throwing.
						relativeIndent = Int32.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "justifyLastLine":
						justifyLastLine = ST_OnOff.ParseBool( attribute.Value );
						break;
					case "shrinkToFit":
						shrinkToFit = ST_OnOff.ParseBool( attribute.Value );
						break;
					case "readingOrder":
						readingOrder = UInt32.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					default:
						break;
				}
			}
		}
		#endregion // Read

		#region Internal static Write method
		/// <summary>
		/// This method only opens the element and adds attributes; it does not end the element.
		/// Attributes go out in alphabetical order: horizontal, indent, justifyLastLine,
		/// readingOrder, relativeIndent, shrinkToFit, textRotation, vertical, wrapText.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, String elementName, ST_HorizontalAlignment? horizontal = null, UInt32? indent = null, Boolean? justifyLastLine = null, UInt32? readingOrder = null, Int32? relativeIndent = null, Boolean? shrinkToFit = null, UInt32? textRotation = null, ST_VerticalAlignment? vertical = null, Boolean? wrapText = null )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, null );
			String attributeValue = null;
			String attributeName = null;

			// An argument left null writes nothing, so calling with only wrapText set to true
			// yields an element whose single attribute is wrapText.
			if ( true == horizontal.HasValue )
			{
				attributeName = "horizontal";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_HorizontalAlignment>( horizontal.Value );
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			if ( true == indent.HasValue )
			{
				attributeName = "indent";
				// Invariant formatting keeps culture-specific characters out of the digits, so
				// indent 2 is written as "2" and parses back unchanged through Read.
				attributeValue = indent.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			if ( true == justifyLastLine.HasValue )
			{
				attributeName = "justifyLastLine";
				// Boolean values go through ST_OnOff.ToString, the writing counterpart of the
				// ST_OnOff.ParseBool call that Read uses for the same attribute.
				attributeValue = ST_OnOff.ToString( justifyLastLine.Value );
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			if ( true == readingOrder.HasValue )
			{
				attributeName = "readingOrder";
				attributeValue = readingOrder.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			if ( true == relativeIndent.HasValue )
			{
				attributeName = "relativeIndent";
				attributeValue = relativeIndent.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			if ( true == shrinkToFit.HasValue )
			{
				attributeName = "shrinkToFit";
				attributeValue = ST_OnOff.ToString( shrinkToFit.Value );
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			if ( true == textRotation.HasValue )
			{
				attributeName = "textRotation";
				attributeValue = textRotation.Value.ToString( System.Globalization.CultureInfo.InvariantCulture );
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			if ( true == vertical.HasValue )
			{
				attributeName = "vertical";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_VerticalAlignment>( vertical.Value );
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			if ( true == wrapText.HasValue )
			{
				attributeName = "wrapText";
				attributeValue = ST_OnOff.ToString( wrapText.Value );
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}
		}
		#endregion // Write

		/// <summary>
		/// Returns the runtime type name, so a derived type reports its own name rather than
		/// CT_CellAlignment.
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
