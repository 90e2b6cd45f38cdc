/*
 * Currencies used in costs: gold, wild and named shards, sparks and gems, with INVALID last.
 * Because gold comes first, default(Currency) is gold and not INVALID.
 */
namespace BravoNor.Inventory
{
    public enum Currency
    {
        gold,
        WildShard,
        BrainFreezeShard,
        ChomperShard,
        CitronShard,
        CptBrainzShard,
        DiscoShard,
        GargantuarShard,
        Grass_KnucklesShard,
        ImpfinityShard,
        NeptunaShard,
        NightCapShard,
        PenelopeaShard,
        ProfessorShard,
        RoseShard,
        ScortchwoodShard,
        SpudowShard,
        WallKnightShard,
        WitchShard,
        ZMechShard,
        CyborgShard,
        SunflowerShard,
        Spark,
        Gem,
        /// <summary>
        /// No currency; cost entries under it are skipped.
        /// </summary>
        INVALID
    }
}
