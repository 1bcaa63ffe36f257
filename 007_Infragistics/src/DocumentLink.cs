/*
 * Link record stored as JSON through ActivityTrackingBackingStore that points at a document by
 * identifier, with a link type (parent, child, sibling, member), a document type and optional
 * sharing data such as permission, one-way flag and sharer. Public string constants name the
 * stored document types, collection keys, query and share keys, and permission values. Static
 * factories build links of each type and the Is* helpers classify document-type strings.
 * Properties read and write backing-store keys, several with defaults, while Shares and
 * AncestorsPaths lazily parse nested JSON into DocumentLink instances and cache them on the
 * object.
 */
namespace Infragistics
{
    public class DocumentLink : ActivityTrackingBackingStore
    {
        #region Fields

        /// <summary>
        /// Cache for AncestorsPaths, built from the "paths" key on first read and replaced whenever
        /// the setter runs.
        /// </summary>
        private CPList _ancestors;

        /// <summary>
        /// Identifier generated when none is stored, kept so repeated reads of Identifier on this
        /// instance agree; it is never written to the backing store.
        /// </summary>
        private string _tempId;

        /// <summary>
        /// Cache for Shares, built once from the "shares" key; later changes to that key are not
        /// reflected in it.
        /// </summary>
        private CPList _shares;

        /// <summary>
        /// Values stored under "type"; LinkType falls back to LinkTypeParent when that key is
        /// absent.
        /// </summary>
        public static string LinkTypeParent = "parent";

        public static string LinkTypeChild = "child";

        public static string LinkTypeSibling = "sibling";

        public static string LinkTypeMember = "member";

        public static string LinkTypeSiblingMember = "siblingmember";

        /// <summary>
        /// Values stored under DocumentTypeKey and compared by the Is* helpers.
        /// </summary>
        public static string DocumentTypeUserFile = "UserFile";

        /// <summary>
        /// IsWorkspace compares against this value, so a workspace is stored as "Workspace" even
        /// though the field name says Team.
        /// </summary>
        public static string DocumentTypeTeam = "Workspace";

        public static string DocumentTypeOrg = "Organization";

        public static string DocumentTypeProject = "Project";

        public static string DocumentTypeGroup = "Group";

        public static string DocumentTypeBoard = "Board";

        public static string DocumentTypeTask = "Task";

        public static string DocumentTypeCloudFile = "CloudFile";

        public static string DocumentTypeChat = "Chat";

        public static string DocumentTypeTaskGroup = "TaskGroup";

        public static string DocumentTypeTasksFilter = "TaskFilter";

        public static string DocumentTypeDiscussion = "Discussion";

        /// <summary>
        /// Holds the same string as DocumentTypeChat, so the two compare equal in any check.
        /// </summary>
        public static string DocumentTypeTopic = "Chat";

        public static string DocumentTypeRevealAICardFile = "RevealAICard";

        public static string DocumentTypeDashboardFile = "RevealFile";

        public static string DocumentTypeRevealDataCatalogItem = "RevealDataCatalogItem";

        public static string DocumentTypeRevealFileFilter = "RevealFileFilter";

        public static string DocumentTypeRevealDataCatalogFilter = "RevealDataCatalogFilter";

        public static string DocumentTypeRevealBoard = "RevealBoard";

        public static string DocumentTypeRevealBoardSection = "RevealBoardSection";

        public static string DocumentTypeOverview = "Overview";

        public static string DocumentTypeOverviewWidget = "OverviewWidget";

        public static string DocumentTypeChatLog = "ChatLog";

        public static string DocumentTypeChatMessage = "ChatMessage";

        public static string DocumentTypeBoardSection = "BoardSection";

        public static string DocumentTypeBoardSectionWidget = "BoardSectionWidget";

        public static string DocumentTypeTemplate = "Template";

        public static string DocumentTypeCustomField = "Field";

        public static string DocumentTypeSchema = "Schema";

        public static string DocumentTypeWorkspacesFilter = "WorkspaceFilter";

        public static string RevealAICardCollectionKey = "revealAICardIds";

        public static string RevealFileCollectionKey = "revealFiles";
        
        public static string RevealFileIdCollectionKey = "revealFileIds";

        public static string RevealDataCatalogItemCollectionKey = "revealDataCatalogItems";

        public static string RevealFileFilterCollectionKey = "revealFileFilters";

        public static string RevealDataCatalogFilterCollectionKey = "revealDataCatalogFilters";

        public static string RevealBoardCollectionKey = "revealBoards";
        
        public static string TaskGroupCollectionKey = "taskGroups";

        public static string BoardCollectionKey = "boards";

        public static string TeamCollectionKey = "workspaces";

        public static string FullGroupsCollectionKey = "fullGroups";

        public static string FullOverviewsCollectionKey = "fullOverviews";

        public static string DicussionCollectionKey = "discussions";

        public static string TaskCollectionKey = "tasks";

        public static string TaskFilterCollectionKey = "taskFilters";

        public static string ChatCollectionKey = "chats";

        public static string ChatLogCollectionKey = "logs";

        public static string FilesCollectionKey = "files";

        public static string FileIdsCollectionKey = "filesIds";

        public static string OverviewCollectionKey = "overviews";

        public static string OverviewWidgetCollectionKey = "overviewWidgets";

        public static string ChatMessageCollectionKey = "messageIds";

        public static string TemplatesCollectionKey = "templates";

        public static string SchemasCollectionKey = "schemas";

        public static string CustomFieldsCollectionKey = "fields";

        public static string ModiferKey = "modifier";

        public static string ModifierLite = "lite";

        public static string ModifierAllProps = "allProperties";

        public static string ModifierFillItems = "fillItems";

		public static string ModifierUserState = "userState";

        public static string SelectKey = "select";

        public static string SelectPageSize = "pageSize";

        public static string SelectStartIndex = "startIndex";

        public static string ExcludeKey = "exclude";

        public static string OrderByKey = "orderBy";

        public static string OrderDirectionKey = "orderDirection";

        public static string QueryKey = "q";

        public static string GroupByKey = "groupBy";

        /// <summary>
        /// Permission values; Permission returns SharedPermissionTypeModify or
        /// SharedPermissionTypeOwner as its defaults when no explicit value is stored.
        /// </summary>
        public static string SharedPermissionTypeOwner = "owner";

        public static string SharedPermissionTypeModify = "modify";

        public static string SharedPermissionTypeView = "view";

		public static string SharedPermissionTypeExternalModify = "externalModify";

        public static string SharedPermissionTypeExternalView = "externalView";

        public static string SharedPermissionTypeNewOwner = "newOwner";

		public static string SharedPermissionTypeNewModify = "newModify";

		public static string SharedPermissionTypeNewView = "newView";

        public static string SharedPermissionTypePending = "pending";

        public static string SharedPermissionTypePreApproved = "preapproved";

        /// <summary>
        /// Key behind the Shared flag, which also decides Permission's default.
        /// </summary>
        public static string SharedKey = "shared";

        public static string BookmarksCollectionProperty = "bookmarks";

        public static string DocumentTypeKey = "documentType";

        public static string StartShareKey = "startShare";

        public static string StopShareKey = "stopShare";

        public static string SendMessageKey = "sendMessage";

        public static string PermissionKey = "permission";

        public static string OneWayKey = "oneWay";

        /// <summary>
        /// "by" holds the sharer object; its presence also gates SharedFrom.
        /// </summary>
        public static string SharedByKey = "by";

        /// <summary>
        /// Key of the share timestamp read by SharedTimeStamp.
        /// </summary>
        public static string TimeStampKey = "_ts";

        /// <summary>
        /// Key of the object returned by SharedFrom.
        /// </summary>
        public static string GroupKey = "g";

        public static string OverviewsTabId = "ovw";

        public static string DiscussionsTabId = "dsc";

        public static string TasksTabId = "tsk";

        public static string PinsTabId = "bds";

        public static string DashboardsTabId = "adbs";

        /// <summary>
        /// Key of the list that Shares parses into DocumentLink instances.
        /// </summary>
        public static string SharesKey = "shares";

        public static string SharedWithMe = "sharedWithMe";

        public static string ArchivedKey = "archived";

        public static string ArchivedOnKey = "archivedOn";

        public static string UserMessageKey = "userMessage";

        public static string DeleteWithParentKey = "deleteWithParent";

        #endregion

        #region Methods

        /// <summary>
        /// Wraps existing JSON; the null first argument goes to the base constructor unchanged.
        /// </summary>
        public DocumentLink(CPJSONObject json) : base(null, json)
        {
        }

		/// <summary>
		/// Writes only identifier and document type, so LinkType reads as LinkTypeParent until it
		/// is set.
		/// </summary>
		public DocumentLink(string identifier, string documentType) : base(null, null)
		{
			Identifier = identifier;
			DocumentType = documentType;
		}

		/// <summary>
		/// Like the two-argument form, but also writes "type".
		/// </summary>
		public DocumentLink(string identifier, string linkType, string documentType) : base(null, null)
		{
			Identifier = identifier;
			LinkType = linkType;
			DocumentType = documentType;
		}

        /// <summary>
        /// Passing shared as true also makes Permission default to "modify" when no permission is
        /// stored.
        /// </summary>
        public DocumentLink(string identifier, string linkType, string documentType, bool shared) : base(null, null)
        {
            Identifier = identifier;
            LinkType = linkType;
            DocumentType = documentType;
            Shared = shared;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Each Is* helper compares with CPStringUtility.AreStringsEqual against one DocumentType*
        /// constant.
        /// </summary>
        public static bool IsProject(string docType)
		{
			return CPStringUtility.AreStringsEqual(docType, DocumentTypeProject);
		}

		public static bool IsWorkspace(string docType)
		{
			return CPStringUtility.AreStringsEqual(docType, DocumentTypeTeam);
		}
        
		public static bool IsOrg(string docType)
		{
			return CPStringUtility.AreStringsEqual(docType, DocumentTypeOrg);
		}

		/// <summary>
		/// True for workspace, project, user file and organization types; "Group" gives false here
		/// but true in IsGroupBase.
		/// </summary>
		public static bool IsWorkspaceBase(string docType)
		{
			return IsWorkspace(docType) || IsProject(docType) || IsUser(docType) || IsOrg(docType);
		}

		public static bool IsGroup(string docType)
		{
			return CPStringUtility.AreStringsEqual(docType, DocumentTypeGroup);
		}

		/// <summary>
		/// Adds "Group" to the types accepted by IsWorkspaceBase.
		/// </summary>
		public static bool IsGroupBase(string docType)
		{
			return IsWorkspaceBase(docType) || IsGroup(docType);
		}
        
		public static bool IsUser(string docType)
		{
			return CPStringUtility.AreStringsEqual(docType, DocumentTypeUserFile);
		}

        /// <summary>
        /// The child's id becomes this link's Identifier.
        /// </summary>
        public static DocumentLink CreateChildDocumentLink(string documentType, string childId)
		{
			return new DocumentLink(childId, LinkTypeChild, documentType);
		}

		/// <summary>
		/// The parent's id becomes the Identifier, and LinkType is written explicitly even though
		/// parent is also the default.
		/// </summary>
		public static DocumentLink CreateParentLink(string docType, string parentId)
        {
            return new DocumentLink(parentId, LinkTypeParent, docType);
        }

		/// <summary>
		/// The given id becomes the Identifier with the sibling link type; CreateMemberLink does
		/// the same with the member type.
		/// </summary>
		public static DocumentLink CreateSiblingLink(string docType, string parentId)
        {
            return new DocumentLink(parentId, LinkTypeSibling, docType);
        }

		public static DocumentLink CreateMemberLink(string docType, string parentId)
		{
			return new DocumentLink(parentId, LinkTypeMember, docType);
		}

		/// <summary>
		/// A null nextDocumentId leaves the NEXTLINK_ID key unwritten rather than storing null.
		/// </summary>
		public static DocumentLink CreateParentLinkWithNextDocumentId(string docType, string parentId, string nextDocumentId)
        {
            var link = new DocumentLink(parentId, LinkTypeParent, docType);
            if (nextDocumentId != null)
            {
                link.NextLinkId = nextDocumentId;
            }
            return link;

		}

        /// <summary>
        /// Builds the parent link first, then marks it one-way under "oneWay".
        /// </summary>
        public static DocumentLink CreateOneWayParentLink(string docType, string parentId)
        {
            var link = CreateParentLink(docType, parentId);
            link.OneWay = true;
            return link;
        }

        /// <summary>
        /// Stores the permission explicitly, so Permission returns it instead of the "modify"
        /// default that Shared would give.
        /// </summary>
        public static DocumentLink CreateSharedParentLink(string docType, string parentId, string permission)
        {
            return new DocumentLink(parentId, LinkTypeParent, docType)
                {
                    Shared = true,
                    Permission = permission,
                };
        }

		/// <summary>
		/// Child counterpart of CreateSharedParentLink: the given id becomes the Identifier with
		/// the child link type, Shared is set and the permission is stored.
		/// </summary>
		public static DocumentLink CreateSharedChildLink(string docType, string parentId, string permission)
		{
			return new DocumentLink(parentId, LinkTypeChild, docType)
				{
					Shared = true,
					Permission = permission,
				};
		}
        
        /// <summary>
        /// Writes only OneWay on top of the child link, so Permission resolves through its
        /// defaults: with Shared unset it reads "owner".
        /// </summary>
        public static DocumentLink CreateOneWayChildLink(string docType, string parentId, string permission)
        {
            return new DocumentLink(parentId, LinkTypeChild, docType)
            {
                OneWay = true,
            };
        }

        /// <summary>
        /// Factory hooks the base class uses to create DocumentLink instances; the id-only variant
        /// leaves DocumentType unset.
        /// </summary>
        protected override ActivityTrackingBackingStore CreateNewBackingStoreObject(CPJSONObject json)
        {
            return new DocumentLink(json);
        }

        protected override ActivityTrackingBackingStore CreateNewBackingStoreObjectWithId(string identifier)
        {
            return new DocumentLink(identifier, null);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The getter returns the stored IdentifierKey value, or else a UID generated once and
        /// cached in _tempId. Two reads before any set give the same value, and a later set takes
        /// over.
        /// </summary>
        public override string Identifier
        {
            set { SetValueForKey(IdentifierKey, value); }
            get
            {
                var guid = ResolveStringForKey(IdentifierKey);
                if (guid == null)
                {
                    if (_tempId == null)
                    {
                        _tempId = NativeStringUtility.GenerateUID();
                    }
                    guid = _tempId;
                }
                return guid;
            }
        }

        /// <summary>
        /// Reads the "id" key directly, without the generated fallback that Identifier applies.
        /// </summary>
        public string ActualId
        {
            get { return ResolveStringForKey("id"); }
        }

        /// <summary>
        /// An absent "type" key reads as LinkTypeParent, so links built without a type count as
        /// parent links.
        /// </summary>
        public string LinkType
		{
			get
			{
				if (ContainsKey("type"))
				{
					return ResolveStringForKey("type");
				}

				return LinkTypeParent;
			}
			set { SetValueForKey("type", value); }
		}

		/// <summary>
		/// Read and written under "documentType" with no fallback value.
		/// </summary>
		public string DocumentType
		{
			get { return ResolveStringForKey(DocumentTypeKey); }
			set { SetValueForKey(DocumentTypeKey, value); }
		}

        public bool OneWay
        {
            get { return ResolveBoolForKey(OneWayKey); }
            set { SetValueForKey(OneWayKey, value); }
        }

		public bool Shared
		{
			get { return ResolveBoolForKey(SharedKey); }
			set { SetValueForKey(SharedKey, value); }
		}

		/// <summary>
		/// Uses the base class's NEXTLINK_ID key, which CreateParentLinkWithNextDocumentId fills.
		/// </summary>
		public string NextLinkId
        {
            get { return ResolveStringForKey(ActivityTrackingBackingStore.NEXTLINK_ID); }
            set { SetValueForKey(ActivityTrackingBackingStore.NEXTLINK_ID, value); }
        }

        /// <summary>
        /// An explicit "permission" wins; otherwise a shared link reads "modify" and an unshared
        /// one "owner". For example, Shared true with no stored permission gives "modify".
        /// </summary>
        public string Permission
        {
            get
            {
                if (ContainsKey(PermissionKey))
                {
                    return ResolveStringForKey(PermissionKey);
                }
                if (Shared)
                {
                    return SharedPermissionTypeModify;
                }
                return SharedPermissionTypeOwner;
            }
            set { SetValueForKey(PermissionKey, value); }
        }

        public string ShareEmail
        {
            get { return ResolveStringForKey("shareEmail"); }
            set { SetValueForKey("shareEmail", value); }
        }

        public string Email
        {
            get { return ResolveStringForKey("email"); }
            set { SetValueForKey("email", value); }
        }

        public string Role
        {
            get { return ResolveStringForKey("role"); }
            set { SetValueForKey("role", value); }
        }

        public string CertificationRole
        {
            get { return ResolveStringForKey("certificationRole"); }
            set { SetValueForKey("certificationRole", value); }
        }

        public bool IsNew
        {
            get { return ResolveBoolForKey("new"); }
            set { SetValueForKey("new", value); }
        }

        public string LinkSuffix
        {
            get { return ResolveStringForKey("suffix"); }
            set { SetValueForKey("suffix", value); }
        }

        public string UserMessage
        {
            get { return ResolveStringForKey(UserMessageKey); }
            set { SetValueForKey(UserMessageKey, value); }
        }

        public bool DeleteWithParent
        {
            get { return ResolveBoolForKey(DeleteWithParentKey); }
            set { SetValueForKey(DeleteWithParentKey, value); }
        }

        /// <summary>
        /// An explicit "validated" value wins; otherwise any "expiration" key makes the link
        /// unvalidated, and a link with neither key counts as validated.
        /// </summary>
        public bool Validated
        {
            get
            {
                if (ContainsKey("validated"))
                {
                    return ResolveBoolForKey("validated");
                }
                if (ContainsKey("expiration"))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Plain auto-property, not kept in the backing store, so it is not part of the link's
        /// JSON.
        /// </summary>
        public bool IsExisting { get; set; }

        public long SharedTimeStamp => ResolveLongForKey(TimeStampKey);
        
		/// <summary>
		/// Null when "by" is absent.
		/// </summary>
		public CPJSONObject SharedBy
		{
			get
			{
				if (ContainsKey(SharedByKey))
				{
					return ResolveJSONForKey(SharedByKey);
				}
				return null;
			}
		}

		/// <summary>
		/// Returns the "g" object, but only when the "by" key is present; otherwise null.
		/// </summary>
		public CPJSONObject SharedFrom
		{
			get
			{
				if (ContainsKey(SharedByKey))
				{
					return ResolveJSONForKey(GroupKey);
				}
				return null;
			}
		} 
        
        /// <summary>
        /// The same "expiration" key whose presence makes Validated false.
        /// </summary>
        public long Expiration
		{
			get
			{
				return ResolveLongForKey("expiration");
			}
		}

        /// <summary>
        /// Parses the "shares" list on first read, wrapping each entry as a DocumentLink; with no
        /// key, the cached list is empty.
        /// </summary>
        public CPList Shares
        {
            get
            {
                if (_shares == null)
                {
                    _shares = new CPList();
                    if (ContainsKey(SharesKey))
                    {
                        var shares = ResolveListForKey(SharesKey);
                        for (var i = 0; i < shares.Count; i++)
                        {
                            // Each raw element is wrapped via CPJSONObject.CreateFromJSONObject
                            // before becoming a DocumentLink.
                            _shares.Add(new DocumentLink(CPJSONObject.CreateFromJSONObject(shares[i])));
                        }
                    }
                }
                return _shares;
            }
        }

        /// <summary>
        /// The getter turns "paths", a list of objects that each hold an "items" list, into a list
        /// of DocumentLink lists: [{items:[a,b]},{items:[c]}] gives [[A,B],[C]]. The result is
        /// cached in _ancestors.
        /// </summary>
        public CPList AncestorsPaths
        {
            get
            {
                if (_ancestors == null)
                {
                    _ancestors = new CPList();
                    if (ContainsKey("paths"))
                    {
                        var paths = ResolveListForKey("paths");
                        for (var i = 0; i < paths.Count; i++)
                        {
                            var path = CPJSONObject.CreateFromJSONObject(paths[i]);
                            var items = new CPList();
                            var aux = path.ResolveListForKey("items");
                            for (var j = 0; j < aux.Count; j++)
                            {
                                // Inner items become DocumentLink instances; the outer path
                                // objects are only used to reach "items".
                                items.Add(new DocumentLink(CPJSONObject.CreateFromJSONObject(aux[j])));
                            }
                            _ancestors.Add(items);
                        }
                    }
                }
                return _ancestors;
            }
            // Caches the given value and rebuilds "paths" in the same shape. The value must be
            // non-null and hold CPList elements whose entries are CPJSONObject, or the Count
            // access or the casts throw.
            set
            {
                _ancestors = value;
                var j = new CPList();
                for (var i = 0; i < value.Count; i++)
                {
                    var m = (CPList)value[i];
                    var jo = new CPJSONObject();
                    var l = new CPList();
                    for (var n = 0; n < m.Count; n++)
                    {
                        // Stores each entry's underlying JSONObject rather than the wrapper.
                        l.Add(((CPJSONObject)m[n]).JSONObject);
                    }
                    jo.SetValueForKey("items", l);
                    j.Add(jo.JSONObject);
                }
                SetValueForKey("paths", j);
            }
        }

        /// <summary>
        /// Written through SetLongProperty rather than SetValueForKey.
        /// </summary>
        public long ArchivedOn
        {
            get => ResolveLongForKey(ArchivedOnKey);
            set => SetLongProperty(ArchivedOnKey, value, null);
        }

        #endregion
    }
}
