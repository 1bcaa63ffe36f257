namespace Infragistics
{
	/// <summary>
	/// SharePoint base permissions; each value is the 1-based bit position in the permission mask
	/// (see SPPermissions.Has). EmptyMask and FullMask stand for no and all permissions.
	/// </summary>
	public enum PermissionKind
	{
		EmptyMask = 0,
		ViewListItems = 1,
		EditListItems = 3,
		ManagePermissions = 26,
		FullMask = 65
	}

	/// <summary>
	/// SharePoint principal types as sent in the sharing information.
	/// </summary>
	public enum SPPrincipalType
	{
		None = 0,
		User = 1
	}
}
