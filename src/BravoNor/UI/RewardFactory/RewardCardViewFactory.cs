/*
 * Builds a collection card frame configuration from the card data looked up by id, including a
 * sprite loaded from a fixed resources folder. SetupCardView builds that configuration and applies
 * it to an existing frame view in one step.
 */
using BravoNor.CardInspection;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;


namespace BravoNor.UI.RewardFactory
{
    public class RewardCardViewFactory : IRewardCardViewFactory
    {
        [Inject]
        public CardDataProvider DataProvider { private get; set; }
        [Inject]
        public ResourceLoader Loader { private get; set; }

        public CollectionCardFrameViewConfiguration CreateCardFrameConfig(int cardId)
        {
            CardData data = DataProvider.GetCardData(cardId);

            // Rarity is cast from the card data's value to RarityValue; every other field is
            // copied as it is.
            return new CollectionCardFrameViewConfiguration
            {
                Faction = data.Faction,
                Rarity = (RarityValue)data.Rarity,
                Color = data.Color,
                IsFighter = data.IsFighter,
                IsPower = data.IsPower,
                CardFace = GetSprite(data)
            };
        }

        public void SetupCardView(CollectionCardFrameView cardView, int cardId)
        {
            var cfg = CreateCardFrameConfig(cardId);
            cfg.Apply(cardView);
        }

        private UnityEngine.Sprite GetSprite(CardData data)
        {
            // The prefab name is appended to the folder, e.g. "Foo" loads
            // "Cards/GeneratedSprites/InCollection/Foo".
            var path = string.Format("{0}{1}", "Cards/GeneratedSprites/InCollection/", data.PrefabName);
            return Loader.LoadResource<UnityEngine.Sprite>(path);
        }
    }
}
