/*
 * Holds inspector references to a player's sun, life and hand view components and has no behaviour
 * of its own.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class PlayerViewElements : MonoBehaviour
    {
        public SunCountViewComponent SunView;
        public LifeViewComponent LifeViewComponent;
        public HandViewComponent HandView;
    }
}
