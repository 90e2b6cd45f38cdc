/*
 * Stores card face sprites in a serializable asset list indexed directly by card id. Reads outside
 * the list return null, and writes grow the list with null gaps as needed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.CardFaceSprites
{
    [System.Serializable]
    public class CardFaceSpriteHolder : ScriptableObject
    {
        public List<Sprite> CardFaceSprites = new List<Sprite>();

        public Sprite GetSprite(int cardId)
        {
            if (cardId >= 0 && cardId < CardFaceSprites.Count)
            {
                return CardFaceSprites[cardId];
            }
            return null;
        }

        public void SetSprite(int cardId, Sprite sprite)
        {
            // Negative ids are ignored without any signal to the caller.
            if (cardId < 0)
            {
                return;
            }

            // Add a bunch of nulls if we're running out of room.
            if (cardId >= CardFaceSprites.Count)
            {
                // Example: with Count 3 and cardId 5, this adds 3 nulls, making Count 6 so that
                // index 5 exists.
                int numNullsToAdd = (cardId - CardFaceSprites.Count) + 1;
                for (int nullIndex = 0; nullIndex < numNullsToAdd; nullIndex++)
                {
                    CardFaceSprites.Add(null);
                }
            }
            CardFaceSprites[cardId] = sprite;
        }
    }
}
