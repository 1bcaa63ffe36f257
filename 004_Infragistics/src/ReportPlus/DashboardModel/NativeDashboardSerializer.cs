/*
 * Serializes a dashboard to compressed JSON bytes on a Task.Run task and reports the outcome only
 * through the success and error callbacks.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using System;
using System.IO.Compression;
using System.Threading.Tasks;

namespace Infragistics.ReportPlus.DashboardModel
{
    public class NativeDashboardSerializer
    {
        public static void SerializeCompressedJsonDashboardBytes(DashboardModel dashboard, DataLayerObjectSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // Returns at once; the callbacks run later on a thread-pool thread, so callers cannot
            // rely on either one having run when this method returns.
            Task.Run(() =>
            {
                try
                {
                    byte[] bytes = DashboardSerializationHelper.SerializeCompressedJsonDashboardBytes(dashboard);
                    handler(bytes);
                }
                catch (Exception e)
                {
                    // Exceptions thrown by the handler itself are also caught here, so
                    // errorHandler can run after handler has already been called.
                    errorHandler(ReportPlusError.CreateError(e));
                }
            });
        }
    }
}
