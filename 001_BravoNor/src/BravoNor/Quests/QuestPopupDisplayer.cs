using BravoNor.Inventory;
using BravoNor.Engine.LiveOpsData;
using BravoNor.Data;
using BravoNor.Edu;
using BravoNor.Engine.HeroQuest;
using BravoNor.ProgressionScreen.ProgressionAwards;
using BravoNor.Store;
using BravoNor.Engine;
using BravoNor.UI;
using BravoNor.UI.Common;
using BravoNor.Utilities;
using Quests;
using UnityEngine;
using System;
using BravoNor.Engine.CardDrops;
using UnityEngine.UI;
using BravoNor.CardTexts;
using BravoNor.UI.CollectionCard;
using BravoNor.ClassUnlock;
using BravoNor.Hero;
using BravoNor.Data.Music;

namespace BravoNor.Quests
{
    public interface QuestPopupDisplayer 
    {
        void DisplayAllQueuedPopups( Action onComplete );
    }
}
