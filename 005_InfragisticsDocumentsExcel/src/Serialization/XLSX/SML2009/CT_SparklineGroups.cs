/*
 * Holds a list of sparkline groups exposed through the SparklineGroup property, and the list is
 * null until one is assigned. Read and Write exist only to throw NotSupportedException, because
 * the element has no attributes for them to handle.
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

	internal class CT_SparklineGroups { 
	private List<CT_SparklineGroup> sparklineGroupField;
		public CT_SparklineGroups()
		{
		}
		

		public List<CT_SparklineGroup> SparklineGroup 
		{
			get {return this.sparklineGroupField;}
			set {this.sparklineGroupField = value;}
		}
		#region Serialization / Deserialization methods
		internal static void Read(XmlPartManagerBase partManager)

		{
			throw new NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to read.");
		}
		
		/// <summary>
		/// Calling this throws before anything is written, so not even a start element is produced
		/// for the group container.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager,  string elementName)
		{
			throw new NotSupportedException("The corresponding XML element for this class has no attributes, so there is nothing to write.");
		}
	#endregion

	}

#pragma warning restore
}
