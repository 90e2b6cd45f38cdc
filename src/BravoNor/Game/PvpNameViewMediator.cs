/*
 * Fills PvpNameView with the opponent's name from GameConfig and refreshes it on every
 * OpponentNameUpdatedSignal. In ranked mode it also shows the opponent's rank and star, once, at
 * registration.
 */
using BravoNor.PVP;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Game
{
    public class PvpNameViewMediator : Mediator 
    {
        [Inject]
        public PvpNameView View { private get; set; }

        [Inject]
        public OpponentNameUpdatedSignal OpponentNameUpdatedSignal { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }
        
        [Inject]
        public Multiplayer.Networking.PvpModel PvpModel { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject] 
        public PvpRankViewDataProvider PvpRankViewDataProvider { private get; set; }

        public override void OnRegister()
        {
            // For non-PvP matches nothing is shown and no listener is added, so the view keeps the
            // hidden state it set on Awake.
            if (!MatchType.IsPvp())
            {
                return;
            }

            if (PvpModel.Mode == Engine.PvpMode.Ranked)
            {
                UpdateStar();
            }

            OpponentNameUpdatedSignal.AddListener(UpdateName);
            // Called right after subscribing, so the current name shows without waiting for the
            // first update signal.
            UpdateName();
        }

        public override void OnRemove()
        {
            OpponentNameUpdatedSignal.RemoveListener(UpdateName);
        }

        private void UpdateName()
        {
            var name = GameConfig.OpponentSelectionData.PlayerName;
            View.ShowName(name);
        }

        private void UpdateStar()
        {
            var rank = PvpModel.OpponentRank;
            // The star sprite is looked up from the rank, and both the number and the sprite go to
            // the view.
            var star = PvpRankViewDataProvider.GetStarForRank(rank);
            View.ShowStar(rank, star);
        }
    }
}
