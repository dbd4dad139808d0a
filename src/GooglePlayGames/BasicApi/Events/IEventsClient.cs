namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

	/// <summary>
	/// Interface definition for for a class providing access to Play Games event
	/// metadata and support to increment event counters on the local device.
	///
	/// This class provides support for loading event data and metadata, as well
	/// as incrementing events. Each instance has independent state (e.g. sort order,
	/// language) and is not 100% thread-safe. Be sure to only use each instance on a
	/// single thread at a time and to set the properties (e.g. Language) only before
	/// an operation is in progress. See the individual methods below for more information.
	/// </summary>
    /// <seealso cref="IEvents"/>
	public interface IEventsClient
	{
        /// <summary>
        /// Fetch all events for this client.  An asynchronous operation.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="callback"></param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

		/// <summary>
		/// Fetch the event. Must be authenticated and metadata for the event loaded first.
		/// </summary>
		/// <param name="source">
		/// Whether to enable cache support. Use <code>ReadCacheOrNetwork</code> for
		/// normal operation.
		/// </param>
		/// <param name="eventId">The unique identifier for the event.</param>
        /// <param name="callback"></param>
		void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

		/// <summary>
		/// Increments the event.  Must be authenticated and metadata for the event loaded first.
		/// </summary>
		/// <param name="eventId">The unique identifier for the event to increment.</param>
		/// <param name="stepsToIncrement">
		/// The number of steps to increment the event by.
		/// </param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
	}
}
