/*
 * Unity view for the versus screen, with one plant-side and one zombie-side slot for the hero
 * model, hero name, player name and profile widget. Callers pick a side by faction; any faction
 * other than Plants goes to the zombie slots. Attached objects are reparented and given this
 * view's render layer and a fixed sprite sorting order so they draw with the screen.
 */
using System;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.VersusScreen
{
    public class VersusScreenView : View
    {
        public AnimatedScreenTransitionView AnimatedScreenTransitionView;
        public GameObject ZombieHeroAttachPoint;
        public GameObject PlantHeroAttachPoint;
        public Text PlantHeroName;
        public Text ZombieHeroName;
        public Text PlantPlayerName;
        public Text ZombiePlayerName;
        public GameObject PlantProfileAttachPoint;
        public GameObject ZombieProfileAttachPoint;
        public int HeroSortingLayer = 10;
        public int TeamNameWrapLength;

        public void SetAttachedHeroPrefab (FactionType forFaction, GameObject attachment)
        {
            // Plants uses the plant attach point and every other faction uses the zombie one.
            GameObject attachPoint = forFaction == FactionType.Plants ? PlantHeroAttachPoint : ZombieHeroAttachPoint;
            ReAttach (attachPoint, attachment);
        }

        public void SetAttachedProfileIcon (FactionType forFaction, GameObject attachment)
        {
            GameObject attachPoint = forFaction == FactionType.Plants ? PlantProfileAttachPoint : ZombieProfileAttachPoint;
            ReAttach (attachPoint, attachment);
        }

        /// <summary>
        /// With worldPositionStays false, the attachment keeps its local position, rotation and
        /// scale relative to the new parent instead of its old world placement. Copying this view's
        /// layer onto the whole hierarchy lets it pass the culling mask of the camera that draws
        /// the screen, and every sprite gets HeroSortingLayer (10 by default) as its sorting order.
        /// </summary>
        private void ReAttach (GameObject attachPoint, GameObject attachment)
        {
            attachment.transform.SetParent (attachPoint.transform, false);
            UIUtilities.SetLayerRecursively (attachment, gameObject.layer);
            UIUtilities.SetSpriteSortingOrderRecursively (attachment, HeroSortingLayer);
        }

        public void SetHeroName (FactionType forFaction, string heroName)
        {
            // Line breaks in localized names are flattened, so "A\nB" shows as "A B" on a single
            // line.
            heroName = heroName.Replace ("\n", " ");

            if (forFaction == FactionType.Plants) {
                PlantHeroName.text = heroName;
            } else {
                ZombieHeroName.text = heroName;
            }
        }

        public void SetPlayerName (FactionType forFaction, string playerName)
        {
            if (forFaction == FactionType.Plants) {
                PlantPlayerName.text = playerName;
            } else {
                ZombiePlayerName.text = playerName;
            }
        }
    }
}
