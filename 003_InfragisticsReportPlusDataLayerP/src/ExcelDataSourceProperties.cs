/*
 * Holds a shared list of property descriptors for the Excel data source, which starts out empty.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel
{
	public static class ExcelDataSourceProperties
	{
		public static readonly List<PropertyDescriptor> Descriptors = new List<PropertyDescriptor>();
	}
}
