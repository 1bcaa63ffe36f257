/*
 * Supplies the current UTC instant from DateTime.UtcNow and the current UTC day from
 * NativeDateUtility.UtcToday.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Engine {
    public class DateTimeService : IDateTimeService {

        public DateTime UtcNow {
            get {
                return DateTime.UtcNow;
            }
        }

        public DateTime UtcToday {
            get {
                return NativeDateUtility.UtcToday();
            }
        }
    }
}
