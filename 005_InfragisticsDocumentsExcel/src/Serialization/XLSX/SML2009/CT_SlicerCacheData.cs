/*
 * Holds a single slicer cache data item typed as object, which is set and read through Item and
 * stays null until assigned. The class has no Read or Write methods.
 */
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

	internal class CT_SlicerCacheData { 
	private object itemField;
		public CT_SlicerCacheData()
		{
		}
		

		public object Item 
		{
			get {return this.itemField;}
			set {this.itemField = value;}
		}
	}

#pragma warning restore
}
