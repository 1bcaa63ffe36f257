/*
 * Stores a cloud provider entry in an activity-tracked JSON backing store, keeping the provider
 * type as an integer under "provider" and a child collection of SharePoint subsites under
 * "subsites". Subclasses override the two factory methods to return instances of their own type,
 * and most add their own "type" marker.
 */
using System;
using System.Collections.Generic;

namespace Infragistics
{
	public class ProviderBase : ActivityTrackingBackingStore
	{
		public ProviderBase() : base (null /* string identifier */, null /* CPJSON object */)
		{
			
		}

		public ProviderBase(CPJSONObject json) : base(null /* string identifier */, json)
		{
			
		}

		protected override ActivityTrackingBackingStore CreateNewBackingStoreObject(CPJSONObject json)
		{
			return new ProviderBase(json);
		}

		protected override ActivityTrackingBackingStore CreateNewBackingStoreObjectWithId(string identifier)
		{
			return new ProviderBase() { Identifier = identifier };
		}

		
		/// <summary>
		/// Registered in RegisterCollectionProperties; every subsite method passes this name to the
		/// base child-list helpers.
		/// </summary>
		private static String CollectionPropertyName = "subsites";
		

		protected override string NameKey { get { return "title"; } }

		


		public virtual string OrganizationId
		{
			get { return ResolveStringForKey("organizationId"); }
			set { SetValueForKey("organizationId", value); }
		}




		


		

		public virtual string SubTitle
		{
			get { 
				return ResolveStringForKey("accountName"); 
			
			}	
		}

		
		public virtual CloudProviderType Provider
		{
			get
			{
				return CloudProviderTypeUtility.ConvertIntToType(ResolveIntegerForKey("provider"));
			}
			set
			{
				SetValueForKey("provider", CloudProviderTypeUtility.ConvertTypeToInt(value));
			}
		}

		public virtual CloudProviderType ActualProvider
		{
			get { return Provider; }
		}

		public Boolean IsLocal {
			get {
				return Provider == CloudProviderType.Local;
			}
		}
		public Boolean IsSharePointTokenState {
			get {
				return Provider == CloudProviderType.SharePoint;
			}
		}




		/// <summary>
		/// Returns a SharePointSubsite for any property name passed in, not only "subsites".
		/// </summary>
		protected override ActivityTrackingBackingStore CreateChildItemForProperty(string property, CPJSONObject store)
		{
			return new SharePointSubsite(store);
		}
		
		protected override CPList RegisterCollectionProperties()
		{
			CPList properties = base.RegisterCollectionProperties();
			properties.Add(ProviderBase.CollectionPropertyName);
			return properties;
		}

		public CPList SubsiteIds
		{
			get { return ResolveChildListIds(CollectionPropertyName); }
		}

		/// <summary>
		/// Passes activity != null as the commit flag, so a null activity, as LoadJSON uses, adds
		/// without committing; RemoveSubsite passes true in every case.
		/// </summary>
		public void AddSubsite(SharePointSubsite item, BackingStoreActivity activity)
		{
			AddChildItemForProperty(CollectionPropertyName, item, activity != null /* flag to commit activity */, activity);
		}
		public void RemoveSubsite(SharePointSubsite item, BackingStoreActivity activity)
		{
			RemoveChildItemForProperty(CollectionPropertyName, item, true /* flag to commit activity */, activity);
		}

		public SharePointSubsite GetSubsiteById(String id)
		{
			return (SharePointSubsite)ResolveChildListItembyId(CollectionPropertyName, id);
		}

		/// <summary>
		/// Adds each entry of a "subsites" list as a new subsite with no activity; does nothing
		/// when the key is absent, and existing subsites are not cleared first.
		/// </summary>
		public void LoadJSON(CPJSONObject json)
		{
			if (json.ContainsKey(CollectionPropertyName))
			{
				CPList subsites = json.ResolveListForKey(CollectionPropertyName);
				for (int i = 0, size = subsites.Count; i < size; i++)
				{
					AddSubsite(new SharePointSubsite(CPJSONObject.CreateFromJSONObject(subsites[i])), null);
				}
			}
		}

	}
}
