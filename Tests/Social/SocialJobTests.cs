using BravoNor.Social;
using IxlaRia;
using Xunit;

namespace BravoNor.Tests.Social
{
    // Social jobs as the program runs them: the start makes the game's social context, and the
    // client's own context dispatches the job's signal.
    [Collection("EngineLoop")]
    public class SocialJobTests
    {
        // The platform's generated name (16 or more characters) does not count as chosen (versus
        // play asks for one); the name the player types into the name entry's field and submits
        // is set: the name counts as chosen, is the one shown, and the caller's signal fires.
        [Fact]
        public void TheNameThePlayerChoosesCountsAsChosenAndTheGeneratedOneDoesNot()
        {
            using (var app = new AppStart("Player0123456789ab"))
            {
                Assert.True(app.RunUntil(() => UnityEngine.Object.FindObjectOfType<HeroesIxlaRiaInterface>()?.context is HeroesIxlaRiaContext));
                // The start goes on to its telemetry, which the name entry's prompt is counted in.
                Assert.True(app.RunUntil(() => IxlaRiaWrapper.Instance.NimbleNexus.IsReady && app.Get<BravoNor.Common.CopernicusClient>().IsInitialized()));
                var social = app.Get<SocialService>();
                Assert.False(social.IsUserPersonaDisplayNameSet());

                bool chosen = false;
                var nameValid = new strange.extensions.signal.impl.Signal();
                nameValid.AddListener(() => chosen = true);
                // The name entry prefab's views take their mediators in the social context without a fault.
                var faults = new BravoNor.Tests.Common.LoggedExceptions();
                app.Get<ShowPersonaNameSelectorSignal>().Dispatch(nameValid);
                NameEntryView entry = null;
                bool shown = app.RunUntil(() => (entry = UnityEngine.Object.FindObjectOfType<NameEntryView>()) != null, 30);
                // The screen shows (its views take their mediators on its first frame); the player
                // types into the field, which hands each edit to the view as the prefab wires it,
                // and submits.
                app.RunUntil(() => false, 3);
                faults.Dispose();
                Assert.True(shown);
                Assert.Empty(faults.All);
                entry.NameEntryInput.text = "Tester";
                entry.OnNameValueChange(entry.NameEntryInput.text);
                entry.SubmitButton.OnSubmit(null);

                Assert.True(app.RunUntil(() => chosen, 30));
                Assert.True(social.IsUserPersonaDisplayNameSet());
                Assert.Equal("Tester", social.GetUserPersonaDisplayName());
            }
        }

        // The start, its servers up, reaches InitiateSocialComponentsCommand: the social context
        // connects the signed-in player's messaging, presence and friends services on the platform
        // and fetches the friends; the presence the player then broadcasts says online and names
        // the build and the content version the content server handed out. A friend whose presence
        // update names the landing screen counts as online and challengeable, and, on older
        // content, is refused a challenge, with that reason, when the social context asks the game.
        [Fact]
        public void TheStartConnectsTheSocialServicesAndAFriendOnOlderContentIsRefusedAChallenge()
        {
            IxlaRiaUser.StaticGamePresenceMeta = null;
            using (var app = new AppStart())
            {
                Assert.True(app.RunUntil(() => IxlaRiaUser.StaticGamePresenceMeta != null, 3000));
                Assert.True(app.RunUntil(() => IxlaRiaWrapper.Instance.ServiceStatus.FriendsAndInvitesFetched, 300));
                var presence = Newtonsoft.Json.Linq.JObject.Parse(IxlaRiaWrapper.Instance.IxlaRiaUser.BuildUserPresenceMessage());
                Assert.Equal(UserPresenceStandardStatusID.Online, (string)presence["State"]);
                Assert.Equal("{\"ClientVersion\":\"1.14.13\",\"ContentVersion\":\"1.0.0\"}", (string)presence["GameCustom"]);

                // A friend's presence arrives as the presence service hands it on: the message the
                // friend's client broadcast, from the landing screen, on older content.
                IxlaRiaWrapper.Instance.GetFriendsDatabase().Add(new NimbleBridge_NexusPersona { personaId = "2002", displayName = "Friend" });
                int? online = null;
                app.Get<SocialService>().OnOnlineFriendsCountChangedSignal.AddListener(count => online = count);
                presence["State"] = HeroesPresenceKey.LandingScreen.ToString();
                presence["GameCustom"] = "{\"ClientVersion\":\"1.14.13\",\"ContentVersion\":\"0.9.0\"}";
                var social = (HeroesIxlaRiaContext)UnityEngine.Object.FindObjectOfType<HeroesIxlaRiaInterface>().context;
                social.GetInstance<OnFriendPresenceReceivedSignal>().Dispatch(new NimblePresenceMessage(
                    new NimbleBridge_PresenceService.PresenceStatusUpdate { personaId = "2002", status = presence.ToString() }));

                Assert.Equal(1, online);
                FriendRecord friend = IxlaRiaWrapper.Instance.GetFriendsDatabase().GetRecordForPersonaId("2002");
                Assert.True(friend.PresenceStatus.Challengeable);
                string reason = null;
                social.GetInstance<IxlaRia.SocialChallengeGetClientOpponentDenialReasonSignal>().Dispatch(friend, r => reason = r);
                Assert.Equal(HeroesCustomPresenceMetadataService.CHALLENGE_DENY_REASON_LOCAL_CONTENT_IS_NEWER, reason);
            }
        }

        // Friends the platform hands the started social layer show the characters the name rules
        // reject as '?': a friend met in the game keeps letters, digits, '-' and '_'; a friend from
        // a social network keeps spaces too.
        [Fact]
        public void FriendsNamesShowTheCharactersTheNameRulesRejectAsQuestionMarks()
        {
            IxlaRiaUser.StaticGamePresenceMeta = null;
            using (var app = new AppStart())
            {
                Assert.True(app.RunUntil(() => IxlaRiaUser.StaticGamePresenceMeta != null, 3000));
                FriendsDatabase friends = IxlaRiaWrapper.Instance.GetFriendsDatabase();

                friends.Add(new NimbleBridge_NexusPersona { personaId = "2002", displayName = "Ann Bee_1!" });
                friends.Add(new NimbleBridge_NexusPersona { personaId = "3003", displayName = "Ann Bee_1!" }, false);

                Assert.Equal("Ann?Bee_1?", friends.GetDisplayNameForPersonaId("2002"));
                Assert.Equal("Ann Bee_1?", friends.GetDisplayNameForPersonaId("3003"));
            }
        }

        // A friend's challenge, handed on by the started social layer as the messaging service
        // delivers it, makes the friend the player's opponent, with the friend's game metadata,
        // and the player is told; another friend's challenge meanwhile does not take its place.
        [Fact]
        public void AFriendsChallengeMakesThemTheOpponentAndAnotherMeanwhileDoesNotReplaceThem()
        {
            IxlaRiaUser.StaticGamePresenceMeta = null;
            using (var app = new AppStart())
            {
                Assert.True(app.RunUntil(() => IxlaRiaUser.StaticGamePresenceMeta != null, 3000));
                var social = (HeroesIxlaRiaContext)UnityEngine.Object.FindObjectOfType<HeroesIxlaRiaInterface>().context;
                FriendsDatabase friends = IxlaRiaWrapper.Instance.GetFriendsDatabase();
                friends.Add(new NimbleBridge_NexusPersona { personaId = "2002", displayName = "Ann" });
                friends.Add(new NimbleBridge_NexusPersona { personaId = "3003", displayName = "Bob" });
                FriendRecord told = null;
                social.GetInstance<ChallengeShowToastSignal>().AddListener(friend => told = friend);

                foreach (string sender in new[] { "2002", "3003" })
                    social.GetInstance<OnChallengeMessageRecievedSignal>().Dispatch(new NimbleServiceChallengeService.ChallengeEvent(sender,
                        ChallengeMessage.BuildChallengeMessage(NimbleCommands.NimbleChallengeMessage.InviteToBattle, "meta-" + sender, "challenge-" + sender), 0));

                var challenge = social.GetInstance<ChallengeManager>();
                Assert.Equal(ChallengeStatus.ChallengeReceived, challenge.CurrentStatus);
                Assert.Equal("2002", challenge.CurrentPersonaID);
                Assert.Equal("meta-2002", challenge.GameMetadataOpponent);
                Assert.Equal("challenge-2002", challenge.ChallengeID);
                Assert.Equal("Ann", told.DisplayName);
            }
        }

        // The player's challenge to a friend goes out through the platform's messaging and makes
        // the friend the opponent of a sent challenge.
        [Fact]
        public void ThePlayersChallengeToAFriendGoesOutAndMakesThemTheOpponent()
        {
            IxlaRiaUser.StaticGamePresenceMeta = null;
            using (var app = new AppStart())
            {
                Assert.True(app.RunUntil(() => IxlaRiaUser.StaticGamePresenceMeta != null, 3000));
                var social = (HeroesIxlaRiaContext)UnityEngine.Object.FindObjectOfType<HeroesIxlaRiaInterface>().context;
                NimbleCommands.NimbleCommandStatus? sent = null;
                social.GetInstance<ChallengeInviteSignal>().Dispatch("2002", status => sent = status);

                Assert.True(app.RunUntil(() => sent != null, 30));
                Assert.Equal(NimbleCommands.NimbleCommandStatus.Success, sent);
                var challenge = social.GetInstance<ChallengeManager>();
                Assert.Equal(ChallengeStatus.ChallengeSent, challenge.CurrentStatus);
                Assert.Equal("2002", challenge.CurrentPersonaID);
            }
        }

        // The remove-friend screen's view takes its mediator in the game's social context before
        // the friend is set on it; a friends' rank update meanwhile is let pass.
        [Fact]
        public void ARankUpdateBeforeTheRemoveFriendScreensFriendIsSetIsLetPass()
        {
            IxlaRiaUser.StaticGamePresenceMeta = null;
            using (var app = new AppStart())
            {
                Assert.True(app.RunUntil(() => IxlaRiaUser.StaticGamePresenceMeta != null, 3000));
                var social = UnityEngine.Object.FindObjectOfType<HeroesIxlaRiaInterface>();
                var screen = new UnityEngine.GameObject("MenuRemoveFriend");
                screen.SetActive(false);
                screen.transform.SetParent(social.transform, false);
                var remove = screen.AddComponent<RemoveFriendView>();
                var view = screen.AddComponent<HeroesRemoveFriendView>();
                view.RemoveFriendView = remove;
                screen.SetActive(true);
                Assert.NotNull(screen.GetComponent<HeroesRemoveFriendMediator>());

                // The mediator's listener runs within the dispatch; the update leaves the view waiting for its friend.
                ((HeroesIxlaRiaContext)social.context).GetInstance<OnUpdateFriendsRankListCompleteSignal>().Dispatch();
            }
        }
    }
}
