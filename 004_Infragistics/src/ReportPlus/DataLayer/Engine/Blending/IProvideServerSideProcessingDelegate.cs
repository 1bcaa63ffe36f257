namespace Infragistics.ReportPlus.DataLayer.Engine.Blending
{
    using Infragistics.ReportPlus.DataLayer.Api;

    /// <summary>
    /// Contract for providers that can process blending operations on the server side.
    /// </summary>
    public interface IProvideServerSideProcessingDelegate
    {
        /// <summary>
        /// Creates the server side processing delegate.
        /// </summary>
        /// <param name="dataLayerContext">The data layer context.</param>
        /// <returns>Server side processing delegate</returns>
        IServerSideProcessingDelegate CreateServerSideProcessingDelegate(IDataLayerContext dataLayerContext);
    }
}
