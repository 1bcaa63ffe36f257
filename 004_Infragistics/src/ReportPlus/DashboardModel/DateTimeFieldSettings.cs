/*
 * Holds date and time options for a field: the fiscal year start month, local time zone display,
 * and whether a week level is enabled. It adds copy, clone and JSON round-trip support on top of
 * FieldSettings. Two static helpers read and set the week-level flag on a Field, creating settings
 * when the field has none.
 */
namespace Infragistics.ReportPlus.DashboardModel
{
    public class DateTimeFieldSettings : FieldSettings, IDashboardModelObject, IJSONSerializable
    {
        public int DateFiscalYearStartMonth { get; set; }
        public bool DisplayInLocalTimeZone { get; set; }
        public bool WeekLevelEnabled { get; set; }

        public DateTimeFieldSettings()
        {
        }

        public DateTimeFieldSettings(DateTimeFieldSettings other)
            : base(other)
        {
            // Copies the three date options after base(other) has run.
            DateFiscalYearStartMonth = other.DateFiscalYearStartMonth;
            DisplayInLocalTimeZone = other.DisplayInLocalTimeZone;
            WeekLevelEnabled = other.WeekLevelEnabled;
        }

        public DateTimeFieldSettings(System.Collections.Generic.IReadOnlyDictionary<string, object> json)
            : base(json)
        {
            DateFiscalYearStartMonth = Infragistics.ReportPlus.DataLayer.JsonUtility.LoadInt(json, "DateFiscalYearStartMonth");
            DisplayInLocalTimeZone = Infragistics.ReportPlus.DataLayer.JsonUtility.LoadBool(json, "DisplayInLocalTimeZone");
            // A missing WeekLevelEnabled key loads as false.
            WeekLevelEnabled = Infragistics.ReportPlus.DataLayer.JsonUtility.LoadBool(json, "WeekLevelEnabled", false);
        }

        public virtual object Clone()
        {
            return new DateTimeFieldSettings(this);
        }

        public override System.Collections.Generic.Dictionary<string, object> ToJson()
        {
            System.Collections.Generic.Dictionary<string, object> json = new System.Collections.Generic.Dictionary<string, object>();
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveObject(json, "_type", Infragistics.ReportPlus.DataLayer.JsonUtility.GetClassTypeName(this));
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveInt(json, "DateFiscalYearStartMonth", DateFiscalYearStartMonth);
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveBool(json, "DisplayInLocalTimeZone", DisplayInLocalTimeZone);
            Infragistics.ReportPlus.DataLayer.JsonUtility.SaveBool(json, "WeekLevelEnabled", WeekLevelEnabled);
            return json;
        }

        public static bool IsWeekLevelEnabled(Field f)
        {
            // Returns false when Settings is null or another FieldSettings type, because the is
            // check fails for both.
            return f.Settings is DateTimeFieldSettings && ((DateTimeFieldSettings)f.Settings).WeekLevelEnabled;
        }

        // Marks the week level as enabled for a given field, creating date time settings when the field has none.
        public static void SetWeekLevelEnabled(Field f)
        {
            // Settings must be null or a DateTimeFieldSettings; any other FieldSettings type makes
            // this cast throw InvalidCastException.
            DateTimeFieldSettings settings = (DateTimeFieldSettings)f.Settings;

            if (settings == null)
            {
                f.Settings = settings = new DateTimeFieldSettings();
            }

            settings.WeekLevelEnabled = true;
        }
    }
}
