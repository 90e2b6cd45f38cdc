using BravoNor.Core.CardStats;
using BravoNor.UI;
using BravoNor.Engine.LiveOpsData;
using BravoNor.UI.Common;
using BravoNor.Store;
using BravoNor.Data;
using BravoNor.Engine;
using BravoNor.Core.Server;
using UnityEngine;

namespace BravoNor.Quests
{
    public interface IQuestRewardTweenUtil
    {
        void CollectRewards( QuestRewardTweenTweenUtil.RewardCollectionArgs args );
    }
}
