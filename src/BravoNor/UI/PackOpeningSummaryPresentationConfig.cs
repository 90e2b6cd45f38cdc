/*
 * Holds inspector-set delays, animation lengths, trigger names and tween settings for presenting
 * the pack-opening summary. These cover the summary as a whole; the deck recipe header, reveal,
 * progress bar, unlock and completion; and the per-rarity and hero-shard presentations. The nested
 * classes have no behavior and only group related delays, lengths and triggers.
 */
using System.Collections.Generic;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.UI
{
    public class PackOpeningSummaryPresentationConfig : MonoBehaviour
    {
        public string SummaryShownAudioTrigger;

        public PackOpeningRarityPresentationConfig HeroPresentationConfig;
        public HeroShardPresentationConfig HeroShardPresentationConfig;

        public float DeckRecipeHeaderRevealDelay;
        public float DeckRecipeHeaderRevealAnimLength;
        public string DeckRecipeHideAnimationTrigger;

        public string DeckRecipeRevealAnimationTrigger;
        public float DeckRecipeRevealDelay;
        public float DeckRecipeRevealAnimLength;

        public float DeckRecipeProgressBarTweenTime;
        public float DeckRecipeProgressBarSettleTime;
        /// <summary>
        /// LeanTween easing type for the deck recipe progress bar.
        /// </summary>
        public LeanTweenType DeckRecipeProgressBarTween;

        public string DeckRecipeUnlockAnimationTrigger;
        public float DeckRecipeUnlockAnimationLength;
        public string DeckRecipeCompleteAnimationTrigger;
        public float DeckRecipeCompleteAnimationLength;

        public float DeckRecipeSettleDelay;

        /// <summary>
        /// Starts as an empty list so a newly added component has a list rather than null.
        /// </summary>
        public List<PackOpeningRarityPresentationConfig> RarityPresentationConfigs = new List<PackOpeningRarityPresentationConfig>();
    }
    /// <summary>
    /// Marked Serializable so Unity stores it inline in the component and shows its fields in the
    /// inspector.
    /// </summary>
    [System.Serializable]
    public class PackOpeningRarityPresentationConfig
    {
        public float HeaderRevealDelay;
        public float HeaderRevealAnimLength;

        public float FirstPresentationDelay;
        public string FirstPresentationAnimTrigger;
        public float FirstPresentationAnimLength;

        public bool SkipExtraCopyPresentation;
        public float ExtraCopyDelay;
        public string ExtraCopyAnimTrigger;
        public float ExtraCopyAnimLength;
    }

    [System.Serializable]
    public class HeroShardPresentationConfig
    {
        public float HeaderRevealDelay;
        public float HeaderRevealAnimLength;

        public float RevealDelay;
        public float RevealAnimLength;
    }
}
