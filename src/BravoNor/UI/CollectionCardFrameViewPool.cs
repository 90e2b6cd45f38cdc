/*
 * Pools card frame views on top of BaseFancyPanelPooler and defers hiding returned instances.
 * Returns go into a pending set, and DeepFreezeDeadObjects later deactivates them and moves them
 * under the unused-object parent in one batch. Reviving an instance before that batch takes it out
 * of the set, so it is not frozen while in use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.UI
{
    public class CollectionCardFrameViewPool : BaseFancyPanelPooler
    {
        /// <summary>
        /// May be null, in which case SetParent moves frozen objects to the scene root.
        /// </summary>
        private readonly Transform UnusedObjectParent;
        /// <summary>
        /// Because this is a set, returning the same instance twice queues it only once.
        /// </summary>
        private readonly HashSet<RectTransform> ObjectsAwaitingDeepFreeze = new HashSet<RectTransform>();

        public CollectionCardFrameViewPool(GameObject templateCardFrameView, GameObject unusedObjectParent) : base(templateCardFrameView.transform as RectTransform)
        {
            UnusedObjectParent = unusedObjectParent != null ? unusedObjectParent.transform : null;
        }

        public void DeepFreezeDeadObjects()
        {
            foreach(RectTransform deadObject in ObjectsAwaitingDeepFreeze)
            {
                DeepFreeze(deadObject);
            }
            ObjectsAwaitingDeepFreeze.Clear();
        }

        private void DeepFreeze(Component gobj)
        {
            gobj.gameObject.SetActive(false);
            gobj.transform.SetParent(UnusedObjectParent, false);
        }

        protected override void HandleCreated(RectTransform created)
        {
        }

        protected override void HandleReviveFromPool(RectTransform revived)
        {
            ObjectsAwaitingDeepFreeze.Remove(revived);
        }

        protected override void HandleReturnedToPool(RectTransform returned)
        {
            ObjectsAwaitingDeepFreeze.Add(returned);
        }

        public Transform GetUnusedCardHolder()
        {
            return UnusedObjectParent;
        }

        /// <summary>
        /// Clears the face sprite on each pooled instance that still exists. Assumes each one
        /// carries a CollectionCardFrameView.
        /// </summary>
        public void RemoveSpritesFromCards()
        {
            foreach(RectTransform card in DeadPool)
            {
                if(card != null)
                {
                    card.GetComponent<CollectionCardFrameView>().SetCardFaceImage(null);
                }
            }
        }

        /// <summary>
        /// Freezes one instance now instead of waiting for the batch. It also takes the instance
        /// out of the pending set so the next batch skips it.
        /// </summary>
        public void ReturnInstanceToPoolImmediately(RectTransform rectTransform)
        {
            ReturnInstanceToPool(rectTransform);
            ObjectsAwaitingDeepFreeze.Remove(rectTransform);
            DeepFreeze(rectTransform);
        }
    }
}
