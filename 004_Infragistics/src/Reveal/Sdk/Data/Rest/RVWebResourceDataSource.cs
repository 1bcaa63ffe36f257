using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DashboardModel;

namespace Reveal.Sdk.Data.Rest
{
    /// <summary>
    /// Represents a <see cref="RVDashboardDataSource"/> for retrieving external files publicly available on SaaS or along with the dashboards on premise.
    /// </summary>
    public class RVWebResourceDataSource : RVDashboardDataSource
    {
        /// <summary>
        /// Initializes instance of RVWebResourceDataSource.
        /// </summary>
        public RVWebResourceDataSource() { }

        /// <summary>
        /// For internal use.
        /// </summary>
        public RVWebResourceDataSource(BaseDataSource modelDataSource) : base(modelDataSource) {
            this.Url = (string)modelDataSource.Properties.GetObjectValue(EngineConstants.UrlPropertyName);
            // A missing flag reads as false.
            this.UseAnonymousAuthentication = modelDataSource.Properties.GetBoolValue(EngineConstants.UseAnonymousAuthentication, false);
        }

        /// <summary>
        /// Represents external file url.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Indicates whether or not to use anonymous authentication.
        /// </summary>
        public bool UseAnonymousAuthentication { get; set; }

        /// <inheritdoc/>
        protected override string ProviderKey =>
            ProviderKeys.WebServiceProviderKey;

        /// <inheritdoc/>
        protected override BaseDataSource ToModelDataSource() {
            var result = base.ToModelDataSource();
            result.Properties.SetObjectValue(EngineConstants.UrlPropertyName, this.Url);
            // Written as a bool so the reading constructor's GetBoolValue finds it.
            result.Properties.SetBoolValue(EngineConstants.UseAnonymousAuthentication, this.UseAnonymousAuthentication);

            return result;
        }
    }
}
