/*
 * Loads the tag mapping resource at MAPPING_PATH and registers each entry's tag and text with
 * InlineTextTagMapper.
 */
using BravoNor.Application;
using BravoNor.Utilities;

namespace BravoNor.Game
{
    public class LoadDefaultInlineTextTagMappingCommand : TimedCommand
    {
        public const string MAPPING_PATH = "HeroesInlineTextTagMapping";
        
        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        [Inject]
        public InlineTextTagMapper InlineTextTagMapper { private get; set; }

        protected override void OnExecute()
        {
            InlineTextTagMap inlineTextTagMap = ResourceLoader.LoadResource<InlineTextTagMap>(MAPPING_PATH);
            // Entries are added in list order; what a repeated tag does depends on AddTextForTag.
            foreach (InlineTextTagMapEntry entry in inlineTextTagMap.Mappings)
            {
                InlineTextTagMapper.AddTextForTag(entry.Tag, entry.Text);
            }
        }
    }
}
