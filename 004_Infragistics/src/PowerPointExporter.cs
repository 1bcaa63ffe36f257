/*
 * Exports a dashboard to a PowerPoint file by passing it to a PptxExporter built from an embedded
 * template resource name.
 */
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.PowerPoint;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics {
    public class PowerPointExporter {
        #region public methods
        /// <summary>
        /// Returns false if the exporter's error callback ran, and logs each reported error with
        /// its message and detail. The flag is read right after ExportDashboard returns, so only
        /// errors reported by then count.
        /// </summary>
        public static bool ExportDashboard(RPExportDashboardObject dashboardData, string outputPath) {
            var error = false;
            var exporter = new Infragistics.ReportPlus.DataLayer.PowerPoint.PptxExporter(PptxTemplateResourceFullName);
            exporter.ExportDashboard(dashboardData, outputPath, e => {
                error = true;
                Logger.Error("Error exporting Dashboard. ErrorMessage: " + e.ErrorMessage + " | ErrorDetail: " + e.ErrorDetail);
            });
            return !error;
        }
        #endregion // public methods
        #region private fields


        private static string PptxTemplateResourceFullName = "Infragistics.ReportPlus.DataLayer.Native.PowerPoint.Power+Template_Grid.pptx";
        static readonly ILogger Logger = LoggerFactory.Instance.GetLogger("PowerPointExportTool");
        #endregion // private fields
    }
}
