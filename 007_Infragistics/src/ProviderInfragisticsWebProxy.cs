/*
 * Create copies a file's name, user id, provider id, path identifier and provider type into
 * private fields; only "type" is written to the JSON store.
 */
using System;

namespace Infragistics
{
	/// <summary>
	/// Provider that stands for a single cloud file, inherits from ProviderBase
	/// </summary>
	public class ProviderInfragisticsWebProxy : ProviderBase
	{
		public static String TypeName = "InfragisticsWebProxy";

		/// <summary>
		/// These fields live only in memory, so an instance made by the JSON constructor or either
		/// factory override has null title, owner, provider id and path, and a default
		/// ActualProvider.
		/// </summary>
		public static ProviderInfragisticsWebProxy Create(CloudFile file)
		{
			ProviderInfragisticsWebProxy obj = new ProviderInfragisticsWebProxy();
			obj.SetValueForKey("type", TypeName);
			obj._title = file.Name;
			obj._ownerUserId = file.UserId;
			obj._providerId = file.ProviderId;
			obj._mainPath = file.PathIdentifier;
			obj._fileProviderType = file.ProviderType;
			return obj;
		}
		public ProviderInfragisticsWebProxy()
		{

		}
		public ProviderInfragisticsWebProxy(CPJSONObject json) : base(json)
		{

		}

		protected override ActivityTrackingBackingStore CreateNewBackingStoreObject(CPJSONObject json)
		{
			return new ProviderInfragisticsWebProxy(json);
		}

		protected override ActivityTrackingBackingStore CreateNewBackingStoreObjectWithId(string identifier)
		{
			return new ProviderInfragisticsWebProxy() { Identifier = identifier };
		}

		// our id for this internal provider
		private string _providerId;
		public string ProviderId
		{
			get { return _providerId; }
		}

		// Id of the cloud user whose resources are maintained within this provider instance
		private string _ownerUserId;
		public string OwnerUserId
		{
			get { return _ownerUserId; }
		}
		private string _mainPath;
		public string MainPath
		{
			get { return _mainPath; }
		}
		private string _title;


		private CloudProviderType _fileProviderType;
		public override CloudProviderType ActualProvider {
			get { 
				return _fileProviderType;
			}
		}

		/// <summary>
		/// The getter ignores stored data, so a value given to the setter is stored but never
		/// returned here; Name behaves the same way with _title.
		/// </summary>
		public override CloudProviderType Provider
		{
			get
			{
				return CloudProviderType.Infragistics;
			}
			set
			{
				base.Provider = value;
			}
		}
		public override string Name
		{
			get
			{
				return _title;
			}
			set
			{
				base.Name = value;
			}
		}

	}
}
