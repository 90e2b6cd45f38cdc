/*
 * Serializable data model for daily battles. A system config holds cycles keyed by string id. Each
 * cycle holds an ordered list of battles and cumulative rewards keyed by completion count as text.
 * Clone copies down to the reward lists, so edits to a copy do not reach the original.
 */
using System.Collections.Generic;

namespace BravoNor.DailyBattle
{
  [System.Serializable]
  public class DailyBattleSystemConfig
  {
    public int GracePeriod;
    /// <summary>
    /// Keys are cycle ids written as strings.
    /// </summary>
    public Dictionary<string, DailyBattleCycleConfig> Cycles = new Dictionary<string, DailyBattleCycleConfig>();
  }

  [System.Serializable]
  public class DailyBattleCycleConfig
  {
    public int Id;
    public string Name;
    public long StartDate;
    public List<DailyBattleConfig> Battles = new List<DailyBattleConfig>();
    /// <summary>
    /// Keys are completion counts as text, such as "3". The game-over generator looks one up by
    /// wins at start plus one.
    /// </summary>
    public Dictionary<string, DailyBattleRewards> CumulativeRewards = new Dictionary<string, DailyBattleRewards>();

    public DailyBattleCycleConfig Clone()
    {
      var clone = new DailyBattleCycleConfig();

      clone.Id = Id;
      clone.Name = Name;
      clone.StartDate = StartDate;

      clone.Battles = new List<DailyBattleConfig>(Battles.Count);
      // Each battle is cloned, not shared, so the copy owns its own reward objects.
      foreach (var battle in Battles)
        clone.Battles.Add(battle.Clone());

      clone.CumulativeRewards = new Dictionary<string, DailyBattleRewards>();
      foreach (var entry in CumulativeRewards)
        clone.CumulativeRewards[entry.Key] = entry.Value.Clone();

      return clone;
    }
  }

  [System.Serializable]
  public class DailyBattleConfig
  {
    public string NodeId;
    public string ShowcaseDeckRecipeId;
    /// <summary>
    /// -1 is the no-card sentinel, as it is for DailyBattleRewards.cardId.
    /// </summary>
    public int ShowcaseCardId = -1;
    public DailyBattleRewards Rewards = new DailyBattleRewards();
    public string TitleLocKey = "DAILY_BATTLE_TITLE_DEFAULT";
    public string RulesLocKey = "DAILY_BATTLE_RULES_DEFAULT";
    public string IconType = string.Empty;
    public DailyBattleConfig Clone()
    {
      DailyBattleConfig clone = new DailyBattleConfig
      {
        NodeId = NodeId,
        ShowcaseCardId = ShowcaseCardId,
        ShowcaseDeckRecipeId = ShowcaseDeckRecipeId,
        Rewards = Rewards.Clone(),
        TitleLocKey = TitleLocKey,
        RulesLocKey = RulesLocKey,
        IconType = IconType
      };
      return clone;
    }
  }

  [System.Serializable]
  public class DailyBattleRewards
  {
    public int tickets = 0;
    public int gems = 0;
    public int sparks = 0;
    /// <summary>
    /// Only the first entry is shown by the presentation and ToString; metrics count the whole
    /// list.
    /// </summary>
    public List<string> pack = new List<string>();
    public int cardId = -1;

    public DailyBattleRewards Clone()
    {
      return new DailyBattleRewards
      {
        tickets = tickets,
        gems = gems,
        sparks = sparks,
        pack = new List<string>(pack),
        cardId = cardId
      };
    }

    public override string ToString()
    {
      // Zero fields print as empty text but keep their separating spaces. For example, 5 tickets
      // and nothing else gives "[Tix: 5    ]" with four spaces.
      return $"[{(tickets > 0 ? $"Tix: {tickets}" : string.Empty)} {(sparks > 0 ? $"Sparks: {sparks}" : string.Empty)} {(gems > 0 ? $"Gems: {gems}" : string.Empty)} {(cardId != -1 ? $"Card: {cardId}" : string.Empty)} {(pack.Count > 0 ? $"Pack: {pack[0]}" : string.Empty)}]";
    }
  }
}
