/*
 * Creates a popup from a config under a parent object, returning a ResourceLoadRequest and handing
 * the view to a callback.
 */
using BravoNor.Utilities;
using UnityEngine;
using System;

namespace BravoNor.Quests
{
    public interface QuestPopupFactory
    {
        ResourceLoadRequest CreatePopup( QuestPopupConfig questPopupConfig,
            GameObject parent, Action<QuestPopupView> onCreated );
    }
}
