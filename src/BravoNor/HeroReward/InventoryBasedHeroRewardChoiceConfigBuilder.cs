/*
 * Decides which hero reward choice, if any, the player should see now and which hero ids it
 * offers, using unlock progress and the local inventory. The third-hero offers depend on which
 * second hero the player took. The same inventory check drives both building choices and
 * FixHeroUnlockUserTags, which sets a missing completion tag for any choice the player already
 * owns a hero from.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Quests;

namespace BravoNor.HeroReward
{
    public class InventoryBasedHeroRewardChoiceConfigBuilder : HeroRewardChoiceConfigBuilder
    {
        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }
        
        [CanBeNull]
        public HeroRewardChoiceConfig BuildChoiceConfigForCurrentState()
        {
            // Checks run in a fixed priority order and the first match wins; only the first plant
            // choice is marked FTUE. Returns null when no choice is due.
            if (FeatureUnlockUtils.ShouldShowFirstPlantUnlockChoice())
            {
                var plantChoiceConfig = Build(HeroRewardChoice.PlantHero2);
                plantChoiceConfig.IsFTUE = true;
                plantChoiceConfig.CompletionTag = UserTag.HasChosenSecondPlantHero;
                return plantChoiceConfig;
            }

            if (FeatureUnlockUtils.ShouldShowFirstZombieUnlockChoice())
            {
                var zombieChoiceConfig = Build(HeroRewardChoice.ZombieHero2);
                zombieChoiceConfig.CompletionTag = UserTag.HasChosenFirstZombieHero;
                return zombieChoiceConfig;
            }

            if (FeatureUnlockUtils.ShouldShowSecondPlantUnlockChoice())
            {
                var zombieChoiceConfig = Build(HeroRewardChoice.PlantHero3);
                zombieChoiceConfig.CompletionTag = UserTag.HasChosenThirdPlantHero;
                return zombieChoiceConfig;
            }

            if (FeatureUnlockUtils.ShouldShowSecondZombieUnlockChoice())
            {
                var zombieChoiceConfig = Build(HeroRewardChoice.ZombieHero3);
                zombieChoiceConfig.CompletionTag = UserTag.HasChosenSecondZombieHero;
                return zombieChoiceConfig;
            }

            return null;
        }

        public HeroRewardChoiceConfig Build(HeroRewardChoice heroRewardChoice)
        {
            // Only HeroIds is set; every other field keeps its default, and callers such as
            // BuildChoiceConfigForCurrentState fill in what they need.
            var config = new HeroRewardChoiceConfig
            {
                HeroIds = GetHeroRewardChoiceIds(heroRewardChoice)
            };

            return config;
        }

        private List<string> GetHeroRewardChoiceIds(HeroRewardChoice heroRewardChoice)
        {
            switch (heroRewardChoice)
            {
                case HeroRewardChoice.PlantHero2:
                    return GetChoicesForPlantHero2();
                case HeroRewardChoice.PlantHero3:
                    return GetChoicesForPlantHero3();
                case HeroRewardChoice.ZombieHero2:
                    return GetChoicesForZombieHero2();
                case HeroRewardChoice.ZombieHero3:
                    return GetChoicesForZombieHero3();
                default:
                    // Unhandled values throw, both when building a config and when
                    // FixHeroUnlockUserTags checks inventory through HasChosenHero.
                    throw new Exception("Unsupported heroRewardChoice: " + heroRewardChoice);
            }
        }

        private List<string> GetChoicesForPlantHero2()
        {
            return new List<string>{"Sunflower", "Spudow"};
        }

        private List<string> GetChoicesForPlantHero3()
        {
            // A player who took Sunflower from the Sunflower/Spudow choice is offered WallKnight
            // and Spudow; otherwise Chomper and Sunflower. The static array is copied into a new
            // list, so callers can change the list without touching the shared pair.
            var availableHeroChoices = HasHero("Sunflower")
                ? new List<string>(HeroRewardChoiceConfig.EarnablePlantHeroExclusivePair2)
                : new List<string>(HeroRewardChoiceConfig.EarnablePlantHeroExclusivePair1);
            
            return availableHeroChoices;
        }
        
        private List<string> GetChoicesForZombieHero2()
        {
            return new List<string>{"Gargantuar", "Disco"};
        }

        private List<string> GetChoicesForZombieHero3()
        {
            // The same rule applies for zombies: owning Gargantuar gives Disco and Impfinity,
            // otherwise Cyborg and Gargantuar.
            var availableHeroChoices = HasHero("Gargantuar")
                ? new List<string>(HeroRewardChoiceConfig.EarnableZombieHeroExclusivePair2)
                : new List<string>(HeroRewardChoiceConfig.EarnableZombieHeroExclusivePair1);
            
            return availableHeroChoices;
        }

        private bool HasHero(string heroId)
        {
            return PlayerInventoryUtility.HasHero(heroId, PlayerInventoryHolder.GetLocalPlayerInventory().Heroes);
        }

        public void FixHeroUnlockUserTags()
        {
            bool shouldSave = false;
            // The non-short-circuiting |= makes all four checks run, so every missing tag is set,
            // and Save is called once if any changed.
            shouldSave |= FixUserTagsBasedOnInventory(HeroRewardChoice.PlantHero2, UserTag.HasChosenSecondPlantHero);
            shouldSave |= FixUserTagsBasedOnInventory(HeroRewardChoice.ZombieHero2, UserTag.HasChosenFirstZombieHero);
            shouldSave |= FixUserTagsBasedOnInventory(HeroRewardChoice.PlantHero3, UserTag.HasChosenThirdPlantHero);
            shouldSave |= FixUserTagsBasedOnInventory(HeroRewardChoice.ZombieHero3, UserTag.HasChosenSecondZombieHero);

            if (shouldSave)
            {
                UserService.Save();
            }
        }

        private bool FixUserTagsBasedOnInventory(HeroRewardChoice rewardChoice, UserTag associatedTag)
        {
            // Owning any hero from the choice's list counts as having chosen. The tag is raised to
            // 1 only when it is below 1, so a higher value is kept and a repeat call changes
            // nothing.
            if (HasChosenHero(rewardChoice) && UserService.GetTagValue(associatedTag) < 0x01)
            {
                UserService.Tag(associatedTag, 0x01);
                return true;
            }

            return false;
        }

        private bool HasChosenHero(HeroRewardChoice rewardChoice)
        {
            var heroIds = GetHeroRewardChoiceIds(rewardChoice);
            for (int i = 0; i < heroIds.Count; i++)
            {
                if (HasHero(heroIds[i])) return true;
            }

            return false;
        }
    }
}
