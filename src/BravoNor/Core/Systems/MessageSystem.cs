/*
 * Subscribes to every routed effect. Each one that is a MessageEffect is turned into a record,
 * stamped with the effect's TargetId as PlayerId and added to History. Any other effect passes
 * with no change.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems
{
  public class MessageSystem : EffectSystem
  {
    [Inject]
    public InstanceManager Instances { private get; set; }
    [Inject]
    public History History { private get; set; }

    public void RegisterEffectHandlers(EffectRouter router)
    {
      router.RegisterForAllEffects(ProcessEffect);
    }

    private void ProcessEffect(Effect effect)
    {
      // The as cast yields null for any non-message effect, which the check below skips.
      var messageEffect = effect as MessageEffect;

      if (messageEffect != null)
      {
        var record = messageEffect.ToRecord(Instances);
        SetRecordValues(record, effect.TargetId);
        History.AddRecord(record);
      }
    }

    private void SetRecordValues(Record record, int targetId)
    {
      record.SetValue(BravoNor.Engine.RecordKey.PlayerId, targetId);
    }
  }
}
