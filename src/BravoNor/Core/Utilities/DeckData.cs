using System;
using System.Collections.Generic;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// A deck as lists of card guids: the main deck, and the superpowers that replace the hero's own.
    /// </summary>
    [Serializable]
    public class DeckData : ICloneable
    {
        public string DeckName;
        public List<int> MainDeckCardIds = new List<int>();
        public List<int> SuperpowerOverrideCardIds = new List<int>();

        public object Clone()
        {
            return new DeckData
            {
                DeckName = DeckName,
                MainDeckCardIds = new List<int>(MainDeckCardIds),
                SuperpowerOverrideCardIds = new List<int>(SuperpowerOverrideCardIds)
            };
        }
    }
}
