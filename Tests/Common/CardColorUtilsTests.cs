using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using Xunit;

namespace BravoNor.Tests.Common
{
    // A hero's or an event's colour set split into single colours, each placed in its faction, as
    // the bonus icons, hero reward and collection headers read them.
    public class CardColorUtilsTests
    {
        [Fact]
        public void AColourSetSplitsIntoItsOwnColoursEachInItsFaction()
        {
            var colors = (CardColor.Guardian | CardColor.Hungry).GetColors();

            Assert.Equal(new[] { CardColor.Guardian, CardColor.Hungry }, colors);
            Assert.Equal(FactionType.Plants, colors[0].GetFactionForColor());
            Assert.Equal(FactionType.Zombies, colors[1].GetFactionForColor());
            Assert.Empty(CardColor.None.GetColors());
        }
    }
}
