/*
 * Declares a parameterless Redeem operation for quests, with no inputs and no result.
 */
#pragma warning disable 649

using BravoNor.Inventory;
using BravoNor.Store;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Quests
{
    public interface QuestRedemption
    {
        void Redeem();
    }
}
