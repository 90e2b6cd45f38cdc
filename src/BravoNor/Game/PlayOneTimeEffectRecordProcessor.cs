/*
 * Turns a one-time-effect play record into queued animations plus a metrics signal. Head-nod
 * animations come first, one for each player entity whose faction matches the played card's
 * faction. The reveal animation comes next and is created by the HandView mapped to the record's
 * hand id. The queue therefore holds the nods ahead of the reveal. The metrics signal is
 * dispatched once both are queued, at processing time rather than when they play.
 */
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Core.Systems.Utilities;
using BravoNor.CopernicusEvents;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game {
    public class PlayOneTimeEffectRecordProcessor {

        [Inject]
        public EntityViewMapper ViewMap              { private get; set; }
        [Inject]
        public EffectAnimationQueue AnimationQueue   { private get; set; }
        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }
        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }
        [Inject]
        public PlayerEntityFinder PlayerEntityFinder { private get; set; }
        [Inject]
        public RecordCardPlayedForMetricsSignal RecordCardPlayedForMetricsSignal { private get; set; }

        public virtual void ProcessRecord( PlayOneTimeEffectRecord playRecord ) {
            AddHeroReactionAnimations(playRecord);
            AddRevealCardAnimation( playRecord );
            RecordCardPlayedForMetricsSignal.Dispatch(playRecord.CardId);
        }

        private void AddRevealCardAnimation( PlayOneTimeEffectRecord playRecord ) {
            // The hand view must already be registered under the record's HandId, as
            // PlayerDataAssigner does. The HandView itself builds the reveal animation from the
            // factory.
            HandView handView = ViewMap.GetViewObject<HandView>( playRecord.HandId );
            RevealOneTimeEffectAnimation revealAnimation = handView.CreateRevealOneTimeEffectAnimation( AnimationFactory );
            revealAnimation.CardId = playRecord.CardId;
            revealAnimation.HandId = playRecord.HandId;
            // Only the first target is passed on. A record with an empty TargetIds list gets -1,
            // so a record with targets [7, 9] reveals toward 7.
            revealAnimation.TargetId = playRecord.TargetIds.Count > 0 ? playRecord.TargetIds[0] : -1;
            AnimationQueue.AddAnimation( revealAnimation );
        }

        private void AddHeroReactionAnimations(PlayOneTimeEffectRecord record) {
            FactionType faction = CardTypeUtils.GetFactionType(record.CardId);
            // When no player entity matches the faction, no nod animations are queued and the
            // reveal still follows.
            List<Entity> playerEntities = PlayerEntityFinder.FindPlayerEntitiesOfFaction(faction);

            foreach (var playerEntity in playerEntities) {
                HeroHeadNodEffectAnimation animation = AnimationFactory.CreateEffectAnimation<HeroHeadNodEffectAnimation>();
                animation.PlayerId = playerEntity.Id;
                AnimationQueue.AddAnimation(animation);
            }
        }
    }
}
