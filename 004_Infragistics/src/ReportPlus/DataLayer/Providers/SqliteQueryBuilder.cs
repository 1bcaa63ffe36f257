/*
 * Generates SQLite-dialect SQL on top of SqlBaseQueryBuilder. The constructor sets a native date
 * formatter and dialect flags, and the overrides handle identifier quoting, collation support and
 * date/time literals. Each date, time or datetime value is first turned into text by the shared
 * dateTimeFormatter, then wrapped in a strftime('%s', ...) call cast to REAL, so SQLite compares
 * numeric epoch seconds rather than strings.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine;


namespace Infragistics.ReportPlus.DataLayer.Providers;

public class SqliteQueryBuilder : SqlBaseQueryBuilder
{
    #region Constructor

    /// <summary>
    /// Convenience overload that passes null summarization and metadata to the full constructor.
    /// </summary>
    public SqliteQueryBuilder(
        string tableName, List<Field> filtersList, IDataLayerContext dataLayerContext,
        IDataLayerRequestContext requestContext)
        : this(tableName, filtersList, dataLayerContext, requestContext, null, null)
    {
    }

    public SqliteQueryBuilder(
        string tableName, List<Field> filtersList, IDataLayerContext dataLayerContext,
        IDataLayerRequestContext requestContext, SummarizationSpec summarization, DatasetMetadata metadata)
        : base(tableName, filtersList, dataLayerContext, requestContext, 
        summarization, metadata)
    {
        // Must be set before any Serialize* override runs, since each of them calls this
        // formatter; nothing else in this class assigns it.
        dateTimeFormatter = new NativeSqliteDateTimeFormatter();
        useAnsiSqlLimit = true;

        // Ignore sorting order and always put NULL values first
#pragma warning disable S1699
        assumeNullsFirstSorting = true;
#pragma warning restore S1699
    }

    #endregion // Constructor

    #region Overrides

    /// <summary>
    /// Returning false means this builder adds no COLLATE clause to SQLite queries.
    /// </summary>
    protected override bool SupportsCollate()
    {
        return false;
    }

    public override string GetSafeIdentifier(string fieldName)
    {
        return NativeDataLayerUtility.GetSafeSqliteIdentifier(fieldName);
    }
    
    /// <summary>
    /// formatAsDateTime chooses between full date-time text and date-only text. Example: with
    /// localTimeZone true the result is cast(strftime('%s', '&lt;formatted&gt;', 'utc') as REAL);
    /// the 'utc' modifier makes SQLite read the text as local time and convert it to UTC before
    /// counting seconds.
    /// </summary>
    protected override string SerializeDateValue(DateTime value, bool formatAsDateTime, bool localTimeZone)
    {
        string normalized = formatAsDateTime
                                ? dateTimeFormatter.FormatDateTime(value)
                                : dateTimeFormatter.FormatDate(value);

        StringBuilder builder = new StringBuilder();
        builder.Append("cast(strftime('%s', '");
        builder.Append(normalized);
        builder.Append("'");
        if (localTimeZone)
            builder.Append(", 'utc'");
        builder.Append(") as REAL)");

        return NativeDataLayerUtility.GetStringFromBuilder(builder);
    }

    /// <summary>
    /// Unlike the date overloads, this never adds a 'utc' modifier, so time-only values are never
    /// shifted between zones.
    /// </summary>
    protected override string SerializeTimeValue(DateTime value)
    {
        string normalized = dateTimeFormatter.FormatTime(value);

        StringBuilder builder = new StringBuilder();
        builder.Append("cast(strftime('%s', '");
        builder.Append(normalized);
        builder.Append("') as REAL)");

        return NativeDataLayerUtility.GetStringFromBuilder(builder);
    }

    protected override string SerializeDateTimeValue(DateTime value, bool localTimeZone)
    {
        string normalized = dateTimeFormatter.FormatDateTime(value);

        StringBuilder builder = new StringBuilder();
        builder.Append("cast(strftime('%s', '");
        builder.Append(normalized);
        builder.Append("'");
        if (localTimeZone)
            builder.Append(", 'utc'");
        builder.Append(") as REAL)");

        return NativeDataLayerUtility.GetStringFromBuilder(builder);
    }

    #endregion // Overrides
}
