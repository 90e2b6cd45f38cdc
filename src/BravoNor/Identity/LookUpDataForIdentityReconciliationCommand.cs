/*
 * Fetches reconciliation data for the conflicted personas that SocialService reports and publishes
 * it as an IdentityDataSet. When the network status is not OK, it publishes an empty set at once.
 * Otherwise it retains itself, posts the persona ids as JSON to the persistence server's
 * personaLookup endpoint with auth and version headers, and turns each returned entry into an
 * IdentityData row. Success, failure and the offline case all end in OnDone, which dispatches the
 * completion signal with a set that may be empty and releases the command.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Social;
using strange.extensions.command.impl;

namespace BravoNor.Identity
{
    public class LookUpDataForIdentityReconciliationCommand : Command
    {
        private IdentityDataSet IdentityDataSet;

        [Inject]
        public OnLookUpDataForIdentityReconciliationCompletedSignal OnLookUpDataForIdentityReconciliationCompletedSignal
        {
            private get;
            set;
        }

        [Inject]
        public ChannelLogger ChannelLogger
        {
            private get;
            set;
        }

        [Inject]
        public NimbleNetwork NimbleNetworkWrapper
        {
            private get;
            set;
        }

        [Inject]
        public ServerEnvironment ServerEnvironment
        {
            private get;
            set;
        }

        [Inject]
        public WebRequestFactory WebRequestFactory
        {
            private get;
            set;
        }

        [Inject]
        public WebRequestProcessor WebRequestProcessor
        {
            private get;
            set;
        }

        [Inject]
        public SocialService SocialService
        {
            private get;
            set;
        }

        public override void Execute()
        {
            // A fresh empty set for each execution means the offline and failure paths dispatch an
            // empty list rather than null.
            this.IdentityDataSet = new IdentityDataSet();
            this.IdentityDataSet.DataSet = new List<IdentityData>();
            this.ChannelLogger.LogDebug("ID", "[LookUpDataForIdentityReconciliationCommand] Execute");
            if (!this.NimbleNetworkWrapper.IsNetworkStatusOk())
            {
                this.ChannelLogger.LogDebug("ID", "[LookUpDataForIdentityReconciliationCommand] Offline");
                this.OnDone();
                return;
            }
            this.Retain();
            this.DoFetch();
        }

        private void DoFetch()
        {
            PersonaLookupRequest personaLookupRequest = new PersonaLookupRequest();
            personaLookupRequest.personaIds = new List<string>();
            foreach (string personaId in this.SocialService.GetConflictedPersonaIDs())
            {
                personaLookupRequest.personaIds.Add(personaId);
            }
            string url = this.GenerateUrl();
            // The response body is read as a list of IdentityPlayerData. HandleSuccess and
            // HandleFailure are the only continuations, so the command stays retained until one of
            // them runs.
            WebRequest webRequest = this.WebRequestFactory.CreateSerializedJsonPostRequest<PersonaLookupRequest, List<IdentityPlayerData>>(url, personaLookupRequest, new System.Action<List<IdentityPlayerData>>(this.HandleSuccess), new System.Action<ServerErrorResponseDto>(this.HandleFailure));
            this.WebRequestFactory.AddAuthTokenHeaders(webRequest);
            this.WebRequestFactory.AddVersionsHeaders(webRequest);
            this.WebRequestProcessor.Process(webRequest);
        }

        private void HandleFailure(ServerErrorResponseDto serverErrorResponseDto)
        {
            this.ChannelLogger.LogDebug("ID", "[LookUpDataForIdentityReconciliationCommand] HandleFailure: " + serverErrorResponseDto);
            this.OnDone();
        }

        private void HandleSuccess(List<IdentityPlayerData> fromServer)
        {
            // Indices count from zero in response order. For example, a reply with three entries
            // yields rows 0, 1 and 2.
            int num = 0;
            foreach (IdentityPlayerData item in fromServer)
            {
                // The date and the card count become their default string form through
                // long.ToString.
                this.IdentityDataSet.DataSet.Add(new IdentityData(num, item.PersonaId, item.LastPlayedDate.ToString(), item.NumCardsOwned.ToString()));
                num++;
            }
            this.ChannelLogger.LogDebug("ID", "[LookUpDataForIdentityReconciliationCommand] HandleSuccess done");
            this.OnDone();
        }

        private void OnDone()
        {
            this.OnLookUpDataForIdentityReconciliationCompletedSignal.Dispatch(this.IdentityDataSet);
            this.Release();
        }

        private string GenerateUrl()
        {
            // The path is appended straight after the base URL, so the base URL must end with a
            // slash.
            return $"{ServerEnvironment.GetBasePersistenceUrl()}v1/personaLookup";
        }
    }
}
