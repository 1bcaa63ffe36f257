/*
 * Holds one column of the JSON editor: its path into the document, a column type code, an optional
 * explicit label and an optional format. Each Set…Format method sets the matching date, date-time
 * or time type and its format together.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor
{
    internal class JSONProjectionInfo
    {
        /// <summary>
        /// The codes are ordered so date, date-time and time form the range 2 to 4 that
        /// ResetColumnType checks.
        /// </summary>
        public const int StringColumnType = 0;
        public const int NumberColumnType = 1;
        public const int DateColumnType = 2;
        public const int DateTimeColumnType = 3;
        public const int TimeColumnType = 4;

        public JSONPathExpression path;
        public int columnType;
        public string label;
        public string format;

        public void SetDateFormat(string dateFormat)
        {
            columnType = DateColumnType;
            format = dateFormat;
        }

        public void SetDateTimeFormat(string dateTimeFormat)
        {
            columnType = DateTimeColumnType;
            format = dateTimeFormat;
        }

        public void SetTimeFormat(string timeFormat)
        {
            columnType = TimeColumnType;
            format = timeFormat;
        }

        public JSONProjectionInfo Clone() => new JSONProjectionInfo() { 
            path = this.path,
            columnType = this.columnType,
            label = this.label,
            format = this.format,
        };
    }
}
