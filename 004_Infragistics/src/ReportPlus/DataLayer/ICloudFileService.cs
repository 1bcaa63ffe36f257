/*
 * Contract for downloading a cloud-hosted file, or reading its metadata, by file id for a request
 * context, with results reported through callbacks. The data layer context is supplied separately
 * through SetContext.
 */
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Providers;

namespace Infragistics.ReportPlus.DataLayer {
    public interface ICloudFileService {
        void DownloadFile(string fileId, IDataLayerRequestContext requestContext, FileDownloadedBlock downloadHandler, CloudErrorBlock errorHandler);
        void GetMetadata(  string fileId, IDataLayerRequestContext requestContext,  CloudFileBlock handler, CloudErrorBlock errorHandler);
        void SetContext(IDataLayerContext context);
        string GetUserId(IDataLayerRequestContext requestContext);
    }
}
