// Stand-in for the Unity engine's animation types. The Animator keeps its parameters and the state
// a trigger or Play names; it plays no clips. AnimationCurve evaluates its keys for real.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }

    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public struct AnimatorStateInfo
    {
        internal int nameHash;
        internal int tagValue;
        internal float time;
        internal float duration;

        public int fullPathHash { get { return nameHash; } }
        public int shortNameHash { get { return nameHash; } }
        /// <summary>
        /// Nothing advances time, so after Play this reads 1, where Unity gives the state's
        /// progress.
        /// </summary>
        public float normalizedTime { get { return duration > 0f ? time / duration : 1f; } }
        public float length { get { return duration; } }
        public int tagHash { get { return tagValue; } }
        /// <summary>
        /// These are fixed: speed is always 1 and loop always false, whatever the state, where
        /// Unity reports the playing state's own.
        /// </summary>
        public float speed { get { return 1f; } }
        public bool loop { get { return false; } }
        public bool IsName(string name) { return Animator.StringToHash(name) == nameHash; }
        public bool IsTag(string tag) { return Animator.StringToHash(tag) == tagValue; }
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
        public int nameHash { get { return Animator.StringToHash(name); } }
        public float defaultFloat { get; set; }
        public int defaultInt { get; set; }
        public bool defaultBool { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private readonly Dictionary<string, AnimationClip> overrides = new Dictionary<string, AnimationClip>();

        public AnimatorOverrideController() { }

        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get { AnimationClip c; return overrides.TryGetValue(name, out c) ? c : null; }
            set { overrides[name] = value; }
        }

        public AnimationClip this[AnimationClip clip]
        {
            get { return this[clip.name]; }
            set { this[clip.name] = value; }
        }
    }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
        public void AddEvent(AnimationEvent evt) { var l = new List<AnimationEvent>(events) { evt }; events = l.ToArray(); }
    }

    public sealed class AnimationEvent
    {
        public string stringParameter { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
        public string functionName { get; set; }
        public float time { get; set; }
        public AnimatorStateInfo animatorStateInfo { get; set; }
        public bool isFiredByAnimator { get { return false; } }
    }

    public class Animator : Behaviour, Experimental.Director.IAnimatorControllerPlayable
    {
        private readonly Dictionary<int, object> values = new Dictionary<int, object>();
        private readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name ?? string.Empty) h = (h ^ c) * 16777619;
                return (int)h;
            }
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public bool isInitialized { get { return runtimeAnimatorController != null; } }
        public bool hasBoundPlayables { get { return false; } }
        public int layerCount { get { return 1; } }
        public bool keepAnimatorControllerStateOnDisable { get; set; }

        private T Get<T>(int id) { object v; return values.TryGetValue(id, out v) && v is T ? (T)v : default(T); }

        public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
        public float GetFloat(int id) { return Get<float>(id); }
        public void SetFloat(string name, float value) { values[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { values[id] = value; }
        /// <summary>
        /// The damping arguments are ignored and the value is set at once, where Unity moves it
        /// toward the value over dampTime.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
        public int GetInteger(int id) { return Get<int>(id); }
        public void SetInteger(string name, int value) { values[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { values[id] = value; }
        public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
        public bool GetBool(int id) { return Get<bool>(id); }
        public void SetBool(string name, bool value) { values[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { values[id] = value; }
        /// <summary>
        /// No transition runs here, so a trigger stays set until ResetTrigger or Rebind, where
        /// Unity's transitions consume it.
        /// </summary>
        public void SetTrigger(string name) { values[StringToHash(name)] = true; }
        public void SetTrigger(int id) { values[id] = true; }
        public void ResetTrigger(string name) { values.Remove(StringToHash(name)); }
        public void ResetTrigger(int id) { values.Remove(id); }

        public void Play(string stateName) { Play(StringToHash(stateName), 0, 0f); }
        public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
        public void Play(int stateNameHash) { Play(stateNameHash, 0, 0f); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, 0f); }
        /// <summary>
        /// Only records the state hash for the layer, with a negative layer stored as layer 0;
        /// normalizedTime is ignored and no clip plays, unlike Unity, which starts the state at
        /// that point.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime) { states[Math.Max(layer, 0)] = new AnimatorStateInfo { nameHash = stateNameHash }; }
        public void PlayInFixedTime(int stateNameHash, int layer, float fixedTime) { Play(stateNameHash, layer, 0f); }
        /// <summary>
        /// CrossFade and its variants switch at once with no blend, so IsInTransition is always
        /// false, unlike Unity.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
        public void CrossFade(int stateNameHash, float transitionDuration, int layer) { Play(stateNameHash, layer); }
        public void CrossFadeInFixedTime(string stateName, float transitionDuration) { Play(stateName); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo s;
            return states.TryGetValue(layerIndex, out s) ? s : new AnimatorStateInfo();
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public bool IsInTransition(int layerIndex) { return false; }

        // No controller asset is loaded, so it declares no parameters and no state behaviours.
        public AnimatorControllerParameter[] parameters { get { return new AnimatorControllerParameter[0]; } }
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour { return new T[0]; }
        public bool HasState(int layerIndex, int stateID) { return false; }
        public int GetLayerIndex(string layerName) { return layerName == "Base Layer" ? 0 : -1; }
        public string GetLayerName(int layerIndex) { return layerIndex == 0 ? "Base Layer" : null; }
        public float GetLayerWeight(int layerIndex) { return 1f; }
        public void SetLayerWeight(int layerIndex, float weight) { }
        public void Rebind() { values.Clear(); states.Clear(); }
        /// <summary>
        /// Empty: unlike Unity's Update, it evaluates nothing and moves no state forward.
        /// </summary>
        public void Update(float deltaTime) { }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }

        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    [Serializable]
    public class AnimationCurve
    {
        private List<Keyframe> keyList = new List<Keyframe>();

        public AnimationCurve() { }

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get { return keyList.ToArray(); }
            set { keyList = new List<Keyframe>(value); keyList.Sort((a, b) => a.time.CompareTo(b.time)); }
        }

        public int length { get { return keyList.Count; } }

        public Keyframe this[int index] { get { return keyList[index]; } }

        /// <summary>
        /// Both wrap modes are stored, but Evaluate ignores them and holds the end values, where
        /// Unity's Loop or PingPong repeat the curve.
        /// </summary>
        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }

        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }

        /// <summary>
        /// A key at a time that another key already has is added anyway and an index returned,
        /// where Unity adds nothing and returns -1; IndexOf finds the first key equal to it.
        /// </summary>
        public int AddKey(Keyframe key)
        {
            keyList.Add(key);
            keyList.Sort((a, b) => a.time.CompareTo(b.time));
            return keyList.IndexOf(key);
        }

        public void MoveKey(int index, Keyframe key) { keyList[index] = key; keyList.Sort((a, b) => a.time.CompareTo(b.time)); }

        public void RemoveKey(int index) { keyList.RemoveAt(index); }

        // Cubic Hermite between neighbouring keys, held at the ends.
        public float Evaluate(float time)
        {
            if (keyList.Count == 0) return 0f;
            if (time <= keyList[0].time) return keyList[0].value;
            Keyframe last = keyList[keyList.Count - 1];
            if (time >= last.time) return last.value;
            for (int i = 0; i < keyList.Count - 1; i++)
            {
                Keyframe a = keyList[i], b = keyList[i + 1];
                if (time > b.time) continue;
                float dt = b.time - a.time;
                if (dt <= 0f) return b.value;
                float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
                float m0 = a.outTangent * dt, m1 = b.inTangent * dt;
                return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * m0 + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * m1;
            }
            return last.value;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
        }

        public static AnimationCurve Constant(float timeStart, float timeEnd, float value) { return Linear(timeStart, value, timeEnd, value); }
    }
}

namespace UnityEngine.Experimental.Director
{
    public interface IAnimatorControllerPlayable
    {
        bool IsInTransition(int layerIndex);
        AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex);
    }
}
