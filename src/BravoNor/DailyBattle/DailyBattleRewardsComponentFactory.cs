/*
 * Instantiates a rewards prefab and attaches it under a parent, stretching it to fill the parent
 * when it has a RectTransform.
 */
using JetBrains.Annotations;
using BravoNor.Utilities;
using UnityEngine;


namespace BravoNor.DailyBattle
{
    public class DailyBattleRewardsComponentFactory
    {
        [CanBeNull]
        public static RewardsComponent CreateRewardComponent(RewardsComponent prefab, Transform parent)
        {
            RewardsComponent component = Object.Instantiate(prefab);
            if (component == null)
            {
                return null;
            }

            RectTransform rectTransform = component.GetComponent<RectTransform>();
            if (rectTransform == null)
            {
                // Passing false keeps the prefab's local transform values under the new parent.
                component.transform.SetParent(parent, false);
                return component;
            }

            rectTransform.SetParent(parent, false);
            rectTransform.SetAnchorFill();

            
            return component;
        }
    }
}
