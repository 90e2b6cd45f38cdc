using System;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Writes a player's selection data (deck, hero and so on) as text for a request body: the
    /// model's serialized bytes in base 64.
    /// </summary>
    public class PlayerSelectionDataSerializer
    {
        [Inject]
        public ISerializationPlatform SerializationPlatform { private get; set; }

        public virtual string SerializeToString(PlayerSelectionData selectionData)
        {
            return Convert.ToBase64String(SerializationPlatform.Serialize(selectionData));
        }
    }
}
