using System;

namespace PlayFab
{
    /// <summary>
    /// This interface defines all you should need to implement
    /// a custom transport protocol for communications with PlayFab
    /// </summary>
    public interface ITransportPlugin : IPlayFabPlugin
    {
		/// <summary>
		/// The owner must call Initialize before use, then drive Update and OnDestroy itself.
		/// </summary>
		bool IsInitialized { get; }
        void Initialize();

        void Update();

        void OnDestroy();
        
        /// <summary>
        /// GET success delivers raw bytes and PUT success delivers nothing. Errors arrive as a
        /// string.
        /// </summary>
        void SimpleGetCall(string fullUrl, Action<byte[]> successCallback, Action<string> errorCallback);
        void SimplePutCall(string fullUrl, byte[] payload, Action successCallback, Action<string> errorCallback);
        void MakeApiCall(object reqContainer);
        int GetPendingMessages();
    }
}
