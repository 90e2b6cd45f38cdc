/*
 * Unity view for the mini store. It has a title label, a parent transform that holds offer
 * objects, and a container shown once offers are placed. Config is set from code and hidden from
 * the Inspector.
 */
using System;
using TMPro;
using UnityEngine;

namespace BravoNor.Store
{
    public sealed class MiniStoreView : StoreView
    {
        public TextMeshProUGUI Title;
        public Transform OffersParent;
        public GameObject StoreOffers;

        [HideInInspector] public MiniStoreRequestConfig Config;

        public void SetTitle(string title)
        {
            if (null == Title)
            {
                return;
            }

            Title.text = title;
        }

        public override void ClearExistingOffers()
        {
            if (OffersParent == null || OffersParent.transform == null)
            {
                return;
            }

            foreach (Transform child in OffersParent.transform)
            {
                // Unity's Destroy is deferred to the end of the frame, so the children stay in the
                // hierarchy until then.
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }

        public void AddOffer(GameObject storeOfferGameObject)
        {
            // Passing false keeps the offer's local position, rotation and scale rather than its
            // world values.
            storeOfferGameObject.transform.SetParent(OffersParent.transform, false);
        }

        public void ShowStore()
        {
            StoreOffers.SetActive(true);
        }
    }
}
