/*
 * Forwards every IDataLayerContext member to another context held in Wrapped, so a subclass can
 * change selected services or provider lookups by overriding them while everything else behaves
 * like the wrapped context.
 */
using System;
using System.Collections.Generic;
using Reveal.Sdk;
using Reveal.Sdk.Data;
using Infragistics.Reveal.Core;
using Infragistics.Reveal.E2Adapter;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.Reveal.Engine;

namespace Infragistics.Reveal.Engine
{
    /// <summary>
    /// Each member reads Wrapped at call time and caches nothing, so replacing Wrapped redirects
    /// all later calls.
    /// </summary>
    public class DataLayerContextProxy : IDataLayerContext
    {
        /// <summary>
        /// Must be set before any member is used; while it is null, every property and method here
        /// throws a NullReferenceException.
        /// </summary>
        public IDataLayerContext Wrapped { get; set; }

        #region IDataLayerContext Members

        /// <summary>
        /// The service properties are virtual so a subclass can replace one service, for example
        /// Cache, and keep the rest delegated.
        /// </summary>
        public virtual ICachingService Cache => Wrapped.Cache;
        public virtual IFileSystemService FileSystem => Wrapped.FileSystem;
        public virtual ITaskExecutionService TaskExecutor => Wrapped.TaskExecutor;
        public virtual ISecurityLayerService SecurityLayer => Wrapped.SecurityLayer;
        public virtual IImpersonationService Impersonation => Wrapped.Impersonation;
        public virtual IDatasetService Dataset => Wrapped.Dataset;
        public virtual IDateTimeService DateTime => Wrapped.DateTime;
        public virtual ISettingsService Settings => Wrapped.Settings;
        public virtual IFormattingService Formatting => Wrapped.Formatting;
        public virtual IWidgetLocalizationService WidgetLocalization => Wrapped.WidgetLocalization;
        public virtual IEventTrackerService EventTracker => Wrapped.EventTracker;
        public virtual ICloudFileService CloudFileService => Wrapped.CloudFileService;
        public virtual IHostNameResolver HostNameResolver => Wrapped.HostNameResolver;
        public virtual IInMemoryDataService InMemoryData => Wrapped.InMemoryData;
        public virtual object PlatformContext => Wrapped.PlatformContext;
        public virtual string PlatformInformation => Wrapped.PlatformInformation;
        public virtual IUserSettingsService UserSettingsService => Wrapped.UserSettingsService;
        public virtual ITokenStateFactory TokenStateFactory => Wrapped.TokenStateFactory;
        public virtual IOnPremService OnPremService => Wrapped.OnPremService;
        public virtual bool IsRemoteAgent => Wrapped.IsRemoteAgent;
        public virtual IRestUrlResolver RestUrlResolver => Wrapped.RestUrlResolver;

        /// <summary>
        /// IsSDK and the three properties after it are not virtual, so a subclass cannot override
        /// them and they always return the wrapped context's values.
        /// </summary>
        public bool IsSDK => Wrapped.IsSDK;

        public IServiceLocatorFactory ServiceLocatorFactory => Wrapped.ServiceLocatorFactory;

        public IEditorSupportService DataLayerService => Wrapped.DataLayerService;

        public IRVDataModelProvider DataModelProvider => Wrapped.DataModelProvider;

        /// <summary>
        /// The provider lookups are virtual and pass the id or content type through unchanged; what
        /// happens for an unknown id is decided by the wrapped context.
        /// </summary>
        public virtual IDataProvider GetDataProvider(string providerId)
        {
            return Wrapped.GetDataProvider(providerId);
        }

        public virtual IDataProvider GetDataProviderForContentType(string contentType)
        {
            return Wrapped.GetDataProviderForContentType(contentType);
        }

        /// <summary>
        /// Returns the list the wrapped context returns; no copy is made here.
        /// </summary>
        public virtual List<ProviderMetadata> GetDataProvidersMetadata()
        {
            return Wrapped.GetDataProvidersMetadata();
        }

        public virtual IProviderBase GetProvider(string providerId)
        {
            return Wrapped.GetProvider(providerId);
        }

        public virtual IResourceProvider GetResourceProvider(string providerId)
        {
            return Wrapped.GetResourceProvider(providerId);
        }

        public virtual List<ProviderMetadata> GetResourceProvidersMetadata()
        {
            return Wrapped.GetResourceProvidersMetadata();
        }

        #endregion
        }
    }
