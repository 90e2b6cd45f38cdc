/*
 * The four hero reward options: two plant heroes and two zombie heroes.
 */
namespace BravoNor.HeroReward
{
    public enum HeroRewardChoice
    {
        PlantHero2,
        PlantHero3,
        ZombieHero2,
        ZombieHero3
    }
}
