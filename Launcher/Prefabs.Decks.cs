using BravoNor.DeckRecipes;
using BravoNor.HeroLevel;
using BravoNor.Inventory;
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.Launcher
{
    // The decks' and heroes' screens: the recipe warning and the hero inspection screen.
    public static partial class Prefabs
    {
        static partial void DeclareDecks()
        {
            // The recipe warning that a recipe deck not fully owned shows before its game
            // (ShowDeckRecipeWarningScreenIfNecessaryCommand waits on it): its view, whose OK goes on.
            EngineLoop.PrefabContents["Prefabs/UI/DeckRecipeWarningScreen"] = prefab => prefab.AddComponent<DeckRecipeWarningScreenView>();
            EngineLoop.PrefabContents["Prefabs/UI/HeroInspectionScreen"] = HoldHeroInspectionScreen;
        }

        // The hero inspection screen (ShowHeroInspectionScreenCommand): its view, with the costs
        // group it makes its cost rows in, their columns, and the row's currency sprites asset, which
        // maps each currency (its sprite blank).
        private static void HoldHeroInspectionScreen(GameObject prefab)
        {
            var view = prefab.AddComponent<HeroInspectionView>();
            view.CostsGroupPrefab = UiPart<CardCollectionHeroShardGroupView>(prefab, "CostsGroup");
            view.CostsGroupPrefab.GetComponent<FancyPanelView>().Columns = 3;
            view.CostsGroupPrefab.HeroShardPrefab = UiPart<FancyHeroShardWidgetView>(prefab, "CostRow");
            var sprites = ScriptableObject.CreateInstance<CurrencySprites>();
            foreach (Currency currency in System.Enum.GetValues(typeof(Currency)))
                if (currency != Currency.INVALID)
                    sprites.SpriteMappings.Add(new CurrencySprites.CurrencySpriteMapping { Currency = currency });
            // The asset is enabled once its mappings are in, as the engine enables a loaded asset.
            sprites.OnEnable();
            view.CostsGroupPrefab.HeroShardPrefab.CurrencySprites = sprites;
        }
    }
}
