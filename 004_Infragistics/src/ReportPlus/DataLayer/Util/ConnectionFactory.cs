/*
 * Declares how connections are created, checked and closed; connections are untyped objects, so
 * each implementation decides their concrete type.
 */
namespace Infragistics.ReportPlus.DataLayer.Util
{
    public interface ConnectionFactory
    {
        object CreateConnection(IDataLayerContext context, DashboardModel.BaseDataSource dataSource, AuthenticationInfo authInfo, DataLayerErrorBlock errorHandler);
        bool IsConnectionAlive(object connection);
        void CloseConnection(object connection);
    }
}
