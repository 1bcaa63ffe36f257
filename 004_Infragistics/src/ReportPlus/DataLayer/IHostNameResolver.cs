/*
 * Maps a host name string to a resolved host name string.
 */
namespace Infragistics.ReportPlus.DataLayer {
    public interface IHostNameResolver {
        string ResolveHostName(string host);
    }
}
