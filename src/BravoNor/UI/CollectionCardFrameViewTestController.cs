/*
 * Test harness for the card frame. In Awake it clones the assigned view NumCopiesToMake times and
 * wraps each copy in a new RectTransform parented to the original's grandparent. Shortly
 * afterwards it applies the plant fighter configuration to all of them. Tapping a card toggles a
 * button underlay on it after first hiding every card's underlay. The Show methods reapply a
 * stored configuration to the original card only.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.UI
{
    public class CollectionCardFrameViewTestController : MonoBehaviour
    {
        public CollectionCardFrameView TestCardFrameView;
        public CollectionCardButtonUnderlayView CardButtonUnderlayViewPrefab;
        public CollectionCardFrameViewConfiguration PlantFighterConfiguration;
        public CollectionCardFrameViewConfiguration PlantTrickConfiguration;
        public CollectionCardFrameViewConfiguration ZombieFighterConfiguration;
        public CollectionCardFrameViewConfiguration ZombieTrickConfiguration;
        public int NumCopiesToMake;

        private readonly List<CollectionCardFrameView> AllCardFrameViews =
            new List<CollectionCardFrameView>();

        public void Awake()
        {
            // The original stays at index 0, which is the card the Show methods target.
            AllCardFrameViews.Add(TestCardFrameView);
            for(int i = 0; i < NumCopiesToMake; i++)
            {
                CollectionCardFrameView copy =
                    UnityEngine.Object.Instantiate<CollectionCardFrameView>(TestCardFrameView);
                GameObject gobj = new GameObject();
                gobj.AddComponent<RectTransform>();
                // Each copy gets its own wrapper, so copies sit beside the original's parent
                // rather than beside the original.
                gobj.transform.SetParent(TestCardFrameView.transform.parent.parent, false);

                copy.transform.SetParent(gobj.transform, false);

                AllCardFrameViews.Add(copy);
            }

            // Invoke finds the method by name, so renaming SetupCardCopies breaks this call. The
            // setup runs 0.01 seconds after Awake rather than inside it.
            Invoke("SetupCardCopies", 0.01f);
        }

        private void SetupCardCopies()
        {
            for(int i = 0; i < AllCardFrameViews.Count; i++)
            {
                CollectionCardFrameView cardView = AllCardFrameViews[i];

                SetupCardView(cardView);
            }
        }

        public void ShowPlantFighter()
        {
            PlantFighterConfiguration.Apply(AllCardFrameViews[0]);
        }
        public void ShowPlantTrick()
        {
            PlantTrickConfiguration.Apply(AllCardFrameViews[0]);
        }
        public void ShowZombieFighter()
        {
            ZombieFighterConfiguration.Apply(AllCardFrameViews[0]);
        }
        public void ShowZombieTrick()
        {
            ZombieTrickConfiguration.Apply(AllCardFrameViews[0]);
        }

        private void SetupCardView(CollectionCardFrameView cardView)
        {
            PlantFighterConfiguration.Apply(cardView);

            cardView.OnCardTapped.AddListener(()=>HandleCardTapped(cardView));
        }

        private void HandleCardTapped(CollectionCardFrameView cardView)
        {
            // Read before the loop hides every underlay, including this card's. Tapping a card
            // whose underlay is showing therefore only hides it.
            bool willShowButtonUnderlay = !cardView.GetButtonUnderlayVisibility();
            for(int i = 0; i < AllCardFrameViews.Count; i++)
            {
                CollectionCardFrameView otherCardView = AllCardFrameViews[i];
                otherCardView.SetButtonUnderlayVisibility(false);
            }

            if(!willShowButtonUnderlay)
            {
                return;
            }

            // A fresh underlay is created from the prefab on each show; hidden ones are not
            // reattached.
            cardView.AttachButtonUnderlay(CollectionCardButtonUnderlayView.CreateButtonUnderlayView(CardButtonUnderlayViewPrefab));
            cardView.SetButtonUnderlayVisibility(true);
            cardView.AnimLittleBounce();
        }
    }
}
