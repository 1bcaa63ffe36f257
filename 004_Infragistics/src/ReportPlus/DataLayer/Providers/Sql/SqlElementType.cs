/*
 * Lists the kinds of SQL database objects the provider distinguishes.
 */
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.ReportPlus.DataLayer.Providers.Sql
{
    public enum SqlElementType
    {
        Table,
        View,
        Procedure,
        Synonym,
        Function
    }
}
