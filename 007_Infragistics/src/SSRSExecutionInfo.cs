/*
 * Holds the results of report execution calls. SSRSLoadReportResponse pairs an execution id with a
 * list of parsed SSRSReportParameter objects. SSRSSetExecutionParametersResponse keeps exactly
 * that shape, so the LoadReport and SetExecutionParameters parsers fill the same kind of list.
 * SSRSExecutionInfo is a broader set of execution state: flags, dates, page count, parameter and
 * prompt lists, and page settings. Its collections are created empty in the constructor.
 */
using System;

namespace Infragistics
{
    /**************************************************************/
    public class SSRSLoadReportResponse
    {
        /**************************************************************/
        public string ExecutionId { get; set; }

        /**************************************************************/
        public CPList ReportParameters { get; set; }

        /**************************************************************/
        public SSRSLoadReportResponse(string execution_id)
        {
            // The list starts empty rather than null, so the parsers can Add to it directly. A
            // reply with no parameters leaves it empty.
            ReportParameters = new CPList();
            // The id is stored as given; a null id is kept as null.
            ExecutionId = execution_id;
        }
    }

    /**************************************************************/
    public class SSRSSetExecutionParametersResponse : SSRSLoadReportResponse
    {
        /**************************************************************/
        public SSRSSetExecutionParametersResponse(string execution_id)
            : base(execution_id)
        {
        }
    }

    /**************************************************************/
    public class SSRSExecutionInfo
    {
        /**************************************************************/
        public bool HasSnapshot { get; set; }

        /**************************************************************/
        public bool NeedsProcessing { get; set; }

        /**************************************************************/
        public bool AllowQueryExecution { get; set; }

        /**************************************************************/
        public bool CredentialsRequired { get; set; }

        /**************************************************************/
        public bool ParametersRequired { get; set; }

        /**************************************************************/
        public DateTime ExpirationDateTime { get; set; }

        /**************************************************************/
        public DateTime ExecutionDateTime { get; set; }

        /**************************************************************/
        public int NumPages { get; set; }

        /**************************************************************/
        public CPList ArrayOfReportParameter { get; set; }

        /**************************************************************/
        public CPList DataSourcePrompts { get; set; }

        /**************************************************************/
        public bool HasDocumentMap { get; set; }

        /**************************************************************/
        public string ExecutionId { get; set; }

        /**************************************************************/
        public string ReportPath { get; set; }

        /**************************************************************/
        public string HistoryId { get; set; }

        /**************************************************************/
        public CPDictionary ReportPageSettings { get; set; }

        /**************************************************************/
        public int AutoRefreshInterval { get; set; }

        /**************************************************************/
        public SSRSExecutionInfo()
        {
            // All three collections begin empty, not null. Readers can take Count or add entries
            // without a null check, unless a caller replaces a collection through its public
            // setter.
            ArrayOfReportParameter = new CPList();
            DataSourcePrompts = new CPList();
            ReportPageSettings = new CPDictionary();
        }
    }
}
