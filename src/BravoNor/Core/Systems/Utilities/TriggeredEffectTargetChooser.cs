using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Picks the targets an effect entity hits among those found: all of them, or for a random
    /// selection as many as the filter names, drawn with the game's random numbers. A manual
    /// selection is left to the player.
    /// </summary>
    public class TriggeredEffectTargetChooser
    {
        [Inject]
        public MtRandom Random { private get; set; }

        public virtual void ChooseTargets(TargetEntityFilter filter, List<int> targets)
        {
            if (filter == null || filter.SelectionType != TargetSelectionType.Random)
            {
                return;
            }
            int count = System.Math.Max(filter.NumTargets, 1);
            var chosen = new List<int>();
            while (chosen.Count < count && targets.Count > 0)
            {
                int index = Random.Next(targets.Count);
                chosen.Add(targets[index]);
                targets.RemoveAt(index);
            }
            targets.Clear();
            targets.AddRange(chosen);
        }
    }
}
