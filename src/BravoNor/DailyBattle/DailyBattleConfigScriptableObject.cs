using BravoNor.Common;
using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using BravoNor.Utility;
#endif

namespace BravoNor.DailyBattle
{
  public class DailyBattleConfigScriptableObject : ScriptableObject, ISerializationCallbackReceiver, JsonEnabledAssetProcessor
  {
    public DailyBattleSystemConfig DailyBattleSystemConfig;

    public List<DailyBattleCycleConfig> Cycles = new List<DailyBattleCycleConfig>();

    public List<DailyBattleCumulativeRewardSetForUnity> CumulativeRewardSets = new List<DailyBattleCumulativeRewardSetForUnity>();

    public object ToJsonObject()
    {
      UpdateConfigObjectFromScriptableObjectProperties();
      return DailyBattleSystemConfig;
    }

    private void UpdateConfigObjectFromScriptableObjectProperties()
    {
      DailyBattleSystemConfig.Cycles = new Dictionary<string, DailyBattleCycleConfig>();
      for (int index = 0; index < Cycles.Count; index++)
      {
        var cycleConfig = Cycles[index];
        var cumulativeRewards = CumulativeRewardSets[index];
        cycleConfig.CumulativeRewards.Clear();
        foreach (var entry in cumulativeRewards.Entries)
        {
          cycleConfig.CumulativeRewards[entry.CompletionCount.ToString()] = entry.Rewards;
        }
        DailyBattleSystemConfig.Cycles.Add(cycleConfig.Id.ToString(), cycleConfig);
      }
    }

    public void OnBeforeSerialize()
    {
      UpdateConfigObjectFromScriptableObjectProperties();
    }

    public void OnAfterDeserialize()
    {
    }


    public int GetNextAvailableCycleId()
    {
      int maxId = -1;
      foreach (var cycle in Cycles)
        maxId = System.Math.Max(maxId, cycle.Id);

      return maxId + 1;
    }

    public DailyBattleCycleConfig GetLatestCycleConfig()
    {
      DailyBattleCycleConfig latest = null;

      foreach (var cycle in Cycles)
      {
        if (latest == null || cycle.StartDate > latest.StartDate)
          latest = cycle;
      }

      return latest;
    }

    public void AddNewCycle(DailyBattleCycleConfig cycle)
    {
      Cycles.Add(cycle);
      CumulativeRewardSets.Add(new DailyBattleCumulativeRewardSetForUnity(cycle.CumulativeRewards));
    }

    public void RemoveCycle(DailyBattleCycleConfig cycle)
    {
      var cycleIndex = Cycles.FindIndex(arg => arg == cycle);
      if (cycleIndex < 0)
        return;

      Cycles.RemoveAt(cycleIndex);
      CumulativeRewardSets.RemoveAt(cycleIndex);
    }
  }

  [System.Serializable]
  public class DailyBattleCumulativeRewardsEntryForUnity
  {
    public int CompletionCount;
    public DailyBattleRewards Rewards = new DailyBattleRewards();
  }

  [System.Serializable]
  public class DailyBattleCumulativeRewardSetForUnity
  {
    public List<DailyBattleCumulativeRewardsEntryForUnity> Entries;
    public DailyBattleCumulativeRewardSetForUnity(Dictionary<string, DailyBattleRewards> cumulativeRewards)
    {
      Entries = new List<DailyBattleCumulativeRewardsEntryForUnity>();

      foreach (var entry in cumulativeRewards)
      {
        Entries.Add(new DailyBattleCumulativeRewardsEntryForUnity
        {
          CompletionCount = int.Parse(entry.Key),
          Rewards = entry.Value
        });
      }
    }
  }
}
