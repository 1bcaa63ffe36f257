/*
 * Dashboard-wide date filter built from a rule type, an optional custom rule, an optional custom
 * date range and an include-today flag. Two fixed ids name the main date filter and the
 * cross-filtering date filter. It can be copied, loaded from JSON and written back. The JSON
 * loader makes sure a CustomRange rule always has a range object.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	public class DateGlobalFilter : GlobalFilter, IDashboardModelObject, IJSONSerializable, IDateRangeSpec
	{
		public static readonly string MainDateGlobalFilterId = "_date";
		/// <summary>
		/// The value is GlobalFilter.X_FILTERING_PREFIX followed by "date", so it changes with that
		/// prefix.
		/// </summary>
		public static readonly string XFilteringGlobalFilterId = GlobalFilter.X_FILTERING_PREFIX + "date";

		public DashboardDateRuleType RuleType { get; set; }
		public DateRange CustomDateRange { get; set; }
		public DateRule CustomRule { get; set; }
		public bool IncludeToday { get; set; }

		public DateGlobalFilter()
			: base()
		{
			this.RuleType = DashboardDateRuleType.None;
			this.IncludeToday = true;
			this.IsReadOnly = false;
		}

		public DateGlobalFilter(DateGlobalFilter other)
		: base(other)
		{
			this.RuleType = other.RuleType;
			// CustomRule and CustomDateRange are cloned, so editing them on the copy leaves other
			// untouched.
			this.CustomRule = (DateRule)CloneUtils.CloneObject(other.CustomRule);
			this.CustomDateRange = (DateRange)CloneUtils.CloneObject(other.CustomDateRange);
			this.IncludeToday = other.IncludeToday;
			this.IsReadOnly = other.IsReadOnly;
		}

		public DateGlobalFilter(IReadOnlyDictionary<string, object> json)
		: base(json)
		{
			this.RuleType = DashboardEnumDeserialization.ReadDateRuleType(JsonUtility.LoadString(json, "RuleType"));
			if (JsonUtility.ContainsKey(json, "CustomRule"))
			{
				this.CustomRule = new DateRule(NativeDataLayerUtility.GetJsonObject(json["CustomRule"]));
			}
			if (JsonUtility.ContainsKey(json, "CustomDateRange"))
			{
				this.CustomDateRange = new DateRange(NativeDataLayerUtility.GetJsonObject(json["CustomDateRange"]));
			}
			// A CustomRange rule read without a stored range gets an empty DateRange with both
			// ends null, so code that reads CustomDateRange for that rule type does not meet null.
			if (this.RuleType == DashboardDateRuleType.CustomRange && this.CustomDateRange == null)
			{
				this.CustomDateRange = new DateRange();
			}
			this.IncludeToday = JsonUtility.LoadBool(json, "IncludeToday", true);
			this.IsReadOnly = JsonUtility.LoadBool(json, "IsReadOnly", false);
		}

		public virtual object Clone()
		{
			return new DateGlobalFilter(this);
		}

		/// <summary>
		/// Writes Id, Title and IsHidden directly rather than through a base serializer; a null
		/// CustomRule or CustomDateRange is passed to SaveJsonObject as it is.
		/// </summary>
		public override Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "Id", this.Id);
			JsonUtility.SaveObject(json, "Title", this.Title);
			JsonUtility.SaveBool(json, "IsHidden", this.IsHidden);
			JsonUtility.SaveObject(json, "RuleType", DashboardEnumSerialization.WriteDateRuleType(this.RuleType));
			JsonUtility.SaveJsonObject(json, "CustomRule", this.CustomRule);
			JsonUtility.SaveJsonObject(json, "CustomDateRange", this.CustomDateRange);
			JsonUtility.SaveBool(json, "IncludeToday", this.IncludeToday);
			JsonUtility.SaveBool(json, "IsReadOnly", this.IsReadOnly);
			JsonUtility.SaveObject(json, "CrossFilteringSourceWidgetId", this.CrossFilteringSourceWidgetId);
			return json;
		}
	}
}
