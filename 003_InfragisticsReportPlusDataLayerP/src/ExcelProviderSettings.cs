/*
 * Holds the settings identifier for the Excel local-file provider and a shared list of its setting
 * descriptors, which starts out empty.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel
{
	public static class ExcelProviderSettings
	{
		public const string SettingsId = "ProviderSettings:EXCELLOCALFILEPROVIDER";
		public static readonly IList<PropertyDescriptor> Descriptors = new List<PropertyDescriptor>();
	}
}
