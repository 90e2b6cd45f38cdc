/*
 * Scene view that carries a serialized test game setup for TestGameConfigDataProvider to read.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Game
{
    public class TestGameConfig : View
    {
        public TestGameConfigData GameConfig;
    }
}
