/*
 * A signal with a root GameObject and a name, matching the two values the command injects. The
 * command passes both to AutoGUISoundEventGenerator, which adds sound handlers for the objects in
 * that hierarchy. Nothing else is done with them here.
 */
using BravoNor.Common;
using BravoNor.Game;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Social
{
    public class SocialAudioeventGeneratorInjectSignal : Signal<GameObject, string>
    {
    }

    public class SocialAudioEventGeneratorInjectCommand : Command
    {
        [Inject]
        public AutoGUISoundEventGenerator AutoGUISoundEventGenerator { private get; set; }

        [Inject]
        public GameObject RootGameObject { private get; set; }

        [Inject]
        public string Name { private get; set; }

        public override void Execute()
        {
            AutoGUISoundEventGenerator.AddHandlersForGameObjectsInHierarchy(RootGameObject, Name);
        }
    }
}
