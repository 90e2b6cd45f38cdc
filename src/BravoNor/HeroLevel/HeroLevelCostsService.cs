using System.Collections.Generic;
using BravoNor.Engine.Utilities;
using BravoNor.Inventory;
using UnityEngine;

namespace BravoNor.HeroLevel
{
  /// <summary>
  /// Snapshot of one hero's next level: what it requires, what the inventory holds, and what the
  /// upgrade will use up.
  /// </summary>
  public struct HeroLevelCostProgress
  {
	// Things required to level this
	public int TotalShardsRequiredForLevel;
	public int TotalGoldRequiredForLevel;

	// Things in the inventory
	public int TotalShardsAvailableForLevel;
	public int WildShardsInInventory;
	public int NonWildShardsAvailableForLevel;
	public int GoldInInventory;

	// Things that will be present after upgrade on top of the level the hero is currently
	public int WildShardsToBeConsumedForLevel;
	public int NonWildShardsToBeConsumedForLevel;
	public int TotalShardsToBeConsumedForLevel;

	public override string ToString()
	{
	  return
		  $"TotalShardsRequiredForLevel: {TotalShardsRequiredForLevel}, " +
		  $"TotalShardsAvailableForLevel: {TotalShardsAvailableForLevel}, " +
		  $"WildShardsToBeConsumedForLevel: {WildShardsToBeConsumedForLevel}, " +
		  $"NonWildShardsToBeConsumedForLevel: {NonWildShardsToBeConsumedForLevel}, " +
		  $"TotalShardsToBeConsumedForLevel: {TotalShardsToBeConsumedForLevel}, " +
		  $"WildShardsInInventory: {WildShardsInInventory}, " +
		  $"NonWildShardsAvailableForLevel: {NonWildShardsAvailableForLevel}, " +
		  $"TotalGoldRequiredForLevel: {TotalGoldRequiredForLevel}, " +
		  $"GoldInInventory: {GoldInInventory}";
	}
  }

  /// <summary>
  /// Cost details for one upgrade step; the mediator treats a null instance as max level.
  /// </summary>
  public class HeroLevelCostInfo
  {
	/// <p>
	/// The data from which all leveling calculations can be derived and projected.
	/// </p>
	public HeroLevelCostProgress Progress;
	
	/// <p>
	/// Individual shards and gold costs are listed in this dictionary.
	/// </p>
	public Dictionary<Currency, int> WillConsume = new Dictionary<Currency, int>();

	/// <p>
	/// The number of each individual currency that cannot be collected to reach the CurrentLevel+1
	/// is described here.
	/// </p>
	public Dictionary<string, int> Shortages = new Dictionary<string, int>();
	
	/// <p>
	/// Groups of currency are intended to combine multiple currencies under one name and one
	/// statement of surplus or shortage.
	/// </p>
	public Dictionary<string, List<Currency>> GroupCurrencies =
		new Dictionary<string, List<Currency>>();

	public override string ToString()
	{
	  return
		  $"WillConsume: { DictionaryUtilities.ToDebugString(WillConsume) }, " +
		  $"Shortages: { DictionaryUtilities.ToDebugString(Shortages) }, " +
		  $"GroupCurrencies: { DictionaryUtilities.ToDebugString(GroupCurrencies) }, " +
		  $"Progress: {Progress}";
	}
  }
}
