/*
 * Stores a local provider entry, writing "type" as "Local" in both constructors, over any value in
 * the loaded JSON; the factory overrides return ProviderLocal instances.
 */
using System;

namespace Infragistics
{
	/// <summary>
	/// Holds data regarding a local cloud provider
	/// </summary>
	public class ProviderLocal : ProviderBase
	{
		public static String TypeName = "Local";

		public ProviderLocal()
		{
			SetValueForKey("type", TypeName);
		}
		public ProviderLocal(CPJSONObject json) : base(json)
		{
			SetValueForKey("type", TypeName);
		}

		protected override ActivityTrackingBackingStore CreateNewBackingStoreObject(CPJSONObject json)
		{
			return new ProviderLocal(json);
		}

		protected override ActivityTrackingBackingStore CreateNewBackingStoreObjectWithId(string identifier)
		{
			return new ProviderLocal() { Identifier = identifier };
		}

	}
}
