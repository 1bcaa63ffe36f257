using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer {
    /// <summary>
    /// Iterator that iterates over dashboard source data. The iterator will return data and metadata as JSON values.
    /// </summary>
    public interface IInMemoryDataIterator {
        /// <summary>
        /// This property returns the schema of the data as a list containing the description of every field.
        /// </summary>
        /// <value>
        /// List<TableSchemaColumn> containing the description of every field in the dataSource.
        /// </value>
        List<TableSchemaColumn> Schema { get; }
        /// <summary>
        /// This property provides access to the current value of the iterator.
        /// </summary>
        /// <value>
        /// A list containing JSON values, one per field in the data source, for the current item.
        /// </value>
        CPList Current { get; }
        /// <summary>
        /// This function should be called to continue the iteration until there is data available.
        /// </summary>
        /// <returns>
        /// false if there is no more data available in the iteration.
        /// </returns>
        bool MoveNext();
    }
}
