/*
 * Maps a CRM base address to the regional URN used as the AppliesTo address of the sign-in
 * envelope, by matching a substring against each regional host.
 */
namespace Infragistics {

/// <exclude />
public static class DynamicsSoapHelpers {

	public static string GetOnlineUrn(string crmBase) {
		// Checks run in order and the first host found wins; for example, a base containing
		// crm4.dynamics.com gives crmemea:dynamics.com. A null crmBase, or one that matches none
		// of the listed hosts, falls through to the North America default.
		if (crmBase != null) {
			if (NativeStringUtility.Contains(crmBase, "crm2.dynamics.com"))
				return "crmsam:dynamics.com";
			if (NativeStringUtility.Contains(crmBase, "crm4.dynamics.com"))
				return "crmemea:dynamics.com";
			if (NativeStringUtility.Contains(crmBase, "crm5.dynamics.com"))
				return "crmapac:dynamics.com";
			if (NativeStringUtility.Contains(crmBase, "crm6.dynamics.com"))
				return "crmoce:dynamics.com";
			if (NativeStringUtility.Contains(crmBase, "crm7.dynamics.com"))
				return "crmjpn:dynamics.com";
			if (NativeStringUtility.Contains(crmBase, "crm9.dynamics.com"))
				return "crmgcc:dynamics.com";
		}
		// default to NA
		return "crmna:dynamics.com";
	}

}

}
