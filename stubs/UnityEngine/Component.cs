// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: what a script reaches through
// its GameObject, enabling, coroutines and Invoke. The engine's calls (Awake, Start, Update …) come from EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectField;

        public GameObject gameObject { get { return gameObjectField; } }

        public Transform transform { get { return gameObjectField.transform; } }

        public override string name
        {
            get { return gameObjectField != null ? gameObjectField.name : base.name; }
            set { if (gameObjectField != null) gameObjectField.name = value; else base.name = value; }
        }

        public string tag
        {
            get { return gameObjectField.tag; }
            set { gameObjectField.tag = value; }
        }

        public bool CompareTag(string tag) { return gameObjectField.CompareTag(tag); }

        public T GetComponent<T>() { return gameObjectField.GetComponent<T>(); }

        public Component GetComponent(Type type) { return gameObjectField.GetComponent(type); }

        public Component GetComponent(string type) { return gameObjectField.GetComponent(type); }

        public bool TryGetComponent<T>(out T component) { return gameObjectField.TryGetComponent(out component); }

        public T[] GetComponents<T>() { return gameObjectField.GetComponents<T>(); }

        public void GetComponents<T>(List<T> results) { gameObjectField.GetComponents(results); }

        public Component[] GetComponents(Type type) { return gameObjectField.GetComponents(type); }

        public T GetComponentInChildren<T>() { return gameObjectField.GetComponentInChildren<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive) { return gameObjectField.GetComponentInChildren<T>(includeInactive); }

        public Component GetComponentInChildren(Type type) { return gameObjectField.GetComponentInChildren(type); }

        public Component GetComponentInChildren(Type type, bool includeInactive) { return gameObjectField.GetComponentInChildren(type, includeInactive); }

        public T[] GetComponentsInChildren<T>() { return gameObjectField.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectField.GetComponentsInChildren<T>(includeInactive); }

        public void GetComponentsInChildren<T>(List<T> results) { gameObjectField.GetComponentsInChildren(results); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { gameObjectField.GetComponentsInChildren(includeInactive, results); }

        public Component[] GetComponentsInChildren(Type type) { return gameObjectField.GetComponentsInChildren(type); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return gameObjectField.GetComponentsInChildren(type, includeInactive); }

        public T GetComponentInParent<T>() { return gameObjectField.GetComponentInParent<T>(); }

        public T GetComponentInParent<T>(bool includeInactive) { return gameObjectField.GetComponentInParent<T>(includeInactive); }

        public Component GetComponentInParent(Type type) { return gameObjectField.GetComponentInParent(type); }

        public T[] GetComponentsInParent<T>() { return gameObjectField.GetComponentsInParent<T>(); }

        public T[] GetComponentsInParent<T>(bool includeInactive) { return gameObjectField.GetComponentsInParent<T>(includeInactive); }

        public void GetComponentsInParent<T>(bool includeInactive, List<T> results) { gameObjectField.GetComponentsInParent(includeInactive, results); }

        public Component[] GetComponentsInParent(Type type, bool includeInactive = false) { return gameObjectField.GetComponentsInParent(type, includeInactive); }

        public void SendMessage(string methodName) { gameObjectField.SendMessage(methodName); }

        public void SendMessage(string methodName, object value) { gameObjectField.SendMessage(methodName, value); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectField.SendMessage(methodName, value, options); }

        public void SendMessage(string methodName, SendMessageOptions options) { gameObjectField.SendMessage(methodName, options); }

        public void BroadcastMessage(string methodName) { gameObjectField.BroadcastMessage(methodName); }

        public void BroadcastMessage(string methodName, object parameter) { gameObjectField.BroadcastMessage(methodName, parameter); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { gameObjectField.BroadcastMessage(methodName, parameter, options); }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObjectField.SendMessageUpwards(methodName, value, options); }

        internal override void DestroyNow() { EngineLoop.DestroyComponent(this); }
    }

    public class Behaviour : Component
    {
        private bool enabledField = true;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                EngineLoop.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return enabledField && !destroyed && gameObjectField != null && gameObjectField.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enabledCalled;

        /// <summary>
        /// This auto-property starts false in this stub and only holds the value, while in Unity
        /// useGUILayout starts true and setting it false skips the GUI layout phase.
        /// </summary>
        public bool useGUILayout { get; set; }

        public static void print(object message) { Debug.Log(message); }

        // Coroutines ---------------------------------------------------------------------------

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (destroyed || gameObjectField == null || !gameObjectField.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineLoop.Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = EngineLoop.CallMethod(this, methodName, value) as IEnumerator;
            if (routine == null) return null;
            var c = StartCoroutine(routine);
            if (c != null) c.methodName = methodName;
            return c;
        }

        [Obsolete] public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

        public void StopCoroutine(IEnumerator routine) { EngineLoop.Coroutines.Stop(this, c => c.routine == routine); }

        public void StopCoroutine(Coroutine routine) { if (routine != null) EngineLoop.Coroutines.Stop(this, c => c == routine); }

        public void StopCoroutine(string methodName) { EngineLoop.Coroutines.Stop(this, c => c.methodName == methodName); }

        public void StopAllCoroutines() { EngineLoop.Coroutines.Stop(this, c => true); }

        // Invoke -------------------------------------------------------------------------------

        public void Invoke(string methodName, float time) { EngineLoop.Invokes.Add(this, methodName, time, -1f); }

        /// <summary>
        /// The repeat rate goes on to the invoke list unchecked in this stub, while Unity throws a
        /// UnityException when a repeating invoke is given a rate that is nonzero but no larger
        /// than 0.00001.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.Invokes.Add(this, methodName, time, repeatRate); }

        public void CancelInvoke() { EngineLoop.Invokes.Cancel(this, null); }

        public void CancelInvoke(string methodName) { EngineLoop.Invokes.Cancel(this, methodName); }

        public bool IsInvoking() { return EngineLoop.Invokes.IsInvoking(this, null); }

        public bool IsInvoking(string methodName) { return EngineLoop.Invokes.IsInvoking(this, methodName); }
    }
}
