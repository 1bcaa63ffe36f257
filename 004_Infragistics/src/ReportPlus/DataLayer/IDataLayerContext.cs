/*
 * Service locator that the data layer operations in this document take as their context argument.
 * It resolves providers by id or content type and exposes shared services: cache, file system,
 * task execution, security, impersonation, datasets, time, settings, formatting and more. It also
 * carries flags describing the host.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer.Api;
using Reveal.Sdk.Data;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.Reveal.E2Adapter;

namespace Infragistics.ReportPlus.DataLayer {
    /// <summary>
    /// Data Layer interface that provides access to the services and state of the Data Layer instance.
    /// </summary>
    public interface IDataLayerContext {
        /// <summary>
        /// These three lookups use the same provider id: resource providers, data providers, and
        /// the IProviderBase base type that IResourceProvider extends.
        /// </summary>
        IResourceProvider GetResourceProvider(string providerId);
        IDataProvider GetDataProvider(string providerId);
        IProviderBase GetProvider(string providerId);
        List<ProviderMetadata> GetDataProvidersMetadata();
        List<ProviderMetadata> GetResourceProvidersMetadata();
        ICachingService Cache { get; }
        IFileSystemService FileSystem { get; }
        ITaskExecutionService TaskExecutor { get; }
        ISecurityLayerService SecurityLayer { get; }
        IImpersonationService Impersonation { get; }
        IDatasetService Dataset { get; }
        /// <summary>
        /// This property is named DateTime, so inside an implementing class the simple name
        /// DateTime binds to it. Code there must write System.DateTime to reach the struct.
        /// </summary>
        IDateTimeService DateTime { get; }
        ISettingsService Settings { get; }
        IFormattingService Formatting { get; }
        IWidgetLocalizationService WidgetLocalization { get; }
        IEventTrackerService EventTracker { get; }
        ICloudFileService CloudFileService { get; }
        IHostNameResolver HostNameResolver { get; }
        /// <summary>
        /// Selects a data provider by content type instead of by provider id.
        /// </summary>
        IDataProvider GetDataProviderForContentType(string contentType);
        IInMemoryDataService InMemoryData { get; }
        /// <summary>
        /// Typed as object, so callers must cast it to the host-specific type they expect.
        /// </summary>
        object PlatformContext { get; }
        string PlatformInformation { get; }
        IUserSettingsService UserSettingsService { get; }
        ITokenStateFactory TokenStateFactory {get;}
        IOnPremService OnPremService { get; }
        bool IsRemoteAgent { get; }
        IRestUrlResolver RestUrlResolver {get;}
        bool IsSDK {get;}
        IEditorSupportService DataLayerService { get;}
        /// <summary>
        /// Gives access to a factory rather than to a service, unlike most members here.
        /// </summary>
        IServiceLocatorFactory ServiceLocatorFactory {get;}
        IRVDataModelProvider DataModelProvider {get;}
    }
}
