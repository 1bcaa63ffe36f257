using System;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Engine.Db
{
	/// <summary>
	/// Epoch for storing DateTime values as milliseconds since 1970 UTC.
	/// </summary>
	public class EMSQLiteUtils
	{
		// The date used to convert from DateTime to long
		public static readonly DateTime date1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	}
}
