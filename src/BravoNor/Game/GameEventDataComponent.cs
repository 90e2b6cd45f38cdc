/*
 * Base Unity component for authored game events. It stores a serialized event id used to build
 * localized-string keys. Subclasses turn themselves into a GameEventConfig and write their strings
 * for a given node.
 */
using BravoNor.Core.Data;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public abstract class GameEventDataComponent : MonoBehaviour, GameEventData
    {
        [SerializeField]
        string EventId;

        public bool HasEventId()
        {
            return !string.IsNullOrEmpty(EventId);
        }

        public void SetEventId(int eventId)
        {
            EventId = eventId.ToString();
        }

        protected string GetLocalizedStringBaseKey(string nodeId)
        {
            return NodeStringKeys.GetNodeBaseEventKey(nodeId, EventId);
        }

        public abstract GameEventConfig ToGameEventConfig(string nodeId);

        public abstract void GenerateLocalizedStrings(LocalizedStringWriter writer, string nodeId);
    }
}
