/*
 * Scene component that supplies test card data and card face sprites from its serialized fields.
 * Each getter builds its object on the first call and returns the cached one afterwards.
 */
using System.Collections.Generic;
using BravoNor.CardFaceSprites;
using BravoNor.Core.Utilities;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class TestControllerCardResourceProvider : MonoBehaviour
    {
        public TextAsset CardsJson;
        public List<CardFaceSpriteHolder> CardFaceSprites = new List<CardFaceSpriteHolder>();

        private ResourceLoader HardCodedResourceLoader;
        private CardDataProvider CardData;
        
        /// <summary>
        /// The loader is built only once, so sprite holders added to CardFaceSprites after the
        /// first call are not registered.
        /// </summary>
        public ResourceLoader GetCardSpriteResourceLoader()
        {
            if (HardCodedResourceLoader == null)
            {
                HardCodedResourceLoader = BuildHardCodedResourceLoader();
            }

            return HardCodedResourceLoader;
        }
        
        public CardDataProvider GetCardDataProvider()
        {
            if (CardData == null)
            {
                // CardsJson must be set before the first call; its text is parsed once and the
                // result is cached.
                CardData = UI.TestCardDataLoader.GimmeCardData(CardsJson.text);
            }
            return CardData;
        }

        private ResourceLoader BuildHardCodedResourceLoader()
        {
            // The loader receives this component and one resource for each sprite holder, keyed by
            // the forged path.
            var hardCodedResourceLoader = new HardCodedResourceLoader(this);
            foreach (var cardFaceSprite in CardFaceSprites)
            {
                // We are relying on an oddity that when the resource loader requests a resource, it prepends "Ship/Cards/CardFaceHolders"
                // to the end, so we can't just pass in the cardFaceSprite.name
                string forgedResourcePath = string.Format("Assets/Ship/Cards/CardFaceHolders/" + cardFaceSprite.name);
                
                // Example: a holder named "Ace" is registered under
                // "Assets/Ship/Cards/CardFaceHolders/Ace".
                hardCodedResourceLoader.AddResource(forgedResourcePath, cardFaceSprite);
            }

            return hardCodedResourceLoader;
        }
    }
}
