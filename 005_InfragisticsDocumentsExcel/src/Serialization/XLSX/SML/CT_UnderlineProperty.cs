/*
 * Reads and writes an underline style stored as an optional enum in a single val attribute,
 * passing it through an out parameter or argument rather than the Val property.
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
	internal class CT_UnderlineProperty
	{
		/// <summary>
		/// Gets or sets the Val attribute.
		/// </summary>
		public ST_UnderlineValues? Val { get; set; }

		#region Internal static Read method
		internal static void Read( XmlPartManagerBase partManager, out ST_UnderlineValues? val )
		{
			// Starts as null, so an element without val reads as null, which stays distinct from
			// every enum value.
			val = null;

			foreach ( var attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				String attributeName = attribute.AttributeName.GetStrictQualifiedName( partManager.DocumentManager );
				switch ( attributeName )
				{
					case "val":
						// The enum's default value is passed to the parser as its second argument.
						// If val appears more than once, the last one is kept.
						val = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_UnderlineValues>( attribute.Value, default( ST_UnderlineValues ) );
						break;
					default:
						break;
				}
			}
		}
		#endregion

		#region Internal static Write method
		internal static void Write( XmlPartManagerBase partManager, String elementName, ST_UnderlineValues? val = null )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, null );
			String attributeValue = null;
			String attributeName = null;

			// A null val opens the element with no attribute at all. The element is not ended
			// here.
			if ( true == val.HasValue )
			{
				attributeName = "val";
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_UnderlineValues>( val.Value );
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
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
