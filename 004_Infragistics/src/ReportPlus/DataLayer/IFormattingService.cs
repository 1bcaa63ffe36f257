/*
 * Turns numbers, dates, aggregated dates and fiscal periods into display strings. It also supplies
 * default formatting specs for each data type and each date aggregation.
 */
using System;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IFormattingService {
        FormattingSpec GetDefaultFormattingSpec(DashboardDataType type);
        DateFormattingSpec GetDefaultDateAggregationFormattingSpec(DashboardDataType type, DashboardDateAggregationType aggregation);
        /// <summary>
        /// ignoreMkFormatting is passed through to the implementation with the number spec.
        /// </summary>
        string FormatNumber(double value, NumberFormattingSpec formatting, bool ignoreMkFormatting);
        string FormatDate(DateTime value, DashboardDataType type, DateFormattingSpec formatting, bool localTimeZone);
        string FormatAggregatedDate(DateTime value, DashboardDataType type, DashboardDateAggregationType aggregation, DateFormattingSpec formattingSpec);
        /// <summary>
        /// Fiscal periods are passed as plain integers: the year alone, or the year with a semester
        /// or quarter number.
        /// </summary>
        string FormatFiscalYear(int year);
        string FormatFiscalSemester(int year, int semester);
        string FormatFiscalQuarter(int year, int quarter);
    }
}
