using UnityEngine;

namespace BravoNor.Launcher
{
    // The prefabs' part, declared once: for each prefab that the program's screens load and that is
    // not shipped, what its blank placeholder holds (EngineLoop.PrefabContents): the view that its
    // mediator binding or screen code expects, and the Inspector values the code reads. Art stays
    // blank; style and asset objects are present but blank. The launcher and every test host declare
    // these when they open the first scene. Each area's prefabs are in a file of their own.
    public static partial class Prefabs
    {
        public static void Declare()
        {
            DeclareCampaign();
            DeclareCollection();
            DeclareStartScreens();
            DeclareEventScreens();
            DeclarePvp();
            DeclareLogs();
            DeclareSocial();
            DeclareQuests();
            DeclareGameOver();
            DeclareDecks();
        }

        static partial void DeclareCampaign();
        static partial void DeclareCollection();
        static partial void DeclareStartScreens();
        static partial void DeclareEventScreens();
        static partial void DeclarePvp();
        static partial void DeclareLogs();
        static partial void DeclareSocial();
        static partial void DeclareQuests();
        static partial void DeclareGameOver();
        static partial void DeclareDecks();

        // A child object of the prefab, holding the given component.
        public static T Child<T>(GameObject parent, string name) where T : Component
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child.AddComponent<T>();
        }

        // A part of a UI prefab: a child object with a rect, holding the component.
        private static T UiPart<T>(GameObject prefab, string name) where T : Component
        {
            T part = Child<T>(prefab, name);
            part.gameObject.AddComponent<RectTransform>();
            return part;
        }
    }
}
