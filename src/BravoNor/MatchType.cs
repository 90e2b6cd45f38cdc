/*
 * Records the current match kind. PvP mode resets PveMode to NotPve, and PvE mode clears the PvP
 * flag and stores the given mode. The test flag is independent of both, and no member resets it
 * once it is set.
 */
using BravoNor.PVE;

namespace BravoNor
{
    public class MatchType
    {
        private bool IsMatchPvp;
        private bool IsTestMatch;
        private PveMode PveMode;

        public virtual bool IsPvp()
        {
            return IsMatchPvp;
        }

        public virtual PveMode GetPveMode()
        {
            return PveMode;
        }

        public void SetToPvpMatch()
        {
            IsMatchPvp = true;
            PveMode = PveMode.NotPve;
        }

        public void SetToPveMatch(PveMode pveMode)
        {
            IsMatchPvp = false;
            PveMode = pveMode;
        }

        public void SetToTestMatch()
        {
            IsTestMatch = true;
        }

        public bool IsTest()
        {
            return IsTestMatch;
        }
    }
}
