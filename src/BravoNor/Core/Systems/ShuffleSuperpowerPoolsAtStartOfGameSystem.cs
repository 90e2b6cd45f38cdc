/*
 * On game start, queues one ShuffleCardPoolEffect, each in its own group, for every SuperpowerPool
 * entity whose ShuffleAtStartOfGame flag is set.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems
{
  public class ShuffleSuperpowerPoolsAtStartOfGameSystem : EffectSystem
  {
    [Inject]
    public InstanceManager InstanceManager { private get; set; }
    [Inject]
    public EntityFinder EntityFinder { private get; set; }
    [Inject]
    public EffectCollection EffectCollection { private get; set; }

    public void RegisterEffectHandlers(EffectRouter router)
    {
      router.RegisterForEffect<StartGameEffect>(ProcessEffect);
    }

    public void ProcessEffect(StartGameEffect effect)
    {
      // The query is taken from InstanceManager on every call and returned once the loop has
      // finished with the pools.
      var query = HasComponentQuery.GetInstance<SuperpowerPool>(InstanceManager);
      var pools = EntityFinder.FindEntities(query);

      foreach (var pool in pools)
      {
        var shouldShuffle = pool.GetComponent<BravoNor.Engine.Components.SuperpowerPool>().ShuffleAtStartOfGame;

        if (shouldShuffle)
        {
          AddShuffleSuperpowerPoolEffect(pool);
        }
      }

      InstanceManager.Return(query);
    }

    private void AddShuffleSuperpowerPoolEffect(Entity poolEntity)
    {
      var shuffle = InstanceManager.Acquire<ShuffleCardPoolEffect>(true);
      shuffle.TargetId = poolEntity.Id;
      EffectCollection.AddGroup(new Effect[] { shuffle });
    }
  }
}
