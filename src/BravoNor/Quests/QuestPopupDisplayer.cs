/*
 * Declares showing all queued quest popups, with completion reported through the supplied Action
 * callback.
 */
using BravoNor.Inventory;
using BravoNor.Store;
using BravoNor.Engine;
using BravoNor.UI;
using BravoNor.Utilities;
using UnityEngine;
using System;
using UnityEngine.UI;

namespace BravoNor.Quests
{
    public interface QuestPopupDisplayer 
    {
        void DisplayAllQueuedPopups( Action onComplete );
    }
}
