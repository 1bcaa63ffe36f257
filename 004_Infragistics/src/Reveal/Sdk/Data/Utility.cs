using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Providers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Reveal.Sdk.Data
{
	/// <summary>
	/// A helper utility class for performing various data-related tasks.
	/// </summary>
	public class Utility
	{
		/// <summary>
		/// Converts an RVDashboardDataType to a dashboard data type.
		/// </summary>
		/// <param name="type">The RVDashboardDataType to convert.</param>
		/// <returns>The equivalent dashboard data type.</returns>
		public static DashboardDataType ConvertToDashboardDataType(RVDashboardDataType type)
		{
			switch (type)
			{
				case RVDashboardDataType.String:
					return DashboardDataType.String;
				case RVDashboardDataType.Number:
					return DashboardDataType.Number;
				case RVDashboardDataType.Date:
					return DashboardDataType.Date;
				case RVDashboardDataType.DateTime:
					return DashboardDataType.DateTime;
				case RVDashboardDataType.Time:
					return DashboardDataType.Time;
				default:
					// Unmapped values assert and fall back to String, so a new enum member
					// silently becomes String in release builds.
					NativeDataLayerUtility.Assert(false, "Missing element match for RVDashboardDataType." + type.ToString());
					return DashboardDataType.String;
			};
		}

		/// <summary>
		/// Converts a dashboard data type to an RVDashboardDataType.
		/// </summary>
		/// <param name="type">The dashboard data type to convert.</param>
		/// <returns>The equivalent RVDashboardDataType.</returns>
		public static RVDashboardDataType ConvertToRVDashboardDataType(DashboardDataType type)
		{
			switch (type)
			{
				case DashboardDataType.String:
					return RVDashboardDataType.String;
				case DashboardDataType.Number:
					return RVDashboardDataType.Number;
				case DashboardDataType.Date:
					return RVDashboardDataType.Date;
				case DashboardDataType.DateTime:
					return RVDashboardDataType.DateTime;
				case DashboardDataType.Time:
					return RVDashboardDataType.Time;
				default:
					// Same fallback as above: unmatched model types map to String.
					NativeDataLayerUtility.Assert(false, "Missing element match for DashboardDataType." + type.ToString());
					return RVDashboardDataType.String;
			};
		}

		/// <summary>
		/// Converts a list of Field objects to a list of RVDataModelField objects.
		/// </summary>
		/// <param name="fields">The list of Field objects to convert.</param>
		/// <returns>The equivalent list of RVDataModelField objects.</returns>
		public static List<RVDataModelField> ConvertToRVFieldList(List<Field> fields)
		{
			List<RVDataModelField> rvFields = new List<RVDataModelField>();
			foreach (var field in fields)
			{
				rvFields.Add(new RVDataModelField(field));
			}

			return rvFields;
		}
	}
}
