/*
 * Keeps an in-memory map of friends' ranks, keyed by persona id, backed by a cache file and
 * refreshed from the rank server. Sync reloads the file and, when the network is up, posts the
 * persona ids to the server. On success the returned ranks are merged, omitted personas get a
 * default rank, the map is saved and the completion signal fires. A failed request reloads the
 * file and also fires the signal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Networking;
using BravoNor.Utilities;
using BravoNor.PVP;

namespace BravoNor.Social
{
    public class FriendsRankService : IFriendsRankService
    {
        public const string CACHE_DATA_FILE_NAME = "FriendRankCache";
        /// <summary>
        /// The rank given to requested personas that the response omits, so they no longer read as
        /// -1.
        /// </summary>
        private const int DEFAULT_MISSING_RESPONSE_RANK = 1;

        /// <summary>
        /// Shared by every method here; it is null until first loaded and is replaced wholesale by
        /// reloads.
        /// </summary>
        public FriendRankDataMap Data;

        [Inject]
        public PvpRankViewDataProvider RankDataProvider { private get; set; }

        [Inject]
        public FriendRankJsonDataService DataService { private get; set; }

        [Inject]
        public OnUpdateFriendsRankListCompleteSignal OnUpdateComplete { private get; set; }

        [Inject]
        public FileSystem FileSystem { private get; set; }

        [Inject]
        public FilePaths FilePaths { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject]
        public IFriendRankDataConverter RankDataConverter { private get; set; }

        [Inject]
        public MultiplayerUrlFactory MultiplayerConfig { private get; set; }

        [Inject]
        public WebRequestProcessor WebRequestProcessor { private get; set; }

        [Inject]
        public NimbleNetwork NimbleNetworkWrapper { private get; set; }

        [Inject]
        public IFriendRankDataDtoConverter FriendRankDataDtoConverter { private get; set; }

        public int GetRank(string personaId)
        {
            // A missing cache file yields an empty map, so unknown personas return -1 rather than
            // failing.
            Data = Data ?? GetDataFromCache();
            if (Data == null || !Data.ContainsKey(personaId))
            {
                return -1;
            }

            return Data[personaId].Rank;
        }

        public PvpRankProfileData GetProfileData(string personaId)
        {
            // An unknown persona passes -1 straight to the profile builder.
            var rank = GetRank(personaId);

            return RankDataProvider.BuildPvpRankProfileData(rank, 0);
        }

        private FriendRankDataMap GetDataFromCache()
        {
            // The data service keeps the cache file under the persistent data path.
            if (!FileSystem.FileExists(Path.Combine(FilePaths.PersistentDataPath, CACHE_DATA_FILE_NAME)))
            {
                Logger.LogWarning("SOCIAL", "Friends rank info cache not yet created.");
                return new FriendRankDataMap();
            }
            Logger.LogVerbose("SOCIAL", "Getting friends rank info from cache");

            return DataService.GetData(CACHE_DATA_FILE_NAME);
        }

        private void Save()
        {
            // Uses the same file name that GetDataFromCache checks for, so the next load finds it.
            DataService.SaveData(CACHE_DATA_FILE_NAME, Data);
        }

        public void Sync(List<string> personaIds)
        {
            // Reloads from disk even when a map is already in memory, so the offline path still
            // returns cached data.
            Data = GetDataFromCache();

            if (!NimbleNetworkWrapper.IsNetworkStatusOk())
            {
                Logger.LogVerbose(
                    "SOCIAL",
                    "Wifi turned oFF, loading from cache"
                );

                return;
            }

            GetFriendsFromServer(personaIds);
        }

        public void GetFriendsFromServer(List<string> personaIds)
        {
            Logger.LogVerbose(
                "NET",
                "Syncing friend rank data from server."
            );

            string serverRequestDto = FriendRankDataDtoConverter.ConvertToDataDto(Logger, personaIds);

            // Serialization failed, so no request is sent and no completion signal is dispatched.
            if (string.IsNullOrEmpty(serverRequestDto))
            {
                return;
            }

            var url = MultiplayerConfig.GetUrl(MpCompleteUrl.Ranks);
            // The success callback captures the requested ids so that omitted personas can be
            // found afterwards.
            var webRequest = WebRequestFactory.CreateStringPostRequest(
                url,
                serverRequestDto,
                isJsonData: true,
                onSuccess: response => HandleSuccess(response, personaIds),
                onFailure: HandleFailure
            );

            // The headers must be on the request before Process hands it off.
            WebRequestFactory.AddAuthTokenHeaders(webRequest);
            WebRequestFactory.AddVersionsHeaders(webRequest);

            WebRequestProcessor.Process(webRequest);
        }

        private void HandleFailure(ServerErrorResponseDto obj)
        {
            // Drops unsaved in-memory changes in favour of the file, then still notifies listeners
            // of completion.
            Data = GetDataFromCache();
            OnUpdateComplete.Dispatch();
        }

        public void HandleSuccess(string response, List<string> personaIds)
        {
            var responseData = RankDataConverter.Convert(response);

            // A null result, from an empty or undeserializable body, stops here without merging,
            // saving or dispatching.
            if (responseData == null)
            {
                return;
            }

            // GetFriendsFromServer is public and may run without Sync, so Data can still be null
            // here.
            Data = Data ?? GetDataFromCache();
            var missingPersonaIds = AddRanksToMap(personaIds, responseData);

            if (missingPersonaIds.Count > 0)
            {
                ReconcileMissingPersonas(missingPersonaIds);
            }

            Save();
            OnUpdateComplete.Dispatch();
        }

        /// <summary>
        /// Adds every returned record to Data and returns the requested ids that had no record. For
        /// example, requesting A, B and C and receiving A and C returns {B}. Records for ids that
        /// were never requested are still added.
        /// </summary>
        public HashSet<string> AddRanksToMap(List<string> personaIds, List<FriendRankData> ranks)
        {
            var missingFriends = new HashSet<string>(personaIds);

            for (int i = 0; i < ranks.Count; i++)
            {
                FriendRankData rankData = ranks[i];
                Data.Add(rankData);

                if (missingFriends.Contains(rankData.PersonaId))
                {
                    missingFriends.Remove(rankData.PersonaId);
                }
            }

            return missingFriends;
        }

        private void ReconcileMissingPersonas(HashSet<string> personaIds)
        {
            // In the example above, B is added with rank 1.
            foreach (string personaId in personaIds)
            {
                Data.Add(
                    new FriendRankData
                    {
                        PersonaId = personaId,
                        Rank = DEFAULT_MISSING_RESPONSE_RANK,
                    }
                );
            }
        }
    }
}
