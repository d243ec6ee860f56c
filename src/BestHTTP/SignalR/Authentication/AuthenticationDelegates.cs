/*
 * Callback shapes for an authentication provider's failure, with a reason, or its success.
 */
namespace BestHTTP.SignalR.Authentication
{
    public delegate void OnAuthenticationFailedDelegate(IAuthenticationProvider provider, string reason);

    public delegate void OnAuthenticationSuccededDelegate(IAuthenticationProvider provider);
}
