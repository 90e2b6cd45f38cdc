/*
 * Finds every entity with a BoardAbility component and loads their cards one at a time. Each load
 * starts only after the previous one completes. When a card finishes loading, the card view mapped
 * to that entity id plays its idle animation. The command stays retained for the whole chain and
 * is released once the list is empty, which happens at once when no board abilities exist.
 */
namespace BravoNor.Game
{
    using Application;
    using Engine;
    using Engine.Components;
    using Engine.Queries;
    using Engine.Records;
    using System.Collections.Generic;

    public class CreateBoardAbilitiesViewCommand : TimedCommand
    {
        [Inject]
        public EntityFinder Finder { private get; set; }
        [Inject]
        public LoadCardsTaskFactory LoadCardsTaskFactory { private get; set; }
        [Inject]
        public EntityViewMapper ViewMapper { private get; set; }

        /// <summary>
        /// Static, so the query is built once and shared by every instance of the command.
        /// </summary>
        readonly static EntityQuery BoardAbilitiesQuery = CreateBoardAbilitiesQuery();

        List<Entity> BoardAbilities;

        protected override void OnExecute()
        {
            Retain();
            BoardAbilities = Finder.FindEntities(BoardAbilitiesQuery);
            LoadNext();
        }

        static EntityQuery CreateBoardAbilitiesQuery()
        {
            return new HasComponentQuery(typeof(BoardAbility));
        }

        void LoadNext()
        {
            if (BoardAbilities.Count == 0)
            {
                Release();
            }
            else
            {
                Entity boardAbility = BoardAbilities[0];
                // Removing the head before loading means each entity is loaded once, in the order
                // the finder returned them.
                BoardAbilities.RemoveAt(0);
                LoadCard(boardAbility);
            }
        }

        void LoadCard(Entity boardAbility)
        {
            var cardIdData = CardIdData.CreateFromEntity(boardAbility);
            // The entity id is passed as the callback argument. It comes back boxed in
            // HandleLoadComplete, which casts it to int.
            LoadCardsTask loadCard = LoadCardsTaskFactory.CreateLoadCardTask(cardIdData, HandleLoadComplete, cardIdData.EntityId);
            loadCard.Start();
        }

        void HandleLoadComplete(object obj)
        {
            SetupBoardAbilityView((int)obj);
            // LoadNext runs from the completion handler, which chains the loads without running
            // them in parallel.
            LoadNext();
        }
        
        void SetupBoardAbilityView(int boardAbilityId)
        {
            var card = ViewMapper.GetViewObject<CardView>(boardAbilityId);
            card.GetAvatar().PlayIdle();
        }
    }
}
