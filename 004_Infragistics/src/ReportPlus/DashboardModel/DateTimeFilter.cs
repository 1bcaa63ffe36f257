/*
 * Filters date and time fields. It stores a legacy rule type, an optional custom relative rule, an
 * optional explicit date range, and the options IncludeToday, fiscal year start month and local
 * time zone display. It can be copied, read from JSON dictionaries and written back to them.
 * FilterByRuleDateRange asks FilterUtility for the range this spec describes and turns that
 * range's exclusive end into the last day inside it.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    public class DateTimeFilter : Filter, IDashboardModelObject, IJSONSerializable, IDateRangeSpec
    {
        public DashboardDateRuleType RuleType { get; set; }
        public DateRule CustomRule { get; set; }
        public DateRange CustomDateRange { get; set; }
        public bool IncludeToday { get; set; }
        public int DateFiscalYearStartMonth { get; set; }
        public bool DisplayInLocalTimeZone { get; set; }

        public DateTimeFilter()
            : base()
        {
            // A new filter matches all time and includes today.
            RuleType = DashboardDateRuleType.AllTime;
            IncludeToday = true;
        }

        public DateTimeFilter(DateTimeFilter other)
            : base(other)
        {
            RuleType = other.RuleType;
            // CustomRule and CustomDateRange go through CloneUtils instead of being assigned, so
            // the copy does not hold the same references as other.
            CustomRule = (DateRule)CloneUtils.CloneObject(other.CustomRule);
            CustomDateRange = (DateRange)CloneUtils.CloneObject(other.CustomDateRange);
            IncludeToday = other.IncludeToday;
            DateFiscalYearStartMonth = other.DateFiscalYearStartMonth;
            DisplayInLocalTimeZone = other.DisplayInLocalTimeZone;
        }

        public DateTimeFilter(System.Collections.Generic.IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            RuleType = DashboardEnumDeserialization.ReadDateRuleType(Infragistics.ReportPlus.DataLayer.JsonUtility.LoadString(json, "RuleType"));

            // CustomRule and CustomDateRange are built only when their keys are present; otherwise
            // they stay null.
            if (Infragistics.ReportPlus.DataLayer.JsonUtility.ContainsKey(json, "CustomRule"))
            {
                CustomRule = new DateRule(Infragistics.ReportPlus.DataLayer.NativeDataLayerUtility.GetJsonObject(json["CustomRule"]));
            }

            if (Infragistics.ReportPlus.DataLayer.JsonUtility.ContainsKey(json, "CustomDateRange"))
            {
                CustomDateRange = new DateRange(Infragistics.ReportPlus.DataLayer.NativeDataLayerUtility.GetJsonObject(json["CustomDateRange"]));
            }

            // A missing IncludeToday key loads as true, matching the default constructor.
            IncludeToday = Infragistics.ReportPlus.DataLayer.JsonUtility.LoadBool(json, "IncludeToday", true);
            DateFiscalYearStartMonth = Infragistics.ReportPlus.DataLayer.JsonUtility.LoadInt(json, "DateFiscalYearStartMonth");
            DisplayInLocalTimeZone = Infragistics.ReportPlus.DataLayer.JsonUtility.LoadBool(json, "DisplayInLocalTimeZone");
        }

        public virtual object Clone()
        {
            return new DateTimeFilter(this);
        }

        public override System.Collections.Generic.Dictionary<string, object> ToJson()
        {
            System.Collections.Generic.Dictionary<string, object> json = new System.Collections.Generic.Dictionary<string, object>();
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveObject(json, "_type", Infragistics.ReportPlus.DataLayer.JsonUtility.GetClassTypeName(this));
            // FilterType and SelectedValues from the base Filter are written alongside this
            // filter's own fields.
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveObject(json, "FilterType", DashboardEnumSerialization.WriteFilterEnumType(FilterType));
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveContainer(json, "SelectedValues", SelectedValues);
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveObject(json, "RuleType", DashboardEnumSerialization.WriteDateRuleType(RuleType));
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveObject(json, "CustomRule", CustomRule);
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveObject(json, "CustomDateRange", CustomDateRange);
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveBool(json, "IncludeToday", IncludeToday);
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveInt(json, "DateFiscalYearStartMonth", DateFiscalYearStartMonth);
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveBool(json, "DisplayInLocalTimeZone", DisplayInLocalTimeZone);
            return json;
        }

        public DateRange FilterByRuleDateRange(Infragistics.ReportPlus.DataLayer.IDataLayerContext dataLayerContext, Infragistics.ReportPlus.DataLayer.IDataLayerRequestContext requestContext)
        {
            // The filter passes itself as the IDateRangeSpec together with both contexts; the
            // returned DateRange is changed in place below.
            DateRange dateRange = Infragistics.ReportPlus.DataLayer.Engine.FilterUtility.ComputeDateTimeRange((IDateRangeSpec)this, 0, true, dataLayerContext, requestContext);

            // A null range, or one without an end, is returned unchanged.
            if (dateRange == null || NativeNullableUtility.IsNullDateTime(dateRange.To))
            {
                return dateRange;
            }

            ////// Query dashboards will return a datetime ending with { time: '00:00:00:0000', milliseconds: '0' } instead of the whole day.
            ////// Therefore, basically the complete asked day is exluded.
            ////// Read DashboardModel.DateRule
            dateRange.To = NativeDateUtility.AddToUTCDate(NativeNullableUtility.UnwrapDateTime(dateRange.To), 0, 0, -1, 0, 0, 0);
            // After the one-day step back, an end of Apr 1 00:00 has become Mar 31 00:00, so
            // callers get the last day inside the range rather than the first day outside it.
            return dateRange;
        }
    }
}
