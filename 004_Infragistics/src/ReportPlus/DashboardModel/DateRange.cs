/*
 * Date interval whose ends may each be null, used as a model object, with copying, a JSON round
 * trip and a short text form.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	public class DateRange : IDashboardModelObject, IJSONSerializable
	{
		public DateTime? From { get; set; }
		public DateTime? To { get; set; }

		public bool IsDateTimeFilter { get; set; }

		public DateRange()
		{
		}

		/// <summary>
		/// Single-day range: both From and To are set to the same DateTime.
		/// </summary>
		public DateRange(DateTime day)
			: this(day, day)
		{   
		}

		public DateRange(DateTime? from, DateTime? to)
		{
			this.From = from;
			this.To = to;
		}

		public DateRange(DateRange other)
		{
			this.From = other.From;
			this.To = other.To;
			// IsDateTimeFilter is carried over by copying, but the JSON constructor does not read
			// it and ToJson does not write it. A JSON round trip therefore leaves it false.
			this.CopyAdditionalProperties(other);
		}

		public DateRange(IReadOnlyDictionary<string, object> json)
		{
			this.From = JsonUtility.LoadDateTime(json, "From");
			this.To = JsonUtility.LoadDateTime(json, "To");
		}

		public virtual object Clone()
		{
			return new DateRange(this);
		}

		public virtual Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "From", this.From);
			JsonUtility.SaveObject(json, "To", this.To);
			return json;
		}

		public override string ToString()
		{
			// A null end prints as "-". For example, with From set and To null, the result is
			// From's short date followed by " to -". The date text follows the current culture.
			return (this.From?.ToShortDateString() ?? "-") + " to " + (this.To?.ToShortDateString() ?? "-");
		}

		public static DateRange FromJson(IReadOnlyDictionary<string, object> json)
		{
			return new DateRange(json);
		}

		void CopyAdditionalProperties(DateRange range)
		{
			this.IsDateTimeFilter = range.IsDateTimeFilter;
		}
	}
}
