using System;
using System.Collections.Generic;
using System.Linq;
using BravoNor.Engine.Data;
using ValidationAndParsing;
using Xunit;

namespace Tests.Validation
{
    public class PackFactoryTests
    {
        // Silver cards are capped (4 copies, 1 for a power card); the Gold card has no cap.
        private const string CardsJson = @"[
            {""Guid"": 1, ""Type"": 1, ""Set"": ""Silver""},
            {""Guid"": 2, ""Type"": 1, ""Set"": ""Silver""},
            {""Guid"": 3, ""Type"": 1, ""Set"": ""Silver""},
            {""Guid"": 10, ""Type"": 1, ""Set"": ""Silver""},
            {""Guid"": 11, ""Type"": 6, ""Set"": ""Silver""},
            {""Guid"": 20, ""Type"": 1, ""Set"": ""Gold""}
        ]";

        // A basic pack: two common slots, and a third slot that gives a rare three times in four
        // and a legendary card or a hero otherwise.
        private const string PacksJson = @"{
            ""groups"": {
                ""common"": {""cards"": [1, 2, 3]},
                ""rare"": {""cards"": [10, 11]},
                ""legendary"": {""cards"": [20], ""heroes"": [""H1""]}
            },
            ""packs"": {
                ""basic"": {""slots"": [
                    [{""group"": ""common"", ""chance"": 1}],
                    [{""group"": ""common"", ""chance"": 1}],
                    [{""group"": ""rare"", ""chance"": 3}, {""group"": ""legendary"", ""chance"": 1}]
                ]}
            }
        }";

        private static readonly string[] Commons = { "1", "2", "3" };
        private static readonly string[] Rares = { "10", "11" };

        private readonly PackDefinition Basic = new PackDefinitionCatalog(PacksJson).Lookup("basic");
        private readonly ICardDataProvider Cards = LoadCards();

        private static ICardDataProvider LoadCards()
        {
            var json = CardsJson;
            return new EditorCardDataProvider(ref json);
        }

        [Fact]
        public void EveryPackHoldsTwoCommonsAndOneCardOfTheRareSlot()
        {
            var random = new Random(7);
            int legendaryRolls = 0;
            for (int i = 0; i < 400; i++)
            {
                var pack = new PackFactory().BuildPack(Cards, random, Basic, new PlayerInventory());

                Assert.Equal("basic", pack.PackTypeId);
                Assert.Equal(3, pack.Contents.Count);
                Assert.Equal(2, pack.Contents.Count(c => !c.IsHero && Commons.Contains(c.Id)));
                var top = pack.Contents.Single(c => c.IsHero || !Commons.Contains(c.Id));
                if (top.IsHero || top.Id == "20")
                {
                    legendaryRolls++;
                }
                else
                {
                    Assert.Contains(top.Id, Rares);
                }
            }
            // Chances 3 and 1: about a quarter of the packs reach the legendary group.
            Assert.InRange(legendaryRolls, 60, 140);
        }

        [Fact]
        public void CardsAtTheirCapAndOwnedHeroesAreNotRolled()
        {
            var inventory = new PlayerInventory();
            inventory.Cards[10] = 4;        // a Silver card at its cap of four
            inventory.Cards[11] = 1;        // a Silver power card at its cap of one
            inventory.Heroes["H1"] = 1;
            var random = new Random(3);

            for (int i = 0; i < 50; i++)
            {
                var scratch = new PlayerInventory();
                foreach (var card in inventory.Cards) scratch.Cards[card.Key] = card.Value;
                foreach (var hero in inventory.Heroes) scratch.Heroes[hero.Key] = hero.Value;

                var pack = new PackFactory().BuildPack(Cards, random, Basic, scratch);

                Assert.Equal(3, pack.Contents.Count);
                Assert.DoesNotContain(pack.Contents, c => c.IsHero || c.Id == "10" || c.Id == "11");
                Assert.Single(pack.Contents, c => c.Id == "20");
            }
            // The shared definition is left as it was.
            Assert.Equal(2, Basic.Slots[2].GroupsWithChance[0].Group.Cards.Count);
        }

        [Fact]
        public void GrantedItemsCountTowardsTheCapWithinOnePack()
        {
            // A pack of four slots that can only give card 1: the fifth copy is over the cap.
            var definition = new PackDefinition { Name = "ones" };
            for (int slot = 0; slot < 4; slot++)
            {
                var group = new PackDefinitionGroup();
                group.Cards.Add("1");
                var packSlot = new PackDefinitionSlot { PackId = "ones", SlotIndex = slot };
                packSlot.GroupsWithChance.Add(new PackDefinitionGroupWithChance { Chance = 1, Group = group });
                definition.Slots.Add(packSlot);
            }
            var inventory = new PlayerInventory();
            inventory.Cards[1] = 2;

            var pack = new PackFactory().BuildPack(Cards, new Random(1), definition, inventory);

            // Slots left empty are dropped, so the pack holds only the two copies still allowed.
            Assert.Equal(2, pack.Contents.Count);
            Assert.Equal(4, inventory.Cards[1]);
        }
    }
}
