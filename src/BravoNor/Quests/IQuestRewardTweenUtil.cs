/*
 * Declares quest reward collection, with all of its input passed in one RewardCollectionArgs
 * object.
 */
using BravoNor.UI;
using BravoNor.Store;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Quests
{
    public interface IQuestRewardTweenUtil
    {
        void CollectRewards( QuestRewardTweenTweenUtil.RewardCollectionArgs args );
    }
}
