/*
 * Acts as the service hub of the data layer. The constructor sets default file system, task,
 * security, impersonation, dataset, date, settings, formatting, host-name and event-tracker
 * services, then registers the built-in data and resource providers. The host can replace or
 * supply other services afterwards through setters. Providers live in dictionaries keyed by
 * provider key or by lower-cased content type, and lookups return null on a miss. Registering a
 * provider can also put a data-source factory into RVDataSourceFactory.creators, which is reached
 * through the type rather than through this instance.
 */
using Infragistics.Reveal.E2Adapter;
using System.Linq;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.EventTracker;
using Infragistics.ReportPlus.DataLayer.Providers.Asset;
using Infragistics.ReportPlus.DataLayer.Providers.Composite;
using Infragistics.ReportPlus.DataLayer.Providers.Csv;
using Infragistics.ReportPlus.DataLayer.Providers.InMemory;
using Infragistics.ReportPlus.DataLayer.Providers.JSON;
using Infragistics.ReportPlus.DataLayer.Providers.Local;
using Infragistics.ReportPlus.DataLayer.Providers.RestApi;
using Infragistics.ReportPlus.DataLayer.Providers.WebResource;
using Reveal.Sdk.Data;
using Reveal.Sdk.Data.Csv;
using Reveal.Sdk.Data.Json;
using Reveal.Sdk.Data.Rest;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class DataLayerContext : IDataLayerContext
    {
        /// <summary>
        /// Keyed by ProviderKey; registering another provider with the same key replaces the
        /// earlier entry.
        /// </summary>
        protected IDictionary<string, IDataProvider> DataProviders { get; set; }
        /// <summary>
        /// Maps a lower-cased content type to the file data provider that declared it; only
        /// RegisterProvider fills it.
        /// </summary>
        protected IDictionary<string, IDataProvider> ContentTypeMapping { get; set; }
        protected IDictionary<string, IResourceProvider> ResourceProviders { get; set; }
        /// <summary>
        /// Services without a default in the constructor (caching, widget localization, cloud
        /// files, in-memory data, user settings, REST URL resolver) stay null until a setter
        /// assigns them.
        /// </summary>
        protected IFileSystemService fileSystemService;
        protected ITaskExecutionService taskExecutor;
        protected ICachingService cachingService;
        protected ISecurityLayerService securityLayerService;
        protected IImpersonationService impersonationService;
        protected IDatasetService datasetService;
        protected IDateTimeService dateTimeService;
        protected ISettingsService settingsService;
        protected IFormattingService formattingService;
        protected IWidgetLocalizationService widgetLocalization;
        protected IEventTrackerService eventTrackerService;
        protected IHostNameResolver hostnameResolver;
        protected IInMemoryDataService inMemoryData;
        protected ICloudFileService cloudFileService;
        protected object platformContext;
        protected string platformInformation;
        protected IUserSettingsService userSettingsService;
        /// <summary>
        /// Fixed at construction; no setter exists.
        /// </summary>
        private readonly bool isSDK;
        protected IEditorSupportService dataLayerService;
        protected IRestUrlResolver restUrlResolver;

        public DataLayerContext(bool isSDK, IEditorSupportService editorSupportService)
        {
            this.isSDK = isSDK;
            ResourceProviders = new Dictionary<string, IResourceProvider>();
            ContentTypeMapping = new Dictionary<string, IDataProvider>();
            DataProviders = new Dictionary<string, IDataProvider>();
            // FileSystemService and DatasetService are handed this context while the constructor
            // is still running, so fields assigned below them are not yet set at that moment.
            taskExecutor = new TaskExecutionService();
            fileSystemService = new FileSystemService(this);
            securityLayerService = new InMemorySecurityLayerService();
            impersonationService = new ImpersonationService();
            datasetService = new DatasetService(this);
            dateTimeService = new DateTimeService();
            settingsService = new SettingsService();
            formattingService = new DefaultFormattingService();
            hostnameResolver = new NullHostNameResolver();
            eventTrackerService = new SkipEventTrackerService();
            dataLayerService = editorSupportService;

            // Asset and composite providers get no data-source factory, so nothing is added to
            // RVDataSourceFactory.creators for their keys.
            RegisterProvider(new AssetProvider(), null);
            RegisterProvider(new CompositeDataProvider(), null);
            // Settings reads settingsService, which is assigned above; registering this provider
            // before that assignment would pass it null.
            RegisterProvider(new LocalDirectoryResourceProvider(Settings), new RVLocalFileDataSourceFactory());
            RegisterProvider(new InMemoryDataProvider(), new RVInMemoryDataSourceFactory());
            RegisterProvider(new CsvDataProvider(), new RVCsvDataSourceFactory());
            RegisterProvider(new JSONProvider(), new RVJsonDataSourceFactory());
            RegisterProvider(new WebResourceProvider(), new RVWebResourceDataSourceFactory());
            RegisterProvider(new RestApiProvider(), new RVRESTDataSourceFactory());
        }

        /// <summary>
        /// Cache returns null until this has been called.
        /// </summary>
        public void SetCachingService(ICachingService cachingService)
        {
            this.cachingService = cachingService;
        }

        public ICachingService Cache => cachingService;

        public IFileSystemService FileSystem => fileSystemService;

        public void SetFileSystemService(IFileSystemService fsService)
        {
            fileSystemService = fsService;
        }

        public ITaskExecutionService TaskExecutor => taskExecutor;

        public ISecurityLayerService SecurityLayer
        {
            get => securityLayerService;
            set => securityLayerService = value;
        }

        public IImpersonationService Impersonation => impersonationService;

        public IDatasetService Dataset => datasetService;

        public IDateTimeService DateTime { 
            get => dateTimeService;
            set => dateTimeService = value;
        }

        public ISettingsService Settings => settingsService;

        public IFormattingService Formatting 
        {
            get => formattingService;
            set => formattingService = value;
        }
        public IWidgetLocalizationService WidgetLocalization 
        {
            get => widgetLocalization;
            set => widgetLocalization = value;
        }
        public IEventTrackerService EventTracker 
        {
            get => eventTrackerService;
            set => eventTrackerService = value;
        }

        public ICloudFileService CloudFileService 
        {
            get => cloudFileService;
            set => cloudFileService = value;
        }
        public IHostNameResolver HostNameResolver 
        {
            get => hostnameResolver;
            set => hostnameResolver = value;
        }
        /// <summary>
        /// This context never supplies an on-prem service or a token state factory, and it never
        /// reports itself as a remote agent.
        /// </summary>
        public IOnPremService OnPremService => null;

        public bool IsRemoteAgent => false;

        public IInMemoryDataService InMemoryData 
        {
            get => inMemoryData;
            set => inMemoryData = value;
        }

        public object PlatformContext 
        {
            get => platformContext;
            set => platformContext = value;
        }
        
        public string PlatformInformation
        {
            get => platformInformation;
            set => platformInformation = value;
        }

        public ITokenStateFactory TokenStateFactory => null;

        public IRestUrlResolver RestUrlResolver { 
            get => restUrlResolver;
            set => restUrlResolver = value;
        }

        /// <summary>
        /// Auto-properties with no default; both stay null until the host assigns them.
        /// </summary>
        public IRVDataModelProvider DataModelProvider { get; set; }
        public IUserSettingsService UserSettingsService { 
            get => userSettingsService;
            set => userSettingsService = value;
        }

        public bool IsSDK { get => isSDK; }

        public IEditorSupportService DataLayerService => dataLayerService;

        public IServiceLocatorFactory ServiceLocatorFactory { get; set; }

        /// <summary>
        /// On a miss TryGetValue leaves the out variable null, so an unknown key returns null; with
        /// the default Dictionary a null key throws ArgumentNullException.
        /// </summary>
        public virtual IDataProvider GetDataProvider(string providerId)
        {
            lock (DataProviders)
            {
                IDataProvider dataProvider = null;
                DataProviders.TryGetValue(providerId, out dataProvider);
                return dataProvider;
            }
        }

        public virtual IResourceProvider GetResourceProvider(string providerId)
        {
            lock (ResourceProviders)
            {
                IResourceProvider resourceProvider = null;
                ResourceProviders.TryGetValue(providerId, out resourceProvider);
                return resourceProvider;
            }
        }

        /// <summary>
        /// The data-provider dictionary is searched first. If a provider implementing both
        /// interfaces is stored under the same key in both dictionaries, the data-provider entry is
        /// the one returned.
        /// </summary>
        public virtual IProviderBase GetProvider(string providerId)
        {
            IProviderBase resourceProvider = GetDataProvider(providerId);
            return resourceProvider ?? GetResourceProvider(providerId);
        }

        /// <summary>
        /// The IDataProvider and IResourceProvider checks are independent, so a provider that
        /// implements both is stored in both dictionaries under its ProviderKey.
        /// </summary>
        public void RegisterProvider(IProviderBase provider, IRVDataSourceFactory dataSourceFactory)
        {
            if (provider is IDataProvider)
            {
                lock (DataProviders)
                {
                    var dataProvider = (IDataProvider)provider;
                    DataProviders[provider.ProviderKey] = dataProvider;
                    if (provider is IFileDataProvider)
                    {
                        var contentTypes = ((IFileDataProvider)provider).GetSupportedContentTypes();
                        if (contentTypes != null)
                        {
                            foreach (var contentType in contentTypes)
                            {
                                // Content types are lower-cased here and in
                                // GetDataProviderForContentType, so "Text/CSV" and "text/csv"
                                // resolve to the same provider; a later provider that claims the
                                // same type replaces the mapping.
                                ContentTypeMapping[contentType.ToLowerInvariant()] = dataProvider;
                            }
                        }
                    }
                }
            }
            if (provider is IResourceProvider)
            {
                lock (ResourceProviders)
                {
                    ResourceProviders[provider.ProviderKey] = (IResourceProvider)provider;
                }
            }
            if (dataSourceFactory != null) 
            {
                // The factory is stored under the provider's key and replaces any factory already
                // registered for that key.
                RVDataSourceFactory.creators[provider.ProviderKey] = dataSourceFactory;
            }
        }

        /// <summary>
        /// Providers whose GetMetadataProvider returns null, or whose metadata comes back null, are
        /// left out. ToList runs inside the lock, so enumeration finishes before another
        /// registration can change the dictionary.
        /// </summary>
        public virtual List<ProviderMetadata> GetDataProvidersMetadata()
        {
            lock (DataProviders)
            {
                return DataProviders.Values
                    .Select(p => p.GetMetadataProvider()?.GetProviderMetadata(this))
                    .Where(pm => pm != null).ToList();
            }
        }

        public virtual List<ProviderMetadata> GetResourceProvidersMetadata()
        {
            lock (ResourceProviders)
            {
                return ResourceProviders.Values
                    .Select(p => p.GetMetadataProvider()?.GetProviderMetadata(this))
                    .Where(pm => pm != null).ToList();
            }
        }

        /// <summary>
        /// A null contentType throws from ToLowerInvariant; an unmapped type returns null.
        /// </summary>
        public virtual IDataProvider GetDataProviderForContentType(string contentType)
        {
            lock (ContentTypeMapping)
            {
                IDataProvider dataProvider = null;
                ContentTypeMapping.TryGetValue(contentType.ToLowerInvariant(), out dataProvider);
                return dataProvider;
            }
        }
    }
}
