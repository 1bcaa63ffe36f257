/*
 * Collects field values in memory in the order AddValue receives them, and Finished records
 * whether more rows remained. Values returns the live list, not a copy, and IsTruncated stays
 * false until Finished(true) is called.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.Db;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class InMemoryFieldDataLoader : IFieldDataLoader
    {
        private List<object> list;
        private bool truncated;

        public InMemoryFieldDataLoader()
        {
            list = new List<object>();
        }

        public void AddValue(object value)
        {
            list.Add(value);
        }

        public void Finished(bool moreRows)
        {
            truncated = moreRows;
        }

        public List<object> Values { get { return list; } }

        public bool IsTruncated { get { return truncated; } }
    }
}
