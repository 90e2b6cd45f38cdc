using System.Collections.Generic;

namespace IxlaRia
{
    public class PendingMessageData
    {
        public int Index;
        public string PersonaId;
        public string Message;
    }

    /// <summary>
    /// Chat messages queued for a friend until a chat channel with them exists. Each message gets
    /// an index of its own, by which it is removed once sent.
    /// </summary>
    public class PendingMessage
    {
        private readonly List<PendingMessageData> messages = new List<PendingMessageData>();
        private int nextIndex;

        public void AddPendingMessage(string personaId, string message)
        {
            messages.Add(new PendingMessageData { Index = nextIndex++, PersonaId = personaId, Message = message });
        }

        public List<PendingMessageData> GetPendingMessagesForPersonaId(string personaId)
        {
            return messages.FindAll(m => m.PersonaId == personaId);
        }

        public void RemovePendingMessage(int index)
        {
            messages.RemoveAll(m => m.Index == index);
        }
    }
}
