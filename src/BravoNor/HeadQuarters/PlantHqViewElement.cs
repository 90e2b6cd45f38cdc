/*
 * A view flag that its mediator reads to choose visibility by Zombie HQ unlock.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.HeadQuarters
{
    public class PlantHqViewElement : View
    {
        public bool IsVisibleWhenZombieHqAvailable;
    }
}
