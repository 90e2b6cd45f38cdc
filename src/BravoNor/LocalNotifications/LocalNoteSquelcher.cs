/*
 * Holds the note IDs that remote configuration has switched off, read once after injection from a
 * semicolon-separated string property. Callers such as the initial-install builder check
 * IsSquelched before producing a note.
 */
using System.Collections.Generic;
using BravoNor.Common;

namespace BravoNor.LocalNotifications
{
    public class LocalNoteSquelcher
    {
        public const string GATS_SQUELCHED_PROPERTY = "LocalNoteSquelchList";
        public const string GATS_SQUELCHED_DEFAULT = "";
        
        [Inject] public GatsClientInterface GatsClient { private get; set; }

        private HashSet<string> SquelchedNotes;

        [PostConstruct]
        public void PostConstruct()
        {
            SquelchedNotes = new HashSet<string>();
            // "install;pack" yields the two IDs install and pack. Duplicates collapse, and later
            // property changes are not picked up by this instance.
            var strings = GatsClient.GetStringProperty(GATS_SQUELCHED_PROPERTY, (string.Empty)).Split(';');
            SquelchedNotes.UnionWith(strings);
        }
        public virtual bool IsSquelched(string noteId)
        {
            return SquelchedNotes.Contains(noteId);
        }
    }
}
