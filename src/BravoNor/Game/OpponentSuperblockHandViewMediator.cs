/*
 * When the mediator registers, it maps the opponent superblock hand component in the non-entity
 * view map under OpponentSuperblockHand.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
    public class OpponentSuperblockHandViewMediator : Mediator
    {
        [Inject]
        public OpponentSuperblockHandViewComponent ViewComponent { private get; set; }
        [Inject]
        public NonEntityViewMapper NonEntityViewMapper { private get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            NonEntityViewMapper.AddViewObject(NonEntityViewId.OpponentSuperblockHand, ViewComponent);
        }
    }
}
