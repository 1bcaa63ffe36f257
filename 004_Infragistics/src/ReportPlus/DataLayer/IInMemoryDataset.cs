/*
 * In-memory dataset that can be written to a file path, reporting through callbacks.
 */
namespace Infragistics.ReportPlus.DataLayer {
    public interface IInMemoryDataset: IDataset {
        void SaveInFile(IDataLayerContext context, string path, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler);
    }
}
