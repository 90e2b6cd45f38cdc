/*
 * Deck editor configuration that adds an FTUE script and a deck name.
 */
namespace BravoNor.DeckEditor
{
    public class DeckEditorFtueFromScriptConfig : DeckEditorConfig
    {
        public DeckEditorFtueScript Script;
        public string DeckName;
    }
}
