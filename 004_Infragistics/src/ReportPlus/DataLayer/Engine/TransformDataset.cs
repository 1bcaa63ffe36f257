/*
 * Bundles a dataset with the fields it was transposed on and, optionally, provider totals; the
 * two-argument constructor leaves TotalResults null, and only Dataset can be reassigned.
 */
using Infragistics.ReportPlus.DashboardModel;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class TransformDataset
    {
        public IDataset Dataset { get; set; }
        public List<Field> TransposedFields { get; private set; }
        public ProviderTotalResults TotalResults { get; private set; }
        public TransformDataset(IDataset dataset, List<Field> transposedFields)
            : this(dataset, transposedFields, null)
        {
        }

        public TransformDataset(IDataset dataset, List<Field> transposedFields, ProviderTotalResults totalResults)
        {
            Dataset = dataset;
            TransposedFields = transposedFields;
            TotalResults = totalResults;
        }
    }
}
