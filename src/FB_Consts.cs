/// <summary>
/// Facebook request actions, HTTP methods, gender, permission status, app-request state and
/// profile-image sizes. Gender starts at 1; the other enums start at zero.
/// </summary>
public enum FB_RequestActionType{
	Send,
	AskFor,
	Turn,
	Undefined
}

public enum FB_HttpMethod{
	GET,
	POST,
	DELETE
}

public enum FB_Gender{
	Male = 1,
	Female = 2,
}

public enum FB_PermissionStatus{
	Granted = 0,
	Declined = 1,
}

public enum FB_AppRequestState{
	Pending = 0,
	Deleted = 1,
}

public enum FB_ProfileImageSize{
	large = 0,
	normal = 1, 
	small = 2,
	square = 3
}
