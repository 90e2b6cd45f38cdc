/*
 * A Unity test harness that plays the star-rank reward animation from a profile set in the
 * inspector, without a live match. Each public scenario hides the view and makes two fresh copies
 * of that profile. It edits only the post copy (stars, rank, streak, tier name), sets the template
 * strings, and hands the view a StarRewardsCalculator built from the post and pre copies. Since
 * only the copies change, scenarios can run in any order and any number of times. Awake wires the
 * view's dismiss signal to Hide once.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using BravoNor.GameOver;
using BravoNor.Game;
using BravoNor.PVP;

namespace BravoNor.UI
{
    /// <summary>
    /// Plays the star-rank reward animation from the inspector-set profile without a live match.
    /// </summary>
    public class StarRewardScreenTestController : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned in the inspector, since Awake and every scenario dereference it.
        /// </summary>
        public StarRewardsScreenView StarRewardsScreenView;
        /// <summary>
        /// Baseline profile that this class only reads, through CloneInitialData.
        /// </summary>
        public PvpRankProfileData PvpRankProfileData;

        void Awake()
        {
            CloneInitialData();

            // Added once in Awake, so dismissing the view from any scenario simply hides it.
            StarRewardsScreenView.DismissButtonSignal.AddListener(StarRewardsScreenView.Hide);
        }

        /// <summary>
        /// Each scenario starts from a fresh copy, so changing the post data never alters the
        /// inspector profile between runs.
        /// </summary>
        private PvpRankProfileData CloneInitialData() {
            // A field-by-field copy: a field of PvpRankProfileData not listed here gets its
            // default in both copies. Sprite fields are references, so both copies share the same
            // sprite objects.
            return new PvpRankProfileData() {
                CurrentRank = PvpRankProfileData.CurrentRank,
                IsMaxTier = PvpRankProfileData.IsMaxTier,
                CurrentStars = PvpRankProfileData.CurrentStars,
                TotalStarsInRank = PvpRankProfileData.TotalStarsInRank,
                TierName = PvpRankProfileData.TierName,
                NextTierName = PvpRankProfileData.NextTierName,
                NextRank = PvpRankProfileData.NextRank,
                StarForRankSprite = PvpRankProfileData.StarForRankSprite,
                StarForNextRankSprite = PvpRankProfileData.StarForNextRankSprite,
                FrameForRankSprite = PvpRankProfileData.FrameForRankSprite,
                FrameForNextRankSprite = PvpRankProfileData.FrameForNextRankSprite,
                IconForRankSprite = PvpRankProfileData.IconForRankSprite,
                IconForNextRankSprite = PvpRankProfileData.IconForNextRankSprite,
                StreakStars = PvpRankProfileData.StreakStars,
                ProgressFormat = PvpRankProfileData.ProgressFormat
            };
        }

        public void GainStars()
        {
            // Each scenario hides the view first, so starting a scenario while another is shown
            // begins from a hidden view.
            StarRewardsScreenView.Hide();

            // +2 stars with a one-star streak, same rank.
            PvpRankProfileData preData = CloneInitialData();
            PvpRankProfileData postData = CloneInitialData();
            // A baseline of 3 stars gives pre 3 and post 5, with rank and tier unchanged.
            postData.CurrentStars += 2;
            postData.StreakStars = 1;

            // The first two templates carry a {0} placeholder, while the third has none.
            StarRewardsScreenView.SetTemplateText("Gained {0} stars", "Lost {0} stars", "Reached lead tier");
            // The calculator takes the post data first and the pre data second, matching the other
            // scenarios.
            StarRewardsScreenView.AnimateRankUpSequence(new StarRewardsCalculator(postData, preData));
        }

        public void LoseStar()
        {
            StarRewardsScreenView.Hide();

            // One star lost, streak cleared.
            PvpRankProfileData preData = CloneInitialData();
            PvpRankProfileData postData = CloneInitialData();
            // A baseline of 3 stars gives pre 3 and post 2.
            postData.CurrentStars--;
            postData.StreakStars = 0;

            StarRewardsScreenView.SetTemplateText("Gained {0} stars", "Lost {0} stars", "Reached lead tier");
            StarRewardsScreenView.AnimateRankUpSequence(new StarRewardsCalculator(postData, preData));
        }

        public void StartRankUp()
        {
            StarRewardsScreenView.Hide();
            PvpRankProfileData preData = CloneInitialData();
            PvpRankProfileData postData = CloneInitialData();
            // Next rank with 2 stars carried over.
            postData.CurrentStars = 2;
            // The rank moves up by one while TierName stays the same, so unlike StartRankAndTierUp
            // this is a rank change inside the same tier.
            postData.CurrentRank++;
            postData.StreakStars = 1;


            StarRewardsScreenView.SetTemplateText("Gained {0} stars", "Lost {0} stars", "Reached lead tier");
            StarRewardsScreenView.AnimateRankUpSequence(new StarRewardsCalculator(postData, preData));
        }

        public void StartRankAndTierUp()
        {
            StarRewardsScreenView.Hide();
            PvpRankProfileData preData = CloneInitialData();
            PvpRankProfileData postData = CloneInitialData();
            // Next rank with a changed tier name, to exercise the tier-up branch.
            postData.CurrentStars = 1;
            postData.CurrentRank++;
            postData.StreakStars = 2;
            // This differs from the pre copy's TierName unless the inspector profile already uses
            // this exact name.
            postData.TierName = "Next Tier";

            StarRewardsScreenView.SetTemplateText("Gained {0} stars", "Lost {0} stars", "Reached lead tier");
            StarRewardsScreenView.AnimateRankUpSequence(new StarRewardsCalculator(postData, preData));
        }
    }
}
