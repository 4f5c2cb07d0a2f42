/*
 * Fetches one event or all events and answers through status callbacks; IncrementEvent only adds
 * unsigned steps and returns no result.
 */
using System.Collections.Generic;
using GooglePlayGames;

namespace GooglePlayGames.BasicApi.Events {
    public interface IEventsClient {
        void FetchAllEvents(DataSource source, global::System.Action<ResponseStatus, List<IEvent>> callback);
        void FetchEvent(DataSource source, string eventId, global::System.Action<ResponseStatus, IEvent> callback);
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
