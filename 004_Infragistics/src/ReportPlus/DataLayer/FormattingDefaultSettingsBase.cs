using Infragistics.ReportPlus.DashboardModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// This is a value encapsulated in a manager class so it can get
    /// updated remotely
    /// </summary>
    public abstract class FormattingDefaultSettingsBase
    {
        /// <summary>
        /// List of the default time formatters for this specific language
        /// </summary>
        protected CPList _timeFormats;

        /// <summary>
        /// List of the default date formatters for this specific language
        /// </summary>
        protected CPList _dateFormats;

        /// <summary>
        /// List of the default date-time formatters for this specific language
        /// </summary>
        protected CPList _dateTimeFormats;

        /// <summary>
        /// Gets or sets the default decimal places that a measure will be formatted with.
        /// </summary>
        public Int32 DefaultDecimalPlaces
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default grouping separator value that a measure will be formatted with.
        /// </summary>
        public Boolean DefaultGroupingSeparator
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default currency symbol that a measure will be formatted with.
        /// </summary>
        public String DefaultCurrencySymbol
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default Kilo/Million setting that a measure will be formatted with.
        /// </summary>
        public CPMKFormattingType DefaultMkFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default date format that date dimensions will be formatted with.
        /// </summary>
        public String DefaultDateFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default date-time format that date-time dimensions will be formatted with.
        /// </summary>
        public String DefaultDateTimeFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default time format that time dimensions will be formatted with.
        /// </summary>
        public String DefaultTimeFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default aggregated year format that year aggregated dimensions will be formatted with.
        /// </summary>
        public String DefaultAggregationYearFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default aggregated semester format that semester aggregated dimensions will be formatted with.
        /// </summary>
        public String DefaultAggregationSemesterFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default aggregated quarter format that quarter aggregated dimensions will be formatted with.
        /// </summary>
        public String DefaultAggregationQuarterFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default aggregated month format that month aggregated dimensions will be formatted with.
        /// </summary>
        public String DefaultAggregationMonthFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default aggregated week format that week aggregated dimensions will be formatted with.
        /// </summary>
        public String DefaultAggregationWeekFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default aggregated day format that day aggregated dimensions will be formatted with.
        /// </summary>
        public String DefaultAggregationDayFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default aggregated hour format that hour aggregated dimensions will be formatted with.
        /// </summary>
        public String DefaultAggregationHourFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default aggregated minute format that minute aggregated dimensions will be formatted with.
        /// </summary>
        public String DefaultAggregationMinuteFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default aggregated hour format that hour aggregated of time dimensions will be formatted with.
        /// </summary>
        public String DefaultAggregationTimeHourFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the default aggregated minute format that minute aggregated of time dimensions will be formatted with.
        /// </summary>
        public String DefaultAggregationTimeMinuteFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Creates a new instance of the FormattingDefaultSettingsBase class.
        /// </summary>
        protected FormattingDefaultSettingsBase()
        {
            // Only the editor lists are filled here; every Default property starts as null, zero
            // or false until set by a derived class or a caller, and those values pass straight
            // into the specs built below.
            this.InitDefaultFormatters();
        }

        /// <summary>
        /// Initialize all default formatters
        /// </summary>
        private void InitDefaultFormatters()
        {
            // The lists are built once per instance and the same list objects are handed out by
            // GetFieldEditorDefaultDateTimeFormats, so any change a caller makes to a returned
            // list is seen by every later caller.
            this._timeFormats = new CPList();
            this._timeFormats.Add("HH");
            this._timeFormats.Add("HH:mm");
            this._timeFormats.Add("HH:mm:ss");
            // "tt" is the AM/PM designator and "hh" the 12-hour clock; "HH" above is the 24-hour
            // clock.
            this._timeFormats.Add("hh tt");
            this._timeFormats.Add("hh:mm tt");
            this._timeFormats.Add("hh:mm:ss tt");
            this._timeFormats.Add("tt h:mm");
            this._timeFormats.Add("tt hh:mm");

            this._dateFormats = new CPList();
            this._dateFormats.Add("dd-MMM-yyyy");
            this._dateFormats.Add("dd-MMM-yy");
            this._dateFormats.Add("dd-MMM");
            this._dateFormats.Add("MM/dd/yyyy");
            this._dateFormats.Add("MM/dd/yy");
            this._dateFormats.Add("dd/MM/yyyy");
            this._dateFormats.Add("dd/MM/yy");
            this._dateFormats.Add("MMM-dd");
            this._dateFormats.Add("MMMM-dd");
            this._dateFormats.Add("MMMM dd, yyyy");
            this._dateFormats.Add("yyyy/MM/dd");
            this._dateFormats.Add("yy/MM/dd");
            this._dateFormats.Add("yy/M/d");
            this._dateFormats.Add("yyyy/M/d");
            this._dateFormats.Add("yyyy-MM-dd");
            this._dateFormats.Add("ddd dd");
            this._dateFormats.Add("ddd MMM dd");
            // Text in single quotes is copied as-is by .NET date formatting, so these characters
            // appear literally between the year, month and day numbers.
            this._dateFormats.Add("yyyy'年'M'月'd'日'");
            this._dateFormats.Add("yyyy'年'MM'月'dd'日'");
            this._dateFormats.Add("yyyy'年'M'月'd'日' dddd");

            // This list holds every date pattern, the date patterns with a time part added, and
            // every time pattern, so a DateTime field can be shown as date only, date and time, or
            // time only.
            this._dateTimeFormats = new CPList();
            this._dateTimeFormats.Add("dd-MMM-yyyy");
            this._dateTimeFormats.Add("dd-MMM-yy");
            this._dateTimeFormats.Add("dd-MMM");
            this._dateTimeFormats.Add("MM/dd/yyyy");
            this._dateTimeFormats.Add("MM/dd/yy");
            this._dateTimeFormats.Add("dd/MM/yyyy");
            this._dateTimeFormats.Add("dd/MM/yy");
            this._dateTimeFormats.Add("MMM-dd");
            this._dateTimeFormats.Add("MMMM-dd");
            this._dateTimeFormats.Add("MMMM dd, yyyy");
            this._dateTimeFormats.Add("yyyy/MM/dd");
            this._dateTimeFormats.Add("yy/MM/dd");
            this._dateTimeFormats.Add("yy/M/d");
            this._dateTimeFormats.Add("yyyy/M/d");
            this._dateTimeFormats.Add("yyyy-MM-dd");
            this._dateTimeFormats.Add("ddd dd");
            this._dateTimeFormats.Add("ddd MMM dd");
            this._dateTimeFormats.Add("ddd MMM dd HH:mm");
            this._dateTimeFormats.Add("yyyy'年'M'月'd'日'");
            this._dateTimeFormats.Add("yyyy'年'MM'月'dd'日'");
            this._dateTimeFormats.Add("yyyy'年'M'月'd'日' dddd");
            this._dateTimeFormats.Add("dd-MMM-yyyy HH:mm:ss");
            this._dateTimeFormats.Add("dd-MMM-yyyy HH:mm");
            this._dateTimeFormats.Add("dd-MMM-yy HH:mm:ss");
            this._dateTimeFormats.Add("dd-MMM HH:mm:ss");
            this._dateTimeFormats.Add("MM/dd/yyyy HH:mm:ss");
            this._dateTimeFormats.Add("MM/dd/yy HH:mm:ss");
            this._dateTimeFormats.Add("dd/MM/yyyy HH:mm:ss");
            this._dateTimeFormats.Add("dd/MM/yy HH:mm:ss");
            this._dateTimeFormats.Add("MMM-dd HH:mm:ss");
            this._dateTimeFormats.Add("MMMM-dd HH:mm:ss");
            this._dateTimeFormats.Add("MMMM dd, yyyy HH:mm:ss");
            this._dateTimeFormats.Add("HH");
            this._dateTimeFormats.Add("HH:mm");
            this._dateTimeFormats.Add("HH:mm:ss");
            this._dateTimeFormats.Add("hh tt");
            this._dateTimeFormats.Add("hh:mm tt");
            this._dateTimeFormats.Add("hh:mm:ss tt");
            this._dateTimeFormats.Add("tt h:mm");
            this._dateTimeFormats.Add("tt hh:mm");
        }

        /// <summary>
        /// When wrapped in an updatable manager class this can be used to reset. Don't call it
        /// from derived classes.
        /// </summary>
        public virtual void Update()
        {

        }

        /// <summary>
        /// Gets the default date format string value for the type in parameter.
        /// </summary>
        /// <param name="type">The field type.</param>
        /// <returns>Returns the default DotNet date format string value for the type in parameter.</returns>
        public String GetDefaultDateFormat(DashboardDataType type)
        {
            switch (type)
            {
                case DashboardDataType.Date:
                    return this.DefaultDateFormat;
                case DashboardDataType.DateTime:
                    return this.DefaultDateTimeFormat;
                case DashboardDataType.Time:
                    return this.DefaultTimeFormat;
                // Any type other than Date, DateTime or Time falls back to the date format rather
                // than null, so this method never signals an unsupported type.
                default:
                    return this.DefaultDateFormat;
            }
        }

        /// <summary>
        /// Gets the default date aggregation format string value for the field type and aggregation level in parameter.
        /// </summary>
        /// <param name="type">The field type.</param>
        /// <param name="aggregation">The aggregation level.</param>
        /// <returns>Returns the default DotNet date aggregation format string value for the field type and aggregation level in parameter.</returns>
        private String GetDefaultDateAggregationFormat(DashboardDataType type, DashboardDateAggregationType aggregation)
        {
            switch (aggregation)
            {
                case DashboardDateAggregationType.Year:
                    return this.DefaultAggregationYearFormat;
                case DashboardDateAggregationType.Semester:
                    return this.DefaultAggregationSemesterFormat;
                case DashboardDateAggregationType.Quarter:
                    return this.DefaultAggregationQuarterFormat;
                case DashboardDateAggregationType.Month:
                    return this.DefaultAggregationMonthFormat;
                case DashboardDateAggregationType.Week:
                    return this.DefaultAggregationWeekFormat;
                case DashboardDateAggregationType.Day:
                    return this.DefaultAggregationDayFormat;
                case DashboardDateAggregationType.Hour:
                    // Hour and Minute keep separate defaults for Time fields, because a time-only
                    // value has no date part to show; every other field type shares the date-based
                    // hour and minute formats.
                    if (type == DashboardDataType.Time)
                        return this.DefaultAggregationTimeHourFormat;
                    else
                        return this.DefaultAggregationHourFormat;
                case DashboardDateAggregationType.Minute:
                    if (type == DashboardDataType.Time)
                        return this.DefaultAggregationTimeMinuteFormat;
                    else
                        return this.DefaultAggregationMinuteFormat;
                // An aggregation level without its own case gets the full date-time format, so the
                // caller always receives the format string held for that case even for an unknown
                // level.
                default:
                    return this.DefaultDateTimeFormat;
            }
        }

        /// <summary>
        /// Gets the default formatting object for the type in parameter.
        /// </summary>
        /// <param name="type">The field type.</param>
        /// <returns>Returns the default formatting object for the type in parameter.</returns>
        public FormattingSpec GetDefaultFormattingSpec(DashboardDataType type)
        {
            switch (type)
            {
                case DashboardDataType.String:
                    break;
                case DashboardDataType.Number:
                    // The spec is always the plain Number kind; the currency symbol is copied
                    // anyway so it is already set if the format type is later switched to
                    // currency.
                    var numberSpec = new NumberFormattingSpec();
                    numberSpec.FormatType = DashboardNumberFormattingType.Number;
                    numberSpec.DecimalDigits = this.DefaultDecimalPlaces;
                    numberSpec.CurrencySymbol = this.DefaultCurrencySymbol;
                    numberSpec.MKFormat = this.DefaultMkFormat;
                    numberSpec.ShowGroupingSeparator = this.DefaultGroupingSeparator;

                    return numberSpec;
                case DashboardDataType.Date:
                case DashboardDataType.DateTime:
                case DashboardDataType.Time:
                    var dateSpec = new DateFormattingSpec();
                    // Date, DateTime and Time get their own default format, so a change through
                    // SetDefaultDateFormat shows up in the next spec built here.
                    dateSpec.DateFormat = this.GetDefaultDateFormat(type);
                    return dateSpec;
                default:
                    break;
            }
            // String and every type not listed end here, so callers must accept a null spec for
            // fields that have no default formatting.
            return null;
        }

        /// <summary>
        /// Gets the default date aggregation formatting object for the field type and aggregation level in parameter.
        /// </summary>
        /// <param name="type">The field type.</param>
        /// <param name="aggregation">The aggregation level.</param>
        /// <returns>Returns the default date aggregation formatting object for the field type and aggregation level in parameter.</returns>
        public DateFormattingSpec GetDefaultDateAggregationFormattingSpec(DashboardDataType type, DashboardDateAggregationType aggregation)
        {
            var dateSpec = new DateFormattingSpec();
            dateSpec.DateFormat = this.GetDefaultDateAggregationFormat(type, aggregation);

            return dateSpec;
        }

        /// <summary>
        /// Gets the default date aggregation formatting object for the field type and aggregation level
        /// for a standard hierarchy in parameter.
        /// </summary>
        /// <param name="type">The field type.</param>
        /// <param name="aggregation">The aggregation level.</param>
        /// <returns>Returns the default date aggregation formatting object for the field type and aggregation level in parameter.</returns>
        public DateFormattingSpec GetDefaultDateAggregationFormattingSpecForStandardHierarchy(DashboardDataType type, DashboardDateAggregationType aggregation)
        {
            var dateSpec = new DateFormattingSpec();
            // A standard hierarchy shows each level below its parent, so Month, Day, Hour and
            // Minute show only their own part, for example "MMM" gives a short month name with no
            // year. Year, Semester, Quarter and Week still use the configurable defaults.
            switch (aggregation)
            {
                case DashboardDateAggregationType.Month:
                    dateSpec.DateFormat = "MMM";
                    break;
                case DashboardDateAggregationType.Day:
                    dateSpec.DateFormat = "dd";
                    break;
                case DashboardDateAggregationType.Hour:
                    dateSpec.DateFormat = "HH";
                    break;
                case DashboardDateAggregationType.Minute:
                    dateSpec.DateFormat = "mm";
                    break;
                default:
                    // Hour and Minute never reach here, so the Time-specific hour and minute
                    // defaults are not used for standard hierarchies.
                    dateSpec.DateFormat = this.GetDefaultDateAggregationFormat(type, aggregation);
                    break;
            }
            return dateSpec;
        }

        /// <summary>
        /// Interprets the formatting spec object as specific kind of spec object and returns the default formatting typed object.
        /// </summary>
        /// <param name="spec">The spec object.</param>
        /// <returns>Returns the default formatting typed object.</returns>
        public FormattingSpec GetDefaultsForFormattingSpec(FormattingSpec spec)
        {
            var type = DashboardDataType.String;
            if (spec != null)
            {
                if (spec is DateFormattingSpec)
                    type = DashboardDataType.Date;
                else if (spec is NumberFormattingSpec)
                    type = DashboardDataType.Number;
            }

            // A null spec or one of any other kind maps to String, which GetDefaultFormattingSpec
            // turns into null. A DateFormattingSpec always gets the plain Date default, never the
            // DateTime or Time one, because the spec object carries no finer type.
            return GetDefaultFormattingSpec(type);
        }

        /// <summary>
        /// Gets the strings list that contains the different date and date-time formats supported by the field editor dialog depending on the type.
        /// </summary>
        /// <param name="type">The field type.</param>
        /// <returns>Returns a list that contains different date and date-time formats supported by the field editor dialog depending on the type.</returns>
        public virtual CPList GetFieldEditorDefaultDateTimeFormats(DashboardDataType type)
        {
            switch (type)
            {
                case DashboardDataType.Date:
                    return this._dateFormats;
                case DashboardDataType.Time:
                    return this._timeFormats;
                case DashboardDataType.DateTime:
                    return this._dateTimeFormats;
                default:
                    {
                        // The flag passed is always true, so in the shown code this call leaves no
                        // mark for non-date types; callers get null and must check for it.
                        NativeDataLayerUtility.Assert(true, "GetFieldEditorDefaultDateTimeFormats works only with Date kind of field types.");
                        return null;
                    }
            }
        }

        /// <summary>
        /// Gets the strings list that contains the different aggregated date formats supported by the field editor dialog depending on the aggregation level and type.
        /// </summary>
        /// <param name="type">The field type.</param>
        /// <param name="aggregation">The aggregation level.</param>
        /// <returns>Returns a list that contains different aggregated date formats supported by the field editor dialog depending on the aggregation level and type.</returns>
        public virtual CPList GetFieldEditorDefaultAggregatedDateFormats(DashboardDataType type, DashboardDateAggregationType aggregation)
        {
            // A new list is built on each call, unlike the date and time lists, so callers may
            // change the result freely. An aggregation level without a case returns an empty list,
            // not null.
            var aggregatedFormats = new CPList();

            switch (aggregation)
            {
                case DashboardDateAggregationType.Year:
                    aggregatedFormats.Add("yyyy");
                    aggregatedFormats.Add("yy");
                    break;
                case DashboardDateAggregationType.Semester:
                    // "WW" and "QQ" are not standard .NET date specifiers, so these patterns rely
                    // on formatting code that knows them; plain DateTime.ToString would not give a
                    // semester or quarter number.
                    aggregatedFormats.Add("yyyy-WW");
                    aggregatedFormats.Add("yy-WW");
                    aggregatedFormats.Add("WW");
                    break;
                case DashboardDateAggregationType.Quarter:
                    aggregatedFormats.Add("yyyy-QQ");
                    aggregatedFormats.Add("yy-QQ");
                    aggregatedFormats.Add("QQ");
                    break;
                case DashboardDateAggregationType.Month:
                    aggregatedFormats.Add("MMM-yyyy");
                    aggregatedFormats.Add("MMM-yy");
                    aggregatedFormats.Add("MM-yyyy");
                    aggregatedFormats.Add("MM-yy");
                    aggregatedFormats.Add("M-yy");
                    aggregatedFormats.Add("MMM");
                    aggregatedFormats.Add("MM");
                    aggregatedFormats.Add("M");
                    aggregatedFormats.Add("yyyy'年'M'月'");
                    aggregatedFormats.Add("yyyy'年'MM'月'");
                    break;
                case DashboardDateAggregationType.Week:
                // Week and Day share one list because a week value is shown by a date.
                case DashboardDateAggregationType.Day:
                    aggregatedFormats.Add("dd-MMM-yyyy");
                    aggregatedFormats.Add("yyyy-MM-dd");
                    aggregatedFormats.Add("MM/dd/yyyy");
                    aggregatedFormats.Add("MM/dd/yy");
                    aggregatedFormats.Add("dd/MM/yyyy");
                    aggregatedFormats.Add("dd/MM/yy");
                    aggregatedFormats.Add("dd-MMM");
                    aggregatedFormats.Add("MMM-dd");
                    aggregatedFormats.Add("ddd MMM dd");
                    aggregatedFormats.Add("ddd dd");
                    aggregatedFormats.Add("MM-dd");
                    aggregatedFormats.Add("dd-MM");
                    aggregatedFormats.Add("yyyy'年'M'月'd'日'");
                    aggregatedFormats.Add("yyyy'年'MM'月'dd'日'");
                    aggregatedFormats.Add("yyyy'年'M'月'd'日' dddd");
                    break;
                case DashboardDateAggregationType.Hour:
                    if (type == DashboardDataType.Time)
                    {
                        // The literal ":00" shows an hour bucket as a whole hour, for example
                        // 14:00, while plain "HH" shows only 14.
                        aggregatedFormats.Add("HH:00");
                        aggregatedFormats.Add("HH");
                        aggregatedFormats.Add("hh:00 tt");
                        aggregatedFormats.Add("hh tt");
                        aggregatedFormats.Add("tt hh:00");
                        aggregatedFormats.Add("tt hh");
                    }
                    else
                    {
                        aggregatedFormats.Add("dd-MMM-yyyy HH:00");
                        aggregatedFormats.Add("dd-MMM-yy HH:00");
                        aggregatedFormats.Add("dd-MMM HH:00");
                        aggregatedFormats.Add("MM/dd/yyyy HH:00");
                        aggregatedFormats.Add("MM/dd/yy HH:00");
                        aggregatedFormats.Add("MMM-dd HH:00");
                        aggregatedFormats.Add("MMMM-dd HH:00");
                        aggregatedFormats.Add("MMMM dd, yyyy HH:00");
                        aggregatedFormats.Add("dd-MMM-yyyy HH");
                        aggregatedFormats.Add("dd-MMM-yy HH");
                        aggregatedFormats.Add("dd-MMM HH");
                        aggregatedFormats.Add("MM/dd/yyyy HH");
                        aggregatedFormats.Add("MM/dd/yy HH");
                        aggregatedFormats.Add("MMM-dd HH");
                        aggregatedFormats.Add("MMMM-dd HH");
                        aggregatedFormats.Add("MMMM dd, yyyy HH");
                    }
                    break;
                case DashboardDateAggregationType.Minute:
                    if (type == DashboardDataType.Time)
                    {
                        aggregatedFormats.Add("HH:mm");
                        aggregatedFormats.Add("hh:mm tt");
                        aggregatedFormats.Add("tt hh:mm");
                    }
                    else
                    {
                        aggregatedFormats.Add("dd-MMM-yyyy HH:mm");
                        aggregatedFormats.Add("dd-MMM-yy HH:mm");
                        aggregatedFormats.Add("dd-MMM HH:mm");
                        aggregatedFormats.Add("MM/dd/yyyy HH:mm");
                        aggregatedFormats.Add("MM/dd/yy HH:mm");
                        aggregatedFormats.Add("MMM-dd HH:mm");
                        aggregatedFormats.Add("MMMM-dd HH:mm");
                        aggregatedFormats.Add("MMMM dd, yyyy HH:mm");
                    }
                    break;
                default:
                    break;
            }
            return aggregatedFormats;
        }

        /// <summary>
        /// Sets the default format for a specific dashboard data type.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="val">The format.</param>
        public void SetDefaultDateFormat(DashboardDataType dataType, string val)
        {
            // Types other than DateTime, Date and Time are ignored without any error, and null or
            // any string is stored as given with no check that it is a valid format.
            switch (dataType)
            {
                case DashboardDataType.DateTime:
                    this.DefaultDateTimeFormat = val;
                    break;
                case DashboardDataType.Date:
                    this.DefaultDateFormat = val;
                    break;
                case DashboardDataType.Time:
                    this.DefaultTimeFormat = val;
                    break;
            }
        }

        /// <summary>
        /// Sets the default aggregation format for a specific dashboard data type, dashboard date aggregation type type.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="dateAggregation">The dashboard date aggregation type</param>
        /// <param name="val">The format.</param>
        public void SetDefaultDateAggregationFormat(DashboardDataType dataType, DashboardDateAggregationType dateAggregation, string val)
        {
            // As in GetDefaultDateAggregationFormat, Hour and Minute choose the Time-specific
            // setting only for Time fields, so the dataType given when setting must match the one
            // later used when reading, or the value lands in the other property. Levels without a
            // case are ignored.
            switch (dateAggregation)
            {
                case DashboardDateAggregationType.Year:
                    this.DefaultAggregationYearFormat = val;
                    break;
                case DashboardDateAggregationType.Semester:
                    this.DefaultAggregationSemesterFormat = val;
                    break;
                case DashboardDateAggregationType.Quarter:
                    this.DefaultAggregationQuarterFormat = val;
                    break;
                case DashboardDateAggregationType.Month:
                    this.DefaultAggregationMonthFormat = val;
                    break;
                case DashboardDateAggregationType.Week:
                    this.DefaultAggregationWeekFormat = val;
                    break;
                case DashboardDateAggregationType.Day:
                    this.DefaultAggregationDayFormat = val;
                    break;
                case DashboardDateAggregationType.Hour:
                    if (dataType == DashboardDataType.Time)
                        this.DefaultAggregationTimeHourFormat = val;
                    else
                        this.DefaultAggregationHourFormat = val;
                    break;
                case DashboardDateAggregationType.Minute:
                    if (dataType == DashboardDataType.Time)
                        this.DefaultAggregationTimeMinuteFormat = val;
                    else
                        this.DefaultAggregationMinuteFormat = val;
                    break;
            }
        }

        public virtual void Unload()
        {
        }
    }
}
