/*
 * Holds a list of conditional formatting entries from the SML namespace, exposed through the
 * ConditionalFormatting property, and the field stays null until a list is assigned. Its Read and
 * Write methods are stubs that always throw, because the element carries no attributes for them to
 * process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System.Xml.Schema;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
using XL=Infragistics.Documents.Excel;
#pragma warning disable

	internal class CT_ConditionalFormattings { 
	private List<Serialization.XLSX.SML.CT_ConditionalFormatting> conditionalFormattingField;
		public CT_ConditionalFormattings()
		{
		}
		

		public List<Serialization.XLSX.SML.CT_ConditionalFormatting> ConditionalFormatting 
		{
			get {return this.conditionalFormattingField;}
			set {this.conditionalFormattingField = value;}
		}
		#region Serialization / Deserialization methods
		/// <summary>
		/// Any call throws NotSupportedException, so this element's attribute reading cannot be
		/// routed through here.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager)

		{
			throw new NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
		}
		
		internal static void Write(XmlPartManagerBase partManager,  string elementName)
		{
			throw new NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
		}
	#endregion

	}

#pragma warning restore
}
