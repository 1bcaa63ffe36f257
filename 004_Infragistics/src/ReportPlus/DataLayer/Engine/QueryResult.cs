using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// Immutable pair of query rows and a flag set when the server row limit cut the data short.
    /// </summary>
    public class QueryResult
    {
        public List<Object> Result
        {
            get;  //the data
            private set;
        }
        public Boolean Truncated
        {
            get;  //if the dataset was bigger than server rows limit allow
            private set;
        }

        public QueryResult(List<Object> result, Boolean truncated)
        {
            Result = result;
            Truncated = truncated;
        }
    }
}
