/// <summary>
/// One Facebook permission of FB_PermissionResult.Permissions (keyed by its name).
/// </summary>
public class FB_Permission
{
	public string							Name;
	public FB_PermissionStatus				Status;
}
