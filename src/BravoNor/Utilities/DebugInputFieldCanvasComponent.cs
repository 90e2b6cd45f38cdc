/*
 * Debug entry that supplies a newly instantiated text input field. Each GetObjects call loads the
 * InputField prefab, sends value changes both to the caller's delegate and to StartingString, and
 * seeds the field's text. Because StartingString follows every edit, a field built again later
 * shows the text last typed rather than the constructor's value.
 */
using BravoNor.Utilities;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities
{
    public class DebugInputFieldCanvasComponent : CanvasComponentDebugEntryNode
    {
        public DebugInputFieldCanvasComponent(ResourceInstantiator instantiator, Action<string> onChangeDelegate, string startingString)
        {
            Instantiator = instantiator;
            OnChangeDelegate = onChangeDelegate;
            StartingString = startingString;
        }

        public override IList<GameObject> GetObjects()
        {
            List<GameObject> objects = new List<GameObject>();

            GameObject inputFieldPrefab = Instantiator.LoadResource<GameObject>(INPUT_FIELD_PATH);

            GameObject inputFieldGameObject = Instantiator.InstantiatePrefabWithoutContextAdd(inputFieldPrefab);
            InputField inputField = inputFieldGameObject.GetComponent<InputField>();

            inputField.onValueChanged.AddListener(OnChanged);
            inputField.onValueChanged.AddListener(UpdateStartingText);

            // The text is set after the listeners are added, so the starting text also reaches
            // OnChangeDelegate when it differs from the prefab's current text.
            inputField.text = StartingString;

            objects.Add(inputFieldGameObject);

            return objects;
        }

        private void OnChanged(string newString)
        {
            OnChangeDelegate(newString);
        }

        private void UpdateStartingText(string newString)
        {
            StartingString = newString;
        }

        private const string INPUT_FIELD_PATH = "Prefabs/UI/InputField";

        private readonly ResourceInstantiator Instantiator;
        private readonly Action<string> OnChangeDelegate;
        private string StartingString;
    }
}
