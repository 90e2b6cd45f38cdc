/*
 * Screen to open after a narration: hero select or the plant headquarters intro.
 */
namespace BravoNor.HeroReward
{
    public enum PostNarrationDestination
    {
        HeroSelect,
        PlantHeadquartersIntro
    }
}
