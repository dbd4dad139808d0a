namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Listener to be notified when a new message is received.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Receives a message from remoteEndpointId; the flag tells whether it was sent as a
        /// reliable message. The data array is the raw payload for the app to interpret.
        /// </summary>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Notifies that a remote endpoint has disconnected unexpectedly. This might occur due to
        /// a network issue/timeout or if the endpoint crashed. This is the best indication that
        /// the endpoint may not be available.
        /// 
        /// <para>Note that is it still possible (although unlikely) that this notification was sent
        /// in error due to a network timeout. If that's the case, the endpoint will be able to re-connect.
        /// This <see cref="remoteEndpointId"/> should also shows up via future calls to <see cref="IDiscoveryListener.OnEndpointFound(EndpointDetails)"/>.
        /// </para>
        /// </summary>
        /// <param name="remoteEndpointId">The remote endpoint that may have experienced an issue.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
