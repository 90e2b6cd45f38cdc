#pragma warning disable 649

using BravoNor.Edu;
using BravoNor.Inventory;
using BravoNor.Store;
using BravoNor.Data;
using BravoNor.Utilities;
using UnityEngine;
using Debug = BravoNor.Utilities.Debug;
using BravoNor.Engine.LiveOpsData;
using Packs = BravoNor.Store.Packs;

namespace BravoNor.Quests
{
    public interface QuestRedemption
    {
        void Redeem();
    }
}
