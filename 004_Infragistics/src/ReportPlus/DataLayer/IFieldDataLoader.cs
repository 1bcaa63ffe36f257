/*
 * Receives one field's values one at a time, then Finished with whether more rows exist.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IFieldDataLoader {
        void AddValue(Object value);
        void Finished(bool moreRows);
    }
}
