/*
 * Holds a pattern fill: an optional pattern type attribute plus foreground and background colours.
 * Read and Write handle only the patternType attribute, while the two colours are delivered as
 * child elements through SetProperty. Write does not emit the colours, so they are written
 * separately from this method.
 */
using System;

using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.SML;

#pragma warning disable 0108 // Suppress "hides inherited member warnings"
#pragma warning disable 1591 // Suppress "missing xml comment" warnings

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
	internal class CT_PatternFill : ISupportSetProperty
	{
		#region Constructor
		public CT_PatternFill()
			: base()
		{
		}
		#endregion Constructor

		/// <summary>
		/// Gets or sets the FgColor child element.
		/// </summary>
		public ColorInfo FgColor { get; set; }

		/// <summary>
		/// Gets or sets the BgColor child element.
		/// </summary>
		public ColorInfo BgColor { get; set; }

		/// <summary>
		/// Gets or sets the PatternType attribute.
		/// </summary>
		public ST_PatternType? PatternType { get; set; }

		#region Internal static Read method

		/// <summary>
		/// patternType stays null when the attribute is absent. The enum's default value is handed
		/// to the parser as its second argument.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out ST_PatternType? patternType )
		{
			patternType = null;

			foreach ( var attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				String attributeName = attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
				switch ( attributeName )
				{
					case "patternType":
						patternType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PatternType>( attribute.Value, default( ST_PatternType ) );
						break;
					default:
						break;
				}
			}
		}
		#endregion // Read

		#region Internal static Write method
		internal static void Write( XmlPartManagerBase partManager, String elementName, ST_PatternType? patternType = null )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, null );
			String attributeValue = null;
			String attributeName = null;

			// With no pattern type, the element is opened with no attributes at all; it is not
			// ended here.
			if ( true == patternType.HasValue )
			{
				attributeName = "patternType";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PatternType>( patternType.Value );
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}
		}
		#endregion // Write

		#region ISupportSetProperty Members

		public void SetProperty( ElementPropertyIds propId, object value )
		{
			switch ( propId )
			{
				// Each colour slot is set by its own id, and a later child of the same kind
				// replaces an earlier one. A value that is not a ColorInfo becomes null through
				// the as cast.
				case ElementPropertyIds.BgColor:
					this.BgColor = value as ColorInfo;
					break;
				case ElementPropertyIds.FgColor:
					this.FgColor = value as ColorInfo;
					break;
				default:
					break;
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
