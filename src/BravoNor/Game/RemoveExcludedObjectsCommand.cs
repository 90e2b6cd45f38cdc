/*
 * Destroys scene objects whose ExcludeFromProject component says they should be excluded under the
 * current defines. OnExecute snapshots every loaded ExcludeFromProject into a list and drains it
 * from the front. Each component goes to RemoveIfNeeded, which checks it against the DefineReader
 * fetched once at construction and destroys its whole GameObject at once.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Game
{
    public class RemoveExcludedObjectsCommand : TimedCommand
    {
        private readonly DefineReader Defines = DefineReader.GetInstance();

        protected override void OnExecute()
        {
            // A list copy is taken, so the loop walks a fixed snapshot while objects are being
            // destroyed.
            var objects = new List<ExcludeFromProject>(Object.FindObjectsOfType<ExcludeFromProject>());

            while (objects.Count > 0)
            {
                var excludeComponent = objects[0];
                objects.RemoveAt(0);

                RemoveIfNeeded(excludeComponent);
            }
        }

        private void RemoveIfNeeded(ExcludeFromProject excludeComponent)
        {
            // A component on a child of an object destroyed earlier in the loop is already gone.
            // Unity's overloaded equality makes such a destroyed object compare equal to null, so
            // it is skipped here.
            if (excludeComponent == null)
                return;

            bool shouldExclude = excludeComponent.ShouldExclude(Defines);

            if (shouldExclude == false)
                return;

            var objectToRemove = excludeComponent.gameObject;
            Debug.Log("Destroying Excluded Object " + objectToRemove.name);
            // DestroyImmediate removes the object and its children right away instead of at the
            // end of the frame.
            Object.DestroyImmediate(objectToRemove);
        }
    }
}
