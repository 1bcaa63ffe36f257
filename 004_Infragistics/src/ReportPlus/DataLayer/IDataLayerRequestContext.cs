/*
 * Per-request caller identity: a user context and an application context id.
 */
namespace Infragistics.ReportPlus.DataLayer {
    public interface IDataLayerRequestContext {
        IDataLayerUserContext UserContext { get; }
        string ApplicationContextId { get; }
    }
}
