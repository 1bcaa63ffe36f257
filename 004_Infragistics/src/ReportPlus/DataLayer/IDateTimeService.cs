/*
 * Supplies the current UTC time and UTC date through an interface rather than static clock calls.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IDateTimeService {
        DateTime UtcNow { get; }
        DateTime UtcToday { get; } // UTC Today ('09-04-2015 00:00:00.000 UTC')
    }
}
