/*
 * Editor component that turns a designer-set turn number into a CombatTutorialConfig. It ignores
 * the node id and writes no localized strings.
 */
namespace BravoNor.Game
{
    using UnityEngine;
    using BravoNor.Core.Data;
    using BravoNor.Utilities;

    [AddComponentMenu("Game Event - Combat Tutorial")]
    public class CombatTutorialEventComponent : GameEventDataComponent
    {
        public int TurnNumber;

        public override GameEventConfig ToGameEventConfig(string nodeId)
        {
            return new CombatTutorialConfig
            {
                TurnNumber = TurnNumber
            };
        }

        public override void GenerateLocalizedStrings(LocalizedStringWriter writer, string nodeId) { }

    }

}
