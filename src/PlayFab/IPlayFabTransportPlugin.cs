namespace PlayFab
{
    /// <summary>
    /// This interface defines all you should need to implement
    /// a custom transport protocol for communications with PlayFab
    /// </summary>
    public interface IPlayFabTransportPlugin : ITransportPlugin, IPlayFabPlugin
    {
        /// <summary>
        /// Credentials the transport attaches to its requests: auth key and entity token.
        /// </summary>
        string AuthKey { get; set; }
        string EntityToken { get; set; }
    }
}
