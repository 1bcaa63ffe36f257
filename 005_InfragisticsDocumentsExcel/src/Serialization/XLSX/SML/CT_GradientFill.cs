/*
 * Holds a gradient fill: an optional gradient type, a degree, four edge positions and a list of
 * stops. Read pulls the six attributes of the current element into nullable out parameters, and
 * Write puts those that have values onto a newly opened element. Stops arrive one by one through
 * SetProperty and are kept in Stop. Write does not emit the stops, and neither static method reads
 * or sets the instance properties, so callers carry values between them.
 */
using System;
using System.Collections.Generic;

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
	internal class CT_GradientFill : ISupportSetProperty
	{
		/// <summary>
		/// Zero defaults for the four edges and the degree; Read does not apply them and reports a
		/// missing attribute as null instead.
		/// </summary>
		internal const Double DefaultBottom = 0;
		internal const Double DefaultTop = 0;
		internal const Double DefaultRight = 0;
		internal const Double DefaultLeft = 0;
		internal const Double DefaultDegree = 0;
		private ST_GradientType DefaultType;

		#region Constructor
		public CT_GradientFill()
			: base()
		{
			// Stop is created here and has a private setter, so it is never null and SetProperty
			// can append to it directly.
			this.Stop = new List<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop>();
		}
		#endregion Constructor

		/// <summary>
		/// Gets or sets the Stop child element.
		/// </summary>
		public List<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop> Stop { get; private set; }

		/// <summary>
		/// Gets or sets the Type attribute.
		/// </summary>
		public ST_GradientType? Type { get; set; }

		/// <summary>
		/// Gets or sets the Degree attribute.
		/// </summary>
		public Double? Degree { get; set; }

		/// <summary>
		/// Gets or sets the Left attribute.
		/// </summary>
		public Double? Left { get; set; }

		/// <summary>
		/// Gets or sets the Right attribute.
		/// </summary>
		public Double? Right { get; set; }

		/// <summary>
		/// Gets or sets the Top attribute.
		/// </summary>
		public Double? Top { get; set; }

		/// <summary>
		/// Gets or sets the Bottom attribute.
		/// </summary>
		public Double? Bottom { get; set; }

		#region Internal static Read method

		/// <summary>
		/// The out parameters follow the order type, degree, left, right, top, bottom, while Write
		/// takes its arguments in alphabetical order, so the two lists do not line up positionally.
		/// </summary>
		internal static void Read( XmlPartManagerBase partManager, out ST_GradientType? type, out Double? degree, out Double? left, out Double? right, out Double? top, out Double? bottom )
		{
			// Every output starts null, so only attributes actually present on the element get a
			// value.
			type = null;
			degree = null;
			left = null;
			right = null;
			top = null;
			bottom = null;

			foreach ( var attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo attributeName = attribute.AttributeName;
				switch ( attributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "type":
						type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_GradientType>( attribute.Value, default( ST_GradientType ) );
						break;
					case "degree":
						// Double.Parse with the invariant culture reads "90" as 90 and "0.5" as
						// 0.5. Text it cannot parse throws and stops the read, and a repeated
						// attribute keeps its last value.
						degree = Double.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "left":
						left = Double.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "right":
						right = Double.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "top":
						top = Double.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					case "bottom":
						bottom = Double.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
						break;
					default:
						break;
				}
			}
		}
		#endregion // Read

		#region Internal static Write method
		/// <summary>
		/// Opens the element and writes bottom, degree, left, right, top and type in that
		/// alphabetical order, each only when its argument has a value. The element is not ended
		/// here.
		/// </summary>
		internal static void Write( XmlPartManagerBase partManager, String elementName, Double? bottom = null, Double? degree = null, Double? left = null, Double? right = null, Double? top = null, ST_GradientType? type = null )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, null );
			String attributeValue = null;
			String attributeName = null;

			if ( true == bottom.HasValue )
			{
				attributeName = "bottom";
				// The "R" format round-trips the double, so 0.5 is written as "0.5" and reads back
				// through Read as exactly 0.5.
				attributeValue = bottom.Value.ToString( "R", System.Globalization.CultureInfo.InvariantCulture );
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			if ( true == degree.HasValue )
			{
				attributeName = "degree";
				attributeValue = degree.Value.ToString( "R", System.Globalization.CultureInfo.InvariantCulture );
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			if ( true == left.HasValue )
			{
				attributeName = "left";
				attributeValue = left.Value.ToString( "R", System.Globalization.CultureInfo.InvariantCulture );
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			if ( true == right.HasValue )
			{
				attributeName = "right";
				attributeValue = right.Value.ToString( "R", System.Globalization.CultureInfo.InvariantCulture );
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			if ( true == top.HasValue )
			{
				attributeName = "top";
				attributeValue = top.Value.ToString( "R", System.Globalization.CultureInfo.InvariantCulture );
				{
					partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
				}
			}

			if ( true == type.HasValue )
			{
				attributeName = "type";
				// GetEnumAttributeString turns the enum into attribute text, the writing
				// counterpart of the ParseAttributeEnumValue call in Read.
				attributeValue = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_GradientType>( type.Value );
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
				case ElementPropertyIds.Stop:
					// Each stop is appended, so stops keep the order in which they were delivered;
					// other property ids are ignored.
					this.Stop.Add( value as Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GradientStop );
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
