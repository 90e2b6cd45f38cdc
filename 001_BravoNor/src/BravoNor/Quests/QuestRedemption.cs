#pragma warning disable 649

using BravoNor.Inventory;
using BravoNor.Store;
using BravoNor.Utilities;
using UnityEngine;
using Debug = BravoNor.Utilities.Debug;
using Packs = BravoNor.Store.Packs;

namespace BravoNor.Quests
{
    public interface QuestRedemption
    {
        void Redeem();
    }
}
