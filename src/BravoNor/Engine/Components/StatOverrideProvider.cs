namespace BravoNor.Engine.Components
{
    public static class StatOverrideProvider
    {
        /// <summary>
        /// Each counter value is read as a CardStat. With no counters the result is CardStat.None.
        /// </summary>
        public static CardStat GetStatToUse(GrantableAbility ability)
        {
            // The last counter applied will take precedence over all others.
            var counters = ability.Counters;
            if (counters.Entries.Count > 0)
            {
                return (CardStat)counters.Entries[(counters.Entries.Count - 1)].Value;
            }
            return CardStat.None;
        }
    }
}
