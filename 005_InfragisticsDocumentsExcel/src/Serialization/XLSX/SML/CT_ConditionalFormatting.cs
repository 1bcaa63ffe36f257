/*
 * Holds one conditional-formatting block: the cell ranges it covers, a pivot flag, its rules and
 * an optional extension list. Read and Write handle only the pivot and sqref attributes, through
 * out parameters and arguments rather than the instance properties. Child elements arrive one at a
 * time through SetProperty, which appends rules to CfRule or stores the extension list. Write
 * emits neither the rules nor the extension list.
 */
using System;
using System.Collections.Generic;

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
	internal class CT_ConditionalFormatting : ISupportSetProperty
	{
		/// <summary>
		/// Equals false, the same value Read leaves in pivot when the element has no pivot
		/// attribute.
		/// </summary>
		internal const Boolean DefaultPivot = false;

		#region Constructor
		public CT_ConditionalFormatting()
			: base()
		{
			// The list is created here and its setter is private, so CfRule is never null and
			// SetProperty can append without a check.
			this.CfRule = new List<CT_CfRule>();
		}
		#endregion Constructor

		/// <summary>
		/// Gets or sets the CfRule child element.
		/// </summary>
		public List<CT_CfRule> CfRule { get; private set; }

		/// <summary>
		/// Gets or sets the ExtLst child element.
		/// </summary>
		public CT_ExtensionList ExtLst { get; set; }

		/// <summary>
		/// Gets or sets the Pivot attribute.
		/// </summary>
		public Boolean Pivot { get; set; }

		/// <summary>
		/// Gets or sets the Sqref attribute.
		/// </summary>
		public ST_Sqref Sqref { get; set; }

		#region Internal static Read method

		internal static void Read( XmlPartManagerBase partManager, out Boolean pivot, out ST_Sqref sqref )
		{
			pivot = default( Boolean );
			// sqref stays null when the element has no sqref attribute.
			sqref = default( ST_Sqref );

			foreach ( var attribute in partManager.XmlReadManager.CurrentElementAttributes )
			{
				QualifiedNameInfo attributeName = attribute.AttributeName;
				switch ( attributeName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "pivot":
						pivot = ST_OnOff.ParseBool( attribute.Value );
						break;
					case "sqref":
						sqref = ST_Sqref.Parse( attribute.Value );
						break;
					default:
						break;
				}
			}
		}
		#endregion // Read

		#region Internal static Write method
		internal static void Write( XmlPartManagerBase partManager, String elementName, Boolean pivot, ST_Sqref sqref )
		{
			partManager.XmlWriteManager.WriteStartElement( elementName, null );
			String attributeValue = null;
			String attributeName = null;

			// pivot is written even when false, so every element this method produces carries a
			// pivot attribute. sqref, by contrast, is skipped when null.
			attributeName = "pivot";
			attributeValue = ST_OnOff.ToString( pivot );
			{
				partManager.XmlWriteManager.WriteAttribute( attributeName, attributeValue );
			}

			if ( sqref != null )
			{
				attributeName = "sqref";
				attributeValue = sqref.ToXLSX();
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
				case ElementPropertyIds.CfRule:
					// Each call appends, so rules keep the order in which they were delivered and
					// repeated rules are all kept; any other property id falls to default and is
					// dropped.
					this.CfRule.Add( value as CT_CfRule );
					break;
				case ElementPropertyIds.ConditionalFormattingExtensionList:
					this.ExtLst = value as CT_ExtensionList;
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
