/*
 * Creates one card entity for each board ability id in a node's board config, in list order. Each
 * entity is tagged with Owner and BoardAbility components. A repeated id yields a separate entity
 * each time.
 */
using BravoNor.Core.Data;
using BravoNor.Engine.Components;
using strange.extensions.injector;

namespace BravoNor.Core.Utilities
{
    public class BoardAbilityInitializer
    {
        [Inject]
        public CardEntityFactory EntityFactory { private get; set; }

        public virtual void InitializeBoardAbilities(NodeConfig config)
        {
            var boardAbilities = config.BoardConfig.BoardAbilities;
            for (var i = 0; i < boardAbilities.Count; i++)
            {
                var id = boardAbilities[i];
                CreateBoardAbility(id);
            }
        }

        private void CreateBoardAbility(int cardId)
        {
            var e = EntityFactory.CreateCardEntity(cardId);
            e.AddComponent<Owner>();
            e.AddComponent<BoardAbility>();
        }
    }
}
