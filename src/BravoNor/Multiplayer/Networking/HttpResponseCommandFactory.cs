/*
 * Turns a parsed JSON response into an executable chosen by the response's "ty" string. The
 * type-to-creator map is built in the constructor. A null response, a missing or empty type, or an
 * unmapped type yields NullExecutable. Most creators get an instance of the mapped JsonExecutable
 * from the injection binder and set its Data to the whole response. InvalidDeck checks the fail
 * counter first: while it allows a retry the result is InvalidDeckExecutable, which clears the
 * counter's flag. Otherwise it is MatchFailedExecutable.
 */
using System.Collections.Generic;
using strange.extensions.injector.api;
using strange.framework.api;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;

namespace BravoNor.Multiplayer.Networking
{
    public class HttpResponseCommandFactory
    {
        [Inject]
        public IInjectionBinder InstanceFactory { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public DeckValidationFailCounter BeanCounter { private get; set; }

        private Dictionary<string, CreateExecutable> _creationDelegates;

        private delegate IExecutable CreateExecutable(Dictionary<string, object> response);

        public HttpResponseCommandFactory()
        {
            // The map is built before injection, but its delegates read InstanceFactory and
            // BeanCounter only when invoked, so injected values are used.
            BuildSupportedExecutableMapping();
        }

        public virtual IExecutable Create(Dictionary<string, object> response)
        {
            // A null response is turned into an empty dictionary, which gives a null type and
            // leads to NullExecutable.
            var jsonType = GetReponseType(response);

            if (!ValidExecutable(jsonType))
            {
                return new NullExecutable();
            }

            return _creationDelegates[jsonType].Invoke(response);
        }

        private bool ValidExecutable(string responseType)
        {
            return !string.IsNullOrEmpty(responseType) && _creationDelegates.ContainsKey(responseType);
        }

        private void BuildSupportedExecutableMapping()
        {
            // RepollForMatch reuses WaitingForMatchResponseExecutable and DuplicatePoll reuses
            // MatchFailedExecutable, so each pair is handled the same way.
            _creationDelegates = new Dictionary<string, CreateExecutable>
            {
                { PvpResponseType.WAITING_FOR_MATCH, CreateJsonExecutable<WaitingForMatchResponseExecutable> },
                { PvpResponseType.MATCH_READY, CreateJsonExecutable<MatchReadyResponseExecutable> },
                { PvpResponseType.GAME_INIT, CreateJsonExecutable<PvpInitResponseExecutable> },
                { PvpResponseType.PLAY_RESPONSE, CreateJsonExecutable<PvpPlayResponseExecutable> },
                { PvpResponseType.REPOLL_FOR_MATCH, CreateJsonExecutable<WaitingForMatchResponseExecutable> },
                { PvpResponseType.PVP_MESSAGES, CreateJsonExecutable<PvpMessagesExecutable> },
                { PvpResponseType.JOIN_MATCH, CreateJsonExecutable<PvpImHereExecutable> },
                { PvpResponseType.MATCH_FAILED, CreateJsonExecutable<MatchFailedExecutable> },
                { PvpResponseType.PLAY, CreateJsonExecutable<PvpPlayExecutable> },
                { PvpResponseType.DUPLICATE_POLL, CreateJsonExecutable<MatchFailedExecutable> },
                { PvpResponseType.INVALID_DECK, CreateInvalidDeckExecutable },
                { PvpResponseType.INVALID_PLAY, CreateJsonExecutable<PossibleCheaterExecutable> },
                { PvpResponseType.OPPONENT_INVALID_GAMESTATE, CreateJsonExecutable<OpponentInvalidGamestateExecutable>}
            };
        }

        private IExecutable CreateInvalidDeckExecutable(Dictionary<string, object> response)
        {
            // For example, the first InvalidDeck sees true and gets InvalidDeckExecutable, which
            // clears the flag. A second InvalidDeck before Reset gets MatchFailedExecutable.
            if (BeanCounter.ShouldRetry())
            {
                return CreateJsonExecutable<InvalidDeckExecutable>(response);
            }
            else
            {
                return CreateJsonExecutable<MatchFailedExecutable>(response);
            }
        }

        private static string GetReponseType(Dictionary<string, object> response)
        {
            // A "ty" value that is present but not a string fails the cast in GetValue and throws.
            return CreateJsonValueProvider(response).GetValue<string>("ty");
        }


        private T CreateJsonExecutable<T>(Dictionary<string, object> response) where T : JsonExecutable
        {
            // Getting the instance from the binder fills its injected members. Data is assigned
            // afterwards, so it is set before the caller runs it.
            var json = InstanceFactory.GetInstance<T>();
            json.Data = response;
            return json;
        }

        private static JsonValueProvider CreateJsonValueProvider(Dictionary<string, object> response)
        {
            if (response == null)
            {
                response = new Dictionary<string, object>();
            }
            return new JsonValueProvider(response);
        }
    }
}
