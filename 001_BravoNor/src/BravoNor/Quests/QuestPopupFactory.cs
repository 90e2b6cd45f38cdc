using BravoNor.Utilities;
using UnityEngine;
using System;
using BravoNor.UI.Popup;

namespace BravoNor.Quests
{
    public interface QuestPopupFactory
    {
        ResourceLoadRequest CreatePopup( QuestPopupConfig questPopupConfig,
            GameObject parent, Action<QuestPopupView> onCreated );
    }
}
