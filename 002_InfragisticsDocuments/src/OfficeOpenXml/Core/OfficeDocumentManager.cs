/*
 * Reads and writes an Open Packaging Conventions zip package whose parts are handled by registered
 * part manager prototypes. Loading starts from the package-level relationships and walks them
 * depth first: each internal target is matched to a prototype by content type or relationship
 * type, loaded once, and its result stored by part path so other parts can resolve relationships
 * to it. Saving runs the derived SaveCore and then writes optional extensibility parts. CreatePart
 * relates a new part to the current active part, makes it active while its manager writes it, and
 * then restores the previous one. The active part, the parent part stack and the stack of
 * relationship counters are shared state that these nested asynchronous steps push and pop in
 * matching order.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    /// <summary>
    /// Represents a manager of the content of an office document package.
    /// </summary>
    internal abstract class OfficeDocumentManager : IDisposable
    {
        /// <summary>
        /// The URI identifying the relationship type for a reference to an
        /// external location, using the Transitional conformance class.
        /// </summary>
        /// <remarks>
        /// http://msdn.microsoft.com/en-us/library/aa338205(office.12).aspx
        /// </remarks>
        private const string HyperlinkRelationshipTypeValueTransitional =
            @"http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink";

        /// <summary>
        /// The URI identifying the relationship type for a reference to an
        /// external location, using the Strict conformance class.
        /// </summary>
        /// <remarks>
        /// http://msdn.microsoft.com/en-us/library/aa338205(office.12).aspx
        /// </remarks>
        private const string HyperlinkRelationshipTypeValueStrict =
            @"http://purl.oclc.org/ooxml/officeDocument/relationships/hyperlink";

        /// <summary>
        /// The standard prefix for an ID of a relationship.
        /// </summary>
        public const string RelationshipIdPrefix = "rId";

        /// <summary>
        /// The part whose relationships are read and written; null means the package root, so
        /// relationships are created on and looked up from the package itself.
        /// </summary>
        private IPackagePart _activePart;
        /// <summary>
        /// Conformance class given by the caller; when null, Initialize fills it from
        /// GetConformance, and the Conformance property reads transitional until then.
        /// </summary>
        private ST_ConformanceClass? _conformance;
        private readonly bool _isLoading;
        /// <summary>
        /// Paths already visited by LoadPart; adding a path that is present stops a part from being
        /// loaded twice when several relationships target it. Uses the default case-sensitive
        /// comparer, unlike _partDataByPath.
        /// </summary>
        private readonly HashSet<string> _loadedPartPaths;
        /// <summary>
        /// Chain of parts above the one being loaded or created; each step pushes before descending
        /// and pops in its matching finally step.
        /// </summary>
        private Stack<IPackagePart> _parentPartStack;
        /// <summary>
        /// Maps a part path, compared case-insensitively, to the object its manager returned on
        /// load or the context passed to CreatePart; GetPartData resolves relationship targets
        /// through this map.
        /// </summary>
        private readonly Dictionary<string, object> _partDataByPath;
        /// <summary>
        /// One counter per part being written; the top counter numbers relationship ids for the
        /// active part, and the bottom one, pushed in the constructor, serves the package root.
        /// </summary>
        private readonly Stack<PartRelationshipCounter> _partRelationshipCounters;
        /// <summary>
        /// Each namespace definition is stored under both its strict and transitional URI, so
        /// either form finds it.
        /// </summary>
        private readonly Dictionary<string, XmlNamespaceDefinitionBase> _registeredNamespacesByNamespaceUri;
        /// <summary>
        /// Prototype chosen for a part by its content type when loading or when creating by content
        /// type.
        /// </summary>
        private readonly Dictionary<string, PartManagerBase> _registeredPartManagerPrototypesByContentType;
        /// <summary>
        /// Keyed by the relationship type the prototype reported for the conformance class in
        /// effect when it was registered.
        /// </summary>
        private readonly Dictionary<string, PartManagerBase> _registeredPartManagerPrototypesByRelationshipType;
        /// <summary>
        /// Most recently registered theme prototype; LoadCore uses it to load a default theme part
        /// that no relationship reached.
        /// </summary>
        private ThemePartManager _themePartManagerPrototype;
        private IPackage _zipPackage;
        /// <summary>
        /// Stream the package was opened on, kept for GetLocalPath.
        /// </summary>
        private readonly Stream _zipPackageStream;

        /// <summary>
        /// When either round-trip value is non-null, Save writes the matching extensibility part
        /// after SaveCore finishes.
        /// </summary>
        internal RoundTripControlData Office2007Extensibility;
        internal RoundTripControlData Office2010Extensibility;
        /// <summary>
        /// Completed work item that Load and Save chain onto; both constructor branches set it to a
        /// finished null result.
        /// </summary>
        internal readonly WorkItem InitializationWorkItem;

        #region ResolveStrictNamespaceUri swtich members

        /// <summary>
        /// One-entry cache for ResolveStrictNamespaceUri: the last non-empty input with its
        /// resolved URI, plus a separate slot for the result of a null or empty input.
        /// </summary>
        private string _lastStrictNamespaceUri;
        private string _lastResolveStrictNamespaceUri;
        private string _lastResolveStrictNamespaceUri_Empty;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// With a factory and a stream, the package is opened for reading when isLoading is true
        /// and created fresh otherwise; with either missing, _zipPackage stays null.
        /// </summary>
        protected OfficeDocumentManager(IPackageFactory packageFactory, Stream stream,
            bool isLoading, ST_ConformanceClass? conformance)
        {
            this._loadedPartPaths = new HashSet<string>();
            this._parentPartStack = new Stack<IPackagePart>();
            this._partDataByPath = new Dictionary<string, object>(Infragistics.Documents.Core.StringUtilities.StringComparerInvariantCultureIgnoreCase);
            this._partRelationshipCounters = new Stack<PartRelationshipCounter>();
            // The base counter numbers relationships created while no part is active, that is, on
            // the package root.
            this._partRelationshipCounters.Push(new PartRelationshipCounter());
            this._registeredNamespacesByNamespaceUri = new Dictionary<string, XmlNamespaceDefinitionBase>();
            this._registeredPartManagerPrototypesByContentType = new Dictionary<string, PartManagerBase>();
            this._registeredPartManagerPrototypesByRelationshipType = new Dictionary<string, PartManagerBase>();

            this._conformance = conformance;
            this._isLoading = isLoading;
            this._zipPackageStream = stream;

            if (packageFactory != null && this._zipPackageStream != null)
            {
                this._zipPackage = packageFactory.Open(
                    this._zipPackageStream, _isLoading ? FileMode.Open : FileMode.Create);
                this.InitializationWorkItem = WorkItem.FromResult<object>(null);
            }
            else
            {
                this.InitializationWorkItem = WorkItem.FromResult<object>(null);
            }
        }

        /// <summary>
        /// Runs only when Dispose was not called; passes false to mark finalization, and the base
        /// Dispose releases the package either way.
        /// </summary>
        ~OfficeDocumentManager()
        {
            this.Dispose(false);
        }

        #endregion // Constructor and Destructor

        #region IDisposable Members

        /// <summary>
        /// Suppresses finalization before releasing the package so the finalizer does not run
        /// Dispose a second time.
        /// </summary>
        void IDisposable.Dispose()
        {
            GC.SuppressFinalize(this);
            this.Dispose(true);
        }

        #endregion // IDisposable Members

        #region Public Methods

        /// <summary>
        /// Uses the relationship type the target manager reports for the current conformance class.
        /// </summary>
        public string CreateInternalRelationship(Uri targetUri, PartManagerBase targetPartManager)
        {
            return CreateInternalRelationship(targetUri, targetPartManager.GetRelationshipType(this.Conformance));
        }

        public string CreateInternalRelationship(Uri targetUri, string relationshipType)
        {
            return this.CreateRelationship(targetUri, relationshipType, RelationshipTargetMode.Internal);
        }

        public string CreateExternalRelationship(Uri targetUri, string relationshipType)
        {
            return this.CreateRelationship(targetUri, relationshipType, RelationshipTargetMode.External);
        }

        /// <summary>
        /// When the address cannot become a URI, a null URI is passed so CreateRelationship takes
        /// its string-target branch instead.
        /// </summary>
        public string CreateExternalRelationship(string targetAddress, string relationshipType)
        {
            Uri targetUri;
            if (!UriUtilities.TryCreateRelativeOrAbsoluteURI(targetAddress, out targetUri))
            {
                // Note: Some addresses cannot be turned into a URI without an exception. In such
                // cases the address is passed on as it is, so it can be stored as the target
                // of the external relationship silently.
                return this.CreateRelationship(null, relationshipType, RelationshipTargetMode.External, targetAddress);
            }

            return this.CreateExternalRelationship(targetUri, relationshipType);
        }

        /// <summary>
        /// Numbered managers get the first free numbered name; for example, a base name
        /// /parts/item.xml becomes /parts/item1.xml, or /parts/item2.xml when item1 is taken. The
        /// flag is inverted because GetNumberedPartName asks whether to ignore the extension.
        /// </summary>
        public WorkItem<Tuple<Uri, string>> CreatePart(PartManagerBase partManagerPrototype,
            object context = null, string preferredRelationshipId = null)
        {
            var partPath = partManagerPrototype.GetPartName(this.Application);
            if (partManagerPrototype.IsNumbered)
            {
                partPath = this.GetNumberedPartName(partPath,
                    !partManagerPrototype.NumberedPartsConsiderExtensionWhenDeterminingUniqueness);
            }

            return this.CreatePart(partManagerPrototype, partPath, context, preferredRelationshipId);
        }

        /// <summary>
        /// Adds the relationship from the active part first, then inside Async.Try makes the new
        /// part active, gives it a fresh relationship counter and lets a clone of the prototype
        /// write into its stream. The finally step restores the active part and parent stack
        /// whether writing succeeded or failed; the result pairs the new part URI with the
        /// relationship id.
        /// </summary>
        private WorkItem<Tuple<Uri, string>> CreatePart(PartManagerBase partManagerPrototype,
            string partPath, object context = null, string preferredRelationshipId = null)
        {
            string relationshipId;      // The ID of the new package relationship between the parent part and the new part.
            var partName = UriUtilities.CreateRelativeOrAbsoluteURI(partPath); // Target relative URI of the package part.

            // If a relationship id is specified and that id is not in use in the context of the parent part, use it rather generating a new id. This
            // is needed when duplicating a part, to retain the same relationship ids between like parts in different packages ( ex, between  duplicated worksheets).
            if (preferredRelationshipId != null && IsRelationshipIdAvailable(preferredRelationshipId))
            {
                relationshipId = preferredRelationshipId;
                // Passing the chosen id skips id generation, but the overload still advances the
                // active part's counter.
                CreateRelationship(partName, partManagerPrototype.GetRelationshipType(this.Conformance), RelationshipTargetMode.Internal, relationshipId, null);
            }
            else
            {
                // Generates the next rId from the active part's counter.
                relationshipId = this.CreateRelationship(partName, partManagerPrototype.GetRelationshipType(this.Conformance), RelationshipTargetMode.Internal);
            }

            // Captured before the asynchronous steps so the finally step restores exactly this
            // part after nested part creation has changed _activePart.
            var lastActivePart = this._activePart;       // The active part prior to the creation of the new part.
            return
                Async.Try(() =>
                    {
                        if (lastActivePart != null)
                        {
                            // The former active part becomes the parent of the new part while it
                            // is written.
                            this._parentPartStack.Push(lastActivePart);
                        }

                        var newPart = this._zipPackage.CreatePart(partName, partManagerPrototype.ContentType);
                        this._activePart = newPart;

                        // A new counter so relationships the new part's manager creates are
                        // numbered from rId1 within that part.
                        this._partRelationshipCounters.Push(new PartRelationshipCounter());
                        return
                            Async.Using(newPart.GetStream(FileMode.Create, FileAccess.Write), (stream) =>
                            {
                                return partManagerPrototype.CloneForSerialization(this, stream).Save(context);
                            }).Then(() =>
                            {
                                // Removes the new part's counter once its content is written, so
                                // the parent's counter is on top again; the Add that follows
                                // throws if the path already has data.
                                this._partRelationshipCounters.Pop();
                                // We don't have to load a newly created part, so just
                                // treat it as loaded.
                                this._partDataByPath.Add(partPath, context);
                            });
                    },
                    () =>
                    {
                        if (lastActivePart != null)
                        {
                            this._parentPartStack.Pop();
                        }

                        this._activePart = lastActivePart;
                    }).Then(
                    () => Tuple.Create(partName, relationshipId));
        }

        /// <summary>
        /// Returns null rather than a work item when the path is null or no prototype is registered
        /// for the content type, so callers must check for null before chaining.
        /// </summary>
        public WorkItem<Tuple<Uri, string>> CreatePart(string contentType, string partPath,
            object context = null, string preferredRelationshipId = null)
        {
            if (partPath == null)
                return null;

            var partManagerPrototype = this.GetPartManagerPrototypeForContentType(contentType);
            if (partManagerPrototype == null)
                return null;

            return this.CreatePart(partManagerPrototype, partPath, context, preferredRelationshipId);
        }

        public string GetLocalPath()
        {
            if (this._zipPackageStream == null)
                return null;
            else
                return Utilities.GetFileName(this._zipPackageStream);
        }

        /// <summary>
        /// Accepts either the strict or the transitional URI, since RegisterNamespace stores both;
        /// returns null for an unregistered URI.
        /// </summary>
        public XmlNamespaceDefinitionBase GetNamespaceDefinition(string namespaceUri)
        {
            XmlNamespaceDefinitionBase namespaceDefinition;
            this._registeredNamespacesByNamespaceUri.TryGetValue(namespaceUri, out namespaceDefinition);

            return namespaceDefinition;
        }

        public IPackagePart GetPart(Uri absolutePartPath)
        {
            return this.ZipPackage.GetPart(absolutePartPath);
        }

        /// <summary>
        /// Keyed by the part URI string, which must match the path under which the data was stored.
        /// </summary>
        public object GetPartData(IPackagePart part)
        {
            return this.GetPartData(part.Uri.ToString());
        }

        /// <summary>
        /// Resolves the relationship target, which may be relative to its source part, into an
        /// absolute part path before the lookup.
        /// </summary>
        public object GetPartData(IPackageRelationship relationship)
        {
            // Fix for CB12-096 : need to determine target part from relationship which may use relative path.
            string absolutePartPath = PackageUtilities.GetTargetPartPath(relationship).OriginalString;
            return this.GetPartData(absolutePartPath);
        }

        /// <summary>
        /// Returns the Uri for the part containing the context data.
        /// </summary>
        /// <remarks>
        /// This is an expensive method and shouldn't need to be used all that much if you
        /// keep context data per part.
        /// </remarks>
        public Uri GetPartUri(object data)
        {
            // Linear scan comparing each stored value with object.Equals; when several paths hold
            // equal data, the first in enumeration order wins.
            foreach (var pair in _partDataByPath)
            {
                if (object.Equals(pair.Value, data))
                {
                    return UriUtilities.CreateRelativeOrAbsoluteURI(pair.Key);
                }
            }

            return null;
        }

        /// <summary>
        /// For external targets returns the raw target string when the relationship holds an
        /// unparsable target, otherwise the target URI; for internal targets returns the stored
        /// data of the target part, or null when none was recorded.
        /// </summary>
        public object GetRelationshipDataFromActivePart(string relationshipId)
        {
            IPackageRelationship relationship = this.GetRelationshipFromActivePart(relationshipId);
            if (relationship == null)
                return null;

            if (relationship.TargetMode == RelationshipTargetMode.External)
            {
                // fix for CB14-683
                // handle invalid package relationship targets.
                if (relationship is IInvalidPackageRelationshipTarget)
                    return ((IInvalidPackageRelationshipTarget)relationship).TargetString;
                else
                    return relationship.TargetUri;
            }

            return this.GetPartData(relationship);
        }

        /// <summary>
        /// Takes the first relationship of the active part whose type matches the manager's type
        /// for the current conformance class; if that target has no data, the search stops and null
        /// is returned instead of trying later matches.
        /// </summary>
        public Tuple<string, TData> GetRelationshipDataFromActivePart<TData>(PartManagerBase partManager)
        {
            var targetType = partManager.GetRelationshipType(this.Conformance);
            foreach (var relationship in this.GetActiveRelationships())
            {
                if (relationship.RelationshipType == targetType)
                {
                    var data = this.GetRelationshipDataFromActivePart(relationship.Id);
                    if (data == null)
                        break;

                    // The cast throws InvalidCastException when the stored data is not a TData.
                    return Tuple.Create(relationship.Id, (TData) data);
                }
            }

            return null;
        }

        /// <summary>
        /// With no active part, the id is looked up on the package root.
        /// </summary>
        public IPackageRelationship GetRelationshipFromActivePart(string relationshipId)
        {
            if (this._activePart == null)
                return this._zipPackage.GetRelationship(relationshipId);

            return this._activePart.GetRelationship(relationshipId);
        }

        /// <summary>
        /// Compares by reference, so only the exact stored object matches, not an equal copy.
        /// </summary>
        public IPackageRelationship GetRelationshipFromActivePart(object contextDataForPart)
        {
            foreach (var relationship in this.GetActiveRelationships())
            {
                if (this.GetPartData(relationship) == contextDataForPart)
                    return relationship;
            }

            return null;
        }

        /// <summary>
        ///		Returns the relationship type identifier for the PartManager (and PackagePart)
        ///		that has a relationship type matching <paramref name="relationId"/> - given a different
        ///		<paramref name="targetConformance"/> class.
        /// </summary>
        /// <param name="targetConformance">A conformance class to target.</param>
        /// <param name="relationId">A relationship id to attempt to find matching type for.</param>
        internal string GetTargetRelationshipType(ST_ConformanceClass targetConformance, string relationId)
        {
            // relationId is expected to come from the class opposite the target, so that class is
            // tested first.
            var matchConformance = targetConformance == ST_ConformanceClass.strict
                ? ST_ConformanceClass.transitional : ST_ConformanceClass.strict;

            foreach (var prototype in this._registeredPartManagerPrototypesByRelationshipType)
            {
                var testRelId = prototype.Value.GetRelationshipType(matchConformance);
                var targetRelId = prototype.Value.GetRelationshipType(targetConformance);

                if (testRelId == relationId || relationId == targetRelId)
                    return targetRelId;
            }

            return null;
        }

        /// <summary>
        /// Both Load and Save call this, so it can run more than once; RegisterNamespace writes by
        /// key, so registering again just overwrites the same entries.
        /// </summary>
        public virtual void Initialize()
        {
            // Register all defined namespaces.
            this.RegisterNamespace(XmlNamespace.Instance);
            this.RegisterNamespace(VmlNamespace.Instance);
            this.RegisterNamespace(CoreProperties.Instance);
            this.RegisterNamespace(DcDcmiType.Instance);
            this.RegisterNamespace(DcElements.Instance);
            this.RegisterNamespace(DcTerms.Instance);
            this.RegisterNamespace(Drawing2010Main.Instance);
            this.RegisterNamespace(Drawing2010Slicer.Instance);
            this.RegisterNamespace(DrawingMLChart.Instance);
            this.RegisterNamespace(DrawingMLChart2014.Instance);
            this.RegisterNamespace(DrawingMLChartEx2015_9_8.Instance);
            this.RegisterNamespace(DrawingMLChartEx2015_10_21.Instance);
            this.RegisterNamespace(DrawingMLChartEx2016_5_10.Instance);
            this.RegisterNamespace(DrawingMLMain.Instance);
            this.RegisterNamespace(EmptyNamespace.Instance);
            this.RegisterNamespace(MarkupCompatibility2006.Instance);
            this.RegisterNamespace(OfficeDocumentDocPropsVTypes.Instance);
            this.RegisterNamespace(OfficeDocumentExtendedProperties.Instance);
            this.RegisterNamespace(OfficeDocumentRelationships.Instance);
            this.RegisterNamespace(OfficeNamespace.Instance);
            this.RegisterNamespace(XmlSchemaInstance.Instance);
            this.RegisterNamespace(IGOfficeExtensions.Instance);

            // Derived managers may supply an extra drawing namespace; null means none is
            // registered.
            var drawingPropertiesNamespace = this.DrawingPropertiesNamespace;
            if (drawingPropertiesNamespace != null)
                this.RegisterNamespace(drawingPropertiesNamespace);

            // The derived class is asked only when the caller gave no conformance class;
            // UpdateConformance can still change it later.
            if (!this._conformance.HasValue)
                this._conformance = this.GetConformance();
        }

        public bool IsNamespaceRecognized(string namespaceUri)
        {
            return this._registeredNamespacesByNamespaceUri.ContainsKey(namespaceUri);
        }

        /// <summary>
        /// Initialize runs inside the continuation, after the initialization work item completes,
        /// and LoadCore then walks the package.
        /// </summary>
        public WorkItem Load()
        {
            return this.InitializationWorkItem.Then(() =>
            {
                this.Initialize();
                return this.LoadCore();
            });
        }

        /// <summary>
        /// Hook for derived managers; the base does nothing. OnUnknownPartLoaded calls it for parts
        /// that have no prototype.
        /// </summary>
        public virtual void OnUnsupportedContentDetected()
        {
        }

        /// <summary>
        /// Returns the corresponding namespaceUri in the Strict conformance class.
        /// </summary>
        /// <remarks>
        /// When using PartManagers, the Document is already loaded. This saves on string recreation and caching
        /// of corresponding ns uris. When loading xml in to a different doc/conformance, <see cref="NamespaceDefinitions"/> need to be used.
        /// consumers should handle null and not rely on a Namespace being declared if none is present.
        /// </remarks>
        /// <param name="namespaceUri"></param>
        public string ResolveStrictNamespaceUri(string namespaceUri)
        {
            if (namespaceUri == null || namespaceUri.Length == 0)
            {
                if (this._lastResolveStrictNamespaceUri_Empty != null)
                    return this._lastResolveStrictNamespaceUri_Empty;
            }
            else
            {
                // Object.Equals on strings compares by value, so a different string instance with
                // the same text also hits the cache.
                if (Object.Equals(namespaceUri, this._lastStrictNamespaceUri))
                    return this._lastResolveStrictNamespaceUri;

                this._lastStrictNamespaceUri = namespaceUri;
            }

            var namespaceDefinition = this.GetNamespaceDefinition(namespaceUri);
            if (namespaceDefinition != null)
                namespaceUri = namespaceDefinition.GetNamespaceUri(ST_ConformanceClass.strict);

            // The result is cached in the slot that matches whether it is empty.
            if (namespaceUri == null || namespaceUri.Length == 0)
            {
                this._lastResolveStrictNamespaceUri_Empty = namespaceUri;
            }
            else
            {
                this._lastResolveStrictNamespaceUri = namespaceUri;
            }

            return namespaceUri;
        }

        /// <summary>
        /// Unlike Load, Initialize runs synchronously before the chain. SaveCore writes the
        /// document, then each extensibility part is created only when its data is set, related
        /// from whatever part is active at that moment.
        /// </summary>
        public WorkItem Save()
        {
            this.Initialize();

            return this.InitializationWorkItem
                .Then(() => this.SaveCore())
                .Then(() =>
                {
                    return Async.If(this.Office2007Extensibility != null,
                        () => this.CreatePart(Office2007ExtensibilityPartManager.Instance), null);
                })
                .Then(() =>
                {
                    return Async.If(this.Office2010Extensibility != null,
                        () => this.CreatePart(Office2010ExtensibilityPartManager.Instance), null);
                });
        }

        /// <summary>
        /// Affects later relationship-type lookups; prototypes already registered keep the
        /// relationship-type key computed at registration.
        /// </summary>
        public void UpdateConformance(ST_ConformanceClass conformance)
        {
            this._conformance = conformance;
        }

        #endregion // Public Methods

        #region Protected Methods

        /// <summary>
        /// Called from Initialize only when no conformance class was given.
        /// </summary>
        protected abstract ST_ConformanceClass GetConformance();

        /// <summary>
        /// Writes the document's own parts; Save chains the extensibility parts after it.
        /// </summary>
        protected abstract WorkItem SaveCore();

        /// <summary>
        /// Both the explicit Dispose and the finalizer reach here; the package is disposed and the
        /// field cleared, so a second call finds null and does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_zipPackage != null)
            {
                _zipPackage.Dispose();
                _zipPackage = null;
            }
        }

        /// <summary>
        /// Loads everything reachable from the package-level relationships. If a theme prototype is
        /// registered and no theme was marked loaded, it then tries the first numbered theme path,
        /// for example theme.xml giving theme1.xml, and loads that part when it exists and was not
        /// already visited.
        /// </summary>
        protected virtual WorkItem LoadCore()
        {
            return this.LoadPartRelationships(null, null, this._zipPackage.GetRelationships(), false).Then(t =>
            {
                // GetResult surfaces any failure from the relationship walk; no relationships are
                // skipped at root level because no source prototype is passed.
                t.GetResult();

                if (this._themePartManagerPrototype != null && !this.IsThemePartLoaded)
                {
                    // ignoreOtherParts makes GetNumberedPartName return number 1 without checking
                    // the package.
                    var themePartPath = this.GetNumberedPartName(this._themePartManagerPrototype.GetPartName(this.Application), ignoreOtherParts: true);
                    Uri defaultThemePartUri = null;
                    if (!this._loadedPartPaths.Contains(themePartPath) &&
                        Uri.TryCreate(themePartPath, UriKind.Relative, out defaultThemePartUri) &&
                        this._zipPackage.PartExists(defaultThemePartUri))
                    {
                        return this.LoadPart(this._zipPackage.GetPart(defaultThemePartUri));
                    }
                }

                return WorkItem.Empty;
            });
        }

        /// <summary>
        /// Derived managers can override this to react to a part without a prototype; the base
        /// reports it as unsupported content.
        /// </summary>
        protected virtual void OnUnknownPartLoaded(IPackagePart part)
        {
            this.OnUnsupportedContentDetected();
        }

        /// <summary>
        /// Stores the definition under both URIs; when the two are equal, the same key is simply
        /// written twice.
        /// </summary>
        protected void RegisterNamespace(XmlNamespaceDefinitionBase namespaceDefinition)
        {
            this._registeredNamespacesByNamespaceUri[namespaceDefinition.GetNamespaceUri(ST_ConformanceClass.strict)] = namespaceDefinition;
            this._registeredNamespacesByNamespaceUri[namespaceDefinition.GetNamespaceUri(ST_ConformanceClass.transitional)] = namespaceDefinition;
        }

        /// <summary>
        /// The relationship-type key uses the conformance class at registration time. Passing false
        /// for isDefaultPartManagerForContentType keeps an existing content-type mapping while
        /// still mapping the relationship type. A jpeg prototype also answers for image/jpg
        /// regardless of that flag, and any theme prototype becomes the one LoadCore uses for its
        /// fallback.
        /// </summary>
        protected void RegisterPartManagerPrototype(PartManagerBase partManagerPrototype,
            bool isDefaultPartManagerForContentType = true)
        {
            if (isDefaultPartManagerForContentType)
            {
                this._registeredPartManagerPrototypesByContentType[partManagerPrototype.ContentType] = partManagerPrototype;
            }

            this._registeredPartManagerPrototypesByRelationshipType[partManagerPrototype.GetRelationshipType(this.Conformance)] = partManagerPrototype;

            if (partManagerPrototype.ContentType == "image/jpeg")
            {
                this._registeredPartManagerPrototypesByContentType["image/jpg"] = partManagerPrototype;
            }

            var themePartManager = partManagerPrototype as ThemePartManager;
            if (themePartManager != null)
            {
                this._themePartManagerPrototype = themePartManager;
            }
        }

        #endregion // Protected Methods

        #region Private Methods

        /// <summary>
        /// Ids come from the active part's counter; with a count of 2 the id is rId3. The overload
        /// below advances the counter.
        /// </summary>
        private string CreateRelationship(Uri targetPartName, string relationshipType, RelationshipTargetMode targetMode,
            string externalTargetPart = null)
        {
            var relationshipId = GenerateRelationshipId(_partRelationshipCounters.Peek().RelationshipCount);
            this.CreateRelationship(targetPartName, relationshipType, targetMode, relationshipId, externalTargetPart);
            return relationshipId;
        }

        /// <summary>
        /// Internal targets are stored relative to their source: to the root when no part is
        /// active, otherwise to the active part's URI. External targets are stored as given.
        /// </summary>
        private void CreateRelationship(Uri targetPartName, string relationshipType, RelationshipTargetMode targetMode,
            string relationshipId, string externalTargetPart)
        {
            // Increments before the string-target branch can return early, so the next generated
            // id always moves on.
            this._partRelationshipCounters.Peek().IncrementRelationshipCount();

            Uri targetUri;
            switch (targetMode)
            {
                case RelationshipTargetMode.Internal:
                    if (this._activePart == null)
                        targetUri = PackageUtilities.GetRelativePath(new Uri("/", UriKind.RelativeOrAbsolute), targetPartName);
                    else
                        targetUri = PackageUtilities.GetRelativePath(this._activePart.Uri, targetPartName);

                    break;

                case RelationshipTargetMode.External:
                // Any other mode is handled as external.
                default:
                    if (targetPartName == null && externalTargetPart != null)
                    {
                        // For external relationships there is a special case where the target address cannot
                        // be made into a relative or absolute uri because it is outside the allowed uri spec range.
                        // In this case an external relationship is created whose TargetUri will be created lazily
                        // and whose TargetString is used to avoid a URI formatting error; this is only supported
                        // by parts that can create such relationships.
                        IPackagePartEx packagePart = this._activePart as IPackagePartEx;
                        // When the active part lacks string-target support, execution falls
                        // through with targetPartName as the target.
                        if (packagePart != null)
                        {
                            packagePart.CreateExternalRelationship(externalTargetPart, relationshipType, relationshipId);
                            return;
                        }
                    }

                    targetUri = targetPartName;
                    break;
            }

            // Root-level relationships go on the package, all others on the active part.
            if (this._activePart == null)
                this._zipPackage.CreateRelationship(targetUri, targetMode, relationshipType, relationshipId);
            else
                this._activePart.CreateRelationship(targetUri, targetMode, relationshipType, relationshipId);
        }

        /// <summary>
        /// Ids are one-based: a count of 0 yields rId1.
        /// </summary>
        internal static string GenerateRelationshipId(int currentRelationshipCount)
        {
            return RelationshipIdPrefix + (currentRelationshipCount + 1);
        }

        /// <summary>
        /// Relationships of the active part, or of the package root when no part is active.
        /// </summary>
        private IEnumerable<IPackageRelationship> GetActiveRelationships()
        {
            if (_activePart != null)
                return _activePart.GetRelationships();

            return _zipPackage.GetRelationships();
        }

        /// <summary>
        /// Any conformance value other than transitional and strict falls back to the transitional
        /// type.
        /// </summary>
        public string GetHyperlinkRelationshipType()
        {
            switch (this.Conformance)
            {
                case ST_ConformanceClass.transitional:
                    return HyperlinkRelationshipTypeValueTransitional;
                case ST_ConformanceClass.strict:
                    return HyperlinkRelationshipTypeValueStrict;
            }
            return HyperlinkRelationshipTypeValueTransitional;
        }

        /// <summary>
        /// Appends the lowest number from 1 upward before the extension until the name is free.
        /// When extensions are ignored, a name is taken if no part shares it without extension, so
        /// item1.png blocks item1.xml; otherwise only an exact part URI clash counts.
        /// ignoreOtherParts skips every check and returns number 1.
        /// </summary>
        private string GetNumberedPartName(string basePartName, bool ignoreExtensionWhenDeterminingUniqueness = false,
            bool ignoreOtherParts = false)
        {
            var existingParts = new HashSet<string>(StringUtilities.StringComparerInvariantCultureIgnoreCase);
            // Existing names are gathered only when extensions are ignored and other parts are
            // checked; the exact-match branch queries the package for each candidate instead.
            if (!ignoreOtherParts & ignoreExtensionWhenDeterminingUniqueness)
            {
                foreach (var part in _zipPackage.GetParts())
                {
                    var stringName = part.Uri.ToString();
                    // Path.GetExtension returns an empty string for a name without an extension,
                    // so that name is kept whole.
                    var extensionLength = System.IO.Path.GetExtension(stringName).Length;
                    var nameWithoutExtension = stringName.Substring(0, stringName.Length - extensionLength);
                    existingParts.Add(nameWithoutExtension);
                }
            }

            var extension = System.IO.Path.GetExtension(basePartName);
            var nameWithoutExt = basePartName.Substring(0, basePartName.Length - extension.Length);
            int i = 1;
            // Ends once a free number is found; the package holds finitely many parts, so some
            // number is always free.
            while (true)
            {
                if (ignoreExtensionWhenDeterminingUniqueness)
                {
                    var stringName = nameWithoutExt + i;
                    if (ignoreOtherParts || !existingParts.Contains(stringName))
                    {
                        stringName = stringName + extension;
                        return stringName;
                    }
                }
                else
                {
                    var stringName = nameWithoutExt + i + extension;
                    if (ignoreOtherParts || !_zipPackage.PartExists(UriUtilities.CreateRelativeOrAbsoluteURI(stringName)))
                    {
                        return stringName;
                    }
                }

                i++;
            }
        }

        /// <summary>
        /// Returns null for a path with no stored data, whether it was never loaded or its manager
        /// produced no data.
        /// </summary>
        private object GetPartData(string absolutePartPath)
        {
            object data;
            this._partDataByPath.TryGetValue(absolutePartPath, out data);

            return data;
        }

        private PartManagerBase GetPartManagerPrototypeForContentType(string partContentType)
        {
            PartManagerBase partManagerPrototype;
            this._registeredPartManagerPrototypesByContentType.TryGetValue(partContentType, out partManagerPrototype);

            return partManagerPrototype;
        }

        /// <summary>
        /// Only the strict worksheet and drawing types have a fallback; any other unmatched type
        /// returns null.
        /// </summary>
        private PartManagerBase GetPartManagerPrototypeForRelationshipType(string partRelationshipType)
        {
            // fix for CB12-330. if our manager not found because of the transition/strict difference
            // try falling back to the transitional version for known types.
            PartManagerBase partManagerPrototype;
            if (!this._registeredPartManagerPrototypesByRelationshipType.TryGetValue(partRelationshipType, out partManagerPrototype))
            {
                switch (partRelationshipType)
                {
                    case "http://purl.oclc.org/ooxml/officeDocument/relationships/worksheet":
                        this._registeredPartManagerPrototypesByRelationshipType.TryGetValue("http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet", out partManagerPrototype);
                        break;
                    case "http://purl.oclc.org/ooxml/officeDocument/relationships/drawing":
                        this._registeredPartManagerPrototypesByRelationshipType.TryGetValue("http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing", out partManagerPrototype);
                        break;
                }
            }
            return partManagerPrototype;
        }

        /// <summary>
        /// Checks only the active part's relationships, or the root's, so the same id may exist on
        /// other parts.
        /// </summary>
        private bool IsRelationshipIdAvailable(string relationshipId)
        {
            // Does any exist relationship already use the id.
            foreach (var relationship in GetActiveRelationships())
            {
                if (relationship.Id == relationshipId)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Loads a part in three steps: first the relationships whose targets should load before
        /// it, then the part's own content with the part active, then the relationships skipped in
        /// the first pass. Data the manager returns is stored by path before the second pass, so
        /// targets loaded later can find the source's data. Returns null when the part was already
        /// loaded.
        /// </summary>
        private WorkItem LoadPart(IPackagePart part,
            PartManagerBase partManagerPrototype = null)
        {
            // Without a prototype chosen by the caller, the part's content type decides.
            if (partManagerPrototype == null)
            {
                partManagerPrototype = this.GetPartManagerPrototypeForContentType(part.ContentType);
            }

            // Read once; LoadPartRelationships walks this same sequence in both passes.
            var relationships = part.GetRelationships();

            // Get the part name.
            var partName = part.Uri.ToString();

            // Ensure to only load a part once.
            if (!this._loadedPartPaths.Add(partName))
                return null;

            // Captured by the continuations below; set only after the manager's load finishes.
            object partData = null;
            PartManagerBase partManager = null;

            return this.LoadPartRelationships(part, partManagerPrototype, relationships, false).Then(t =>
            {
                var wereRelationshipsSkipped = t.GetResult();

                return Async.If(partManagerPrototype != null,
                    () =>
                    {
                        // Saved so the finally step puts back the caller's active part even when
                        // loading throws.
                        var lastActivePart = this._activePart;
                        return Async.Try(() =>
                            {
                                // While the part is active, relationship lookups made during its
                                // Load resolve against this part.
                                this._activePart = part;
                                return Async.Using(part.GetStream(FileMode.Open, FileAccess.Read), (partStream) =>
                                {
                                    partManager = partManagerPrototype.CloneForSerialization(this, partStream);
                                    return partManager.Load().Then(t2 =>
                                    {
                                        partData = t2.GetResult();
                                    });
                                });
                            },
                            () =>
                            {
                                this._activePart = lastActivePart;
                            });
                    },
                    () =>
                    {
                        // With no prototype the part's content is not read; its relationships were
                        // still followed in the first pass.
                        this.OnUnknownPartLoaded(part);
                        return null;
                    })
                    .Then(() =>
                    {
                        // Null results are not stored, so GetPartData reports no data for this
                        // part.
                        if (partData != null)
                            this._partDataByPath[partName] = partData;

                        // The second pass, with hasSourcePartBeenLoaded true, loads the targets
                        // that must follow the source.
                        return Async.If(wereRelationshipsSkipped,
                            () => this.LoadPartRelationships(part, partManagerPrototype, relationships, true), null);
                    })
                    .Then(() =>
                    {
                        // Runs after both passes, so the manager sees all its targets loaded;
                        // parts without a prototype have no manager to notify.
                        if (partManager != null)
                            partManager.OnPartAndRelationshipsLoaded();
                    });
            });
        }

        /// <summary>
        /// Loads each internal target of sourcePart in priority order and returns whether any were
        /// held back for the other pass. With a source prototype, a target loads in the first pass
        /// only when the source need not load before it, and in the second pass only when it must;
        /// targets with no known prototype load in the first pass. Hyperlinks and external targets
        /// are not followed.
        /// </summary>
        private WorkItem<bool> LoadPartRelationships(IPackagePart sourcePart, PartManagerBase sourcePartManagerPrototype,
            IEnumerable<IPackageRelationship> relationships, bool hasSourcePartBeenLoaded)
        {
            var wereRelationshipsSkipped = false;
            return Async.Try(() =>
                {
                    if (sourcePart != null)
                    {
                        // The source is the parent of its targets while they load; the finally
                        // step pops it.
                        this._parentPartStack.Push(sourcePart);
                    }

                    this.SortRelationshipsByPriority(sourcePartManagerPrototype, ref relationships);

                    return Async.ForEach(relationships, relationship =>
                        {
                            // Relationships of the hyperlink type for the current conformance
                            // class are never loaded as parts.
                            if (relationship.RelationshipType == this.GetHyperlinkRelationshipType())
                            {
                                return WorkItem.Empty;
                            }

                            switch (relationship.TargetMode)
                            {
                                case RelationshipTargetMode.Internal:
                                    // If the source part manager defines part load order, check
                                    // the current part for precedence before targets and return
                                    // if it doesn't match the expected behavior (are we loading
                                    // source "before" the target, or vice versa)
                                    if (sourcePartManagerPrototype != null)
                                    {
                                        var targetPartManagerPrototype = this.GetPartManagerPrototypeForRelationshipType(relationship.RelationshipType);
                                        var shouldSourceBeLoadedBeforeTarget =
                                            targetPartManagerPrototype != null &&
                                            sourcePartManagerPrototype.ShouldBeLoadedBeforeTarget(targetPartManagerPrototype);

                                        // For example, a source that must load before its target
                                        // skips that target when hasSourcePartBeenLoaded is false
                                        // and takes it when it is true.
                                        if (hasSourcePartBeenLoaded != shouldSourceBeLoadedBeforeTarget)
                                        {
                                            wereRelationshipsSkipped = true;
                                            return WorkItem.Empty;
                                        }
                                    }

                                    // fix for CB14-683.
                                    // Sharepoint online documents can contain relationships with invalid Targets,
                                    // most notably relationships with "NULL" targets.
                                    if (relationship.TargetUri != null && relationship.TargetUri.OriginalString == "NULL")
                                        return WorkItem.Empty;

                                    // Turns a target that may be relative to its source into an
                                    // absolute part URI.
                                    var absolutePartPath = PackageUtilities.GetTargetPartPath(relationship);
                                    var childPart = this._zipPackage.GetPart(absolutePartPath);
                                    PartManagerBase childPartManagerPrototype = null;
                                    if (sourcePartManagerPrototype != null)
                                    {
                                        // The source prototype may choose the child's manager;
                                        // otherwise LoadPart falls back to the child's content
                                        // type.
                                        childPartManagerPrototype =
                                            sourcePartManagerPrototype.GetPreferredPartManager(childPart, relationship);
                                    }

                                    if (childPartManagerPrototype == null && childPart != null &&
                                        childPart.ContentType == "application/xml")
                                    {
                                        // fix for CB13-3892. this is an unknown part (more often an unknown type of Part.xml part).
                                        // get the manager by the relationship type,
                                        // if the found manager has a different content type than this part, repackage this part
                                        // with the known contest type,
                                        var relationshipPrototype = GetPartManagerPrototypeForRelationshipType(relationship.RelationshipType);
                                        if (relationshipPrototype != null && relationshipPrototype.ContentType != childPart.ContentType)
                                            childPart = new OverrideContentTypePart(childPart, relationshipPrototype.ContentType);
                                        // carry on as planned and load based on
                                        childPartManagerPrototype = relationshipPrototype;
                                    }

                                    // Recursion goes depth first; targets already in
                                    // _loadedPartPaths make LoadPart return null.
                                    return LoadPart(childPart, childPartManagerPrototype);
                                default:
                                    return WorkItem.Empty;
                            }
                        });
                }, ()=>
                {
                    if (sourcePart != null)
                    {
                        this._parentPartStack.Pop();
                    }
                }).Then(() => wereRelationshipsSkipped);

        }

        /// <summary>
        /// Reorders only when the prototype supplies a priority table: types with a priority come
        /// first in ascending order, the rest after. For example, with priorities A=2 and B=1, a B
        /// relationship sorts before an A, and both before an unlisted type. List.Sort is not
        /// stable, so entries of equal rank may change relative order.
        /// </summary>
        private void SortRelationshipsByPriority(PartManagerBase partManagerPrototype,
            ref IEnumerable<IPackageRelationship> relationships)
        {
            if (partManagerPrototype == null)
                return;

            var typePriorities = partManagerPrototype.CreateTargetLoadPriorityDictionary();
            if (typePriorities == null)
                return;

            var relationshipPriorities = new Dictionary<string, int>();
            foreach (var item in typePriorities)
            {
                // Dictionary.Add throws when two prototypes in the table report the same
                // relationship type.
                relationshipPriorities.Add(item.Key.GetRelationshipType(this.Conformance), item.Value);
            }

            var relationshipList = new List<IPackageRelationship>(relationships);
            relationshipList.Sort((p1, p2) =>
            {
                int p1Priority, p2Priority;
                var p1HasPriority = relationshipPriorities.TryGetValue(p1.RelationshipType, out p1Priority);
                var p2HasPriority = relationshipPriorities.TryGetValue(p2.RelationshipType, out p2Priority);

                if (!p1HasPriority && !p2HasPriority)
                    return 0;
                else if (p1HasPriority && !p2HasPriority)
                    return -1;
                else if (!p1HasPriority && p2HasPriority)
                    return 1;

                return p1Priority.CompareTo(p2Priority);
            });
            relationships = relationshipList;
        }

        #endregion // Private Methods

        #region Public Properties

        public IPackagePart ActivePart
        {
            get { return this._activePart; }
        }

        public abstract OfficeApplication Application { get; }

        /// <summary>
        /// Transitional until a class is set by the constructor, Initialize or UpdateConformance.
        /// </summary>
        public ST_ConformanceClass Conformance
        {
            get { return this._conformance ?? ST_ConformanceClass.transitional; }
        }

        public abstract Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.DrawingNamespaceDefinitionBase DrawingPropertiesNamespace { get; }

        public bool IsLoading
        {
            get { return this._isLoading; }
        }

        /// <summary>
        /// Gets or sets whether the workbook ThemePart has been loaded for the document.
        /// </summary>
        public bool IsThemePartLoaded {get;set;}

        /// <summary>
        /// Exposes the live stack, not a copy, so changes made through it affect the loading and
        /// creation steps.
        /// </summary>
        public Stack<IPackagePart> ParentPartStack
        {
            get { return this._parentPartStack; }
        }

        /// <summary>
        /// Gets the value of the zip package.
        /// </summary>
        /// <value>The zip package.</value>
        protected internal IPackage ZipPackage
        {
            get { return this._zipPackage; }
        }

        #endregion // Public Properties

        #region PartRelationshipCounter Class

        /// <summary>
        /// Counts relationships created on one part to produce the next rId; instances are stacked
        /// so each part being written numbers its relationships separately.
        /// </summary>
        private class PartRelationshipCounter
        {
            #region Fileds

            private int _relationshipCount;

            #endregion // Fileds

            #region Constructor

            public PartRelationshipCounter()
            {
            }

            #endregion // Constructor

            #region Public Methods

            public void IncrementRelationshipCount()
            {
                this._relationshipCount++;
            }

            #endregion // Public Methods

            #region Public Properties

            public int RelationshipCount
            {
                get { return this._relationshipCount; }
            }

            #endregion // Public Properties
        }

        #endregion // PartRelationshipCounter Class
    }
}
