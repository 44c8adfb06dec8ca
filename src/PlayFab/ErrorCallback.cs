/*
 * Delegate type for handlers that take one PlayFabError argument.
 */
namespace PlayFab
{
    public delegate void ErrorCallback(PlayFabError error);
}
