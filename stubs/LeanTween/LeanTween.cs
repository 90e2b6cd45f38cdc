// Stand-in for the LeanTween tweening library (global namespace: LeanTween, LTDescr, LeanTweenType,
// LTRect). Tweens run on the engine's frame clock: each frame moves the value along its easing, and a
// tween ends exactly at its target and then calls its completion.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All tweens live in one static list. Each call builds an LTDescr and adds it to that list, and
/// the first call also makes a hidden runner object that survives scene loads and calls update
/// every frame. update walks a copy of the list, so callbacks may add or cancel tweens mid-frame.
/// For each tween it counts down the delay, reads the start value on the first step, then applies
/// the eased ratio to the target. After that it either restarts the loop or finishes. Finish
/// removes the tween before running its completion callbacks.
/// </summary>
public enum LeanTweenType
{
    notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart,
    easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo,
    easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack,
    easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, easeSpring, easeShake, punch, once, clamp, pingPong, animationCurve
}

/// <summary>A rectangle drawn by the old immediate-mode GUI, with the values a tween can drive.</summary>
public class LTRect
{
    public Rect rect;
    public float alpha = 1f;
    public float rotation;
    public Vector2 pivot;
    public Vector2 margin;

    public LTRect() { }

    public LTRect(float x, float y, float width, float height) { rect = new Rect(x, y, width, height); }

    public LTRect(Rect rect) { this.rect = rect; }
}

public class LTDescr
{
    internal enum Kind { Value, Move, MoveLocal, Path, PathLocal, Scale, Rotate, RotateLocal, RotateAround, RotateAroundLocal, Alpha, Color, Delay, RectMove, RectScale, RectRotate, RectAlpha, RectMargin, Destroy }

    private static int nextUniqueId;

    internal Kind kind;
    internal GameObject target;
    internal LTRect rectTarget;
    internal Vector3 from;
    internal Vector3 to;
    internal Color fromColor;
    internal Color toColor;
    internal Vector3 axis;
    internal Quaternion startRotation;
    internal Vector3 startPosition;
    internal Vector3[] path;
    internal int axisMask = 7;
    internal float passed;
    internal int counter;
    internal bool started;
    internal bool finished;
    internal bool isColor;

    internal object onUpdateParam;
    internal Action<float> onUpdateFloat;
    internal Action<float, object> onUpdateFloatObject;
    internal Action<Vector3> onUpdateVector3;
    internal Action<Color> onUpdateColor;

    internal Func<Vector3> readFrom;

    public Action onComplete;
    public Action<object> onCompleteObject;
    public object onCompleteParam;
    public LeanTweenType tweenType = LeanTweenType.linear;
    public LeanTweenType loopType = LeanTweenType.once;
    public AnimationCurve animationCurve;
    public float time;
    public float delay;
    public int loopCount;
    public float direction = 1f;
    public bool useEstimatedTime;
    public bool destroyOnComplete;
    public bool toggle = true;

    internal LTDescr()
    {
        uniqueId = ++nextUniqueId;
    }

    public int uniqueId { get; private set; }

    public int id { get { return uniqueId; } }

    public GameObject gameObject { get { return target; } }

    public LTDescr setEase(LeanTweenType easeType)
    {
        tweenType = easeType;
        return this;
    }

    public LTDescr setEase(AnimationCurve easeCurve)
    {
        tweenType = LeanTweenType.animationCurve;
        animationCurve = easeCurve;
        return this;
    }

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }

    public LTDescr setTime(float time) { this.time = time; return this; }

    public LTDescr setLoopType(LeanTweenType loopType) { this.loopType = loopType; return this; }

    public LTDescr setLoopCount(int loopCount)
    {
        this.loopCount = loopCount;
        if (loopType == LeanTweenType.once) loopType = LeanTweenType.clamp;
        return this;
    }

    public LTDescr setLoopClamp() { loopType = LeanTweenType.clamp; if (loopCount == 0) loopCount = -1; return this; }

    public LTDescr setLoopPingPong() { loopType = LeanTweenType.pingPong; if (loopCount == 0) loopCount = -1; return this; }

    public LTDescr setLoopOnce() { loopType = LeanTweenType.once; return this; }

    public LTDescr setRepeat(int repeat) { return setLoopCount(repeat); }

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

    public LTDescr setOnComplete(Action<object> onComplete) { onCompleteObject = onComplete; return this; }

    public LTDescr setOnComplete(Action<object> onComplete, object onCompleteParam)
    {
        onCompleteObject = onComplete;
        this.onCompleteParam = onCompleteParam;
        return this;
    }

    public LTDescr setOnCompleteParam(object onCompleteParam) { this.onCompleteParam = onCompleteParam; return this; }

    public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }

    public LTDescr setOnUpdate(Action<float, object> onUpdate, object onUpdateParam = null)
    {
        onUpdateFloatObject = onUpdate;
        this.onUpdateParam = onUpdateParam;
        return this;
    }

    public LTDescr setOnUpdate(Action<Vector3> onUpdate) { onUpdateVector3 = onUpdate; return this; }

    public LTDescr setOnUpdate(Action<Color> onUpdate) { onUpdateColor = onUpdate; return this; }

    public LTDescr setOnUpdateParam(object onUpdateParam) { this.onUpdateParam = onUpdateParam; return this; }

    public LTDescr setUseEstimatedTime(bool useEstimatedTime) { this.useEstimatedTime = useEstimatedTime; return this; }

    public LTDescr setIgnoreTimeScale(bool ignore) { useEstimatedTime = ignore; return this; }

    public LTDescr setDestroyOnComplete(bool destroy) { destroyOnComplete = destroy; return this; }

    public LTDescr setFrom(Vector3 from) { this.from = from; started = true; return this; }

    public LTDescr setFrom(float from) { return setFrom(new Vector3(from, 0f, 0f)); }

    public LTDescr setTo(Vector3 to) { this.to = to; return this; }

    public LTDescr setDirection(float direction) { this.direction = direction; return this; }

    public LTDescr pause() { toggle = false; return this; }

    public LTDescr resume() { toggle = true; return this; }

    public void cancel() { LeanTween.Remove(this); }

    // Reads the starting value when the tween first runs (after its delay).
    internal void Start()
    {
        started = true;
        if (readFrom != null) from = readFrom();
        if (target != null)
        {
            startRotation = target.transform.localRotation;
            startPosition = target.transform.localPosition;
        }
    }

    internal float Eased(float ratio)
    {
        if (tweenType == LeanTweenType.animationCurve && animationCurve != null) return animationCurve.Evaluate(ratio);
        return LeanTween.Ease(tweenType, ratio);
    }
}

public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static LeanTweenRunner runner;

    // The tweens are stepped by a hidden object's Update, as the library does.
    private sealed class LeanTweenRunner : MonoBehaviour
    {
        private void Update() { LeanTween.update(); }
    }

    private static LTDescr Add(LTDescr d)
    {
        if (runner == null)
        {
            var go = new GameObject("~LeanTween");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTweenRunner>();
        }
        tweens.Add(d);
        return d;
    }

    internal static void Remove(LTDescr d) { tweens.Remove(d); }

    public static int tweensRunning { get { return tweens.Count; } }

    /// <summary>
    /// Both overloads do nothing here. LeanTween.init sets up a fixed pool of tweens, 400 unless a
    /// count is given. Here the count is ignored, the list grows without limit, and the runner
    /// object is made by the first tween added.
    /// </summary>
    public static void init() { }

    public static void init(int maxSimultaneousTweens) { }

    public static void update()
    {
        foreach (var d in tweens.ToArray())
        {
            if (!tweens.Contains(d) || !d.toggle) continue;
            if (!ReferenceEquals(d.target, null) && d.target == null)
            {
                tweens.Remove(d);
                continue;
            }
            float dt = d.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
            if (d.delay > 0f)
            {
                d.delay -= dt;
                if (d.delay > 0f) continue;
                dt = -d.delay;
                d.delay = 0f;
            }
            if (!d.started) d.Start();
            d.passed += dt;
            float ratio = d.time <= 0f ? 1f : Mathf.Clamp01(d.passed / d.time);
            if (d.direction < 0f) ratio = 1f - ratio;
            Apply(d, ratio >= 1f && d.direction > 0f ? 1f : ratio, ratio);
            if (d.passed < d.time) continue;
            if (d.loopType != LeanTweenType.once && d.loopCount != 1 && d.loopCount != 0)
            {
                if (d.loopCount > 0) d.loopCount--;
                d.passed = 0f;
                if (d.loopType == LeanTweenType.pingPong) d.direction = -d.direction;
                continue;
            }
            Finish(d);
        }
    }

    private static void Finish(LTDescr d)
    {
        tweens.Remove(d);
        d.finished = true;
        if (d.onComplete != null) d.onComplete();
        if (d.onCompleteObject != null) d.onCompleteObject(d.onCompleteParam);
        if (d.destroyOnComplete && d.target != null) UnityEngine.Object.Destroy(d.target);
    }

    private static void Apply(LTDescr d, float ratio, float raw)
    {
        float e = ratio >= 1f ? 1f : ratio <= 0f ? 0f : d.Eased(ratio);
        Vector3 v = d.from + (d.to - d.from) * e;
        Transform t = d.target != null ? d.target.transform : null;
        switch (d.kind)
        {
            case LTDescr.Kind.Move: t.position = Masked(t.position, v, d.axisMask); break;
            case LTDescr.Kind.MoveLocal: t.localPosition = Masked(t.localPosition, v, d.axisMask); break;
            case LTDescr.Kind.Path: t.position = PathPoint(d.path, e); break;
            case LTDescr.Kind.PathLocal: t.localPosition = PathPoint(d.path, e); break;
            case LTDescr.Kind.Scale: t.localScale = Masked(t.localScale, v, d.axisMask); break;
            case LTDescr.Kind.Rotate: t.eulerAngles = Masked(t.eulerAngles, v, d.axisMask); break;
            case LTDescr.Kind.RotateLocal: t.localEulerAngles = Masked(t.localEulerAngles, v, d.axisMask); break;
            // Both kinds turn about the axis in local space, starting from the rotation read when
            // the tween starts. In LeanTween, rotateAround turns about the axis in world space,
            // and only rotateAroundLocal uses the local axis.
            case LTDescr.Kind.RotateAround:
            case LTDescr.Kind.RotateAroundLocal:
                t.localRotation = d.startRotation * Quaternion.AngleAxis(v.x, d.axis);
                break;
            case LTDescr.Kind.Alpha: SetAlpha(d.target, v.x); break;
            case LTDescr.Kind.Color: if (d.target != null) SetColor(d.target, Color.Lerp(d.fromColor, d.toColor, e)); break;
            case LTDescr.Kind.RectMove: d.rectTarget.rect.position = v; break;
            case LTDescr.Kind.RectScale: d.rectTarget.rect.size = v; break;
            case LTDescr.Kind.RectRotate: d.rectTarget.rotation = v.x; break;
            case LTDescr.Kind.RectAlpha: d.rectTarget.alpha = v.x; break;
            case LTDescr.Kind.RectMargin: d.rectTarget.margin = v; break;
        }
        if (d.isColor)
        {
            d.onUpdateColor?.Invoke(Color.Lerp(d.fromColor, d.toColor, e));
        }
        else
        {
            d.onUpdateFloat?.Invoke(d.kind == LTDescr.Kind.Value ? v.x : raw);
            d.onUpdateFloatObject?.Invoke(d.kind == LTDescr.Kind.Value ? v.x : raw, d.onUpdateParam);
            d.onUpdateVector3?.Invoke(v);
        }
    }

    private static Vector3 Masked(Vector3 current, Vector3 value, int mask)
    {
        return new Vector3((mask & 1) != 0 ? value.x : current.x, (mask & 2) != 0 ? value.y : current.y, (mask & 4) != 0 ? value.z : current.z);
    }

    // Points along a path given as groups of four (start, control, control, end), as cubic Beziers;
    // a path of another length is followed as straight segments.
    private static Vector3 PathPoint(Vector3[] path, float ratio)
    {
        if (path.Length == 0) return Vector3.zero;
        if (path.Length >= 4 && path.Length % 4 == 0)
        {
            int curves = path.Length / 4;
            float f = Mathf.Clamp01(ratio) * curves;
            int i = Math.Min((int)f, curves - 1);
            float u = f - i, w = 1f - u;
            Vector3 a = path[i * 4], b = path[i * 4 + 1], c = path[i * 4 + 2], d = path[i * 4 + 3];
            return w * w * w * a + 3f * w * w * u * b + 3f * w * u * u * c + u * u * u * d;
        }
        float g = Mathf.Clamp01(ratio) * (path.Length - 1);
        int j = Math.Min((int)g, path.Length - 2);
        return path.Length == 1 ? path[0] : Vector3.Lerp(path[j], path[j + 1], g - j);
    }

    private static float GetAlpha(GameObject go)
    {
        var g = go.GetComponent<UnityEngine.UI.Graphic>();
        if (g != null) return g.color.a;
        var s = go.GetComponent<SpriteRenderer>();
        if (s != null) return s.color.a;
        var r = go.GetComponent<Renderer>();
        return r != null && r.material != null ? r.material.color.a : 1f;
    }

    private static void SetAlpha(GameObject go, float a)
    {
        var g = go.GetComponent<UnityEngine.UI.Graphic>();
        if (g != null) { Color c = g.color; c.a = a; g.color = c; }
        var s = go.GetComponent<SpriteRenderer>();
        if (s != null) { Color c = s.color; c.a = a; s.color = c; }
        var r = go.GetComponent<Renderer>();
        if (r != null && r.material != null) { Color c = r.material.color; c.a = a; r.material.color = c; }
    }

    private static Color GetColor(GameObject go)
    {
        var g = go.GetComponent<UnityEngine.UI.Graphic>();
        if (g != null) return g.color;
        var s = go.GetComponent<SpriteRenderer>();
        if (s != null) return s.color;
        var r = go.GetComponent<Renderer>();
        return r != null && r.material != null ? r.material.color : Color.white;
    }

    private static void SetColor(GameObject go, Color color)
    {
        var g = go.GetComponent<UnityEngine.UI.Graphic>();
        if (g != null) g.color = color;
        var s = go.GetComponent<SpriteRenderer>();
        if (s != null) s.color = color;
        var r = go.GetComponent<Renderer>();
        if (r != null && r.material != null) r.material.color = color;
    }

    private static LTDescr Tween(LTDescr.Kind kind, GameObject go, Func<Vector3> from, Vector3 to, float time, int mask = 7)
    {
        return Add(new LTDescr { kind = kind, target = go, readFrom = from, to = to, time = time, axisMask = mask });
    }

    // Easing -------------------------------------------------------------------------------------

    internal static float Ease(LeanTweenType type, float t)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return t * (2f - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeOutCubic: { float u = t - 1f; return u * u * u + 1f; }
            case LeanTweenType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : (t - 1f) * (2f * t - 2f) * (2f * t - 2f) + 1f;
            case LeanTweenType.easeInQuart: return t * t * t * t;
            case LeanTweenType.easeOutQuart: { float u = t - 1f; return 1f - u * u * u * u; }
            case LeanTweenType.easeInOutQuart: { float u = t - 1f; return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * u * u * u * u; }
            case LeanTweenType.easeInQuint: return t * t * t * t * t;
            case LeanTweenType.easeOutQuint: { float u = t - 1f; return 1f + u * u * u * u * u; }
            case LeanTweenType.easeInOutQuint: { float u = t - 1f; return t < 0.5f ? 16f * t * t * t * t * t : 1f + 16f * u * u * u * u * u; }
            case LeanTweenType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
            case LeanTweenType.easeInOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
            case LeanTweenType.easeInExpo: return t == 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
            case LeanTweenType.easeOutExpo: return t == 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case LeanTweenType.easeInOutExpo: return t == 0f || t == 1f ? t : t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
            case LeanTweenType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
            case LeanTweenType.easeOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
            case LeanTweenType.easeInOutCirc: return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - Mathf.Pow(-2f * t + 2f, 2f)) + 1f) / 2f;
            case LeanTweenType.easeOutBounce: return Bounce(t);
            case LeanTweenType.easeInBounce: return 1f - Bounce(1f - t);
            case LeanTweenType.easeInOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
            case LeanTweenType.easeInBack: return t * t * ((s + 1f) * t - s);
            case LeanTweenType.easeOutBack: { float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
            case LeanTweenType.easeInOutBack:
            {
                const float s2 = s * 1.525f;
                return t < 0.5f ? (4f * t * t * ((s2 + 1f) * 2f * t - s2)) / 2f : ((2f * t - 2f) * (2f * t - 2f) * ((s2 + 1f) * (2f * t - 2f) + s2) + 2f) / 2f;
            }
            case LeanTweenType.easeInElastic: return t == 0f || t == 1f ? t : -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((t * 10f - 10.75f) * (2f * Mathf.PI / 3f));
            case LeanTweenType.easeOutElastic: return t == 0f || t == 1f ? t : Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
            case LeanTweenType.easeInOutElastic:
            {
                const float c = 2f * Mathf.PI / 4.5f;
                if (t == 0f || t == 1f) return t;
                return t < 0.5f ? -(Mathf.Pow(2f, 20f * t - 10f) * Mathf.Sin((20f * t - 11.125f) * c)) / 2f : Mathf.Pow(2f, -20f * t + 10f) * Mathf.Sin((20f * t - 11.125f) * c) / 2f + 1f;
            }
            case LeanTweenType.easeSpring: return 1f - Mathf.Cos(t * Mathf.PI * 4.5f) * Mathf.Exp(-6f * t);
            case LeanTweenType.punch:
            case LeanTweenType.easeShake: return Mathf.Sin(t * Mathf.PI * 2f) * (1f - t);
            default: return t;
        }
    }

    private static float Bounce(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1f / d) return n * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }

    // The library's calls ------------------------------------------------------------------------

    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(d => d.target == gameObject);
    }

    public static void cancel(GameObject gameObject, int uniqueId) { tweens.RemoveAll(d => d.target == gameObject && d.id == uniqueId); }

    public static void cancel(int uniqueId) { tweens.RemoveAll(d => d.id == uniqueId); }

    public static void cancel(LTRect ltRect, int uniqueId) { tweens.RemoveAll(d => d.rectTarget == ltRect && d.id == uniqueId); }

    public static void cancelAll() { tweens.Clear(); }

    public static LTDescr description(int uniqueId) { return tweens.Find(d => d.id == uniqueId); }

    public static bool isTweening(GameObject gameObject) { return tweens.Exists(d => d.target == gameObject); }

    public static bool isTweening(int uniqueId) { return tweens.Exists(d => d.id == uniqueId); }

    public static void pause(GameObject gameObject) { foreach (var d in tweens) if (d.target == gameObject) d.pause(); }

    public static void resume(GameObject gameObject) { foreach (var d in tweens) if (d.target == gameObject) d.resume(); }

    public static LTDescr alpha(GameObject gameObject, float to, float time) { return Tween(LTDescr.Kind.Alpha, gameObject, () => new Vector3(GetAlpha(gameObject), 0f, 0f), new Vector3(to, 0f, 0f), time); }

    public static LTDescr alpha(LTRect ltRect, float to, float time) { return Add(new LTDescr { kind = LTDescr.Kind.RectAlpha, rectTarget = ltRect, readFrom = () => new Vector3(ltRect.alpha, 0f, 0f), to = new Vector3(to, 0f, 0f), time = time }); }

    /// <summary>
    /// LeanTween's alphaVertex changes the alpha of the mesh's vertex colours. Here it changes the
    /// UI Graphic, sprite or material colour, just as alpha does.
    /// </summary>
    public static LTDescr alphaVertex(GameObject gameObject, float to, float time) { return alpha(gameObject, to, time); }

    public static LTDescr color(GameObject gameObject, Color to, float time)
    {
        var d = Tween(LTDescr.Kind.Color, gameObject, null, Vector3.zero, time);
        d.isColor = true;
        d.toColor = to;
        d.fromColor = GetColor(gameObject);
        return d;
    }

    public static LTDescr delayedCall(float delayTime, Action callback) { return Add(new LTDescr { kind = LTDescr.Kind.Delay, time = delayTime, onComplete = callback }); }

    public static LTDescr delayedCall(float delayTime, Action<object> callback) { return Add(new LTDescr { kind = LTDescr.Kind.Delay, time = delayTime, onCompleteObject = callback }); }

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback) { return Add(new LTDescr { kind = LTDescr.Kind.Delay, target = gameObject, time = delayTime, onComplete = callback }); }

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action<object> callback) { return Add(new LTDescr { kind = LTDescr.Kind.Delay, target = gameObject, time = delayTime, onCompleteObject = callback }); }

    // No sound is played; the call completes at once.
    public static LTDescr delayedSound(AudioClip audio, Vector3 pos, float volume) { return Add(new LTDescr { kind = LTDescr.Kind.Delay, time = 0f }); }

    public static LTDescr delayedSound(GameObject gameObject, AudioClip audio, Vector3 pos, float volume) { return Add(new LTDescr { kind = LTDescr.Kind.Delay, target = gameObject, time = 0f }); }

    /// <summary>
    /// Here the tween only waits out the delay, and nothing happens to the rectangle when it ends.
    /// In LeanTween, the tween ends by taking the rectangle out of the list of rectangles its GUI
    /// draws.
    /// </summary>
    public static LTDescr destroyAfter(LTRect rect, float delayTime) { return Add(new LTDescr { kind = LTDescr.Kind.Destroy, rectTarget = rect, time = delayTime }); }

    public static LTDescr move(GameObject gameObject, Vector2 to, float time) { return move(gameObject, new Vector3(to.x, to.y, gameObject.transform.position.z), time); }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return Tween(LTDescr.Kind.Move, gameObject, () => gameObject.transform.position, to, time); }

    public static LTDescr move(GameObject gameObject, Vector3[] to, float time) { var d = Tween(LTDescr.Kind.Path, gameObject, null, Vector3.zero, time); d.path = to; return d; }

    public static LTDescr move(LTRect ltRect, Vector2 to, float time) { return Add(new LTDescr { kind = LTDescr.Kind.RectMove, rectTarget = ltRect, readFrom = () => ltRect.rect.position, to = to, time = time }); }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) { return Tween(LTDescr.Kind.MoveLocal, gameObject, () => gameObject.transform.localPosition, to, time); }

    public static LTDescr moveLocal(GameObject gameObject, Vector3[] to, float time) { var d = Tween(LTDescr.Kind.PathLocal, gameObject, null, Vector3.zero, time); d.path = to; return d; }

    public static LTDescr moveX(GameObject gameObject, float to, float time) { return Tween(LTDescr.Kind.Move, gameObject, () => gameObject.transform.position, new Vector3(to, 0f, 0f), time, 1); }

    public static LTDescr moveY(GameObject gameObject, float to, float time) { return Tween(LTDescr.Kind.Move, gameObject, () => gameObject.transform.position, new Vector3(0f, to, 0f), time, 2); }

    public static LTDescr moveZ(GameObject gameObject, float to, float time) { return Tween(LTDescr.Kind.Move, gameObject, () => gameObject.transform.position, new Vector3(0f, 0f, to), time, 4); }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) { return Tween(LTDescr.Kind.MoveLocal, gameObject, () => gameObject.transform.localPosition, new Vector3(to, 0f, 0f), time, 1); }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) { return Tween(LTDescr.Kind.MoveLocal, gameObject, () => gameObject.transform.localPosition, new Vector3(0f, to, 0f), time, 2); }

    public static LTDescr moveLocalZ(GameObject gameObject, float to, float time) { return Tween(LTDescr.Kind.MoveLocal, gameObject, () => gameObject.transform.localPosition, new Vector3(0f, 0f, to), time, 4); }

    public static LTDescr moveMargin(LTRect ltRect, Vector2 to, float time) { return Add(new LTDescr { kind = LTDescr.Kind.RectMargin, rectTarget = ltRect, readFrom = () => ltRect.margin, to = to, time = time }); }

    /// <summary>
    /// LeanTween follows a Catmull-Rom spline through these points, using the first and last only
    /// as control points that are not reached. Here the points go to move, so they are read as
    /// Bezier groups of four or as straight segments.
    /// </summary>
    public static LTDescr moveSpline(GameObject gameObject, Vector3[] to, float time) { return move(gameObject, to, time); }

    /// <summary>
    /// As with moveSpline, the points are followed as a Bezier or straight path in local space, not
    /// as LeanTween's spline.
    /// </summary>
    public static LTDescr moveSplineLocal(GameObject gameObject, Vector3[] to, float time) { return moveLocal(gameObject, to, time); }

    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time) { return Tween(LTDescr.Kind.Rotate, gameObject, () => gameObject.transform.eulerAngles, to, time); }

    public static LTDescr rotate(LTRect ltRect, float to, float time) { return Add(new LTDescr { kind = LTDescr.Kind.RectRotate, rectTarget = ltRect, readFrom = () => new Vector3(ltRect.rotation, 0f, 0f), to = new Vector3(to, 0f, 0f), time = time }); }

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time) { return Tween(LTDescr.Kind.RotateLocal, gameObject, () => gameObject.transform.localEulerAngles, to, time); }

    public static LTDescr rotateX(GameObject gameObject, float to, float time) { return Tween(LTDescr.Kind.Rotate, gameObject, () => gameObject.transform.eulerAngles, new Vector3(to, 0f, 0f), time, 1); }

    public static LTDescr rotateY(GameObject gameObject, float to, float time) { return Tween(LTDescr.Kind.Rotate, gameObject, () => gameObject.transform.eulerAngles, new Vector3(0f, to, 0f), time, 2); }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time) { return Tween(LTDescr.Kind.Rotate, gameObject, () => gameObject.transform.eulerAngles, new Vector3(0f, 0f, to), time, 4); }

    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        var d = Tween(LTDescr.Kind.RotateAround, gameObject, () => Vector3.zero, new Vector3(add, 0f, 0f), time);
        d.axis = axis;
        return d;
    }

    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
    {
        var d = Tween(LTDescr.Kind.RotateAroundLocal, gameObject, () => Vector3.zero, new Vector3(add, 0f, 0f), time);
        d.axis = axis;
        return d;
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return Tween(LTDescr.Kind.Scale, gameObject, () => gameObject.transform.localScale, to, time); }

    public static LTDescr scale(LTRect ltRect, Vector2 to, float time) { return Add(new LTDescr { kind = LTDescr.Kind.RectScale, rectTarget = ltRect, readFrom = () => ltRect.rect.size, to = to, time = time }); }

    public static LTDescr scaleX(GameObject gameObject, float to, float time) { return Tween(LTDescr.Kind.Scale, gameObject, () => gameObject.transform.localScale, new Vector3(to, 0f, 0f), time, 1); }

    public static LTDescr scaleY(GameObject gameObject, float to, float time) { return Tween(LTDescr.Kind.Scale, gameObject, () => gameObject.transform.localScale, new Vector3(0f, to, 0f), time, 2); }

    public static LTDescr scaleZ(GameObject gameObject, float to, float time) { return Tween(LTDescr.Kind.Scale, gameObject, () => gameObject.transform.localScale, new Vector3(0f, 0f, to), time, 4); }

    public static LTDescr value(GameObject gameObject, float from, float to, float time) { return Tween(LTDescr.Kind.Value, gameObject, null, new Vector3(to, 0f, 0f), time).setFrom(from); }

    public static LTDescr value(GameObject gameObject, Vector2 from, Vector2 to, float time) { return Tween(LTDescr.Kind.Value, gameObject, null, to, time).setFrom(from); }

    public static LTDescr value(GameObject gameObject, Vector3 from, Vector3 to, float time) { return Tween(LTDescr.Kind.Value, gameObject, null, to, time).setFrom(from); }

    public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
    {
        var d = Tween(LTDescr.Kind.Value, gameObject, null, Vector3.zero, time);
        d.isColor = true;
        d.fromColor = from;
        d.toColor = to;
        d.started = true;
        return d;
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time) { return value(gameObject, from, to, time).setOnUpdate(callOnUpdate); }

    public static LTDescr value(GameObject gameObject, Action<float, object> callOnUpdate, float from, float to, float time) { return value(gameObject, from, to, time).setOnUpdate(callOnUpdate); }

    public static LTDescr value(GameObject gameObject, Action<Vector3> callOnUpdate, Vector3 from, Vector3 to, float time) { return value(gameObject, from, to, time).setOnUpdate(callOnUpdate); }

    public static LTDescr value(GameObject gameObject, Action<Color> callOnUpdate, Color from, Color to, float time)
    {
        var d = value(gameObject, from, to, time);
        d.onUpdateColor = callOnUpdate;
        return d;
    }
}

namespace LeanTweenExt
{
    // Imported by name only; none of its members is called.
    internal static class NamespaceMarker { }
}
