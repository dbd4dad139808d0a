namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Listener to be notified of events around endpoint discovery.
    /// </summary>
    public interface IDiscoveryListener
    {
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Lost endpoints are reported by ID only, not full details.
        /// </summary>
        void OnEndpointLost(string lostEndpointId);
    }
}
