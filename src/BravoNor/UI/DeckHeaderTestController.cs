/*
 * Drives a DeckHeaderPanelView with example hero configs so the header can be tried by hand. Awake
 * shows the first example and wires the taps: a hero icon opens the selected-hero panel for that
 * hero, and tapping the selected hero animates back to the selection panel. CycleHeroConfig steps
 * through the examples, switching the selection panel to each hero's faction.
 */
namespace BravoNor.UI
{
    using BravoNor.Engine;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class DeckHeaderTestController:MonoBehaviour
    {
        public List<DeckHeaderTestHeroConfig> ExampleHeroConfigs = new List<DeckHeaderTestHeroConfig>();

        public DeckHeaderPanelView TestPanel;
        
        /// <summary>
        /// Index into ExampleHeroConfigs of the example being shown; ShowHeroConfig reads it as
        /// well as its argument.
        /// </summary>
        private int CurrentHeroConfigIndex;

        public void Awake()
        {
            this.CurrentHeroConfigIndex = 0;
            // ExampleHeroConfigs must hold at least one entry, since index 0 is read here.
            this.ShowHeroConfig(this.ExampleHeroConfigs[this.CurrentHeroConfigIndex]);
            this.TestPanel.HeroSelectionPanel.OnHeroIconTapped.AddListener(this.HandleHeroIconTapped);
            this.TestPanel.HeroSelectedPanel.OnHeroTapped.AddListener(this.TestPanel.AnimateToHeroSelectionPanel);
        }

        private void HandleHeroIconTapped(string heroId)
        {
            // The tapped id is matched among the examples to get its superpower card face, and the
            // panel is configured before its animation starts.
            var config = this.ExampleHeroConfigs.Find(arg => arg.HeroId == heroId);
            this.TestPanel.ConfigureHeroSelectedPanelFor(config.HeroId, config.SuperpowerCardFace);
            this.TestPanel.AnimateToHeroSelectedPanel();
        }

        public void CycleHeroConfig()
        {
            this.CurrentHeroConfigIndex++;

            // Wraps around: with three examples, index 2 steps to 3, which resets to 0.
            if(this.CurrentHeroConfigIndex >= this.ExampleHeroConfigs.Count)
            {
                this.CurrentHeroConfigIndex = 0;
            }

            this.ShowHeroConfig(this.ExampleHeroConfigs[this.CurrentHeroConfigIndex]);
        }

        private void ShowHeroConfig(DeckHeaderTestHeroConfig heroConfig)
        {
            this.TestPanel.ConfigureHeroSelectedPanelFor(heroConfig.HeroId, heroConfig.SuperpowerCardFace);

            // The faction comes from the panel's own HeroConfigs, matched by the HeroId of the
            // example at CurrentHeroConfigIndex.
            var deckHeaderHeroConfig = this.TestPanel.HeroConfigs.Find(arg => arg.HeroId == this.ExampleHeroConfigs[this.CurrentHeroConfigIndex].HeroId);

            if(deckHeaderHeroConfig.FactionType == FactionType.Plants)
            {
                this.ConfigureViewForPlants();
            }
            else
            {
                this.ConfigureViewForZombies();
            }
        }

        public void ConfigureViewForPlants()
        {
            this.TestPanel.ConfigureHeroSelectionPanelForFaction(FactionType.Plants);
        }

        public void ConfigureViewForZombies()
        {
            this.TestPanel.ConfigureHeroSelectionPanelForFaction(FactionType.Zombies);
        }
        
        public void SetHeroIconsEnabled(bool immediate)
        {
            this.SetAllHeroIcons(DeckHeaderHeroSelectionPanelView.HeroIconState.Enabled, immediate);
        }

        public void SetHeroIconsDisabled(bool immediate)
        {
            this.SetAllHeroIcons(DeckHeaderHeroSelectionPanelView.HeroIconState.Disabled, immediate);
        }

        public void SetHeroIconsLocked(bool immediate)
        {
            this.SetAllHeroIcons(DeckHeaderHeroSelectionPanelView.HeroIconState.Locked, immediate);
        }

        private void SetAllHeroIcons(DeckHeaderHeroSelectionPanelView.HeroIconState iconState, bool immediate)
        {
            // Walks TestPanel.HeroConfigs rather than the examples, so every hero the panel knows
            // gets the state.
            for(int i = 0; i < this.TestPanel.HeroConfigs.Count; i++)
            {
                var heroConfig = this.TestPanel.HeroConfigs[i];
                this.TestPanel.HeroSelectionPanel.SetIconState(heroConfig.HeroId, iconState, immediate);
            }
        }
    }
}
