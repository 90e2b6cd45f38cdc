using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.DailyBattle
{
    /// <summary>
    /// This scriptable object will store at least one sprite for a default reward type, and a set of sprites - one per case type.
    /// </summary>
    [CreateAssetMenu(fileName = "DailyBattleIconMap", menuName = "Daily Battle Icon Map")]
    public class DailyBattleIconMap : ScriptableObject
    {
        /// <summary>
        /// Returned whenever no entry in SpriteMap matches the requested key.
        /// </summary>
        public Sprite DefaultIcon;
        public List<DailyBattleIconMapEntry> SpriteMap = new List<DailyBattleIconMapEntry>();

        public Sprite GetIconOrDefault(string key)
        {
            // Matching is exact and case-sensitive, and the first matching entry wins when names
            // are duplicated.
            var entry = SpriteMap.FindIndex(arg => arg.Name == key);
            return entry >= 0 ? SpriteMap[entry].Sprite : DefaultIcon;
        }
    }

    [System.Serializable]
    public class DailyBattleIconMapEntry
    {
        public string Name;
        public Sprite Sprite;
    }
}
