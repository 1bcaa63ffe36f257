/*
 * Forward cursor over dataset rows with typed reads of the current row; MoveNext returns an int
 * and takes an error block.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IDatasetIterator {
        int MoveNext(DataLayerErrorBlock errorHandler);
        double GetNumberValue(int i);
        Object GetObjectValue(int field);
        DateTime? GetDateTimeValue(int field);
    }
}
