/// <summary>
/// Authentication status, from not authenticated through authenticating to authenticated.
/// </summary>
public enum AuthenticationState
{
    NotAuthenticated,
    Authenticating,
    Authenticated
}
