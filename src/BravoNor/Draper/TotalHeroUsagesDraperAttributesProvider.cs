/*
 * For each hero whose inventory count is above zero, it reads the user's TotalHeroUsages tag for
 * that hero and adds an attribute "Tot{heroId}Used" holding the count. Heroes with a count of zero
 * or below get no entry.
 */
namespace BravoNor.Draper
{
  using System;
  using System.Collections.Generic;
  using Engine.Data;
  using Identity;
  using Inventory;
  using strange.extensions.injector.api;

  public class TotalHeroUsagesDraperAttributesProvider : DraperAttributesProviderInterface
  {
      [Inject]
      public PlayerInventoryHolder PlayerInventoryHolder { get; set; }

      [Inject]
      public UserService UserService { get; set; }

      public virtual Dictionary<string, string> GetAttributes()
      {
        var attributesDictionary = new Dictionary<string, string>();

        var ownedHeroes = GetOwnedHeroes();
        foreach (var heroId in ownedHeroes)
        {
            // Example: a hero with id "abc" whose tag value is 4 produces the key "TotabcUsed"
            // with the value "4".
            var totalTimesHeroEquipped = UserService.GetTagValue(DynamicTagType.TotalHeroUsages, heroId);
            if (totalTimesHeroEquipped > 0)
            {
                attributesDictionary.Add(String.Format("Tot{0}Used", heroId), totalTimesHeroEquipped.ToString());
            }
        }

        return attributesDictionary;
      }

      IEnumerable<string> GetOwnedHeroes()
      {
          // The list is filled from the local inventory before any tag lookups take place, which
          // keeps the two lookups separate.
          var heroesOwned = new List<string>();
          var inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
          foreach (var heroPair in inventory.Heroes)
          {
              if (heroPair.Value > 0)
              {
                  heroesOwned.Add(heroPair.Key);
              }
          }
          return heroesOwned;
      }
  }
}
