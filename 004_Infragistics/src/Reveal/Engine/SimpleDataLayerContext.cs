/*
 * Holds the services and provider registries a data layer needs, filled in by Wire rather than the
 * constructor. Wire must run before any provider lookup, since the dictionaries are only assigned
 * there. It stores the supplied services and creates default task, event tracking, file system,
 * dataset, formatting and date services. It then indexes file data providers by content type and
 * finally hands itself to the cloud file service. Provider lookups by id try data providers first
 * and resource providers second.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DataLayer.Engine.EventTracker;
using Reveal.Sdk.Data;
using Infragistics.Reveal.E2Adapter;

namespace Infragistics.Reveal.Engine
{
    public class SimpleDataLayerContext : IDataLayerContext
    {
        /// <summary>
        /// These hold the dictionaries passed to Wire, keyed by provider id. Lookups below go
        /// straight to them.
        /// </summary>
        Dictionary<string, IResourceProvider> _resourceProviders;
        Dictionary<string, IDataProvider> _dataProviders;
        /// <summary>
        /// Maps lower-cased content types to the file data provider that reads them, and is built
        /// by InitSupportedContentTypes.
        /// </summary>
        IDictionary<string, IDataProvider> _contentTypeMapping;

        #region IDataLayerContext Members

        public SimpleDataLayerContext()
        {
        }

        /// <summary>
        /// Optional services default to null and are stored as given. Only the cloud file service
        /// gets a further call, after everything else is set.
        /// </summary>
        public void Wire(IEditorSupportService dataLayerService,
            Dictionary<string, IResourceProvider> resourceProviders,
            Dictionary<string, IDataProvider> dataProviders,
            ICachingService cachingService,
            ISettingsService settings,
            IInMemoryDataService inMemoryDataService,
            ISecurityLayerService securityService,
            IImpersonationService impersonationService,
            ICloudFileService cloudFileService = null,
            IHostNameResolver hostNameResolver = null,
            ITokenStateFactory tokenStateFactory = null,
            IUserSettingsService userSettingsService = null,
            IRestUrlResolver restUrlResolver = null,
            IRVDataModelProvider dataModelProvider = null, IOnPremService onPremService = null, IServiceLocatorFactory serviceManFactory = null)
        {
            DataLayerService = dataLayerService;
            _resourceProviders = resourceProviders;
            _dataProviders = dataProviders;
            Cache = cachingService;
            Settings = settings;
            InMemoryData = inMemoryDataService;
            SecurityLayer = securityService;
            Impersonation = impersonationService;
            CloudFileService = cloudFileService;
            TokenStateFactory = tokenStateFactory;
            UserSettingsService = userSettingsService;
            ServiceLocatorFactory = serviceManFactory;

            TaskExecutor = new TaskExecutionService();

            EventTracker = new SkipEventTrackerService();
            // These services receive the context itself, so they are built after the supplied
            // services above have been assigned.
            FileSystem = new FileSystemService(this);
            Dataset = new DatasetService(this);
            Formatting = new DefaultFormattingService();
            DateTime = new Infragistics.ReportPlus.DataLayer.Engine.DateTimeService();
            HostNameResolver = hostNameResolver;
            RestUrlResolver = restUrlResolver;
            DataModelProvider = dataModelProvider;
            OnPremService = onPremService;
            // Reads _dataProviders, so it must follow the assignment of that field above.
            InitSupportedContentTypes();

            // we could not create the cloud file service during construction because it needs the context.
            // Therefore we will create it here, right after the context is created.
            if (cloudFileService != null)
            {
                cloudFileService.SetContext(this);
            }
        }

        public string ApplicationContextId { get; set; }

        /// <summary>
        /// Rebuilds the index from scratch each time it runs. If two file providers claim the same
        /// content type, whichever is enumerated last wins. For example, one listing "text/CSV" and
        /// another "text/csv" compete for the single key "text/csv".
        /// </summary>
        void InitSupportedContentTypes()
        {
            this._contentTypeMapping = new Dictionary<string, IDataProvider>();
            foreach (IDataProvider provider in _dataProviders.Values)
            {
                if (provider is IFileDataProvider)
                {
                    List<string> contentTypes = (provider as IFileDataProvider).GetSupportedContentTypes();
                    // A provider that returns a null list simply adds no entries.
                    if (contentTypes != null)
                    {
                        foreach (var ct in contentTypes)
                        {
                            this._contentTypeMapping[ct.ToLowerInvariant()] = provider;
                        }
                    }
                }
            }
        }

        public ICachingService Cache { get; internal set; }

        public IFileSystemService FileSystem { get; internal set; }

        public ITaskExecutionService TaskExecutor { get; internal set; }
        public ISecurityLayerService SecurityLayer { get; internal set; }
        public IImpersonationService Impersonation { get; internal set; }
        public IDatasetService Dataset { get; internal set; }
        public IDateTimeService DateTime { get; internal set; }
        public ISettingsService Settings { get; internal set; }
        public IFormattingService Formatting { get; set; }
        public IEventTrackerService EventTracker { get; internal set; }

        public ICloudFileService CloudFileService { get; internal set; }
        public IHostNameResolver HostNameResolver { get; internal set; }

        public IInMemoryDataService InMemoryData { get; internal set; }
        public IWidgetLocalizationService WidgetLocalization { get; internal set; }
        public IRestUrlResolver RestUrlResolver { get; internal set; }
        public IRVDataModelProvider DataModelProvider { get; internal set; }
        /// <summary>
        /// Neither property has a setter or an initializer, so both are always null in this class.
        /// </summary>
        public object PlatformContext { get; }
        public string PlatformInformation { get; }
        public ITokenStateFactory TokenStateFactory { get; internal set; }
        public IOnPremService OnPremService { get; internal set; }
        public bool IsRemoteAgent { get; internal set; }
        public IUserSettingsService UserSettingsService { get; internal set; }
        /// <summary>
        /// Only this class or a subclass can set this, and this class never does, so here it stays
        /// false.
        /// </summary>
        public bool IsSDK { get; protected set; }
        public IServiceLocatorFactory ServiceLocatorFactory { get; internal set; }
        public IEditorSupportService DataLayerService { get; internal set; }

        #endregion

        #region IDataLayerContext Members

        /// <summary>
        /// Data providers take precedence. A resource provider is returned only when no data
        /// provider has that id, and null is returned when neither has it.
        /// </summary>
        public IProviderBase GetProvider(string providerId)
        {
            IProviderBase provider = GetDataProvider(providerId);
            return provider == null ? GetResourceProvider(providerId) : provider;
        }

        public IDataProvider GetDataProvider(string providerId)
        {
            IDataProvider provider = null;
            // An unknown id leaves provider null, so the result is null rather than an exception.
            // A null id makes the dictionary throw.
            _dataProviders.TryGetValue(providerId, out provider);
            return provider;
        }

        public IDataProvider GetDataProviderForContentType(string contentType)
        {
            IDataProvider provider = null;
            // The key is lower-cased to match the keys built in InitSupportedContentTypes, so
            // lookups ignore case. A null contentType throws on ToLowerInvariant.
            this._contentTypeMapping.TryGetValue(contentType.ToLowerInvariant(), out provider);
            return provider;
        }

        /// <summary>
        /// Providers with no metadata provider, or whose metadata comes back null, are dropped. The
        /// list can therefore be shorter than the number of registered providers.
        /// </summary>
        public List<ProviderMetadata> GetDataProvidersMetadata()
        {
            return _dataProviders.Values
                .Select(p =>
                    {
                        return ((IProviderBase)p).GetMetadataProvider()?.GetProviderMetadata(this);
                    }).Where(pm => pm != null).ToList();
        }

        public IResourceProvider GetResourceProvider(string providerId)
        {
            IResourceProvider provider = null;
            _resourceProviders.TryGetValue(providerId, out provider);
            return provider;
        }


        /// <summary>
        /// Applies the same null filtering as GetDataProvidersMetadata, but over the resource
        /// providers.
        /// </summary>
        public List<ProviderMetadata> GetResourceProvidersMetadata()
        {
            return _resourceProviders.Values
                .Select(p =>
                {
                    return ((IProviderBase)p).GetMetadataProvider()?.GetProviderMetadata(this);
                }).Where(pm => pm != null).ToList();
        }
        #endregion
    }
}
