/*
 * Reads the test setup from the TestGameConfig on the scene object named GameConfig. The scene
 * must contain that object with that component.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class TestGameConfigDataProvider
    {
        public virtual TestGameConfigData GetTestGameConfigData()
        {
            GameObject configObject = GameObject.Find("GameConfig");

            TestGameConfig config = configObject.GetComponent<TestGameConfig>();

            return config.GameConfig;
        }
    }
}
