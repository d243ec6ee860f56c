/*
 * Extends a result with an optional permission map that is attached after construction through
 * SetPermissions.
 */
using System.Collections.Generic;

public class FB_PermissionResult : FB_Result
{
	Dictionary<string, FB_Permission>							_Permissions;
	public FB_PermissionResult(string RawData, string Error) : base(RawData, Error)
	{
				
	}

	public void SetPermissions(Dictionary<string, FB_Permission> permissions)
	{
		this._Permissions					= permissions;
	}

    public Dictionary<string, FB_Permission> Permissions
    {
        get
        {
            // Before SetPermissions, or after it is given null, a new empty dictionary is returned
            // on each read, so additions to it are not kept.
            if (_Permissions == null)
            {
                return new Dictionary<string, FB_Permission>();
            }
            else

                return _Permissions;
        }
    }



}
