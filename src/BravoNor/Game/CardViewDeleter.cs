/*
 * Takes a card view out of the entity-to-view mapping and tears it down. DeleteCard clears the
 * regular entry and DeleteReplacedCard clears the replacement entry. Both then unload the card's
 * assets and destroy its game object.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class CardViewDeleter
    {
        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set; }

        [Inject]
        public CardAssetUnloader CardUnloader { private get; set; }

        public virtual void DeleteCard(CardView card)
        {
            EntityViewMapper.RemoveViewObject(card.GetCardEntityId());

            UnloadAndDestroy(card);
        }

        public virtual void DeleteReplacedCard(CardView card)
        {
            EntityViewMapper.RemoveToReplaceViewObject(card.GetCardEntityId());

            UnloadAndDestroy(card);
        }

        private void UnloadAndDestroy(CardView card)
        {
            // Assets are unloaded while the game object still exists, because the unloader reads
            // the avatar and child factories from it.
            CardUnloader.UnloadAssets(card);

            GameObject cardGameObject = card.GetGameObject();
            Object.Destroy(cardGameObject);
        }
    }
}
