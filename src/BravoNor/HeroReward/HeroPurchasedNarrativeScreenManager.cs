/*
 * Shows a queue of hero narrative screens one at a time and fires OnCompleteSignal when the queue
 * is empty. ShowNarratives copies the ids. Each narrative's completion pops the screen, drops the
 * front id and loads the next. The same injected screen object is reused for every hero.
 */
using BravoNor.Common;
using BravoNor.UI;
using strange.extensions.signal.impl;
using System.Collections.Generic;

namespace BravoNor.HeroReward
{
    /*
     * Display the narratives for the hero(es) purchased/unlocked
     */
    public class HeroPurchasedNarrativeScreenManager
    {
        /// <summary>
        /// Dispatched once the queue is drained, or at once when narratives are switched off, even
        /// if heroes remain.
        /// </summary>
        public Signal OnCompleteSignal = new Signal();

        private readonly List<string> Heroes = new List<string>();

        public HeroPurchasedNarrativeScreenManager()
        { }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public NarrativeLoadableScreen Screen { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        public void ShowNarratives(List<string> allHeroes)
        {
            Heroes.Clear();
            Heroes.AddRange(allHeroes);

            ShowNextNarrative();
        }

        private void ShowNextNarrative()
        {
            // The flag is read before each hero, so with two queued heroes and the flag on,
            // nothing shows and the signal fires immediately.
            if (Heroes.Count == 0 || NarrativesDisabled())
            {
                OnCompleteSignal.Dispatch();
                return;
            }

            string heroId = Heroes[0];

            Screen.Name = "HeroRewardSelectedNarrativeScreen";
            Screen.ScreenConfig = new ScreenConfig
            {
                HudConfig = TopHudConfig.HiddenConfig
            };
            Screen.OnNarrativeComplete.AddListener(HandleScreenExited);
            Screen.PrefabPaths.Add("Prefabs/UI/HeroNarratives/" + heroId);
            Screen.EnableTouchScript = true;

            ScreenLoader.OverlayScreenBlocking(Screen);
        }

        private void HandleScreenExited()
        {
            ScreenLoader.PopScreen();
            // Cleared so the reused screen loads only the next hero's prefab.
            Screen.PrefabPaths.Clear();
            Screen.OnNarrativeComplete.RemoveListener(HandleScreenExited);
            Heroes.RemoveAt(0);

            ShowNextNarrative();
        }

        private bool NarrativesDisabled()
        {
            return GatsClient.GetBooleanProperty("TurnOffNarratives_HeroIntro", false);
        }
    }
}
