/*
 * Adds the Slowed component to the target of a SlowEffect and logs a SlowRecord using the effect's
 * default ids. A target that is already Slowed is left as it is and gets no record, so repeated
 * slows neither stack nor log twice.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
  public class SlowSystem : EffectSystem
  {
    [Inject]
    public EntityModel Model { private get; set; }
    [Inject]
    public History History { private get; set; }

    public void RegisterEffectHandlers(EffectRouter router)
    {
      router.RegisterForEffect<SlowEffect>(ProcessEffect);
    }

    private void ProcessEffect(SlowEffect effect)
    {
      var target = GetTargetFromEffect(effect);

      if (ShouldSlowTarget(target))
      {
        SlowTarget(target, effect);
      }
    }

    private Entity GetTargetFromEffect(Effect effect)
    {
      int targetId = effect.TargetId;
      var target = Model.GetEntityById(targetId);

      if (target == null)
      {
        // A missing target raises EntityNotFoundException carrying the id, instead of returning
        // null.
        throw new EntityNotFoundException("Id: " + targetId);
      }

      return target;
    }

    private bool ShouldSlowTarget(Entity target)
    {
      // Slowed is only tested for presence, so it holds no count or duration here.
      return !target.HasComponent<Slowed>();
    }

    private void SlowTarget(Entity target, Effect effect)
    {
      target.AddComponent<Slowed>();
      var record = History.AddRecord<SlowRecord>();
      record.SetDefaultIdsFromEffect(effect);
    }
  }
}
