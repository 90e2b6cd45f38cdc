/*
 * Signal that carries EffectTagData, declared as its own type for injection.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
    public class ShowEffectTagSignal : Signal<EffectTagData>
    {
        public ShowEffectTagSignal()
        {
        }
    }
}
