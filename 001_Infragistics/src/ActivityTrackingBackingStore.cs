/*
 * Keeps JSON-backed data whose edits are recorded against a snapshot, so that only the changes can
 * be collected and sent as a partial document. The first tracked edit calls EnsureBackup. It
 * copies the current JSON into an original backup, makes an empty partial document carrying the
 * same id, and starts a ledger that maps each changed key to an activity. The typed setters
 * compare each new value with the backup: an equal value reverts the ledger entry, and a different
 * one is written to both this store and the partial document. Deletions become keys with the
 * "#delete#" prefix. Child collections live as id lists plus lookups, with order in partial
 * documents given by next-link ids. UpdatePartial applies incoming changes,
 * ResolveDocumentWithChanges gathers outgoing ones, and ClearDirtyState makes the current state
 * the new baseline.
 */
using System;
using System.Collections.Generic;

namespace Infragistics
{
    /// <summary>
    /// Class manges a backing store for data that can track changes
    /// </summary>
    public abstract class ActivityTrackingBackingStore : BackingStoreObjectBase
    {
        /// <summary>
        /// Key for ids inside child item JSON. UpdatePartial uses it to skip the id and to read
        /// child ids. It is fixed, unlike IdentifierKey, which subclasses can override.
        /// </summary>
        public static string IDKey = "id";
        /// <summary>
        /// Prefix that turns a property name or child id into a deletion marker, so "color" becomes
        /// "#delete#color". The marker travels in the partial document and in this store's JSON
        /// until ClearDirtyState strips it.
        /// </summary>
        private static string DELETE_PREFIX = "#delete#";
        /// <summary>
        /// Key on a child item that holds the id of the sibling it must sit in front of.
        /// UpdatePartial reads it to place moved or added children.
        /// </summary>
        public static string NEXTLINK_ID = "nextLinkId";
        /// <summary>
        /// Next-link value meaning the child belongs at the end of its list.
        /// GetNextChildItemLinkIdForIndex returns it for the final index.
        /// </summary>
        public static string LASTLINK_ID = "LAST";

        /// <summary>
        /// Default key for the display name. NameKey returns it unless a subclass overrides
        /// NameKey.
        /// </summary>
        public static string DefaultNameKey = "name";
        /// <summary>
        /// Key of the boolean flag read and written by IsDefault. The Name setter clears this flag
        /// whenever a name is assigned.
        /// </summary>
        public static string DefaultKey = "default";

        //this background has to do with Ids and named Ids.
        //A default spreadsheet has no name and still has no id. We do not set a tab id
        //If someone changes the name - then they would be saving to a tab with no id and a name
        // The server wants an id to set things to. So we must be sure that the default
        // store has an id with a name or null and not blank. So if we have no id, then we should
        //generate an id.

        //I set this to an ignore feature - and just ignored tabs being default.
        protected virtual string IdentifierKey { get { return IDKey;} }

        /// <summary>
        /// When true, the Identifier getter creates and stores an id the first time it finds none.
        /// The base returns false, so the base getter can return null.
        /// </summary>
        protected virtual bool AutoGenerateIdentifierIfNull
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Set of delete-prefixed keys written into this store, each mapped to an empty string.
        /// ClearDirtyState removes these keys from the JSON and then drops the set.
        /// </summary>
        private CPDictionary _deletedFieldsLookup;
        /// <summary>
        /// Partial JSON objects applied without tracking, in arrival order. TransferPartialChanges
        /// replays them onto another store.
        /// </summary>
        private CPList _partialJsonApplied;
        /// <summary>
        /// Per property, a temp store holding tracked nested changes that arrived before a child
        /// tracking store was registered for that property. ResolveChildTrackingObject hands them
        /// over later.
        /// </summary>
        private CPDictionary _trackedChildInfoObjectsNotLoadedYet;
        /// <summary>
        /// Same as the tracked pending dictionary, but for nested changes applied without tracking.
        /// </summary>
        private CPDictionary _childInfoObjectsNotLoadedYet;
        /// <summary>
        /// Cached result of RegisterCollectionProperties. It is filled on first use by
        /// CollectionPropertyNames.
        /// </summary>
        private CPList _collectionPropertyNames;
        /// <summary>
        /// Maps a changed key to its activity. Keys are property names, delete keys, or a
        /// collection property joined with a child id. A non-empty ledger is what makes IsDirty
        /// true.
        /// </summary>
        private CPDictionary _ledger;
        /// <summary>
        /// Deep copy of the JSON taken when tracking began. Setters compare against it, and
        /// RemoveFromLedger restores values from it.
        /// </summary>
        private ActivityTrackingBackingStore _originalBackup;

        /// <summary>
        /// Store holding only the changed values, created with this store's id and flagged as
        /// partial so it never tracks itself. PartialDocument exposes it.
        /// </summary>
        private ActivityTrackingBackingStore _partialDocumentToUpdate;
        private bool _isBackup;
        /// <summary>
        /// Activities gathered by ResolveDocumentWithChanges. They are stored only on the returned
        /// root document.
        /// </summary>
        private CPList _activityList;
        /// <summary>
        /// True only while CloneObject is building this instance as a clone.
        /// </summary>
        private bool _isCloning;
        /// <summary>
        /// Child tracking stores per property. UpdatePartial forwards nested JSON to them, and
        /// dirty checks, cleanup and unload recurse into them.
        /// </summary>
        private CPDictionary _childInfo;
        /// <summary>
        /// Temp stores already handed to a child via TransferLedgerFrom, kept so a later
        /// registration for the same property can copy the ledger again.
        /// </summary>
        private CPDictionary _appliedTrackedChildInfoObjectsAlreadytLoaded;

        /// <summary>
        /// Untracked counterpart of the applied dictionary above. It is created together with the
        /// untracked pending dictionary.
        /// </summary>
        private CPDictionary _appliedChildInfoObjectsAlreadyLoaded;
        /// <summary>
        /// Per collection property, a dictionary with "ids" (ordered child ids), "lookup" (id to
        /// store), "md" (children removed under tracking) and, once custom lists exist, "clp"
        /// (their names).
        /// </summary>
        private CPDictionary _childCollectionInfo;
        /// <summary>
        /// Set when Unload starts and never reset, so repeated or cyclic Unload calls return at
        /// once.
        /// </summary>
        private bool _isUnloading;

        /// <summary>
        /// The callback manager and the pending notification list are created together by
        /// EnsureCallbackManager. EnqueuePropertyChanged does nothing until both exist.
        /// </summary>
        private CPKeyedRegistrationManager _propertyCallbackManager;
        private CPList _pendingPropertyNotifications;

        /// <summary>
        /// Single pending timer from UpdateWithDelay. It is replaced on every call and stopped by
        /// ClearTimer.
        /// </summary>
        private CPTimer _updateTimer;

        /// <summary>
        /// The base store has no kind and returns null; subclasses override this.
        /// </summary>
        public virtual string ResolveKind()
        {
            //no kind by default
            return null;
        }

        /// <summary>
        /// Construction only passes the context id and JSON to the base. Tracking state is created
        /// lazily by EnsureBackup on the first tracked edit.
        /// </summary>
        public ActivityTrackingBackingStore(string contextId, CPJSONObject json)
            : base(contextId, json)
        {
           
        }

        /// <summary>
        /// Factory used to build the original backup, clones and cloned partial documents from
        /// JSON. It must return a store of the same subclass so the overridden hooks still apply.
        /// </summary>
        protected abstract ActivityTrackingBackingStore CreateNewBackingStoreObject(CPJSONObject json);
        /// <summary>
        /// Factory for the empty partial document. It receives only this store's current id.
        /// </summary>
        protected abstract ActivityTrackingBackingStore CreateNewBackingStoreObjectWithId(string identifier);

        /// <summary>
        /// Defaults to Identifier, so it can be null when no id has been set and auto-generation is
        /// off.
        /// </summary>
        public virtual string NavigationId
        {
            get
            {
                return Identifier;
            }
        }

        /// <summary>
        /// Reads and writes the id under IdentifierKey directly in the JSON, outside the ledger.
        /// </summary>
        public virtual string Identifier
        {
            get {
                string id = ResolveStringForKey(IdentifierKey);
                if (id == null && AutoGenerateIdentifierIfNull)
                {
                    // The generated id is assigned through the setter, so it is stored and
                    // IdentifierChanged fires, because the old value was null.
                    id = NativeStringUtility.GenerateUID();
                    Identifier = id;
                }
                return id;
            }
            set {
                // The old id is read before the write so the change check below compares against
                // the previous value.
                string oldId = ResolveStringForKey(IdentifierKey);
                // SetValueForKey bypasses tracking, so changing the id never adds a ledger entry.
                // ForceIdentifierUpdate is the tracked route.
                SetValueForKey(IdentifierKey, value);
                // IdentifierChanged fires only for a real change. Setting "a" over "a" does
                // nothing extra.
                if (!CPStringUtility.AreStringsEqual(value, oldId))
                {
                    IdentifierChanged();
                }
            }
        }

        public virtual string ResolveIdentifier()
        {
            return Identifier;
        }

        public virtual string IdForSelection
        {
            get
            {
                return Identifier;
            }
        }


        /// <summary>
        /// Routes the id through SetStringProperty, so under tracking a new id is compared with the
        /// backup and ledgered. A null id leaves the stored value in place.
        /// </summary>
        public void ForceIdentifierUpdate(string newId)
        {
            SetStringProperty(IdentifierKey, newId, null);
        }

        /// <summary>
        /// The base allows partial updates. Subclasses can return false.
        /// </summary>
        public virtual bool CanBeUpdatedPartially
        {
            get
            {
                return true;
            }
        }

        

        /// <summary>
        /// Hook called before each key is applied. For a deletion key it is called twice: once with
        /// the prefixed key and once with the plain property name.
        /// </summary>
        protected virtual void PartialPropertyUpdating(string key, CPJSONObject json)
        { }

        /// <summary>
        /// Applies the JSON without tracking. The overload below appends it to the saved partials
        /// so it can be replayed.
        /// </summary>
        public void UpdatePartial(CPJSONObject json)
        {
            UpdatePartial(json, false);
        }

        /// <summary>
        /// Replays every saved partial onto doc in the order received. Each replay is untracked, so
        /// doc records them in its own saved list as well.
        /// </summary>
        public void TransferPartialChanges(ActivityTrackingBackingStore doc)
        {
            if (_partialJsonApplied != null)
            {
                for (int i = 0; i < _partialJsonApplied.Count; i++)
                {
                    CPJSONObject json = (CPJSONObject)_partialJsonApplied[i];
                    doc.UpdatePartial(json);
                }
            }
        }

        public bool HasPartialChanges
        {
            get
            {
                // True only when at least one untracked partial was applied since the last
                // SavePartial reset.
                return _partialJsonApplied != null && _partialJsonApplied.Count > 0;
            }
        }

        public bool ShouldAlwaysApplyPartial { get; set; }

        /// <summary>
        /// The public overload resets the saved list, so afterwards it holds only this json.
        /// </summary>
        public void SavePartial(CPJSONObject json)
        {
            SavePartial(json, true);
        }

        /// <summary>
        /// With reset false, json is appended to the existing list. The list is created on first
        /// use in either mode.
        /// </summary>
        void SavePartial(CPJSONObject json, bool reset)
        {
            if (_partialJsonApplied == null || reset)
            {
                _partialJsonApplied = new CPList();
            }
            _partialJsonApplied.Add(json);
        }

        /// <summary>
        /// Example: "color" gives "#delete#color". ResolvePropertyFromDeletedKey reverses it.
        /// </summary>
        public static string ResolveDeleteKeyForProperty(string property)
        {
            return DELETE_PREFIX + property;
        }

        /// <summary>
        /// A key is a deletion marker when it begins with the delete prefix. A plain property name
        /// never matches.
        /// </summary>
        public static bool IsADeletedProperty(string property)
        {
            return NativeStringUtility.StartsWith(property, DELETE_PREFIX);
        }

        /// <summary>
        /// Removes every occurrence of the prefix in the string, not only a leading one, and
        /// returns the remainder as the property name.
        /// </summary>
        public static string ResolvePropertyFromDeletedKey(string property)
        {
            return NativeStringUtility.Replace(property, DELETE_PREFIX, "");
        }

        /// <summary>
        /// Records the delete key in the lookup, creating the lookup on first use. The dictionary
        /// is used as a set, so repeated deletes of one property keep a single entry.
        /// </summary>
        void TrackPropertyBeingDeleted(string property)
        {
            //we are deleting anything in our lookup.
            if (_deletedFieldsLookup == null)
            {
                _deletedFieldsLookup = new CPDictionary();
            }

            _deletedFieldsLookup[ResolveDeleteKeyForProperty(property)] = "";
        }


        /// <summary>
        /// Writes the delete key straight into the JSON without a ledger entry, and leaves the
        /// property's own value untouched.
        /// </summary>
        public void MarkPropertyAsDeleted(string property)
        {
            TrackPropertyBeingDeleted(property);

            SetValueForKey(ResolveDeleteKeyForProperty(property), "");
        }

        /// <summary>
        /// Sends the delete key through SetStringProperty with an empty string, which that path
        /// accepts. Under tracking the marker therefore lands in the ledger and the partial
        /// document.
        /// </summary>
        public void DeleteStringProperty(string property)
        {
            TrackPropertyBeingDeleted(property);
            SetStringProperty(ResolveDeleteKeyForProperty(property), "", null);
        }

        /// <summary>
        /// First reverts any pending change on both the plain and the delete key, restoring the
        /// original value. It then ledgers the delete key through SetObjectProperty, which skips
        /// its own cleanup because the key is delete-prefixed.
        /// </summary>
        public void DeleteObjectProperty(string property)
        {
            RemoveDeletedPropertyFromLedger(property);
            TrackPropertyBeingDeleted(property);
            SetObjectProperty(ResolveDeleteKeyForProperty(property), "");
        }

        /// <summary>
        /// The delete key is ledgered with an empty string, which is non-null, so it is written to
        /// the partial document and this store. RemoveFromLedger then drops any pending edit of the
        /// plain property and restores its original value. Callers such as RemoveProperty remove
        /// the key afterwards. The ledger must already exist, so EnsureBackup has to run first.
        /// </summary>
        public void AddPropertyToLedgerForDeletion(string property, BackingStoreActivity activity)
        {
            TrackPropertyBeingDeleted(property);
            AddToLedger(ResolveDeleteKeyForProperty(property), "", activity);
            RemoveFromLedger(property);
        }

        /// <summary>
        /// Undoes both a pending change and a pending deletion of the property. Each
        /// RemoveFromLedger call copies the backup value back into this store.
        /// </summary>
        void RemoveDeletedPropertyFromLedger(string property)
        {
            RemoveFromLedger(property);
            RemoveFromLedger(ResolveDeleteKeyForProperty(property));
        }

        /// <summary>
        /// Applies a JSON object of changes key by key. With track false the values become part of
        /// the baseline; with track true they are recorded as user edits. A null json acts as an
        /// empty object, so only EnsureBackup and FinishedUpdatingPartialForKeys run.
        /// </summary>
        public void UpdatePartial(CPJSONObject json, bool track)
        {
            if (json == null)
            {
                json = new CPJSONObject();
            }
            // The backup must exist before any key is applied. Tracked values are then compared to
            // the pre-update snapshot, and untracked values can be mirrored into it by
            // ReplaceProperty.
            EnsureBackup();
            if (track == false)
            {
                // Only untracked updates are saved, and they are appended rather than replacing
                // earlier ones, so TransferPartialChanges can replay the whole sequence.
                SavePartial(json, false);
            }

            CPList keys = json.GetKeys();
            for (int i = 0; i < keys.Count; i++)
            {
                string key = (string)keys[i];
                // The id key is never applied, so a partial update cannot change this store's
                // identity.
                if (!CPStringUtility.AreStringsEqual(key, IDKey))
                {
                    PartialPropertyUpdating(key, json);
                    // A key such as "#delete#title" deletes "title": the cached value is dropped,
                    // a tracked update ledgers the deletion, and then the key is removed from the
                    // JSON.
                    if (IsADeletedProperty(key))
                    {
                        //this could be a child or a regular property as well.
                        key = ResolvePropertyFromDeletedKey(key);
                        PartialPropertyUpdating(key, json);
                        RemoveCachedVersion(key);

                        if (track)
                        {
                            AddPropertyToLedgerForDeletion(key, null);
                        }
                        RemoveForKey(key);
                    }
                    else if (CollectionPropertyNames.Contains(key))
                    {
                        //child store
                        
                        CPList items = json.ResolveListForKey(key);
                        // Each list item is one child change, matched to an existing child by its
                        // id. Items without an id are skipped.
                        for (int j = 0; j < items.Count; j++)
                        {
                            CPJSONObject itemJSON = CPJSONObject.CreateFromJSONObject(items[j]);
                            string childId = itemJSON.ResolveStringForKey(IDKey);
                            if (childId != null)
                            {
                                // A delete-prefixed child id such as "#delete#c7" removes child c7
                                // from the list, tracked or not, and unloads it. An unknown id is
                                // ignored.
                                if (IsADeletedProperty(childId))
                                {
                                    //remove this child
                                    ActivityTrackingBackingStore child = ResolveChildListItembyId(key, ResolvePropertyFromDeletedKey(childId));
                                    if (child != null)
                                    {
                                        RemoveChildItemForProperty(key, child, track, null);
                                        child.Unload();
                                    }
                                }
                                else
                                {
                                    // A known child is updated recursively with the same track
                                    // flag. An unknown child is built by
                                    // CreateChildItemForProperty and appended. The base builds
                                    // nothing, so in that case the change is dropped.
                                    ActivityTrackingBackingStore child = ResolveChildListItembyId(key, childId);
                                    if (child != null)
                                    {
                                        child.UpdatePartial(itemJSON, track);
                                        
                                    }
                                    else
                                    {
                                        //create the child
                                        child = CreateChildItemForProperty(key, itemJSON);
                                        if (child != null)
                                        {
                                            AddChildItemForProperty(key, child, track, null);
                                        }
                                    }
                                    if (child != null)
                                    {
                                        // After the update, the child's next-link id decides its
                                        // position. Example: ids [a,b,c], child c with next link
                                        // "a": c is removed, leaving [a,b], then "a" is found at
                                        // index 0 and c is inserted there, giving [c,a,b]. The
                                        // insert happens only when the next-link id is found in
                                        // the list.
                                        string nextChildItemId = child.NextItemId;
                                        if (nextChildItemId != null)
                                        {
                                            //need to move it into place
                                            if (nextChildItemId != LASTLINK_ID)
                                            {
                                                RemoveChildItemForProperty(key, child, track, null);
                                                CPList childItemIds = ResolveChildListIds(key);
                                                for (int c = 0; c < childItemIds.Count; c++)
                                                {
                                                    string val = (string)childItemIds[c];
                                                    if (val == nextChildItemId)
                                                    {
                                                        InsertChildItemForProperty(key, child, c, track, null);
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // LAST moves the child to the end: it is removed,
                                                // then inserted at the list count.
                                                RemoveChildItemForProperty(key, child, track, null);
                                                CPList childItemIds = ResolveChildListIds(key);
                                                InsertChildItemForProperty(key, child, childItemIds.Count, track, null);
                                            }
                                            if (!track)
                                            {
                                                // For untracked updates the next-link key is dropped
                                                // once the child is placed, so it does not persist
                                                // in the stored child JSON.
                                                child.RemoveForKey(NEXTLINK_ID);
                                            }
                                        }
                                    }
                                    
                                }
                            }
                        }
                    }
                    else if (_childInfo != null && NativeDictionaryUtility.ContainsKey(_childInfo, key))
                    {
                        //child tracking object
                        ((ActivityTrackingBackingStore)_childInfo[key]).UpdatePartial(json.ResolveJSONForKey(key), track);
                    }
                    else
                    {
                        //regular property
                        RemoveCachedVersion(key);
                        // A regular property drops its cached value before ReplaceProperty writes,
                        // tracks or defers the new one.
                        ReplaceProperty(key, json, track);
                    }
                    // Runs after every applied key, whichever branch handled it. The base override
                    // notifies property callbacks at once rather than queuing them.
                    PartialPropertyUpdated(key, json);
                }
            }
            // Called once after the loop with the full key list, including the id key that was
            // skipped.
            FinishedUpdatingPartialForKeys(keys);
        }

        protected virtual void PartialPropertyUpdated(string key, CPJSONObject json)
        {
            // The notification is sent right away, unlike the queued EnqueuePropertyChanged path
            // used by the Update*Value methods.
            NotifyPropertyChanged(key);
        }

        protected virtual void FinishedUpdatingPartialForKeys(CPList keys)
        { }

        /// <summary>
        /// Nested JSON objects are parked in temp stores until a child tracking store claims them.
        /// For other values, track true ledgers the value, and track false writes it and mirrors it
        /// into the backup.
        /// </summary>
        protected virtual void ReplaceProperty(string propertyName, CPJSONObject json, bool track)
        {
            Object o = json.ResolveObjectForKey(propertyName);
            if (CPJSONObject.IsObjectNativeJSON(o))
            {
                StoreActivityTrackingObjectsNotLoadedYet(track, propertyName, (Dictionary<string, object>)o);
            }
            else
            {
                if (track)
                {
                    // When the value is null, AddToLedger records only the ledger entry and writes
                    // nothing to the store or the partial document.
                    AddToLedger(propertyName, o, null);
                }
                else
                {
                    SetValueForKey(propertyName, o);
                    if (_originalBackup != null)
                    {
                        // Mirroring the untracked value into the backup makes later setter
                        // comparisons treat it as original, so it never appears as a user change.
                        _originalBackup.SetValueForKey(propertyName, o);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps nested changes for a property whose child tracking store is not registered yet.
        /// One temp store per property and mode is seeded from the current JSON, installed as that
        /// property's value, and given the partial recursively with the same track flag.
        /// </summary>
        private void StoreActivityTrackingObjectsNotLoadedYet(bool track, string propertyName, Dictionary<string, object> obj)
        {
            CPDictionary storage;
            if (track)
            {
                if (_trackedChildInfoObjectsNotLoadedYet == null)
                {
                    _trackedChildInfoObjectsNotLoadedYet = new CPDictionary();
                    // The applied dictionary is created together with the pending one.
                    // CheckIfAnyChangesForNotLoadedObjects can therefore write to it whenever the
                    // pending lookup exists.
                    _appliedTrackedChildInfoObjectsAlreadytLoaded = new CPDictionary();
                }
                storage = _trackedChildInfoObjectsNotLoadedYet;
            }
            else
            {
                if (_childInfoObjectsNotLoadedYet == null)
                {
                    _childInfoObjectsNotLoadedYet = new CPDictionary();
                    _appliedChildInfoObjectsAlreadyLoaded = new CPDictionary();
                }
                storage = _childInfoObjectsNotLoadedYet;
                    
            }
            CPJSONObject json = CPJSONObject.CreateFromJSONObject(obj);
            if (json != null)
            {
                TempActivityTrackingBackingStore temp = null;
                // An existing temp is reused, so successive partials for the same property
                // accumulate in one store and one ledger.
                if (NativeDictionaryUtility.ContainsKey(storage, propertyName))
                {
                    temp = (TempActivityTrackingBackingStore)storage[propertyName];
                }
                else
                {
                    temp = new TempActivityTrackingBackingStore(ContextId, null);
                    // The new temp starts from the property's current JSON and replaces it in this
                    // store, so later reads of the property go through the temp.
                    temp.SetJSON(ResolveJSONForKey(propertyName).JSONObject);
                    storage[propertyName] = temp;
                    SetJSONForKey(propertyName, temp);
                }
                temp.UpdatePartial(json, track);
            }
        }

        CPList CollectionPropertyNames
        {
            get {
                // Lazily loaded once. Changes made by RegisterCollectionProperties after the first
                // call are not seen.
                if (_collectionPropertyNames == null)
                {
                    _collectionPropertyNames = RegisterCollectionProperties();
                }

                return _collectionPropertyNames;
            }
        }

        /// <summary>
        /// The base registers no collections, so UpdatePartial never takes its child-list branch
        /// unless a subclass overrides this.
        /// </summary>
        protected virtual CPList RegisterCollectionProperties()
        {
            return new CPList();
        }

        /// <summary>
        /// Removes the id, serializes, then writes the id back with SetValueForKey, so the ledger
        /// is untouched. When auto-generation is on, reading Identifier first may create an id.
        /// </summary>
        public string GetJSONStringExcludingId()
        {
            string id = Identifier;
            RemoveForKey(IdentifierKey);
            string json = ConvertToString();
            SetValueForKey(IdentifierKey, id);
            return json;
        }

        protected virtual string NameKey { get { return DefaultNameKey; } }

        /// <summary>
        /// Resolves the default name if name is nil or empty
        /// </summary>
        public virtual string DefaultName
        {
            // Fallback used by Name when the stored name is null or empty. The base reads the same
            // key, so it returns that same null or empty value unless a subclass overrides it.
            get
            {
                return ResolveStringForKey(NameKey);
            }
        }



        /// <summary>
        /// The Name is guaranteed not be be nil
        /// </summary>
        public virtual string Name
        {
            get
            {
                // An empty string counts as missing, as a null does, and both fall back to
                // DefaultName.
                string val = ResolveStringForKey(NameKey);
                if (val == null || val.Length == 0)
                {
                    return DefaultName;
                }
                else
                {
                    return val;
                }
            }
            set
            {
                // Newlines are removed before storing, so the stored name stays single-line.
                string text = CPStringUtility.StripNewLines(value);
                ActivityTrackingBackingStore backup = OriginalBackup;
                // The old value comes from the backup, that is the name before any tracked edit,
                // so the activity describes the change from the original. OriginalBackup may
                // create the snapshot here. Without tracking the backup is null, and the current
                // Name is used.
                string oldValue = (backup != null) ? backup.ResolveStringForKey(NameKey) : Name;
                // Goes through SetStringProperty: a name equal to the original reverts the ledger
                // entry, and a null text is not stored.
                SetStringProperty(NameKey, text, ResolveNameChangedActivity(oldValue, text));
                // Naming the item clears the default flag through the tracked bool setter, so both
                // edits travel together.
                if (IsDefault)
                {
                    IsDefault = false;
                }
            }
        }

        public ActivityTrackingBackingStore OriginalPropertyStore
        {
            get
            {
                // Before tracking starts, the store itself holds the original values, so it is
                // returned.
                if (_originalBackup == null)
                {
                    return this;
                }
                return _originalBackup;
            }
        }


        public bool HasOriginalBackup
        {
            get
            {
                return _originalBackup != null;
            }
        }

        protected ActivityTrackingBackingStore OriginalBackup
        {
            get
            {
                // Creates the snapshot on demand. It stays null when tracking is not allowed.
                EnsureBackup();
                return _originalBackup;
            }
        }

        public void SetNameQuietly(string name)
        {
            // Writes the raw name with no newline stripping, no ledger entry and no change to the
            // default flag.
            SetValueForKey(NameKey, name);
        }

        public static int NameCharacterLimit = 100;


        /// <summary>
        /// The base supplies no activity, so name changes are ledgered with
        /// BackingStoreActivity.Empty.
        /// </summary>
        protected virtual BackingStoreActivity ResolveNameChangedActivity(string oldValue, string newValue)
        {
            return null;
        }

        public bool HasName
        {
            get
            {
                // Unlike Name, this ignores DefaultName: only a non-empty stored value counts.
                string val = ResolveStringForKey(NameKey);
                return (val != null && val.Length > 0);
            }
        }

        public bool IsDefault
        {
            get
            {
                // A missing key reads as false rather than as whatever ResolveBoolForKey returns
                // for absent keys.
                if (ContainsKey(DefaultKey))
                {
                    return ResolveBoolForKey(DefaultKey);
                }
                return false;
            }
            set
            {
                // Uses false as the default value. Clearing the flag on a store whose original had
                // no flag therefore reverts the ledger entry instead of recording a change.
                SetBoolProperty(DefaultKey, value, null);
            }
        }

        protected virtual void IdentifierChanged()
        { }

        public string NextItemId
        {
            get
            {
                // Null when the item carries no placement link.
                return ResolveStringForKey(NEXTLINK_ID);
            }
            set
            {
                // Tracked through SetStringProperty, so on a tracking item the link is ledgered
                // and copied into its partial document.
                SetStringProperty(NEXTLINK_ID, value, null);
            }
        }

        /// <summary>
        /// Writes the link with no tracking. SwapChildItemForProperty uses it on marker items.
        /// </summary>
        void SetNextItemIdDirectly(string value)
        {
            SetValueForKey(NEXTLINK_ID, value);
        }

        /// <summary>
        /// Index within a collection
        /// </summary>
        public int Index { get; set; }


        /// <summary>
        /// Runs its body only once per tracking cycle, and only when tracking is allowed. The
        /// backup is a deep copy made by round-tripping through a JSON string, so later edits do
        /// not reach it. ClearDirtyState sets the backup to null, and the next call starts a fresh
        /// cycle.
        /// </summary>
        protected void EnsureBackup()
        {
            if (_originalBackup == null && AllowTracking)
            {
                // A new empty ledger is created each time a snapshot is taken.
                _ledger = new CPDictionary();
                _originalBackup = CreateNewBackingStoreObject(CPJSONObject.CreateFromString(ConvertToString()));
                _originalBackup._isBackup = true;
                _partialDocumentToUpdate = CreateNewBackingStoreObjectWithId(Identifier);
                // Flagging the partial document makes its AllowTracking false, so edits to it
                // never create a backup or partial document of their own.
                _partialDocumentToUpdate.IsPartialDoc = true;
            }

        }

        /// <summary>
        /// true if this is a backup of the original copy
        /// </summary>
        public bool IsBackup
        {
            get
            {
                return _isBackup;
            }
        }

        protected void TransferNotificationsAndCallbackStores(ActivityTrackingBackingStore fromObj)
        {
            // Both references are shared rather than copied, so registrations and queued names
            // stay common to both stores.
            _pendingPropertyNotifications = fromObj._pendingPropertyNotifications;
            _propertyCallbackManager = fromObj._propertyCallbackManager;
        }

        /// <summary>
        /// Native JSON values are deep-cloned so the two stores never share a mutable dictionary.
        /// Other values are returned as they are.
        /// </summary>
        object EnsureObjectIsNotTheSameObject(object obj)
        {
            if (CPJSONObject.IsObjectNativeJSON(obj))
            {
                obj = CPJSONObject.CreateFromJSONObject(obj).CloneJSON().JSONObject;
            }
            return obj;
        }

        /// <summary>
        /// Adopts another store's pending changes, for example from a temp store into the real
        /// child tracking store. Ledger and pending dictionaries are shared by reference. Each
        /// value from the source partial document is copied into this store's partial document and
        /// also applied to this store.
        /// </summary>
        public void TransferLedgerFrom(ActivityTrackingBackingStore fromObj)
        {
            if (fromObj.HasOriginalBackup)
            {
                // The backup and partial document must exist here. The fresh ledger made by
                // EnsureBackup is then replaced by the source's ledger when the source has one.
                EnsureBackup();
            }
            if (fromObj._ledger != null)
            {
                _ledger = fromObj._ledger;
            }
            // Assigned even when the source holds null, which clears this store's own pending
            // dictionaries.
            _trackedChildInfoObjectsNotLoadedYet = fromObj._trackedChildInfoObjectsNotLoadedYet;
            _childInfoObjectsNotLoadedYet = fromObj._childInfoObjectsNotLoadedYet;
            _appliedChildInfoObjectsAlreadyLoaded = fromObj._appliedChildInfoObjectsAlreadyLoaded;
            _appliedTrackedChildInfoObjectsAlreadytLoaded = fromObj._appliedTrackedChildInfoObjectsAlreadytLoaded;
            TransferNotificationsAndCallbackStores(fromObj);
            if (fromObj._partialDocumentToUpdate != null)
            {
                ActivityTrackingBackingStore partial = fromObj._partialDocumentToUpdate;
                CPList keys = partial.GetKeys();
                for (int i = 0; i < keys.Count; i++)
                {
                    string propertyName = (string)keys[i];
                    Object val = partial.ResolveObjectForKey(propertyName);
                    // The value is cloned so the two partial documents do not share nested JSON
                    // objects.
                    _partialDocumentToUpdate.SetValueForKey(propertyName, EnsureObjectIsNotTheSameObject(val));
                    // The hook receives this store's partial document as the JSON that holds the
                    // new value.
                    PartialPropertyUpdating(propertyName, _partialDocumentToUpdate);
                    if (CollectionPropertyNames.Contains(propertyName))
                    {
                        CPList items = _partialDocumentToUpdate.ResolveListForKey(propertyName);
                        for (int j = 0; j < items.Count; j++)
                        {
                            CPJSONObject obj = CPJSONObject.CreateFromJSONObject(items[j]);
                            string id = obj.ResolveStringForKey(IDKey);
                            if (id != null)
                            {
                                if (ActivityTrackingBackingStore.IsADeletedProperty(id))
                                {
                                    // A deletion marker in the source partial removes the matching
                                    // child from this store's list as a tracked change.
                                    ActivityTrackingBackingStore child = ResolveChildListItembyId(propertyName,
                                                                                                   ResolvePropertyFromDeletedKey(id));
                                    if (child != null)
                                    {
                                        RemoveChildItemForProperty(propertyName, child, true, null);
                                    }
                                }
                                else
                                {
                                    // The child is resolved from this store's partial document,
                                    // which has just received the list. It is then inserted into
                                    // this store as a tracked addition.
                                    ActivityTrackingBackingStore partialChild = _partialDocumentToUpdate.ResolveChildListItembyId(propertyName, id);
                                    if (partialChild != null)
                                    {
                                        AddChildItemForProperty(propertyName, partialChild, true, null);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Plain values are written into this store as well, again cloned so that
                        // this store and its partial document do not share them.
                        SetValueForKey(propertyName, EnsureObjectIsNotTheSameObject(_partialDocumentToUpdate.ResolveObjectForKey(propertyName)));
                    }
                }
            }
        }

        /// <summary>
        /// Makes the current state the new baseline: the ledger is dropped, the backup and partial
        /// document are unloaded, delete-marker keys are stripped from the JSON, and children
        /// removed under tracking are unloaded. All child lists and child tracking stores are then
        /// cleared recursively.
        /// </summary>
        public virtual void ClearDirtyState()
        {
            _ledger = null;
            if (_originalBackup != null)
            {
                _originalBackup.Unload();
            }
            _originalBackup = null;
            if (_partialDocumentToUpdate != null)
            {
                _partialDocumentToUpdate.Unload();
            }
            // Delete markers are only bookkeeping, so once changes are accepted they are removed
            // from this store's JSON.
            if (_deletedFieldsLookup != null)
            {
                CPList keys = NativeDictionaryUtility.GetKeys(_deletedFieldsLookup);
                for (int i = 0; i < keys.Count; i++)
                {
                    string val = (string)keys[i];
                    if (ContainsKey(val))
                    {
                        RemoveForKey(val);
                    }
                }
                _deletedFieldsLookup = null;
            }
            _partialDocumentToUpdate = null;

            if (_childCollectionInfo != null)
            {
                CPList collectionInfoKeys = NativeDictionaryUtility.GetKeys(_childCollectionInfo);
                for (int i = 0; i < collectionInfoKeys.Count; i++)
                {
                    string property = (string)collectionInfoKeys[i];
                    // Children removed under tracking were kept for sending and are unloaded here.
                    // The md dictionaries themselves are emptied only by FinishCleanup. If
                    // FinishCleanup ran first, this loop would find them empty and unload nothing.
                    CPDictionary activityDocsMarkedForDelete = ResolveChildMarkedForDeletionLookup(property);
                    if (activityDocsMarkedForDelete != null)
                    {
                        CPList activityDocsMarkedForDeleteKeys = NativeDictionaryUtility.GetKeys(activityDocsMarkedForDelete);
                        for (int d = 0; d < activityDocsMarkedForDeleteKeys.Count; d++)
                        {
                            string key = (string)activityDocsMarkedForDeleteKeys[d];
                            ActivityTrackingBackingStore child = (ActivityTrackingBackingStore)activityDocsMarkedForDelete[key];
                            child.Unload();
                        }
                    }
                    CPList childListIds = ResolveChildListIds(property);
                    for (int k = 0; k < childListIds.Count; k++)
                    {
                        string childListId = (string)childListIds[k];
                        // Simple items are included so that every listed child is reset.
                        ActivityTrackingBackingStore item = ResolveChildListItembyId(property, childListId, true);
                        if (item != null)
                        {
                            item.ClearDirtyState();
                        }
                    }
                }
            }

            // Child tracking stores and both kinds of pending temp stores are reset as well.
            ClearDirtyStateForDictionaryOfObjects(_childInfo);
            ClearDirtyStateForDictionaryOfObjects(_trackedChildInfoObjectsNotLoadedYet);
            ClearDirtyStateForDictionaryOfObjects(_childInfoObjectsNotLoadedYet);
        }

        void ClearDirtyStateForDictionaryOfObjects(CPDictionary lookup)
        {
            if (lookup != null)
            {
                CPList keys = NativeDictionaryUtility.GetKeys(lookup);
                for (int i = 0; i < keys.Count; i++)
                {
                    string val = (string)keys[i];
                    ActivityTrackingBackingStore currentVal = (ActivityTrackingBackingStore)lookup[val];
                    if (currentVal != null)
                    {
                        currentVal.ClearDirtyState();
                    }
                }
            }
        }

        /// <summary>
        /// Empties each collection's md dictionary and recurses into children and child tracking
        /// stores. It does not touch ledgers or backups.
        /// </summary>
        public virtual void FinishCleanup()
        {
            if (_childCollectionInfo != null)
            {
                CPList childKeys = NativeDictionaryUtility.GetKeys(_childCollectionInfo);
                for (int j = 0; j < childKeys.Count; j++)
                {
                    string property = (string)childKeys[j];
                    CPDictionary docsMarkedForDelete = ResolveChildMarkedForDeletionLookup(property);
                    if (docsMarkedForDelete != null)
                    {
                        docsMarkedForDelete.Clear();
                    }
                    CPList childListIds = ResolveChildListIds(property);
                    for (int k = 0; k < childListIds.Count; k++)
                    {
                        string childListId = (string)childListIds[k];
                        ActivityTrackingBackingStore item = ResolveChildListItembyId(property, childListId, true);
                        if (item != null)
                        {
                            item.FinishCleanup();
                        }
                    }
                }
            }

            if (_childInfo != null)
            {
                CPList childInfoKeys = NativeDictionaryUtility.GetKeys(_childInfo);

                for (int i = 0; i < childInfoKeys.Count; i++)
                {
                    string key = (string)childInfoKeys[i];
                    ActivityTrackingBackingStore val = (ActivityTrackingBackingStore)_childInfo[key];
                    if (val != null)
                    {
                        val.FinishCleanup();
                    }
                }
            }
        }

        public bool IsDirty
        {
            get
            {
                // Only this store's own ledger counts. IsDirtyNested also looks at children.
                return (_ledger != null && _ledger.Count > 0);
            }
        }

        /// <summary>
        /// Also checks children of collections that support partial updates, child tracking stores,
        /// and tracked pending temp stores. Untracked temps are not checked, since they hold
        /// baseline data.
        /// </summary>
        public virtual bool IsDirtyNested
        {
            get
            {
                if (IsDirty)
                {
                    return true;
                }

                if (_childCollectionInfo != null)
                {
                    CPList childKeys = NativeDictionaryUtility.GetKeys(_childCollectionInfo);
                    for (int j = 0; j < childKeys.Count; j++)
                    {
                        string property = (string)childKeys[j];
                        if (CollectionSupportsPartialUpdates(property))
                        {
                            CPList childListIds = ResolveChildListIds(property);
                            for (int k = 0; k < childListIds.Count; k++)
                            {
                                string childListId = (string)childListIds[k];
                                ActivityTrackingBackingStore item = ResolveChildListItembyId(property, childListId, true);
                                if (item != null && item.IsDirtyNested)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }

                if (AreActivityObjectsInDictionaryDirty(_childInfo))
                {
                    return true;
                }
                if (AreActivityObjectsInDictionaryDirty(_trackedChildInfoObjectsNotLoadedYet))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns at the first dirty store found, so later entries are not visited.
        /// </summary>
        private bool AreActivityObjectsInDictionaryDirty(CPDictionary lookup)
        {
            if (lookup != null)
            {
                CPList childInfoKeys = NativeDictionaryUtility.GetKeys(lookup);

                for (int i = 0; i < childInfoKeys.Count; i++)
                {
                    string key = (string)childInfoKeys[i];
                    ActivityTrackingBackingStore val = (ActivityTrackingBackingStore)lookup[key];
                    if (val != null && val.IsDirtyNested)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the partial document with all the changes
        /// </summary>
        /// <returns></returns>
        public ActivityTrackingBackingStore ResolveDocumentWithChanges()
        {
            // Does not clone the partial document, so children found dirty below are added into
            // the live partial document.
            return ResolveDocumentWithChanges(false);
        }

        /// <summary>
        /// Builds the document to send: the partial document plus partial documents for dirty
        /// children and nested stores, with all their activities gathered on the root. It returns
        /// null when nothing changed.
        /// </summary>
        public ActivityTrackingBackingStore ResolveDocumentWithChanges(bool clonePartialDocument)
        {
            // Null when tracking is not allowed, since PartialDocument returns null in that case.
            ActivityTrackingBackingStore root = PartialDocument;
            if (clonePartialDocument && root != null)
            {
                // A clone leaves the live partial document unchanged when child partials are added
                // to the result.
                root = CreateNewBackingStoreObject(root.CloneJSON());
            }
            UpdateMetaDataIfNeeded(false);
            bool hasChanges = IsDirty;
            CPList activityList = null;
            if (root != null)
            {
                if (hasChanges)
                {
                    // The subclass hook runs only when this store's own ledger has entries.
                    PrepareDocumentWithChanges();
                }
                // This store's activities come first, in ledger key order, followed by each
                // child's.
                activityList = new CPList();
                if (_ledger != null)
                {
                    CPList ledgerKeys = NativeDictionaryUtility.GetKeys(_ledger);
                    for (int i = 0; i < ledgerKeys.Count; i++)
                    {
                        string key = (string)ledgerKeys[i];
                        BackingStoreActivity activity = (BackingStoreActivity)_ledger[key];
                        activityList.Add(activity);
                    }
                }
                if (_childCollectionInfo != null)
                {
                    CPList childKeys = NativeDictionaryUtility.GetKeys(_childCollectionInfo);
                    for (int j = 0; j < childKeys.Count; j++)
                    {
                        string property = (string)childKeys[j];
                        if (CollectionSupportsPartialUpdates(property))
                        {
                            CPList childListIds = ResolveChildListIds(property);
                            for (int k = 0; k < childListIds.Count; k++)
                            {
                                string childListId = (string)childListIds[k];
                                // A child already in the root partial, whether added, moved or a
                                // deletion marker, counts as a change and gets its add-time
                                // preparation. A child not in the root contributes its own partial
                                // document when it has changes. Example: child s2 only edited
                                // gives s2's partial, which is appended with its activities.
                                ActivityTrackingBackingStore item = root.ResolveChildListItembyId(property, childListId, true);
                                if (item == null)
                                {
                                    ActivityTrackingBackingStore derivedItem = ResolveChildListItembyId(property, childListId, true);
                                    if (derivedItem != null)
                                    {
                                        ActivityTrackingBackingStore partialDoc = derivedItem.ResolveDocumentWithChanges();
                                        if (partialDoc != null)
                                        {
                                            // The child partial is stored under the list id so the
                                            // receiver can match it.
                                            partialDoc.Identifier = childListId;
                                            hasChanges = true;
                                            // Added without tracking, because the root is a
                                            // partial document and the change is already in the
                                            // child's own ledger.
                                            root.AddChildItemForProperty(property, partialDoc, false, null);
                                            ArrayUtility.AddToCPReadOnlyList(activityList, partialDoc.ActivityList);
                                        }
                                    }
                                }
                                else
                                {
                                    hasChanges = true;
                                    item.PrepareDocumentToBeAdded();
                                }
                            }
                        }
                    }
                }
                // Nested child stores and tracked pending temps are embedded as JSON under their
                // property keys.
                hasChanges = PrepareDocumentWithChangesForObjectsInDictionary(_childInfo, hasChanges, root, activityList);
                hasChanges = PrepareDocumentWithChangesForObjectsInDictionary(_trackedChildInfoObjectsNotLoadedYet, hasChanges, root, activityList);
            }
            if (hasChanges)
            {
                // The activity list is kept only on the document that is returned.
                root._activityList = activityList;
                return root;
            }
            return null;
        }


        /// <summary>
        /// For each store in the lookup with changes, its partial JSON is written under the same
        /// key on the root and its activities are appended. The flag is returned as true once any
        /// child contributes.
        /// </summary>
        bool PrepareDocumentWithChangesForObjectsInDictionary(CPDictionary lookup, bool hasChanges, ActivityTrackingBackingStore root, CPList activityList)
        {
            if (lookup != null)
            {
                CPList childInfoKeys = NativeDictionaryUtility.GetKeys(lookup);

                for (int i = 0; i < childInfoKeys.Count; i++)
                {
                    string key = (string)childInfoKeys[i];
                    ActivityTrackingBackingStore val = (ActivityTrackingBackingStore)lookup[key];
                    if (val != null)
                    {
                        ActivityTrackingBackingStore child = val.ResolveDocumentWithChanges();
                        if (child != null)
                        {
                            hasChanges = true;
                            root.SetValueForKey(key, child.JSONObject);
                            ArrayUtility.AddToCPReadOnlyList(activityList, child.ActivityList);
                        }
                    }
                }
            }
            return hasChanges;
        }

        /// <summary>
        /// Prepares a child that is sent whole, with metadata updated as new. It recurses into
        /// children of collections that support partial updates and into child tracking stores, but
        /// not into pending temp stores.
        /// </summary>
        public void PrepareDocumentToBeAdded()
        {
            UpdateMetaDataIfNeeded(true);
            PrepareDocumentWithChanges();
            if (_childCollectionInfo != null)
            {
                CPList childKeys = NativeDictionaryUtility.GetKeys(_childCollectionInfo);
                for (int j = 0; j < childKeys.Count; j++)
                {
                    string property = (string)childKeys[j];
                    if (CollectionSupportsPartialUpdates(property))
                    {
                        CPList childListIds = ResolveChildListIds(property);
                        for (int k = 0; k < childListIds.Count; k++)
                        {
                            string childListId = (string)childListIds[k];
                            ActivityTrackingBackingStore item = ResolveChildListItembyId(property, childListId, true);
                            if (item != null)
                            {
                                item.PrepareDocumentToBeAdded();
                            }
                        }
                    }
                }
            }

            if (_childInfo != null)
            {
                CPList childInfoKeys = NativeDictionaryUtility.GetKeys(_childInfo);
                for (int i = 0; i < childInfoKeys.Count; i++)
                {
                    string key = (string)childInfoKeys[i];
                    ActivityTrackingBackingStore val = (ActivityTrackingBackingStore)_childInfo[key];
                    if (val != null)
                    {
                        val.PrepareDocumentToBeAdded();
                    }
                }
            }

        }

        /// <summary>
        /// Hook for subclasses to refresh metadata before sending. isNew is true only on the
        /// add-time path.
        /// </summary>
        public virtual void UpdateMetaDataIfNeeded(bool isNew)
        {
        }

        /// <summary>
        /// Hook for finishing the partial document before it is returned.
        /// </summary>
        public virtual void PrepareDocumentWithChanges()
        {
        }

        public CPList ActivityList
        {
            get
            {
                // Null unless this store was returned as a root by ResolveDocumentWithChanges.
                return _activityList;
            }
        }

        public virtual ActivityTrackingBackingStore CloneObject(bool newIds)
        {
            // No starting id, so when newIds is true the clone gets a generated id, or none when
            // generation is not supported.
            return CloneObject(newIds, null);
        }

        public bool IsCurrentlyCloning
        {
            get
            {
                // True only during CloneObject, letting subclass hooks that run during cloning
                // tell a clone apart from normal use.
                return _isCloning;
            }
        }

        public ActivityTrackingBackingStore CloneFromStore(CPJSONObject json)
        {
            // Wraps the given JSON in a new store of this subclass. No tracking or non-stored
            // state is copied.
            return CreateNewBackingStoreObject(json);
        }

        protected virtual bool SupportsGeneratingId
        {
            get
            {
                // When false, a clone made with new ids gets a null id instead of a generated one.
                return true;
            }
        }

        /// <summary>
        /// Hook that clears values in the clone that depend on the old id. It runs only when newIds
        /// is true.
        /// </summary>
        protected virtual void CleanOutValuesOnCloneThatWillHaveNewId(ActivityTrackingBackingStore clone)
        { }


        /// <summary>
        /// Deep-copies the JSON into a new store. The clone starts with no backup or ledger. With
        /// newIds false the ids are kept and the undo stack is shared. With newIds true the clone's
        /// id is replaced, collection children are re-cloned with fresh ids, and child tracking
        /// stores are cloned into plain JSON.
        /// </summary>
        public ActivityTrackingBackingStore CloneObject(bool newIds, string startingNewId)
        {
            ActivityTrackingBackingStore clone = CreateNewBackingStoreObject(CloneJSON());
            clone._isCloning = true;

            if (newIds)
            {
                // A source with no id leaves the clone without one, even when startingNewId is
                // given.
                if (this.Identifier != null)
                {
                    if (startingNewId != null)
                    {
                        clone.Identifier = startingNewId;
                    }
                    else if (SupportsGeneratingId)
                    {
                        clone.Identifier = NativeStringUtility.GenerateUID();
                    }
                    else
                    {
                        clone.Identifier = null;
                    }
                }
                if (newIds)
                {
                    CleanOutValuesOnCloneThatWillHaveNewId(clone);
                }

                if (_childCollectionInfo != null)
                {
                    //now clone all of them with new values
                    CPList childKeys = NativeDictionaryUtility.GetKeys(_childCollectionInfo);
                    for (int j = 0; j < childKeys.Count; j++)
                    {
                        string property = (string)childKeys[j];
                        //clear all childen
                        clone.ClearAllChildrenQuietly(property);
                        CPList childListIds = ResolveChildListIds(property);
                        for (int k = 0; k < childListIds.Count; k++)
                        {
                            string childListId = (string)childListIds[k];
                            ActivityTrackingBackingStore item = ResolveChildListItembyId(property, childListId, true);
                            
                            // Added without tracking. Each child is cloned with newIds true and no
                            // starting id, so its own id is generated when that is supported.
                            clone.AddChildItemForProperty(property, item.CloneObject(true), false, null);
                        }
                    }
                }

                if (_childInfo != null)
                {
                    CPList childInfoKeys = NativeDictionaryUtility.GetKeys(_childInfo);

                    for (int i = 0; i < childInfoKeys.Count; i++)
                    {
                        string key = (string)childInfoKeys[i];
                        ActivityTrackingBackingStore val = (ActivityTrackingBackingStore)_childInfo[key];
                        // Only the cloned JSON is stored under the key. The clone does not
                        // register a child tracking store for it.
                        clone.SetValueForKey(key, val.CloneObject(true).JSONObject);
                    }
                }

                AddToClonedObject(clone);
            }

            TransferNonStoredFieldsTo(newIds, clone);

            clone._isCloning = false;

            return clone;
        }

        /// <summary>
        /// Without new ids the clone keeps the same undo stack reference, so both stores share one
        /// history.
        /// </summary>
        public virtual void TransferNonStoredFieldsTo(bool newIds, ActivityTrackingBackingStore newObject)
        {
            if (!newIds)
            {
                newObject.UndoRedoStack = UndoRedoStack;
            }
        }

        public CPList UndoRedoStack { get; set; }

        protected virtual void AddToClonedObject(ActivityTrackingBackingStore clone)
        { }

        /// <summary>
        /// Empties the ids and lookup without any ledger entry. RefreshChildListForProperty then
        /// writes an empty list into the JSON and resets custom lists.
        /// </summary>
        void ClearAllChildrenQuietly(string property)
        {
            CPDictionary lookup = ResolveChildListLookup(property);
            CPList ids = ResolveChildListIds(property);
            lookup.Clear();
            ids.Clear();
            RefreshChildListForProperty(property);
        }

        public ActivityTrackingBackingStore PartialDocument
        {
            get
            {
                // Calling this starts tracking, because EnsureBackup creates the snapshot and
                // partial document.
                if (AllowTracking)
                {
                    EnsureBackup();
                    return _partialDocumentToUpdate;
                }
                return null;
            }
        }

        bool IsPartialDoc { get; set; }

        protected bool AllowTracking
        {
            get
            {
                // Partial documents never track, and subclasses can turn tracking off through
                // CanTrack.
                return !(IsPartialDoc) && CanTrack;
            }
        }

        protected virtual bool CanTrack
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Reverts a property to its original value. When the ledger holds the key, the entry and
        /// the partial document's value are removed. In every case where a ledger exists, the
        /// backup's value is then copied back into this store, even when no entry existed.
        /// </summary>
        public void RemoveFromLedger(string property)
         {
             if (_ledger != null)
             {
                 if (NativeDictionaryUtility.ContainsKey(_ledger, property))
                 {
                     NativeDictionaryUtility.RemoveValue(_ledger, property);
                     _partialDocumentToUpdate.RemoveForKey(property);
                 }
                 SetValueForKey(property, _originalBackup.ResolveObjectForKey(property)); //push back in the original copy
             }
         }

        /// <summary>
        /// Overwrites any earlier entry for the key, so the ledger keeps one activity per key, with
        /// Empty in place of null. A null value records only the entry, as for child entries keyed
        /// by property plus child id.
        /// </summary>
        private void AddToLedger(string property, Object value, BackingStoreActivity activity)
         {
             if (activity == null)
             {
                 activity = BackingStoreActivity.Empty;
             }
            _ledger[property] = activity;
            if (value != null)
            {
                _partialDocumentToUpdate.SetValueForKey(property, value);
                SetValueForKey(property, value);
            }
         }

        /// <summary>
        /// True for a pending change or a pending deletion of the property.
        /// </summary>
        public bool DoesLedgerContainProperty(string property)
        {
            if (_ledger != null)
            {
                if (NativeDictionaryUtility.ContainsKey(_ledger, property))
                {
                    return true;
                }
                if (NativeDictionaryUtility.ContainsKey(_ledger, ResolveDeleteKeyForProperty(property)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Records an activity without writing a value. Child list changes use keys such as "items"
        /// plus "c1", giving "itemsc1".
        /// </summary>
        public void AddToLedger(string property, BackingStoreActivity activity)
        {
            EnsureBackup();
            AddToLedger(property, null, activity);
        }

        /// <summary>
        /// Ledgers the deletion, then removes the key from this store. The deletion marker stays in
        /// the partial document.
        /// </summary>
        public void RemoveProperty(string property, BackingStoreActivity activity)
        {
            EnsureBackup();
            AddPropertyToLedgerForDeletion(property, activity);
            RemoveForKey(property);
        }

        /// <summary>
        /// A property in the original is deleted as a tracked change and an update is scheduled. A
        /// property that exists only because of pending edits is simply reverted.
        /// </summary>
        public void RemovePropertyAndUpdate(string property, BackingStoreActivity activity)
        {
            EnsureBackup();
            if (_originalBackup.ContainsKey(property))
            {
                RemoveProperty(property, activity);
                UpdateWithDelay();
            }
            else
            {
                RemoveFromLedger(property);
            }
        }

        public void SetStringProperty(string property, string newValue, BackingStoreActivity activity)
        {
            SetStringProperty(property, newValue, activity, true);
        }

        /// <summary>
        /// Under tracking, a value equal to the original reverts both entries, and a different one
        /// is ledgered and written. Example: original "A", set "A" reverts, set "B" is recorded. A
        /// null value is not stored, and neither is an empty string when supportsEmpty is false.
        /// Such a value reverts the entry only when the original lacks the key.
        /// </summary>
        public void SetStringProperty(string property, string newValue, BackingStoreActivity activity, bool supportsEmpty)
        {
            bool setProperty = false;
            if (supportsEmpty)
            {
                setProperty = newValue != null;
            }
            else
            {
                setProperty = (!CPStringUtility.IsNullOrEmpty(newValue));
            }

            if (setProperty)
            {
                if ( AllowTracking)
                 {
                     EnsureBackup();
                     if (CPStringUtility.AreStringsEqual(_originalBackup.ResolveStringForKey(property), newValue))
                     {
                        RemoveDeletedPropertyFromLedger(property);
                     }
                     else
                     {
                         AddToLedger(property, newValue, activity);
                     }
                 }
                 else
                 {
                     SetValueForKey(property, newValue);
                 }
             } //we are only adding things to the ledger - if the property is not in our original document
            else if (_originalBackup != null && !_originalBackup.ContainsKey(property) && AllowTracking)
            {
                RemoveFromLedger(property);
            }
        }

        /// <summary>
        /// Null and empty mean removal. Removing a property that exists in the original is ledgered
        /// as a deletion. Removing one that does not exist there just reverts pending edits.
        /// Example: original "A", set "" gives a deletion; original missing, set "" gives a revert.
        /// </summary>
        public void SetStringPropertyWithNullSupport(string property, string newValue, BackingStoreActivity activity)
        {
            if (CPStringUtility.IsNullOrEmpty(newValue))
            {
                newValue = null;
            }

            if (AllowTracking)
            {
                EnsureBackup();
                string originalValue = _originalBackup.ResolveStringForKey(property);
                if (newValue == null)
                {
                    if (originalValue != null)
                    {
                        RemoveProperty(property, activity);
                    }
                    else
                    {
                        RemoveDeletedPropertyFromLedger(property);
                    }
                }
                else if (CPStringUtility.AreStringsEqual(originalValue, newValue))
                {
                    RemoveDeletedPropertyFromLedger(property);
                }
                else
                {
                    AddToLedger(property, newValue, activity);
                }
            }
            else
            {
                SetValueForKey(property, newValue);
            }
        }

        public void SetBoolProperty(string property, bool newValue, BackingStoreActivity activity)
        {
            SetBoolProperty(property, newValue, false, activity);
        }

        /// <summary>
        /// Checks run in order. First, the default value with no original key reverts. Next, a
        /// value equal to the original reverts. Anything else is ledgered. Example: original true,
        /// set false is recorded; original missing, set false with default false reverts.
        /// </summary>
        public void SetBoolProperty(string property, bool newValue, bool defaultValue, BackingStoreActivity activity)
        {
             if (AllowTracking)
             {
                 EnsureBackup();
                 if (newValue == defaultValue && !_originalBackup.ContainsKey(property))
                 {
                     RemoveFromLedger(property);
                 }
                 else if (_originalBackup.ContainsKey(property) && _originalBackup.ResolveBoolForKey(property) == newValue)
                 {
                     RemoveDeletedPropertyFromLedger(property);
                 }
                 else
                 {
                     AddToLedger(property, newValue, activity);
                 }
             }
             else
             {
                 SetValueForKey(property, newValue);
             }
        }

        /// <summary>
        /// There is no default shortcut: a value counts as unchanged only when the original has the
        /// key with the same color int.
        /// </summary>
        protected void SetColorIntProperty(string property, Int32 newValue, BackingStoreActivity activity)
        {
            if (AllowTracking)
            {
                EnsureBackup();
                if (_originalBackup.ContainsKey(property) && _originalBackup.ResolveColorIntForKey(property) == newValue)
                {
                    RemoveDeletedPropertyFromLedger(property);
                }
                else
                {
                    AddToLedger(property, newValue, activity);
                }
            }
            else
            {
                SetValueForKey(property, newValue);
            }
        }

        public void SetLongProperty(string property, long newValue, BackingStoreActivity activity)
        {
            SetLongProperty(property, newValue, activity, 0);
        }

        /// <summary>
        /// The equality test runs before the default test. Example: original missing, default 0,
        /// set 0 reverts; original 5, set 5 reverts both entries; original 5, set 0 is recorded.
        /// </summary>
        public void SetLongProperty(string property, long newValue, BackingStoreActivity activity, long defaultValue)
        {
             if (AllowTracking)
             {
                 EnsureBackup();
                 bool containsKey = _originalBackup.ContainsKey(property);
                 if (containsKey && _originalBackup.ResolveLongForKey(property) == newValue)
                 {
                     RemoveDeletedPropertyFromLedger(property);
                 }
                 else if (newValue == defaultValue && !containsKey)
                 {
                     RemoveFromLedger(property);
                 }
                 else
                 {
                     AddToLedger(property, newValue, activity);
                 }
             }
             else
             {
                 SetValueForKey(property, newValue);
             }
        }

        protected void SetIntProperty(string property, int newValue, BackingStoreActivity activity)
        {
            SetIntProperty(property, newValue, activity, 0);
        }

        /// <summary>
        /// Default test first, then equality with the original, else ledgered. Example: original
        /// missing, set 0 reverts; original 3, set 0 is recorded.
        /// </summary>
        protected void SetIntProperty(string property, int newValue, BackingStoreActivity activity, int defaultValue)
        {
            if (AllowTracking)
            {
                EnsureBackup();
                if (!_originalBackup.ContainsKey(property) && newValue == defaultValue)
                {
                    RemoveFromLedger(property);
                }
                else if (_originalBackup.ContainsKey(property) && _originalBackup.ResolveIntegerForKey(property) == newValue)
                {
                    RemoveDeletedPropertyFromLedger(property);
                }
                else
                {
                    AddToLedger(property, newValue, activity);
                }
            }
            else
            {
                SetValueForKey(property, newValue);
            }
        }

        /// <summary>
        /// Uses exact floating-point equality with the original. A value with no original key is
        /// always recorded.
        /// </summary>
        public void SetDoubleProperty(string property, double newValue, BackingStoreActivity activity)
        {
            if (AllowTracking)
            {
                EnsureBackup();
                if (_originalBackup.ContainsKey(property) && _originalBackup.ResolveDoubleForKey(property) == newValue)
                {
                    RemoveDeletedPropertyFromLedger(property);
                }
                else
                {
                    AddToLedger(property, newValue, activity);
                }
            }
            else
            {
                SetValueForKey(property, newValue);
            }
        }

        /// <summary>
        /// Like the version above, but a value equal to defaultValue on a property absent from the
        /// original reverts instead of being recorded.
        /// </summary>
        public void SetDoubleProperty(string property, double newValue, BackingStoreActivity activity, double defaultValue)
        {
            if (AllowTracking)
            {
                EnsureBackup();
                if (!_originalBackup.ContainsKey(property) && newValue == defaultValue)
                {
                    RemoveFromLedger(property);
                }
                else if (_originalBackup.ContainsKey(property) && _originalBackup.ResolveDoubleForKey(property) == newValue)
                {
                    RemoveDeletedPropertyFromLedger(property);
                }
                else
                {
                    AddToLedger(property, newValue, activity);
                }
            }
            else
            {
                SetValueForKey(property, newValue);
            }
        }

        public void SetListOfObjectsProperty(string property, CPList newValue, BackingStoreActivity activity)
        {
            SetListPropertyHelper(property, newValue, true, activity, "object");
        }

        public void SetListOfStringsProperty(string property, CPList newValue, BackingStoreActivity activity)
        {
            SetListPropertyHelper(property, newValue, true, activity, "string");
        }

        protected void SetListOfStringsProperty(string property, CPList newValue, bool removeEmptyList, BackingStoreActivity activity)
        {
            SetListPropertyHelper(property, newValue, removeEmptyList, activity, "string");
        }

        /// <summary>
        /// Picks the comparison by type name. An unknown type returns false, so lists of that type
        /// always count as changed.
        /// </summary>
        static bool CompareListHelper(CPList oldList, CPList newList, string type)
        {
            if (CPStringUtility.AreStringsEqual(type, "string"))
            {
                return ArrayUtility.CompareListOfStrings(oldList, newList);
            }
            if (CPStringUtility.AreStringsEqual(type, "long"))
            {
                return ArrayUtility.CompareListOfLongs(oldList, newList);
            }
            if (CPStringUtility.AreStringsEqual(type, "object"))
            {
                return ArrayUtility.CompareLists(oldList, newList);
            }
            return false;
        }

        protected void SetListOfLongsProperty(string property, CPList newValue, BackingStoreActivity activity)
        {
            SetListPropertyHelper(property, newValue, true, activity, "long");
        }

        /// <summary>
        /// Writes the new list directly and does not touch the ledger. When a non-empty original
        /// list is emptied or nulled, only a delete marker is written. Otherwise any leftover
        /// marker key is removed from this store.
        /// </summary>
        protected void SetListForReplacement(string property, CPList newValue)
        {
            if (AllowTracking)
            {
                EnsureBackup();

                CPList oldList = null;
                if (_originalBackup.ContainsKey(property))
                {
                    oldList = _originalBackup.ResolveListForKey(property);
                }

                string deleteKey = ResolveDeleteKeyForProperty(property);

                if (oldList != null && oldList.Count > 0 &&
                   (newValue == null || newValue.Count == 0))
                {
                    MarkPropertyAsDeleted(property);
                }
                else
                {
                    if (ContainsKey(deleteKey))
                    {
                        RemoveForKey(deleteKey);
                    }
                }
           
            }
            SetValueForKey(property, newValue);
        }

        /// <summary>
        /// Compares the new list with the original list using the typed comparison. An equal list
        /// reverts. An empty or null list with removeEmptyList ledgers a deletion. Anything else is
        /// ledgered as a value. Example: original [a,b], set [] gives a deletion, set [a,b]
        /// reverts, set [a] is recorded.
        /// </summary>
        protected void SetListPropertyHelper(string property, CPList newValue, bool removeEmptyList, BackingStoreActivity activity, string type)
        {
            if (AllowTracking)
            {
                EnsureBackup();

                CPList oldList = null;
                if (_originalBackup.ContainsKey(property))
                {
                    oldList = _originalBackup.ResolveListForKey(property);
                }
                if (CompareListHelper(oldList, newValue, type))
                {
                    if (removeEmptyList)
                    {
                        RemoveDeletedPropertyFromLedger(property);
                    }
                    else
                    {
                        // When removeEmptyList is false, only the plain entry is reverted and any
                        // deletion entry is left as it is.
                        RemoveFromLedger(property);
                    }
                   
                }
                else
                {
                    if ((newValue == null || newValue.Count == 0) && removeEmptyList)
                    {
                        AddPropertyToLedgerForDeletion(property, activity);
                        // AddPropertyToLedgerForDeletion restored the original list, so the empty
                        // or null value is written back afterwards.
                        SetValueForKey(property, newValue);
                    }
                    else
                    {
                        if (removeEmptyList)
                        {
                            // A leftover deletion is reverted first so the property is not both
                            // deleted and changed.
                            RemoveDeletedPropertyFromLedger(property);
                        }
                        AddToLedger(property, newValue, activity);
                    }
                }
            }
            else
            {
                SetValueForKey(property, newValue);
            }
        }

        /// <summary>
        /// Ledgers the value with no comparison against the backup, so it always counts as a change
        /// under tracking. For a plain key any pending deletion is reverted first. RemoveFromLedger
        /// does nothing before the first snapshot, when no ledger exists yet.
        /// </summary>
        public void SetObjectProperty(string property, object newValue)
        {
            if (AllowTracking)
            {
                if (!IsADeletedProperty(property))
                {
                    RemoveDeletedPropertyFromLedger(property);
                }
                EnsureBackup();
                AddToLedger(property, newValue, null);
            }
            else
            {
                SetValueForKey(property, newValue);
            }
        }

        public override object ResolveObjectForKey(string key)
        {
            return base.ResolveObjectForKey(key);
        }

        public override CPJSONObject ResolveJSONForKey(string key)
        {
            return base.ResolveJSONForKey(key);
        }
        

        /// <summary>
        /// Replaces only a property that is already registered. The JSON is not rebound to the new
        /// child here.
        /// </summary>
        public void ReplaceChildTrackingObject(string property, ActivityTrackingBackingStore child)
        {
            if (_childInfo != null && NativeDictionaryUtility.ContainsKey(_childInfo, property)) {
                _childInfo[property] = child;
                ChildTrackingObjectReplaced(property);
            }
        }

        protected virtual void ChildTrackingObjectReplaced(string property)
        {}

        public void RemoveChildTrackingObject(string property)
        {
            // Only the registration is removed. The child is not unloaded.
            if (_childInfo != null && NativeDictionaryUtility.ContainsKey(_childInfo, property))
            {
                NativeDictionaryUtility.RemoveValue(_childInfo, property);
            }
        }

        /// <summary>
        ///Child tracking obejcts are needed to manage an object that belongs to another store 
        ///For example a series piont data store resolves the real series 
        ///Whne the series point data store is undoing it needs to undo its own data. 
        ///But it also needs to inform the series instance to undo as well.
        ///These store objects are marked as clean - but are directly added to the underlying store
        ///When the series JSON is trying to upate it reads from this object instead of the underline json
        /// </summary>
        /// <param name="property"></param>
        /// <param name="child"></param>
        public void ResolveChildTrackingObject(string property, ActivityTrackingBackingStore child)
        {
            // Creates the registration map on first use.
            if (_childInfo == null)
            {
                _childInfo = new CPDictionary();
            }
            
            // Tracked pending changes are checked first. Only when there are none are untracked
            // ones checked, and only when there are neither is the child bound to the property's
            // current JSON and installed as its value.
            if (!CheckIfAnyChangesForNotLoadedObjects(child, _trackedChildInfoObjectsNotLoadedYet, _appliedTrackedChildInfoObjectsAlreadytLoaded, property))
            {
                if (!CheckIfAnyChangesForNotLoadedObjects(child, _childInfoObjectsNotLoadedYet, _appliedChildInfoObjectsAlreadyLoaded, property))
                {
                    child.SetJSON(ResolveJSONForKey(property).JSONObject);
                    SetJSONForKey(property, child);
                }
            }
            // The child is registered in every case, replacing any earlier registration for the
            // property.
            _childInfo[property] = child;
        }

        /// <summary>
        /// When pending changes exist, the child takes the property's current JSON and the temp's
        /// ledger and partial document. The temp then moves from pending to applied. A later child
        /// registered for the same property copies from the applied temp again.
        /// </summary>
        bool CheckIfAnyChangesForNotLoadedObjects(ActivityTrackingBackingStore child, CPDictionary lookup, CPDictionary backup, string propertyName)
        {
            if (lookup != null && NativeDictionaryUtility.ContainsKey(lookup, propertyName))
            {
                //there are some pending updates to this store to this activity tracking thing
                TempActivityTrackingBackingStore temp = (TempActivityTrackingBackingStore)lookup[propertyName];
                child.SetJSON(ResolveJSONForKey(propertyName).JSONObject);
                //copy the ledger in
                child.TransferLedgerFrom(temp);
                NativeDictionaryUtility.RemoveValue(lookup, propertyName);
                backup[propertyName] = temp;
                return true;
            }
            else if (backup != null && NativeDictionaryUtility.ContainsKey(backup, propertyName))
            {
                TempActivityTrackingBackingStore temp = (TempActivityTrackingBackingStore)backup[propertyName];
                child.SetJSON(ResolveJSONForKey(propertyName).JSONObject);
                child.TransferLedgerFrom(temp);
                return true;
            }
            return false;
        }

        
        /// <summary>
        ///Child tracking obejcts are needed to manage an object that belongs to another store 
        ///For example a series piont data store resolves the real series 
        ///Whne the series point data store is undoing it needs to undo its own data. 
        ///But it also needs to inform the series instance to undo as well.
        ///These store objects are marked as clean - but are directly added to the underlying store
        ///When the series JSON is trying to upate it reads from this object instead of the underline json
        /// </summary>
        /// <param name="property"></param>
        public ActivityTrackingBackingStore ResolveChildTrackingObject(string property)
        {
            // Null when nothing is registered for the property.
            if (_childInfo != null && NativeDictionaryUtility.ContainsKey(_childInfo, property))
            {
                return (ActivityTrackingBackingStore)_childInfo[property];
            }

            return null;
        }

        protected CPDictionary ChildCollections
        {
            get
            {
                // Null until EnsureChildCollection runs for some property.
                return _childCollectionInfo;

            }

        }

        /// <summary>
        /// The base creates no children. EnsureChildCollection and UpdatePartial skip null results,
        /// so the lists stay empty.
        /// </summary>
        protected virtual ActivityTrackingBackingStore CreateChildItemForProperty(string property, CPJSONObject store)
        {
            return null;
        }

        public CPList ResolveChildListIds(string property)
        {
            // Resolving may build the collection from the JSON on first access.
            return (CPList)ResolveCollectionInfo(property)["ids"];
        }

        /// <summary>
        /// Uses the variant that hides simple items, so a simple item shows up as a null entry at
        /// its position.
        /// </summary>
        public CPList ResolveChildList(string property)
        {
            CPList finalList = new CPList();
            CPList ids = ResolveChildListIds(property);
            for (int i = 0; i < ids.Count; i++)
            {
                ActivityTrackingBackingStore store = ResolveChildListItembyId(property, (string)ids[i]);
                finalList.Add(store);
            }
            return finalList;
        }

        public CPDictionary ResolveChildListLookup(string property)
        {
            return (CPDictionary)ResolveCollectionInfo(property)["lookup"];
        }

        protected CPDictionary ResolveChildMarkedForDeletionLookup(string property)
        {
            // Children removed under tracking, keyed by their delete-prefixed ids.
            return (CPDictionary)ResolveCollectionInfo(property)["md"];
        }

        /// <summary>
        /// Custom data adds a value to a custom CPList
        /// This is used for example in the categories when the designer 
        /// wishes to add ID's to the stack. This list will be used when they replace the chart JSON
        /// They could also just add to () and then clear out (again a cpList) when they want the
        /// ID server to show modification seamlessley
        /// </summary>
        /// <param name="property"></param>
        /// <param name="value"></param>
        protected void AddCustomChildDataToCustomList(string property, string customListProperty, object value)
        {
            // A null value is ignored. Any other value is appended to the named custom list, which
            // is created on first use.
            if (value != null)
            {
                GetCustomListProperty(property, customListProperty).Add(value);
            }
        }

        protected CPList GetCustomListProperty(string property, string customListProperty)
        {
            return GetCustomListProperty(property, customListProperty, false);
        }

        /// <summary>
        /// Custom child datae is data that is added to child collection, but doesn't really act as child items
        /// It is used for example with the categories to manage deleting named colors
        /// This store automatically insulates these lists from recording changes - since they are not done to
        /// the real collection items.
        /// It also allows the derived item definition to take care of everything
        /// </summary>
        /// <param name="property"></param>
        /// <param name="customListProperty"></param>
        /// <returns></returns>
        CPList GetCustomListProperty(string property, string customListProperty, bool reset)
        {
            // A new custom list name is recorded in "clp", so RefreshChildListForProperty can
            // reset it. With reset true an existing list is replaced by a new empty one. Any
            // change to the child list therefore empties every custom list.
            CPDictionary collInfo = ResolveCollectionInfo(property);
            CPList custom = null;
            if (NativeDictionaryUtility.ContainsKey(collInfo, customListProperty))
            {
                if (reset)
                {
                    custom = new CPList();
                    collInfo[customListProperty] = custom;
                }
                else
                {
                    custom = (CPList)collInfo[customListProperty];
                }
                

            }
            else
            {
                custom = new CPList();
                collInfo[customListProperty] = custom;
                CPList customProps = null;
                //tag this as custom
                if (NativeDictionaryUtility.ContainsKey(collInfo, "clp"))
                {
                    customProps = (CPList)collInfo["clp"];
                }
                else
                {
                    customProps = new CPList();
                    collInfo["clp"] = customProps;
                }
                customProps.Add(customListProperty);
            }
            return custom;
        }

        

        public ActivityTrackingBackingStore ResolveChildListItembyId(string property, string itemId)
        {
            // Simple items are hidden, so callers receive null for them.
            return ResolveChildListItembyId(property, itemId, false);
        }
         //protected but shouldn't be this way in null-objc
        protected ActivityTrackingBackingStore ResolveChildListItembyId(string property, string itemId, bool supportsSimple)
        {
            // Looks in the live lookup first, where simple items are returned only when
            // supportsSimple is true. It then looks in the md dictionary, whose keys
            // RemoveChildItemForProperty writes as delete-prefixed ids.
            CPDictionary lookup = ResolveChildListLookup(property);
            if (NativeDictionaryUtility.ContainsKey(lookup, itemId))
            {
                ActivityTrackingBackingStore store =  (ActivityTrackingBackingStore)lookup[itemId];
                if (!supportsSimple && store.IsSimpleObj)
                {
                    return null;
                }
                return store;
            }

            CPDictionary markedForDelete = ResolveChildMarkedForDeletionLookup(property);
            if (NativeDictionaryUtility.ContainsKey(markedForDelete, itemId))
            {
                return (ActivityTrackingBackingStore)(markedForDelete[itemId]);
            }

            return null;
        }

        protected CPDictionary ResolveCollectionInfo(string property)
        {
            // Any resolve call can create the collection, which may build children from the JSON
            // and add a default item.
            EnsureChildCollection(property);
            return (CPDictionary)_childCollectionInfo[property];
        }

        protected virtual bool CollectionSupportsPartialUpdates(string property)
        {
            // The base lets every collection take part in partial documents and nested dirty
            // checks.
            return true;
        }

        /// <summary>
        /// Drops the JSON value and the cached lists. The next access rebuilds from the now-missing
        /// key, leaving an empty list or a default item.
        /// </summary>
        public void ResetChildCollectionForProperty(string property)
        {
            RemoveForKey(property);
            if (_childCollectionInfo != null && NativeDictionaryUtility.ContainsKey(_childCollectionInfo, property))
            {
                NativeDictionaryUtility.RemoveValue(_childCollectionInfo, property);
            }
        }



 
        /// <summary>
        /// Builds the cached lists from the stored JSON array once per property. Items that cannot
        /// be created or have no id are skipped, and indexes count only the kept items. Example:
        /// three items where the second has no id get indexes 0 and 1.
        /// </summary>
        protected void EnsureChildCollection(string property)
        {
            if (_childCollectionInfo == null)
            {
                _childCollectionInfo = new CPDictionary();
            }
            if (!NativeDictionaryUtility.ContainsKey(_childCollectionInfo, property))
            {
                CPDictionary collDict = new CPDictionary();
                _childCollectionInfo[property] = collDict;
                CPList idList = new CPList();
                CPDictionary idlookup = new CPDictionary();
                collDict["ids"] = idList;
                collDict["lookup"] = idlookup;
                collDict["md"] = new CPDictionary();

                //if this already exists then create the initial set of collections
                if (ContainsKey(property))
                {
                    CPList items = ResolveListForKey(property);
                    int count = items.Count;
                    int j = 0;
                    for (int i = 0; i < count; i++)
                    {
                        CPJSONObject itemJSON = CPJSONObject.CreateFromJSONObject(items[i]);
                        ActivityTrackingBackingStore store = CreateChildItemForProperty(property, itemJSON);
                        if (store != null)
                        {
                            string identifier = store.Identifier;
                            if (identifier != null)
                            {
                                idList.Add(identifier);
                                idlookup[identifier] = store;
                                store.Index = j;
                                ChildItemAdded(property, store);
                                j++;
                            }
                        }
                    }
                }

                // An empty list gets a default item from the subclass, added as a tracked change,
                // so building the collection can mark the store dirty.
                if (idList.Count == 0)
                {
                    ActivityTrackingBackingStore defaultItem = CreateDefaultChildItemForProperty(property);
                    if (defaultItem != null)
                    {
                        AddChildItemForProperty(property, defaultItem, true, null);
                    }
                }
            }

        }

        /// <summary>
        /// The base supplies no default item.
        /// </summary>
        protected virtual ActivityTrackingBackingStore CreateDefaultChildItemForProperty(string property)
        {
            return null;
        }

        /// <summary>
        /// Called for each child on build and on every refresh, not only when a child is newly
        /// added.
        /// </summary>
        protected virtual void ChildItemAdded(string property, ActivityTrackingBackingStore item)
        { }

        public void AddChildItemForProperty(string property, ActivityTrackingBackingStore item, bool track, BackingStoreActivity activity)
        {
            // An index of -1 appends and marks the item as last, so no next link is set.
            InsertChildItemForProperty(property, item, -1, track, activity);
        }

        public void InsertChildItemForProperty(string property, ActivityTrackingBackingStore item, int index, bool track, BackingStoreActivity activity)
        {
            // An item without an id gets a generated one through the Identifier setter, which is
            // not tracked.
            if (item.Identifier == null)
            {
                item.Identifier = NativeStringUtility.GenerateUID();
            }
            string itemId = item.Identifier;
            CPDictionary lookup = ResolveChildListLookup(property);
            CPList childItemIds = ResolveChildListIds(property);
            //if we are adding this in and it was already deleted - make sure to remove the deleted version
            if (IsPartialDoc && IsADeletedProperty(itemId))
            {
                // In a partial document, adding a marker such as "#delete#x" removes an earlier
                // "x" from the id list, so a child added and deleted within one session is sent
                // only as a deletion.
                string origProperty = ResolvePropertyFromDeletedKey(itemId);
                if (childItemIds.Contains(origProperty))
                {
                    childItemIds.Remove(origProperty);
                }
            }
  
            // An id already in the list only replaces the stored object. The position stays the
            // same and no ledger entry is made.
            if (!childItemIds.Contains(itemId))
            {
                bool isLastItem = false;
                if (index < 0)
                {
                    isLastItem = true;
                    index = childItemIds.Count;
                }
                lookup[itemId] = item;
                childItemIds.Insert(index, itemId);
                if (track && AllowTracking)
                {
                    // Under tracking, the same item object is added to the partial document and a
                    // ledger entry is keyed by property plus child id. A child not appended also
                    // carries a tracked next link to its new neighbour.
                    PartialDocument.AddChildItemForProperty(property, item, false, null);
                    if (!isLastItem)
                    {
                        // Example: ids [a,b,c], inserting x at 1 gives [a,x,b,c], so x's next link
                        // is "b".
                        item.NextItemId = GetNextChildItemLinkIdForIndex(property, index);
                    }

                    string propertyId = property + item.Identifier;
                    AddToLedger(propertyId, activity);
                }
            }
            else
            {
                lookup[itemId] = item;
            }
            // Rewrites the JSON array so it follows the new id order.
            RefreshChildListForProperty(property);
        }

        /// <summary>
        /// Swaps the two positions and rewrites the JSON. Under tracking, only the item that lands
        /// at "to" is recorded, as a simple id item carrying its next link. Example: [a,b,c]
        /// swapping 0 and 2 gives [c,b,a], and the record is for a with next "LAST".
        /// </summary>
        public void SwapChildItemForProperty(string property, int from, int to, bool track, BackingStoreActivity activity)
        {
            CPList childItemIds = ResolveChildListIds(property);
            ArrayUtility.SwapData(childItemIds, from, to);
            RefreshChildListForProperty(property);

            //create an item that represents the movement
            if (track && AllowTracking)
            {
                string childId = (string)childItemIds[to];
                ActivityTrackingBackingStore root = PartialDocument;
                ActivityTrackingBackingStore item = new SimpleIDItemBackingStore(ContextId, childId);
                item.Index = to;
                root.AddChildItemForProperty(property, item, false, null);
                item.SetNextItemIdDirectly(GetNextChildItemLinkIdForIndex(property, to));
                string propertyId = property + childId;
                AddToLedger(propertyId, activity);
            }
        }


        /// <summary>
        /// Returns the id after index, or LAST for the final position. Example: [a,b,c] gives "b"
        /// for index 0 and LAST for index 2.
        /// </summary>
        public string GetNextChildItemLinkIdForIndex(string property, int index)
        {
            CPList childItemIds = ResolveChildListIds(property);
            string nextLinkId = LASTLINK_ID;
            if (index < childItemIds.Count - 1)
            {
                nextLinkId = (string)childItemIds[index + 1];
            }
            return nextLinkId;
        }

        /// <summary>
        /// LAST maps to the list count, meaning the end. An id not in the lookup gives -1.
        /// </summary>
        public int IndexOfChildItemForProperty(string property, string itemId)
        {
            CPDictionary lookup = ResolveChildListLookup(property);
            CPList childItemIds = ResolveChildListIds(property);

            if (CPStringUtility.AreStringsEqual(itemId, LASTLINK_ID))
            {
                return childItemIds.Count;
            }
            else if (NativeDictionaryUtility.ContainsKey(lookup, itemId))
            {
                return childItemIds.IndexOf(itemId);
            }
            else
            {
                return -1;
            }
        }


        /// <summary>
        /// Keeps the parent ledger in step with a child: the entry for property plus child id
        /// exists only while the child is dirty nested. Without tracking nothing changes.
        /// </summary>
        public void AddEntryForChildItemBeingUpdatedForProperty(string property, ActivityTrackingBackingStore item, BackingStoreActivity activity)
        {
            if (AllowTracking)
            {
                string itemId = item.Identifier;
                string propertyId = property + itemId;
                if (item.IsDirtyNested)
                {
                    AddToLedger(propertyId, activity);
                }
                else
                {
                    RemoveFromLedger(propertyId);
                }
            }
        }

        /// <summary>
        /// Removes the child from the ids and lookup. Under tracking there are two cases. A child
        /// added this session, found as the same object in the partial document, has that addition
        /// undone. Any other child is kept in md and sent as a deletion marker.
        /// </summary>
        public void RemoveChildItemForProperty(string property, ActivityTrackingBackingStore item, bool track, BackingStoreActivity activity)
        {
            string itemId = item.Identifier;
            CPList childItemIds = ResolveChildListIds(property);
            CPDictionary lookup = ResolveChildListLookup(property);
            childItemIds.Remove(itemId);
            NativeDictionaryUtility.RemoveValue(lookup, itemId);

            if (track && AllowTracking)
            {
                string deleteKey = ResolveDeleteKeyForProperty(itemId);

                CPDictionary markedForDelete = ResolveChildMarkedForDeletionLookup(property);
                
                //lets check if it's the same as the orginal
                //first check if this child item is the same as the original child item
                //If it is then we should be sure to clear it and remove it from the ledger
                //We also should make sure it is the last one on the list of children (actually..
                //even if it isn't we should still not store the same)
                ActivityTrackingBackingStore partial = PartialDocument;
                bool removeThis = false;
                string propertyId = property + itemId;
                // The partial document holding this very object, compared by reference, means it
                // was added by InsertChildItemForProperty in this session.
                if (IsDirty && NativeDictionaryUtility.ContainsKey(_ledger, propertyId))
                {
                    CPDictionary partialChildItemLookup = partial.ResolveChildListLookup(property);
                    if (NativeDictionaryUtility.ContainsKey(partialChildItemLookup, itemId) && item == partialChildItemLookup[itemId])
                    {
                        removeThis = true;
                    }
                }

                if (removeThis)
                {
                    //then the change is already escape since this child didn't exist already
                    partial.RemoveChildItemForProperty(property, item, false, null);

                    //only remove this from the ledger if this item being removed is not marked for deletion
                    //If it's marked for deletion, then we should keep the ledger the same so the id
                    //gets sent over
                    if (!NativeDictionaryUtility.ContainsKey(markedForDelete, deleteKey))
                    {
                        // Kept when the child is also marked for deletion, so the entry still
                        // carries the id over.
                        RemoveFromLedger(propertyId);
                    }

                }
                else
                {
                    //add a reference that we are about to delete it.
                    markedForDelete[deleteKey] = item;
                    ActivityTrackingBackingStore deletedDoc = new SimpleIDItemBackingStore(ContextId, deleteKey);

                    partial.AddChildItemForProperty(property, deletedDoc, false, null);
                    AddToLedger(propertyId, activity);
                }
            }

            RefreshChildListForProperty(property);
        }

        /// <summary>
        /// Rewrites the stored JSON array from the id order and empties every custom list. In a
        /// store that is not a partial document, each child's Index is renumbered and
        /// ChildItemAdded runs for every child.
        /// </summary>
        protected void RefreshChildListForProperty(string property)
        {
            CPList idList = ResolveChildListIds(property);
            CPDictionary collInfo = ResolveCollectionInfo(property);
            //custom props:
            if (NativeDictionaryUtility.ContainsKey(collInfo, "clp"))
            {
                CPList customProps = (CPList)collInfo["clp"];
                for (int i = 0; i < customProps.Count; i++)
                {
                    GetCustomListProperty(property, (string)customProps[i], true);
                }
            }

            CPList finalList = new CPList();
            int count = idList.Count;
            for (int i = 0; i < count; i++)
            {
                string id = (string)idList[i];
                ActivityTrackingBackingStore item;
                item = ResolveChildListItembyId(property, id, true);
                if (item != null)
                {
                    // The child's own JSON object is placed in the array, not a copy made here.
                    finalList.Add(item.JSONObject);

                    if (!IsPartialDoc)
                    {
                        item.Index = i;
                        ChildItemAdded(property, item);
                    }
                }
            }
            SetValueForKey(property, finalList);
        }

        public bool WasUnloaded { get; set; }

        /// <summary>
        /// Unloads the backup, partial document, collection children and child tracking stores
        /// recursively, then resets callbacks and stops the timer. Because the guard flag is never
        /// cleared, every later call does nothing. Children held in md are not unloaded here.
        /// </summary>
        public virtual void Unload()
        {
            if (!_isUnloading)
            {
                _isUnloading = true;
                if (_originalBackup != null)
                {
                    _originalBackup.Unload();
                }
                if (_partialDocumentToUpdate != null)
                {
                    _partialDocumentToUpdate.Unload();
                }
                if (_childCollectionInfo != null)
                {
                    CPList collInf = NativeDictionaryUtility.GetKeys(_childCollectionInfo);
                    for (int i = 0; i < collInf.Count; i++)
                    {
                        string property = (string)collInf[i];
                        CPList idList = ResolveChildListIds(property);
                        for (int j = 0; j < idList.Count; j++)
                        {
                            string childId = (string)idList[j];
                            ActivityTrackingBackingStore item = ResolveChildListItembyId(property, childId, true);
                            if (item != null)
                            {
                                item.Unload();
                            }
                        }
                    }
                }
                UnloadChildInfo();

                if (_propertyCallbackManager != null)
                {
                    _propertyCallbackManager.Reset();
                    _propertyCallbackManager = null;
                }

                ClearTimer();

                WasUnloaded = true;
            }
        }

        protected void UnloadChildInfo()
        {
            if (_childInfo != null)
            {
                CPList childInfoKeys = NativeDictionaryUtility.GetKeys(_childInfo);

                for (int i = 0; i < childInfoKeys.Count; i++)
                {
                    string key = (string)childInfoKeys[i];
                    ActivityTrackingBackingStore val = (ActivityTrackingBackingStore)_childInfo[key];
                    if (val != null)
                    {
                        val.Unload();
                    }
                }
                // Clearing the map means later dirty checks and cleanup skip child tracking
                // stores.
                _childInfo = null;
            }
        }


        /// <summary>
        /// Items that return true are hidden by the public lookups but still count in refresh,
        /// cleanup and unload.
        /// </summary>
        protected virtual bool IsSimpleObj
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Only checks the cache, so unlike ResolveCollectionInfo it never builds a collection.
        /// </summary>
        public bool HasChildList(string property)
        {
            if (ChildCollections == null)
            {
                return false;
            }
            return NativeDictionaryUtility.ContainsKey(ChildCollections, property);
        }

        void EnsureCallbackManager()
        {
            if (_propertyCallbackManager == null)
            {
                // The pending list is created only here, so queued notifications need at least one
                // registered callback.
                _propertyCallbackManager = new CPKeyedRegistrationManager();
                _pendingPropertyNotifications = new CPList();
            }
        }

        

        /// <summary>
        /// Returns a generated key needed for unregistering. A null callback registers nothing and
        /// returns null.
        /// </summary>
        public string RegisterPropertyCallback(string propertyName, ActivityTrackingPropertyDelegate callback)
        {
            if (callback != null)
            {
                EnsureCallbackManager();
                string key = NativeStringUtility.GenerateUID();
                _propertyCallbackManager.Register(key, propertyName, callback);
                return key;
            }
            return null;
        }

        public void UnregisterPropertyCallback(string key, string propertyName)
        {
            // Ignored when either key or name is null, or when nothing was ever registered.
            if (key != null && _propertyCallbackManager != null && propertyName != null)
            {
                _propertyCallbackManager.Unregister(key, propertyName);
            }
        }

        void NotifyPropertyChanged(string propertyName)
        {
            if (_propertyCallbackManager != null)
            {
                // Walks the returned callbacks from the end of the list to the start, passing this
                // store and the property name.
                CPList callbacks = _propertyCallbackManager.GetCallbackObjectsToNotify(propertyName);
                for (int i = callbacks.Count - 1; i >= 0; i--)
                {
                    ((ActivityTrackingPropertyDelegate)callbacks[i]).PropertyUpdated(this, propertyName);
                }
            }
        }

        public void EnqueuePropertyChanged(string propertyName)
        {
            // Names are queued only once per round, and only when a callback manager exists.
            if (_pendingPropertyNotifications != null && !_pendingPropertyNotifications.Contains(propertyName))
            {
                _pendingPropertyNotifications.Add(propertyName);
            }
        }



        void SendPendingPropertyNotifications()
        {
            int count = 0;
            if (_pendingPropertyNotifications != null)
            {
                count = _pendingPropertyNotifications.Count;
            }
            if (count > 0)
            {
                // The list is swapped before notifying, so names queued by callbacks go into the
                // next round and do not grow the list being walked.
                CPList propertyNames = _pendingPropertyNotifications;
                _pendingPropertyNotifications = new CPList();
                for (int i = 0; i < count; i++)
                {
                    string propertyName = (string)propertyNames[i];
                    NotifyPropertyChanged(propertyName);
                }
            }

        }

        /// <summary>
        /// Each call stops the pending timer and starts a new one that fires once. Bursts of edits
        /// therefore give one PerformUpdate. The base SupportsUpdates is false, so by default
        /// nothing is scheduled.
        /// </summary>
        public void UpdateWithDelay()
        {
            if (SupportsUpdates)
            {
                ClearTimer();
                _updateTimer = new CPTimer(ContextId);
                _updateTimer.StartAndFireOnce(1, () =>
                {
                    TriggerUpdate();
                });
            }
        }

        void ClearTimer()
        {
            if (_updateTimer != null)
            {
                _updateTimer.Stop();
                _updateTimer = null;
            }
        }

        public void TriggerUpdate()
        {
            // The update runs before queued notifications are sent, so callbacks see the updated
            // state. A direct call flushes a pending delayed update.
            ClearTimer();
            PerformUpdate();
            SendPendingPropertyNotifications();
        }

        protected virtual bool SupportsUpdates
        {
            get
            {
                return false;
            }
        }

        protected virtual void PerformUpdate()
        {
        }

        
        /// <summary>
        /// A null value removes an existing key directly, without a ledger entry. A changed value
        /// goes through the tracked setter. Both paths schedule an update and queue a notification.
        /// A null value with no key takes the second path too, where SetStringProperty stores
        /// nothing.
        /// </summary>
        public void UpdateStringValue(string key, string newVal)
        {
            bool hasKey = ContainsKey(key);
            if (newVal == null && hasKey)
            {
                RemoveForKey(key);
                UpdateWithDelay();
                EnqueuePropertyChanged(key);
            }
            else if (!hasKey || newVal != ResolveStringForKey(key))
            {
                SetStringProperty(key, newVal, null);
                UpdateWithDelay();
                EnqueuePropertyChanged(key);
            }
        }

        protected void UpdateIntValue(string key, int newVal)
        {
            UpdateIntValue(key, newVal, 0);
        }

        protected void UpdateIntValue(string key, int newVal, int defaultValue)
        {
            // The stored value is read with defaultValue, so a missing key always counts as a
            // change.
            if (!ContainsKey(key) || newVal != ResolveIntegerForKey(key, defaultValue))
            {
                SetIntProperty(key, newVal, null, defaultValue);
                UpdateWithDelay();
                EnqueuePropertyChanged(key);
            }
        }

        protected void UpdateLongValue(string key, long newVal)
        {
            // A missing key or a different stored value triggers the tracked set, the delayed
            // update and the queued notification.
            if (!ContainsKey(key) || newVal != ResolveLongForKey(key))
            {
                SetLongProperty(key, newVal, null);
                UpdateWithDelay();
                EnqueuePropertyChanged(key);
            }
        }

        public void UpdateBoolValue(string key, bool newVal)
        {
            // Uses the bool setter with default false, so setting false on a key absent from the
            // original reverts instead of recording.
            if (!ContainsKey(key) || newVal != ResolveBoolForKey(key))
            {
                SetBoolProperty(key, newVal, null);
                UpdateWithDelay();
                EnqueuePropertyChanged(key);
            }
        }

        public void UpdateStringsListForKey(string key, CPList value)
        {
            // There is no check against the current value here. The tracked list setter compares
            // with the original, and an update is always scheduled.
            SetListOfStringsProperty(key, value, null);
            UpdateWithDelay();
            EnqueuePropertyChanged(key);
        }

        public void AddValueToStringsList(string key, string value)
        {
            // Appends to the list returned for the key, then routes it through the tracked update,
            // so an existing value is not added twice.
            if (!DoesStringsListContainValue(key, value))
            {
                CPList list = ResolveStringsListForKey(key);
                list.Add(value);
                UpdateStringsListForKey(key, list);
            }
        }

        protected void RemoveValueFromStringsList(string key, string value)
        {
            // Removes the value only when present, then routes the list through the tracked
            // update, which may ledger a deletion when the list becomes empty.
            if (DoesStringsListContainValue(key, value))
            {
                CPList list = ResolveStringsListForKey(key);
                list.Remove(value);
                UpdateStringsListForKey(key, list);
            }
        }

        protected bool DoesStringsListContainValue(string key, string value)
        {
            // Checks the list returned by ResolveStringsListForKey for the given key.
            return ResolveStringsListForKey(key).Contains(value);
        }
    }
}
