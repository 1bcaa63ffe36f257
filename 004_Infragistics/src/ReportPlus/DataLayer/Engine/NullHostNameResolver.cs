namespace Infragistics.ReportPlus.DataLayer.Engine
{
    /// <summary>
    /// An empty implementation of IHostNameResolver that does nothing.
    /// </summary>
    public class NullHostNameResolver : IHostNameResolver
    {
        /// <summary>
        /// Returns the host unchanged.
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public string ResolveHostName(string host)
        {
            // Returns the host as given, null included, so callers connect to the name they were
            // given.
            return host;
        }
    }
}
