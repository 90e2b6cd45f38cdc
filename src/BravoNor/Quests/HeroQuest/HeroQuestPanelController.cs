using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Quests.HeroQuest
{
    /// <summary>
    /// The hero quest tab of the quest screen: holds one hero quest panel per hero.
    /// </summary>
    public class HeroQuestPanelController : View
    {
        public Transform PanelHolder;

        [NonSerialized]
        public readonly List<HeroQuestPanelView> Panels = new List<HeroQuestPanelView>();

        public Transform GetPanelParent()
        {
            return PanelHolder != null ? PanelHolder : transform;
        }

        public void ClearPanels()
        {
            foreach (var panel in Panels)
            {
                if (panel != null)
                {
                    Destroy(panel.gameObject);
                }
            }
            Panels.Clear();
        }
    }
}
