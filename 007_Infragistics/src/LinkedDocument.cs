using System;
using System.Collections.Generic;

namespace Infragistics
{
	//Used for the backing store for a json object from the server that can be linked to parents
	public abstract class LinkedDocument : ActivityTrackingBackingStore
	{
		public static String DocumentTypeKey = "documentType";
		public static String LinksKey = "links";
		public static String SharesKey = "shares";
		public static String OrgsKey = "organizations";
		public static String RequestsKey = "requests";
		public static String AddLinksKey = "addLinks";
		public static String RemoveLinksKey = "removeLinks";
		public static String ProcessRemoveLinksFirstKey = "processRemoveFirst";
		public static String IsMutedKey = "isMuted";
		public static String ArchiveAction = "archive";
		public static String UnarchiveAction = "unarchive";
		public static String UnarchiveRequestAction = "unarchiveRequest";
		public static String UnarchiveDeniedAction = "unarchiveDenied";
		public static String UnarchiveGrantedAction = "unarchiveGranted";
		public static String ClearAIAction = "clearAI";
		public static String RetryAIAction = "retryAI";
		public static String DeleteAction = "delete";
		public static String DeletePermanentAction = "deletePermanent";
		public static String ValidateAction = "validate";
		public static String NotifyActionSelf = "notifyself";
		public static String NotifyActionParents = "notifyparents";
		public static String NotifyActionAncestors = "notifyancestors";
		public static String SenderKey = "sender";
		public static String AltSenderKey = "altsender";
		public static String IsRemovedKey = "isRemoved";
		public static String PendingRequestsKey = "pendingRequests";
		public static String MessageKey = "message";
		//used for connect issue
		public static String RequestedByUserKey = "requestedByUser";
		public static String OriginDocumentKey = "originDocument";

		long _timeStamp;
		CPList _links;
		CPList _sharedLinks;
		CPList _orgLinks;
		CPList _parentLinks;
		CPList _nonSharedLinks;
		CPList _workspaceIds;
		CPList _availableTeamIds;
		CPDictionary _linksById;
		// each path is a list of 0 or more DocumentLinks to parents
		//top path is the shared path because we only list shared paths if there are no valid ones;
		CPList _validPaths;
		//Valid paths will have shared docs/projects, non-members will give us that extra info
		CPList _sharedPaths;
		CPList _nonMemberPaths;
		CPDictionary _namedPathParts;
		CPDictionary _idPathParts;
		CPList _orderedNamedParts;

		CPDictionary _pagedChildDocumentInfos;

		CPList _shares;
		CPList _ancestors;

		// the doc type to use when the json has none stored
		protected abstract string FallbackDocType { get; }

		// Gets the list of child ids for the specified key. This lets us add new ids on the fly when you add a child doc locally.
		//Does NOT sort the list
		public abstract CPList ChildDocumentIdsForKey(string key);

		public LinkedDocument(CPJSONObject json) : this(null, json) { }

		public LinkedDocument(string contextId, CPJSONObject json)
			: base(contextId, json)
		{
			this._timeStamp = -1;
		}

		public virtual String ResolvedAlternateIdentifer()
		{
			return Identifier;
		}

		// this is used to mark a json file as being one that comes from the server directly, not a linkeddocument we're local tracking.
		public bool IsPredefined { get; set; }

		//We want to cancel the soft notification for adds so no waiting team members
		public bool CancelSoftNotificationOnAdd { get; set; }

		//Used to mark the doc as a Info doc (to be tracked in the info section) doesn't stop the doc from being switched to
		public bool TreatAsInfo { get; set; }

		//Used to mark the doc as a Info doc for later delivery
		public bool IsInfoDoc { get; set; }

		// Used to ignore navigate on notification
		public bool IgnoreNavigate { get; set; }

		// used to mark a doc that has gotten messages that mean it has activity in case someone wants to show unread activity on this doc.
		public bool HasSentActivityMessages { get; set; }

		//Used to bypass the callback system for when a page is fetched reload and instead add quietly
		public bool AddQuietly { get; set; }

		//linked documents don't generate their own ids
		protected override bool SupportsGeneratingId
		{
			get { return false; }
		}

		//falls back to the subclass doc type when none is stored
		public string DocType
		{
			get
			{
				String type = this.ResolveStringForKey(LinkedDocument.DocumentTypeKey);
				if (type == null)
					type = this.FallbackDocType;
				return type;
			}
			set
			{
				this.SetValueForKey(LinkedDocument.DocumentTypeKey, value);
			}
		}

		//Returns if this is a doc that has already been removed so we can avoid some actions
		public bool IsRemoved
		{
			get { return this.ResolveBoolForKey(IsRemovedKey); }
			set
			{
				this.SetBoolProperty(IsRemovedKey, value, false, null);
			}
		}

		//Return true if this doc should be marked removed instead of getting deleted
		public virtual bool ShouldRemoveInsteadOfDelete { get { return false; } }

		//The action for the server to take on this document
		public string Action
		{
			get { return this.ResolveStringForKey("action"); }
			set
			{
				this.SetStringProperty("action", value, null);
			}
		}

		//Used to mark the doc as a new document being added, we could use the link record but that might be slower
		public bool IsNewDocument
		{
			get { return this.ResolveBoolForKey("newDocument"); }
			set
			{
				this.SetBoolProperty("newDocument", value, null);
			}
		}

		//use to track if we don't want to see notifications from this doc
		public bool IsMuted
		{
			get { return this.ResolveBoolForKey(IsMutedKey); }
			set
			{
				this.SetBoolProperty(IsMutedKey, value, null);
			}
		}

		//Used to mark if we want to wait to do other requests until this call finishes updating the team links
		public bool AwaitLinksUpdate
		{
			get { return this.ResolveBoolForKey("awaitLinksUpdate"); }
			set
			{
				this.SetBoolProperty("awaitLinksUpdate", value, null);
			}
		}

		//used to make sure we only respond to messages for changes that have happened since our last fetch
		public virtual long TimeStamp
		{
			get
			{
				// -1 marks "not read yet". A stored value of -1 is read again from the json on
				// every access.
				if (this._timeStamp == -1)
				{
					this._timeStamp = ResolveLongForKey("_ts");
				}
				return this._timeStamp;
			}
			set
			{
				this._timeStamp = value;
				this.SetValueForKey("_ts", value);
			}
		}

		//This is used when a doc is resolved with a server id to create a local record from the session one
		protected override void CleanOutValuesOnCloneThatWillHaveNewId(ActivityTrackingBackingStore clone)
		{
			base.CleanOutValuesOnCloneThatWillHaveNewId(clone);
			//Get rid of the time stamp so we will always load what's on the cloud
			clone.RemoveForKey("_ts");
			//Get rid of any json to link in this object because it pertains to the doc id and not it's own
			if (ShouldCleanOutLinksWhenCloningWithNewId)
			{
				clone.RemoveForKey(LinkedDocument.LinksKey);
				clone.RemoveForKey(LinkedDocument.AddLinksKey);
				clone.RemoveForKey(LinkedDocument.RemoveLinksKey);
				clone.RemoveForKey(LinkedDocument.SharesKey);
				clone.RemoveForKey(LinkedDocument.OrgsKey);
			}
		}

		protected virtual bool ShouldCleanOutLinksWhenCloningWithNewId { get { return true; } }

		public CPList Links
		{
			get
			{
				EnsureLinks();
				return this._links;
			}
		}

		public bool ContainsLinkTo(string parentId)
		{
			return ContainsLinkTo(parentId, LinkedDocument.LinksKey);
		}

		public bool ContainsShareTo(string parentId)
		{
			return ContainsLinkTo(parentId, LinkedDocument.SharesKey);
		}

		//depends on List not sorting or returing new objects
		public bool ContainsLinkTo(string parentId, string key)
		{
			CPList list = this.ResolveListForKey(key);
			for (int i = 0; i < list.Count; i++)
			{
				CPJSONObject link = CPJSONObject.CreateFromJSONObject(list[i]);
				if (link.ResolveStringForKey(ActivityTrackingBackingStore.IDKey) == parentId)
				{
					return true;
				}
			}

			return false;
		}

		public void AddLink(DocumentLink link)
		{
			//Make sure we don't have a link for this doc (in case we are moving it to a new place);
			if (link.Identifier != null)
			{
				// The quiet remove skips the rebuild, since it happens once below after the new
				// link is added.
				RemoveLink(link.Identifier, true);
			}
			CPList list = this.ResolveListForKey(LinkedDocument.LinksKey);
			list.Add(link.JSONObject);
			this.SetValueForKey(LinkedDocument.LinksKey, list);
			// Clearing the cache makes EnsureLinks rebuild every derived collection and path from
			// the json.
			this._links = null;
			EnsureLinks();
		}

		//Adds the link without rebuilding the link collections
		protected void ProcessAddLinkQuietly(DocumentLink link)
		{
			CPList list = this.ResolveListForKey(LinkedDocument.LinksKey);
			list.Add(link.JSONObject);
			this.SetValueForKey(LinkedDocument.LinksKey, list);
			// The cache is only cleared here; collections rebuild lazily on the next access to
			// Links or the paths.
			this._links = null;
		}

		public void RemoveLink(string linkId, bool quietly)
		{
			RemoveLinkByKey(LinkedDocument.LinksKey, linkId);
			RemoveLinkByKey(LinkedDocument.SharesKey, linkId);

			this._links = null;
			if (!quietly)
			{
				EnsureLinks();
			}
		}

		protected void ProcessRemoveLinkQuietly(DocumentLink link)
		{
			string linkId = link.Identifier;
			RemoveLinkByKey(LinkedDocument.LinksKey, linkId);
			RemoveLinkByKey(LinkedDocument.SharesKey, linkId);

			this._links = null;
		}
		public void RemoveLinkByKey(string propKey, string linkId)
		{
			CPList list = this.ResolveListForKey(propKey);
			// This builds a new list instead of removing items in place, and it drops every entry
			// with a matching id, including duplicates.
			CPList newList = new CPList();
			for (int i = 0; i < list.Count; i++)
			{
				CPJSONObject link = CPJSONObject.CreateFromJSONObject(list[i]);
				if (CPStringUtility.AreStringsEqual(link.ResolveStringForKey(ActivityTrackingBackingStore.IDKey), linkId) == false)
				{
					newList.Add(list[i]);
				}
			}
			this.SetValueForKey(propKey, newList);
		}

		public string FirstValidParentId
		{
			// Preference order: first link of the first valid path, then the first parent link,
			// then null.
			get
			{
				CPList paths = this.ValidPaths;
				if (paths != null && paths.Count > 0)
				{
					CPList path = (CPList)paths[0];
					if (path.Count > 0)
					{
						return ((DocumentLink)path[0]).Identifier;
					}
				}

				//if we don't have any valid paths, default to a parent link before anything else
				CPList parents = this.ParentLinks;
				if (parents != null && parents.Count > 0)
					return ((DocumentLink)parents[0]).Identifier;

				return null;
			}
		}

		//The workspace ids of the parent links
		public CPList LinkedWorkspaceIds
		{
			get
			{
				EnsureLinks();
				return this._workspaceIds;
			}
		}

		//Subclasses decide if a team is available
		protected virtual bool IsGroupAvailable(string teamId)
		{
			return false;
		}

		//Returns a list of workspace ids on any ancestor path which are tagged as available
		public CPList ResolveAllAvailableAncestorWorkspaceIds()
		{
			// The result is cached until EnsureLinks rebuilds, which resets it to null.
			if (_availableTeamIds == null)
			{
				EnsureLinks();
				_availableTeamIds = new CPList();
				CPList wsIds = LinkedWorkspaceIds;
				CPDictionary seenItems = new CPDictionary();
				for (int i = 0; i < wsIds.Count; i++)
				{
					string wsId = (string)wsIds[i];
					if (NativeDictionaryUtility.ContainsKey(seenItems, wsId) == false)
					{
						seenItems[wsId] = wsId;
						if (IsGroupAvailable(wsId))
						{
							_availableTeamIds.Add(wsId);
						}
					}
				}
				//test the path
				CPList links = this.Links;
				for (int i = 0; i < links.Count; i++)
				{
					DocumentLink link = (DocumentLink)links[i];
					CPList allpaths = link.AncestorsPaths;
					if (allpaths.Count > 0)
					{
						for (int j = 0; j < allpaths.Count; j++)
						{
							CPList path = (CPList)allpaths[j];
							//examine each path to any workspace base
							for (int p = 0; p < path.Count; p++)
							{
								DocumentLink pathlink = (DocumentLink)path[p];
								if (DocumentLink.IsWorkspaceBase(pathlink.DocumentType) && NativeDictionaryUtility.ContainsKey(seenItems, pathlink.Identifier) == false)
								{
									seenItems[pathlink.Identifier] = pathlink.Identifier;
									if (IsGroupAvailable(pathlink.Identifier) == false)
									{
										// Once a workspace base is seen it is skipped on later
										// paths, so an unavailable base is never checked twice.
										break;
									}
									_availableTeamIds.Add(pathlink.Identifier);
									break;//don't process things after a workspace base because there are backup paths there
								}
							}
						}
					}
				}
			}
			return _availableTeamIds;
		}

		protected void EnsureLinks()
		{
			if (this._links == null)
			{
				_linksById = new CPDictionary();
				// Clearing the available team ids here keeps them from going stale when the links
				// change.
				_availableTeamIds = null;
				//the incoming json string is an array of link objects
				CPList list = this.ResolveListForKey(LinkedDocument.LinksKey);
				this._links = new CPList();
				this._parentLinks = new CPList();
				this._sharedLinks = new CPList();
				this._orgLinks = new CPList();
				this._nonSharedLinks = new CPList();
				this._workspaceIds = new CPList();
				//Let sublcasses set these up
				SetupLinkCollections();
				// Subclasses get their hook before any link is read, so collections they create
				// are empty when ProcessParentLink starts adding to them.
				for (int i = 0; i < list.Count; i++)
				{
					DocumentLink link = GetDocLink(list[i]);
					//Avoid duplicates that could happen on sv
					if (RegisterDocLink(link))
					{
						this._nonSharedLinks.Add(link);
						//save the parent links outside the awful map
						if (link.LinkType != null && link.LinkType == DocumentLink.LinkTypeParent)
						{
							this._parentLinks.Add(link);
							ProcessParentLink(link);
						}
					}
				}
				// Shares are read after links and all count as parent links whatever their link
				// type, so an id already registered as a link is never also counted as a share.
				list = this.ResolveListForKey(LinkedDocument.SharesKey);
				for (int i = 0; i < list.Count; i++)
				{
					DocumentLink link = GetDocLink(list[i]);
					link.Shared = true;
					//Avoid duplicates that could happen on sv
					if (RegisterDocLink(link))
					{
						this._sharedLinks.Add(link);
						this._parentLinks.Add(link);
						ProcessParentLink(link);
					}
				}
				// Org entries are forced to the org doc type, go into the non-shared list and are
				// never treated as parent links.
				list = this.ResolveListForKey(LinkedDocument.OrgsKey);
				for (int i = 0; i < list.Count; i++)
				{
					//This key only exists as a holder to create wrappers previously for a non-member to access an org, but also can be used for a supervisor
					DocumentLink link = GetDocLink(list[i]);
					link.DocumentType = DocumentLink.DocumentTypeOrg;
					//Avoid duplicates that could happen on sv
					if (RegisterDocLink(link))
					{
						//Just make it look to the app like this is an org not it's container
						this._orgLinks.Add(link);
						this._nonSharedLinks.Add(link);
					}
				}
				//let subs set thing up after link setup
				FinishedSettingUpLinks();
			}
		}

		private DocumentLink GetDocLink(object value)
		{
			return new DocumentLink(CPJSONObject.CreateFromJSONObject(value));
		}

		private bool RegisterDocLink(DocumentLink link)
		{
			string docId = link.Identifier;
			if (NativeDictionaryUtility.ContainsKey(this._linksById, docId) == false)
			{
				this._linksById[docId] = link;
				this._links.Add(link);
				return true;
			}
			return false;
		}

		protected virtual void SetupLinkCollections()
		{
			//Let subs override to get themselves ready
		}

		// builds the named paths once the links are set up
		protected virtual void FinishedSettingUpLinks()
		{
			if (this.SupportsNamedPaths)
			{
				this._namedPathParts = new CPDictionary();
				this._idPathParts = new CPDictionary();
				this._orderedNamedParts = new CPList();
				this._validPaths = new CPList();
				this._sharedPaths = new CPList();
				this._nonMemberPaths = new CPList();
				//let sub classes calc links
				CalculateParentLinkPaths(this.Links, this._validPaths, this._sharedPaths, this._nonMemberPaths);
				//roll up the results
				CPList writablePaths = this._validPaths;
				if (this._validPaths.Count == 0)
				{
					this._validPaths = this._sharedPaths;
					if (this._nonMemberPaths.Count > 0)
					{
						writablePaths = this._nonMemberPaths;
					}
					else
					{
						writablePaths = this._validPaths;
					}
					if (this._validPaths.Count == 0)
					{
						this._validPaths = this._nonMemberPaths;
					}
				}
				// now give the parent name a chance at the file path
				if (writablePaths.Count > 0)
				{
					CPList path = (CPList)writablePaths[0];
					for (int j = 0; j < path.Count; j++)
					{
						DocumentLink link = (DocumentLink)path[j];
						RegisterNamePart(link);
					}
				}

			}
		}

		public CPList SharedPaths
		{
			get
			{
				EnsureLinks();
				return this._sharedPaths;
			}
		}

		public CPList NonMemberPaths
		{
			get
			{
				EnsureLinks();
				return this._nonMemberPaths;
			}
		}

		public CPList ValidPaths
		{
			get
			{
				EnsureLinks();
				return this._validPaths;
			}
		}

		// this method needs to fill the given lists with paths to the parent link
		protected virtual void CalculateParentLinkPaths(CPList parents, CPList validPaths, CPList sharedPaths, CPList nonMemberPaths)
		{

		}

		protected virtual bool SupportsNamedPaths
		{
			get { return true; }
		}

		// records the name and id of a path link under its key
		protected void RegisterNamePart(DocumentLink link)
		{
			string name = link.Name;
			if (name == null)
			{
				name = TryToResolveDocumentNameFromLink(link);
				if(name == null)
				name = "";
			}
			//Note that each subclass is responsible for returning a key that maps to the doc type
			string key = BuildNamePartKeyForLink(link);
			if (key != null)
			{
				// A later link with the same key overwrites the earlier name and id for that key.
				this._namedPathParts[key] = name;
				if (link.Identifier != null)
				{
					this._idPathParts[key] = link.Identifier;
				}
				if (CPStringUtility.IsNullOrEmpty(name) == false)
				{
					//Don't want to do orgs because people won't recongnize an org by their name (in most cases)
					if (IncludeOrgInNamedPath || CPStringUtility.AreStringsEqual(link.DocumentType, DocumentLink.DocumentTypeOrg) == false)
					{
						this._orderedNamedParts.Add(name);
					}
				}
			}
		}

		protected virtual bool IncludeOrgInNamedPath
		{
			get { return false; }
		}

		protected virtual String TryToResolveDocumentNameFromLink(DocumentLink link)
		{
			return null;
		}

		//Return a /d/d/d type path built from the named parts after ensuring the links
		public virtual String ResolveAncestorSubtitle()
		{
			EnsureLinks();
			String title = null;
			if (this._orderedNamedParts != null)
			{
				//walk the named parts from the end of the list
				for (int i = this._orderedNamedParts.Count - 1; i >= 0; i--)
				{
					string part = (string)this._orderedNamedParts[i];
					if (title == null)
					{
						title = part;
					}
					else
					{
						title = title + "/" + part;
					}
				}
			}
			return title;
		}

		//Return null if there is no name part for this link
		protected virtual string BuildNamePartKeyForLink(DocumentLink link)
		{
			return link.DocumentType;
		}

		//Given a key and doc type you can get the name (or empty string if none has been registered
		public String ResolveNamePart(String key)
		{
			EnsureLinks();
			if (_namedPathParts != null && NativeDictionaryUtility.ContainsKey(_namedPathParts, key))
			{
				return (String)_namedPathParts[key];
			}
			return null;
		}

		//Given a key and doc type you can get the id part (or null if none has been registered
		public String ResolveIdPart(String key)
		{
			EnsureLinks();
			if (_idPathParts != null && NativeDictionaryUtility.ContainsKey(_idPathParts, key))
			{
				return (String)_idPathParts[key];
			}
			return null;
		}

		public String TeamName
		{
			get
			{
				return ResolveNamePart(DocumentLink.DocumentTypeTeam);
			}
		}

		public String ParentWorkspaceName
		{
			get
			{
				// Fallback order: project, team, org, user file; null if none of them is
				// registered.
				String name = ProjectName;
				if (name == null)
				{
					name = TeamName;
				}
				if (name == null)
				{
					name = ResolveNamePart(DocumentLink.DocumentTypeOrg);
				}
				if (name == null)
				{
					name = ResolveNamePart(DocumentLink.DocumentTypeUserFile);
				}
				return name;
			}
		}

		public virtual string ParentWorkspaceIdFromPath
		{
			get
			{
				String name = ProjectIdFromPath;
				if (name == null)
				{
					name = WorkspaceIdFromPath;
				}
				if (name == null)
				{
					name = OrgIdFromPath;
				}
				if (name == null)
				{
					name = UserIdFromPath;
				}
				return name;
			}
		}

		public String WorkspaceIdFromPath
		{
			get
			{
				return ResolveIdPart(DocumentLink.DocumentTypeTeam);
			}
		}

		public String UserIdFromPath
		{
			get
			{
				return ResolveIdPart(DocumentLink.DocumentTypeUserFile);
			}
		}

		public String ProjectName
		{
			get
			{
				return ResolveNamePart(DocumentLink.DocumentTypeProject);
			}
		}

		public String ProjectIdFromPath
		{
			get
			{
				return ResolveIdPart(DocumentLink.DocumentTypeProject);
			}
		}

		public String OrgIdFromPath
		{
			get
			{
				return ResolveIdPart(DocumentLink.DocumentTypeOrg);
			}
		}

		//Subclasses should override this method to specifically record just parent links
		protected virtual void ProcessParentLink(DocumentLink link)
		{
			if (DocumentLink.IsWorkspaceBase(link.DocumentType))
				_workspaceIds.Add(link.Identifier);
		}

		private void ResetData()
		{
			this._links = null;
		}

		public virtual void AddChildDocument(string key, LinkedDocument childDocument)
		{

		}

		public virtual void RemoveChildDocument(string key, string childId)
		{

		}

		public virtual void ChildDocumentUpdated(string key, string childId)
		{

		}

		//Called before we push out the doc and it's children to the cloud
		public virtual void BeforeDocumentUpdated()
		{

		}

		//Allows sub-classes to request additional service calls (sub graph callbacks that happen before we leave updating
		public virtual void PerformDocumentPendingActions()
		{

		}

		//alerts sub-classes that they have been added when they were added with a pending id
		public virtual void DocumentWasJustAddedTo(string parentId, string parentDocType)
		{

		}

		//Called when we are being removed from the system
		public virtual void DocumentWasDeleted()
		{

		}

		protected override CPList RegisterCollectionProperties()
		{
			CPList list = base.RegisterCollectionProperties();
			list.Add(LinkedDocument.RequestsKey);
			return list;
		}

		protected override ActivityTrackingBackingStore CreateChildItemForProperty(String property, CPJSONObject store)
		{
			//request links are stored as DocumentLink children
			if (property == LinkedDocument.RequestsKey)
			{
				return new DocumentLink(store);
			}
			return base.CreateChildItemForProperty(property, store);
		}

		public LinkedDocumentChildPagingInfo CollectionPagingInfoForKey(String collectionProperty)
		{
			EnsureCollectionPagingInfo(collectionProperty);
			// Returns null when the subclass creates no pager, because nothing gets stored for
			// that key.
			return (LinkedDocumentChildPagingInfo)this._pagedChildDocumentInfos[collectionProperty];
		}

		private void EnsureCollectionPagingInfo(String collectionProperty)
		{
			if (this._pagedChildDocumentInfos == null)
			{
				this._pagedChildDocumentInfos = new CPDictionary();
			}
			if (NativeDictionaryUtility.ContainsKey(this._pagedChildDocumentInfos, collectionProperty) == false)
			{
				//Let the blended class figure out what ids, doc type and filter (linktype ones)
				LinkedDocumentChildPagingInfo info = this.CreateLinkedDocumentPager(this.DocType, this.Identifier, collectionProperty);
				if (info != null)
				{
					this._pagedChildDocumentInfos[collectionProperty] = info;
				}
			}
		}

		//Use this after changing a filter to make sure we reload files not just show a different combination of what we have
		public void ResetPager(String key)
		{
			if (this._pagedChildDocumentInfos != null && NativeDictionaryUtility.ContainsKey(this._pagedChildDocumentInfos, key))
			{
				((LinkedDocumentChildPagingInfo)this._pagedChildDocumentInfos[key]).Unload();
				NativeDictionaryUtility.RemoveValue(this._pagedChildDocumentInfos, key);
			}
		}

		protected virtual LinkedDocumentChildPagingInfo CreateLinkedDocumentPager(string docType, string docId, string collectionProperty)
		{
			return null;
		}

		//Serializes the document without its links, shares and orgs
		public string GetDocumentJSON()
		{
			// Links, shares and orgs are taken out only for the length of the serialisation and
			// then put back. ResetData then forces the link caches to rebuild on the next access.
			object oldLinksValue = this.ResolveObjectForKey(LinkedDocument.LinksKey);
			this.RemoveForKey(LinkedDocument.LinksKey);
			object sharesValue = this.ResolveObjectForKey(LinkedDocument.SharesKey);
			this.RemoveForKey(LinkedDocument.SharesKey);
			object orgsValue = this.ResolveObjectForKey(LinkedDocument.OrgsKey);
			this.RemoveForKey(LinkedDocument.OrgsKey);
			string result = ConvertToString();
			this.SetValueForKey(LinkedDocument.LinksKey, oldLinksValue);
			this.SetValueForKey(LinkedDocument.SharesKey, sharesValue);
			this.SetValueForKey(LinkedDocument.OrgsKey, orgsValue);
			ResetData();
			CleanupAfterPost();
			return result;
		}

		public CPList Shares
		{
			get
			{
				if (_shares == null)
				{
					this._shares = new CPList();
					CPList list = this.ResolveListForKey(LinkedDocument.SharesKey);
					for (int i = 0; i < list.Count; i++)
					{
						_shares.Add(new DocumentLink(CPJSONObject.CreateFromJSONObject(list[i])));
					}
				}
				return this._shares;
			}
		}

		public CPList ParentLinks
		{
			get
			{
				EnsureLinks();
				return this._parentLinks;
			}
		}

		/// <summary>
		/// More than one parent link, counting shares, makes the doc shared.
		/// </summary>
		public bool IsShared { get { return this.ParentLinks.Count > 1; } }

		public CPList Ancestors
		{
			get
			{
				if (this._ancestors == null)
				{
					this._ancestors = this.ResolveListForKey("ancestors");
				}
				return this._ancestors;
			}
		}

		public CPList FileIds {
			get {
				//the ids of the files that have been added to the doc
				CPList result = new CPList();
				CPList list = this.ResolveListForKey(DocumentLink.FileIdsCollectionKey);
				for (int i = 0; i < list.Count; i++)
				{
					CPJSONObject fileObject = CPJSONObject.CreateFromJSONObject(list[i]);
					if (fileObject.ContainsKey("id"))
					{
						result.Add(fileObject.ResolveStringForKey("id"));
					}
				}
				return result;
			}
		}

		public CPList Files
		{
			get
			{
				return this.ChildDocumentIdsForKey(DocumentLink.FilesCollectionKey);
			}
		}

		protected virtual CloudFile CreateCloudFile(CPJSONObject json)
		{
			return new GenericCloudFile(this.ContextId, json);
		}

		protected virtual void RegisterFile(CloudFile file)
		{

		}

		protected virtual void UnregisterFile(string fileId)
		{

		}

		public bool ProcessRemoveLinksFirst
		{
			get { return this.ResolveBoolForKey(LinkedDocument.ProcessRemoveLinksFirstKey); }
			set
			{
				this.SetBoolProperty(LinkedDocument.ProcessRemoveLinksFirstKey, value, null);
			}
		}

		public void SetLinksToAdd(CPList links)
		{
			CPList list = this.ResolveListForKey(LinkedDocument.AddLinksKey);
			for (int i = 0; i < links.Count; i++)
			{
				DocumentLink link = (DocumentLink)links[i];
				this.AddLink(link);
				list.Add(link.JSONObject);
			}
			UpdateAddLinks(list);
		}

		// track links to add to document but do not update the local document or call any callbacks
		void UpdateAddLinks(CPList links)
		{
			if (links.Count > 0)
			{
				SetObjectProperty(LinkedDocument.AddLinksKey, links);
				return;
			}
			RemoveFromLedger(LinkedDocument.AddLinksKey);
			RemoveForKey(LinkedDocument.AddLinksKey);
		}

		public virtual bool AddSingleLinkToAdd(DocumentLink link)
		{
			return AddSingleLinkToAdd(link, null);
		}

		public virtual bool AddSingleLinkToAdd(DocumentLink link, BackingStoreActivity activity)
		{
			// This reads the pending remove list, not the add list. Re-adding a link that is
			// queued for removal cancels that removal instead of queuing a new add.
			CPList addLinks = GetRemoveLinks();
			CPList newList = new CPList();
			for (int i = 0; i < addLinks.Count; i++)
			{
				//remove any existing links to the same document with the same shared state
				DocumentLink addLink = (DocumentLink)addLinks[i];
				// A match needs both the same id and the same shared state; a share and a plain
				// link to one parent are kept apart.
				if (link.Identifier != addLink.Identifier || link.Shared != addLink.Shared)
				{
					newList.Add(addLink.JSONObject);
				}
				else
				{
					//we are cancelling out this link request
					AddLink(link);
					RemoveFromLedger(link.Identifier);//we don't want to update this link because the client itself will add it to link store immediately
				}
			}
			//track the final list
			if (newList.Count != addLinks.Count)
			{
				UpdateRemoveLinks(newList);
			}
			else
			{
				DocumentLink existingLink = ResolveLinkByItemId(link.Identifier);
				bool isnewlink = existingLink == null;
				bool stateswitch = false;
				// For an existing link, any change in permission, sharing, direction or role, or
				// any next-link, stop-share, send-message or start-share key, counts as a state
				// switch that has to be sent again.
				if (isnewlink == false)
				{
					if (CPStringUtility.AreStringsEqual(existingLink.Permission, link.Permission) == false ||
						existingLink.Shared != link.Shared ||
						existingLink.OneWay != link.OneWay ||
						CPStringUtility.AreStringsEqual(existingLink.Role, link.Role) == false ||
						CPStringUtility.AreStringsEqual(existingLink.CertificationRole, link.CertificationRole) == false ||
						link.NextLinkId != null || link.ContainsKey(DocumentLink.StopShareKey) || link.ContainsKey(DocumentLink.SendMessageKey) || link.ContainsKey(DocumentLink.StartShareKey)
					)
					{
						stateswitch = true;
					}
				}
				//If it's probably a change in some state tracking other than docType or LinkType simply add it again
				if (isnewlink || stateswitch)
				{
					//Change permission or it was a change, not an add
					if (stateswitch)
					{
						//we must get rid of the last item, because we're using id as map keys in server
						RemoveLinkByKey(LinkedDocument.AddLinksKey, link.Identifier);
					}
					CPList links = new CPList();
					links.Add(link);
					// SetLinksToAdd also runs AddLink, which replaces any local link with this id,
					// so the local store shows the change at once.
					SetLinksToAdd(links);
					//Allow subtype to update and track things, such as a spotlight for new team members, or a corresponding state change
					if (isnewlink)
					{
						AddingLink(link, activity);
					}
					else if (stateswitch)
					{
						UpdatingLink(link, activity);
					}
					return true;
				}
			}
			// Returns false when the link already exists and nothing it carries differs, so the
			// caller knows no request was queued.
			return false;
		}

		CPList _additionalLinksToAddPostUpdate;

		public void AddLinksToAddPostUpdate(DocumentLink link)
		{
			if (this._additionalLinksToAddPostUpdate == null)
			{
				this._additionalLinksToAddPostUpdate = new CPList();
			}
			this._additionalLinksToAddPostUpdate.Add(link);
		}

		public CPList GetAdditionalLinksToAddPostUpdate()
		{
			return this._additionalLinksToAddPostUpdate;
		}

		public void ResetAdditionalLinksToAddPostUpdate()
		{
			this._additionalLinksToAddPostUpdate = null;
		}

		protected virtual void AddingLink(DocumentLink link, BackingStoreActivity activity)
		{
			if (activity != null)
			{
				AddToLedger(link.Identifier, activity);
			}
		}

		protected virtual void UpdatingLink(DocumentLink link, BackingStoreActivity activity)
		{
			if (activity != null)
			{
				AddToLedger(link.Identifier, activity);
			}
		}

		protected virtual void RemovingLink(DocumentLink link, BackingStoreActivity activity)
		{
			if (activity != null)
			{
				AddToLedger(link.Identifier, activity);
			}
		}

		public void AddSingleRequestLink(DocumentLink link)
		{
			AddChildItemForProperty(LinkedDocument.RequestsKey, link, true, null);
		}

		public void AddSingleRequestLink(DocumentLink link, BackingStoreActivity activity)
		{
			AddChildItemForProperty(LinkedDocument.RequestsKey, link, true, activity);
		}

		public void RemoveSingleRequestLink(DocumentLink link)
		{
			RemoveChildItemForProperty(LinkedDocument.RequestsKey, link, true, null);
		}

		public void RemoveSingleRequestLinkById(String linkId)
		{
			CPList links = GetRequestLinks();
			for (int i = 0; i < links.Count; ++i)
			{
				DocumentLink link = (DocumentLink)links[i];
				if (link.Identifier == linkId)
				{
					RemoveSingleRequestLink(link);
					return;
				}
			}
		}

		public CPList GetRequestLinks()
		{
			return this.ResolveChildList(LinkedDocument.RequestsKey);
		}

		// Peer updates require passing in sender id on messages
		// Sv manages senders on address regardless of where they appear on the message (PW docs are warnings)
		public void AddUpdateMessage(CPJSONObject messageJson, bool includeSenderId, String whoToNotify, bool notifyJustMe, bool notifyParents, DocumentLink ancestorToNotify, bool sendSoftNotification)
		{
			if (includeSenderId)
			{
				// The sender id goes under the sender key only for peer updates; otherwise it goes
				// under the alt-sender key.
				messageJson.SetValueForKey(LinkedDocument.SenderKey, ResolveSenderId());
			}
			else
			{
				messageJson.SetValueForKey(LinkedDocument.AltSenderKey, ResolveSenderId());
			}
			string message = messageJson.ConvertToString();
			CPJSONObject notifyJson = new CPJSONObject();
			notifyJson.SetValueForKey("message", message);
			notifyJson.SetValueForKey("notifyJustMe", notifyJustMe);
			// The server flag is the inverse of notifyParents.
			notifyJson.SetValueForKey("skipParents", notifyParents == false);
			notifyJson.SetValueForKey("isSoft", sendSoftNotification);
			if (ancestorToNotify != null)
			{
				CPList ancestors = new CPList();
				ancestors.Add(ancestorToNotify.JSONObject);
				notifyJson.SetValueForKey("ancestorsWithType", ancestors);
			}
			if (whoToNotify != null)
			{
				notifyJson.SetValueForKey("action", whoToNotify);
			}
			CPList notifiers = this.ResolveListForKey("sendNotifications");
			// Notifications build up until ClearDirtyState removes them after a successful update.
			notifiers.Add(notifyJson.JSONObject);
			this.SetValueForKey("sendNotifications", notifiers);
		}

		// looks in our links first, then lets subclasses resolve child links
		public DocumentLink ResolveLinkByItemId(string linkItemId)
		{
			EnsureLinks();
			// Only links, shares and orgs are searched here; anything else is left to the
			// subclass.
			if (NativeDictionaryUtility.ContainsKey(_linksById, linkItemId))
			{
				return (DocumentLink)_linksById[linkItemId];
			}
			return ResolveChildLinkById(linkItemId);
		}

		protected virtual DocumentLink ResolveChildLinkById(String linkId)
		{
			return null;
		}
		//Checks our local cache for this link and finds the doc type to send in the request to remove
		public void AddSingleLinkToRemove(DocumentLink link)
		{
			AddSingleLinkToRemove(link, null);
		}

		//Checks if we are removing a link we have added but not yet converted to a real link.
		private bool IsRemovingAddLink(String linkId)
		{
			// Removing a link that is still only in the add queue drops it from that queue and
			// from the local links. The method then returns true, so no remove request reaches the
			// server.
			EnsureLinks();
			CPList addLinks = GetAddLinks();
			CPList newList = new CPList();
			for (int i = 0; i < addLinks.Count; i++)
			{
				//remove any existing links to the same document
				DocumentLink addLink = (DocumentLink)addLinks[i];
				if (linkId != addLink.Identifier)
				{
					newList.Add(addLink.JSONObject);
				}
				else
				{
					//we are cancelling out this link request
					RemoveLink(linkId, true);
					RemoveFromLedger(linkId);//we don't want to update this link because the client itself will add it to link store immediately
				}
			}
			//track the final list
			if (newList.Count != addLinks.Count)
			{
				UpdateAddLinks(newList);
				return true;
			}
			return false;
		}

		public void AddSingleLinkToRemove(DocumentLink link, BackingStoreActivity activity)
		{
			if (link != null && this.IsRemovingAddLink(link.Identifier) == false)
			{
				DocumentLink existingLink = this.ResolveLinkByItemId(link.Identifier);
				if (existingLink != null)
				{
					// the server expects the doctype on the request so make sure we are right before sending that along (as the store cannot know the doctype sv still needs that key)
					link.DocumentType = existingLink.DocumentType;
					link.LinkType = existingLink.LinkType;//error responses were data type mismatch on nulls being passed
					link.Permission = existingLink.ResolveStringForKey("permission");
					link.Shared = existingLink.Shared;
					link.OneWay = existingLink.OneWay;
					CPList links = this.ResolveListForKey(LinkedDocument.RemoveLinksKey);
					// remove this link from the local doc because we permanently remove it on the cloud on our required call to update
					RemoveLink(link.Identifier, false);
					// Both RemovingLink overloads run: the first one is the subclass hook, the
					// second one records the activity in the ledger.
					RemovingLink(link);
					RemovingLink(link, activity);
					links.Add(link.JSONObject);
					UpdateRemoveLinks(links);
				}
			}
		}

		public void RemoveMemberLink(string childId, string childDocType, BackingStoreActivity activity)
		{
			RemoveLinkInternal(childId, childDocType, DocumentLink.LinkTypeMember, activity, false);
		}

		public void RemoveChildLink(string childId, string childDocType, BackingStoreActivity activity)
		{
			RemoveLinkInternal(childId, childDocType, DocumentLink.LinkTypeChild, activity, false);
		}

		public void RemoveOneWayChildLink(string childId, string childDocType, BackingStoreActivity activity)
		{
			RemoveLinkInternal(childId, childDocType, DocumentLink.LinkTypeChild, activity, true);
		}

		public void RemoveChildLink(DocumentLink link, BackingStoreActivity activity)
		{
			CPList links = this.ResolveListForKey(LinkedDocument.RemoveLinksKey);
			RemovingLink(link, activity);
			RemovingLink(link);
			links.Add(link.JSONObject);
			UpdateRemoveLinks(links);
		}

		//We create a link and store it in the removelinks spot, no need to "add" it here
		private void RemoveLinkInternal(String docId, String docType, String linkType, BackingStoreActivity activity, bool oneWay)
		{
			DocumentLink link = new DocumentLink(docId, linkType, docType);
			if (oneWay)
				link.OneWay = true;
			RemoveChildLink(link, activity);
		}

		void UpdateRemoveLinks(CPList links)
		{
			if (links.Count > 0)
			{
				SetObjectProperty(LinkedDocument.RemoveLinksKey, links);
				return;
			}
			RemoveFromLedger(LinkedDocument.RemoveLinksKey);
			//Don't remove the json property as we could have stuff processed already, removing it locally is done in updateResult
		}

		public bool AddSingleLinkToRemoveById(String linkItemId)
		{
			return AddSingleLinkToRemoveById(linkItemId, null);
		}

		public bool AddSingleLinkToRemoveById(String linkItemId, BackingStoreActivity activity)
		{
			EnsureLinks();
			// no need to make an api call if we don't have it.
			if (IsRemovingAddLink(linkItemId) == false && NativeDictionaryUtility.ContainsKey(_linksById, linkItemId))
			{
				DocumentLink existingLink = (DocumentLink)_linksById[linkItemId];
				AddSingleLinkToRemove(existingLink, activity);
				return true;
			}
			return false;
		}

		protected virtual void RemovingLink(DocumentLink link)
		{
			//Let subs respond to removes, since the link store doesn't have enough info to find out what changed
		}

		//Called after we have sent in the document links
		protected virtual void CleanupAfterPost()
		{

		}

		//Called after a successful update of this store JSON on the cloud
		public override void ClearDirtyState()
		{
			base.ClearDirtyState();
			ClearAddRemoveLinks();
			this.RemoveForKey("sendNotifications");
		}

		public void ClearAddRemoveLinks()
		{
			this.RemoveForKey(LinkedDocument.AddLinksKey);
			this.RemoveForKey(LinkedDocument.RemoveLinksKey);
		}

		private CPList GetLinksForPropertyId(String prop)
		{
			CPList list = new CPList();
			if (this.ContainsKey(prop))
			{
				CPList links = this.ResolveListForKey(prop);
				for (int i = 0; i < links.Count; i++)
				{
					list.Add(new DocumentLink(CPJSONObject.CreateFromJSONObject(links[i])));
				}
			}
			return list;
		}

		public CPList GetAddLinks()
		{
			return GetLinksForPropertyId(LinkedDocument.AddLinksKey);
		}

		public CPList GetRemoveLinks()
		{
			return GetLinksForPropertyId(LinkedDocument.RemoveLinksKey);
		}
		//sub classes need to override this to include their own logic for special properties
		public override bool CanBeUpdatedPartially
		{
			get
			{
				// Any pending add or remove link, or an archive or unarchive action, forces a full
				// update instead of a partial one.
				return this.GetAddLinks().Count == 0 && this.GetRemoveLinks().Count == 0 && CPStringUtility.AreStringsEqual(Action, ArchiveAction) == false && CPStringUtility.AreStringsEqual(Action, UnarchiveAction) == false;
			}
		}

		//Allows sub-classes to send the sender id but returns null in a generic doc (requires profileId in Project and Slide).
		protected virtual String ResolveSenderId()
		{
			return null;
		}

		public virtual bool Shared
		{
			get
			{
				return ResolveBoolForKey("shared");
			}
		}

		//Called when a new store is going to replace this store but you are want us to transfer over 'session only' values not persisted on the cloud
		public virtual void TransferReferences(LinkedDocument newDocument)
		{
			if (this._pagedChildDocumentInfos != null)
			{
				// Ownership moves to the new document, so Unload on this one does not unload
				// pagers that are still in use.
				newDocument._pagedChildDocumentInfos = this._pagedChildDocumentInfos;
				this._pagedChildDocumentInfos = null;//transfer ownership
			}
			newDocument.TransferNotificationsAndCallbackStores(this);
		}

		//The search library uses this to raise all a certain types documents child documents (uses action documentAddedQuietly to raise them) 
		public virtual void EnsureChildDocuments(String key)
		{

		}

		public virtual CPList GetStringsToSearch()
		{
			CPList strings = new CPList();
			strings.Add(this.Name);
			return strings;
		}

		public virtual CPList ResolveSharedMembers()
		{
			return ResolveSharedMembers(null);
		}

		public virtual CPList ResolveSharedMembers(String myTeamId)
		{
			return new CPList();
		}

		public string OverrideActivityUserId { get; set; }

		// store the epoch time when a file was archived. We set this client-side but the cloud updates it server-side async (at least for folders)
		public long ArchivedOn
		{
			get { return ResolveLongForKey(DocumentLink.ArchivedOnKey); }
			set
			{
				this.SetLongProperty(DocumentLink.ArchivedOnKey, value, null);
			}
		}

		// store the parent link that this was archived by. This is so we can double check the time/date on the linkstore on the svr rather than relying on svr archivedOn
		public DocumentLink ArchivedParent { get; set; }

		public String ArchivedBy
		{
			get
			{
				CPJSONObject member = this.ResolveJSONForKey("archivedBy");
				if (member != null)
				{
					return member.ResolveStringForKey("id");
				}
				return null;
			}
		}

		//Who denied the unarchive request
		public string UnarchiveRequestDeniedBy
		{
			get
			{
				return ResolveStringForKey("unarchiveRequestDeniedBy");
			}
		}
		//Who granted the unarchive request
		public string UnarchiveRequestGrantedBy
		{
			get
			{
				return ResolveStringForKey("unarchiveRequestGrantedBy");
			}
		}

		//For PW folders that are archived we treat them as gone
		public virtual bool HideArchivedDoc
		{
			get
			{
				return false;
			}
		}
		// need to unload child docs as well
		public override void Unload()
		{
			base.Unload();
			if (this._pagedChildDocumentInfos != null)
			{
				CPList keys = NativeDictionaryUtility.GetKeys(this._pagedChildDocumentInfos);
				for (int i = 0; i < keys.Count; i++)
				{
					((LinkedDocumentChildPagingInfo)this._pagedChildDocumentInfos[(string)keys[i]]).Unload();
				}
				this._pagedChildDocumentInfos = null;
			}
		}

		public bool IsMeasureUpToDate
		{
			get
			{
				String id = ResolveIdentifier();
				// With no identifier, the measure always counts as up to date, and setting it does
				// nothing.
				return id == null || CPMemoryStateManager.Manager(this.ContextId).GetBoolValue("measureUpToDate" + id);
			}
			set
			{
				String id = ResolveIdentifier();
				if (id != null)
				{
					CPMemoryStateManager.Manager(this.ContextId).SetValue("measureUpToDate" + id, value);
				}
			}
		}

		public virtual string ResolveDisplayName()
		{
			return Name;
		}

		protected String _docRefId;
		public String RefId { get { return _docRefId; } }

		public virtual void AddDocRefId(String refId)
		{
			// A null or empty ref id never overwrites the current one.
			if (CPStringUtility.IsNullOrEmpty(refId) == false)
			{
				this._docRefId = refId;
			}
		}

		//Used to allow files to not pass off their ownership of child objects
		public bool OverrideTransfer { get; set; }

		public virtual void PrepareToBeSaved()
		{

		}

		public virtual string UpdatedTitle { get { return null; } }
	}
}
