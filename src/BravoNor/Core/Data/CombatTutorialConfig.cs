/*
 * Game event config carrying only a turn number; its trigger and dismiss configs are null.
 */
namespace BravoNor.Core.Data
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class CombatTutorialConfig: GameEventConfig
    {
        public int TurnNumber;
    }
}
