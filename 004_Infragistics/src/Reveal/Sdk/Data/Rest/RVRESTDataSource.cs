using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using Infragistics.ReportPlus.DashboardModel;
using System.Collections.Generic;
using Infragistics;


namespace Reveal.Sdk.Data.Rest
{
    /// <summary>
    /// Represents a <see cref="RVDashboardDataSource"/> for working with REST service.
    /// </summary>
    public class RVRESTDataSource : RVDashboardDataSource
    {
        /// <summary>
        /// Initializes instance of RVRESTDataSource.
        /// </summary>
        public RVRESTDataSource() {}

        /// <summary>
        /// For internal use.
        /// </summary>
        public RVRESTDataSource(BaseDataSource modelDataSource) : base(modelDataSource)
        {
            this.Url = (string)modelDataSource.Properties.GetObjectValue(EngineConstants.UrlPropertyName);
            this.Method = (string)modelDataSource.Properties.GetObjectValue(EngineConstants.MethodPropertyName);
            this.ContentType = (string)modelDataSource.Properties.GetObjectValue(EngineConstants.ContentTypePropertyName);
            this.Body = (string)modelDataSource.Properties.GetObjectValue(EngineConstants.BodyPropertyName);
            // Headers may be stored either as a native list or as a CPList, depending on how the
            // model was loaded, so the CPList form is converted first.
            object headersObj = modelDataSource.Properties.GetObjectValue(EngineConstants.HeadersPropertyName);
            if (headersObj is CPList headersCpList) {
                headersObj = DataLayerUtility.ConvertNativeStringListFromCPList(headersCpList);
            }
            // The cast needs the converted list; a stored value of any other non-null type would
            // fail here, while a missing value leaves Headers null.
            this.Headers = (List<string>)headersObj;

            // Absent flags default to false, so older models without these properties load as
            // authenticated, non-preemptive requests.
            this.UseAnonymousAuthentication = modelDataSource.Properties.GetBoolValue(EngineConstants.UseAnonymousAuthentication, false);
            this.UsePreemptiveAuthentication = modelDataSource.Properties.GetBoolValue(EngineConstants.UsePreemptiveAuthentication, false);
        }

        /// <inheritdoc/>
        protected override string ProviderKey =>
            ProviderKeys.RESTProviderKey;

        /// <summary>
        /// Represents url of REST service.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Indicates whether or not use anonymous authentication.
        /// </summary>
        public bool UseAnonymousAuthentication { get; set; }

        /// <summary>
        /// Indicates whether or not use preemptive authentication.
        /// </summary>
        public bool UsePreemptiveAuthentication { get; set; }

        /// <summary>
        /// HTTP method name.
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// A string indicating content type used.
        /// </summary>
        public string ContentType { get; set; }

        /// <summary>
        /// The body passed in HTTP request.
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// List of headers.
        /// </summary>
        public List<string> Headers { get; set; }

        /// <inheritdoc/>
        protected override BaseDataSource ToModelDataSource()
        {
            var result = base.ToModelDataSource();
            // The provider is set explicitly on the model so the stored source always maps back to
            // the REST factory.
            result.Provider = ProviderKeys.RESTProviderKey;
            result.Properties.SetObjectValue(EngineConstants.UrlPropertyName, this.Url);
            result.Properties.SetObjectValue(EngineConstants.UseAnonymousAuthentication, this.UseAnonymousAuthentication);
            result.Properties.SetObjectValue(EngineConstants.UsePreemptiveAuthentication, this.UsePreemptiveAuthentication);
            result.Properties.SetObjectValue(EngineConstants.MethodPropertyName, this.Method);
            result.Properties.SetObjectValue(EngineConstants.ContentTypePropertyName, this.ContentType);
            result.Properties.SetObjectValue(EngineConstants.BodyPropertyName, this.Body);
            // Headers are written as the native list; the reading constructor accepts this form as
            // well as CPList.
            result.Properties.SetObjectValue(EngineConstants.HeadersPropertyName, this.Headers);
            return result;
        }
    }
}
