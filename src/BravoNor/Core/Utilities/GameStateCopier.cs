/*
 * Copies the live game state into a separate simulation injector. The entity model goes through
 * that injector's EntityModelCopier, then the three effect collections copy themselves through
 * DeepCopyFrom. The simulation's InstanceManager is fetched first and passed to every copy step.
 */
using BravoNor.Core.AI;
using BravoNor.Engine;

namespace BravoNor.Core.Utilities
{
    public class GameStateCopier
    {
        [Inject]
        public EntityModel EntityModel { private get; set; }

        [Inject]
        public EffectCollection Effects { private get; set; }

        [Inject]
        public TriggeredEffectCollection TriggeredEffects { private get; set; }

        [Inject]
        public SuperBlockEffectCollection SuperblockEffects { private get; set; }
        
        public virtual void CopyGameStateTo(strange.extensions.injector.api.IInjector simulationInjector)
        {
            var instanceManager = simulationInjector.binder.GetInstance<InstanceManager>();
            CopyEntityModel(simulationInjector, instanceManager);
            Copy<EffectCollection>(simulationInjector, Effects, instanceManager);
            Copy<TriggeredEffectCollection>(simulationInjector, TriggeredEffects, instanceManager);
            Copy<SuperBlockEffectCollection>(simulationInjector, SuperblockEffects, instanceManager);
        }

        private void Copy<T>(strange.extensions.injector.api.IInjector simulationInjector, object source, 
            InstanceManager instances) where T : class, DeepCopyable
        {
            // T picks which simulation instance receives the copy, and source is only typed as
            // object, so each T must match the type of the source passed with it.
            simulationInjector.binder.GetInstance<T>().DeepCopyFrom(source, instances);
        }

        private void CopyEntityModel(strange.extensions.injector.api.IInjector simulationInjector, InstanceManager instanceManager)
        {
            EntityModelCopier copier = simulationInjector.binder.GetInstance<EntityModelCopier>();
            EntityModel simulationModel = simulationInjector.binder.GetInstance<EntityModel>();
            copier.Copy(this.EntityModel, simulationModel, instanceManager);
        }
    }
}
