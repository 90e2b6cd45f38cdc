/*
 * Component that can delete every child object of its transform.
 */
using UnityEngine;
using BravoNor.Common;

namespace BravoNor.Game
{
    [RequireComponent (typeof(ExcludeFromProject))]
    public class MultiSceneTester : MonoBehaviour
    {
        [HideInInspector]
        public string SceneName = string.Empty;

        public void ClearCurrentScene ()
        {
            while (this.transform.childCount > 0)
            {
                // Always takes child 0, because DestroyImmediate removes it at once and the count
                // drops on each pass.
                DestroyImmediate (this.transform.GetChild (0).gameObject);
            }
        }
    }
}
