// Stand-in for the TouchScript input library (namespaces TouchScript, .Gestures, .Gestures.Simple,
// .Layers, .Hit). Touches come only from INTERNAL_BeginTouch/MoveTouch/EndTouch (no device is
// attached); each touch goes to the topmost object whose collider lies under it, and the gestures on
// that object and its parents recognise taps, presses, releases, long presses and pans.
using System;
using System.Collections.Generic;
using System.Linq;
using TouchScript.Gestures;
using TouchScript.Hit;
using TouchScript.Layers;
using UnityEngine;

namespace TouchScript.Hit
{
    public struct TouchHit
    {
        public Transform Transform { get; internal set; }
        public Vector3 Point { get; internal set; }
    }
}

namespace TouchScript.Layers
{
    /// <summary>Lets touches reach objects seen by the camera it sits on.</summary>
    public class CameraLayer : MonoBehaviour
    {
        public string Name { get; set; } = "Camera Layer";
    }
}

namespace TouchScript
{
    public interface ITouch
    {
        int Id { get; }
        Vector2 Position { get; }
        Vector2 PreviousPosition { get; }
        Transform Target { get; }
        TouchHit Hit { get; }
    }

    public interface ITouchManager
    {
        int NumberOfTouches { get; }
        IList<ITouch> ActiveTouches { get; }
    }

    public static class TouchManager
    {
        public static ITouchManager Instance { get { return TouchManagerInstance.Instance; } }

        public static bool IsInvalidPosition(Vector2 position) { return float.IsNaN(position.x) || float.IsNaN(position.y); }
    }

    internal sealed class TouchPoint : ITouch
    {
        public int Id { get; internal set; }
        public Vector2 Position { get; internal set; }
        public Vector2 PreviousPosition { get; internal set; }
        public Transform Target { get; internal set; }
        public TouchHit Hit { get; internal set; }
        internal List<Gesture> gestures = new List<Gesture>();
    }

    public sealed class TouchManagerInstance : MonoBehaviour, ITouchManager
    {
        private enum Change { Begin, Move, End, Cancel }

        private static TouchManagerInstance instance;
        private readonly List<TouchPoint> touches = new List<TouchPoint>();
        private readonly List<KeyValuePair<Change, TouchPoint>> pending = new List<KeyValuePair<Change, TouchPoint>>();
        private int nextId;

        public static TouchManagerInstance Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("TouchScript");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<TouchManagerInstance>();
                }
                return instance;
            }
        }

        public int NumberOfTouches { get { return touches.Count; } }

        public IList<ITouch> ActiveTouches { get { return touches.Cast<ITouch>().ToList(); } }

        public ITouch INTERNAL_BeginTouch(Vector2 position)
        {
            var t = new TouchPoint { Id = nextId++, Position = position, PreviousPosition = position };
            pending.Add(new KeyValuePair<Change, TouchPoint>(Change.Begin, t));
            return t;
        }

        public void INTERNAL_MoveTouch(int id, Vector2 position)
        {
            TouchPoint t = Find(id);
            if (t == null) return;
            t.PreviousPosition = t.Position;
            t.Position = position;
            pending.Add(new KeyValuePair<Change, TouchPoint>(Change.Move, t));
        }

        public void INTERNAL_EndTouch(int id)
        {
            TouchPoint t = Find(id);
            if (t != null) pending.Add(new KeyValuePair<Change, TouchPoint>(Change.End, t));
        }

        public void INTERNAL_CancelTouch(int id)
        {
            TouchPoint t = Find(id);
            if (t != null) pending.Add(new KeyValuePair<Change, TouchPoint>(Change.Cancel, t));
        }

        private TouchPoint Find(int id)
        {
            return touches.FirstOrDefault(t => t.Id == id) ?? pending.Select(p => p.Value).FirstOrDefault(t => t.Id == id);
        }

        // Hands the changes made since the last call to the gestures.
        public void Update()
        {
            var changes = pending.ToList();
            pending.Clear();
            foreach (var change in changes)
            {
                TouchPoint t = change.Value;
                switch (change.Key)
                {
                    case Change.Begin:
                        touches.Add(t);
                        HitTest(t);
                        foreach (var g in t.gestures) g.TouchBegan(t);
                        break;
                    case Change.Move:
                        foreach (var g in t.gestures) if (g != null) g.TouchMoved(t);
                        break;
                    case Change.End:
                    case Change.Cancel:
                        touches.Remove(t);
                        foreach (var g in t.gestures) if (g != null) g.TouchEnded(t, change.Key == Change.Cancel);
                        break;
                }
            }
        }

        // The topmost (nearest the camera) active collider under the point, and the gestures on it and its parents.
        private static void HitTest(TouchPoint t)
        {
            // TouchScript's CameraLayer raycasts from the camera, but no ray is cast here. The
            // screen point becomes a world point through Camera.main at depth 0. Among enabled
            // colliders on active objects whose bounds contain that point's x and y, the one with
            // the smallest bounds-centre z wins. A disabled CameraLayer on the main camera leaves
            // the touch with no target and no gestures.
            Camera cam = Camera.main;
            if (cam != null)
            {
                var layer = cam.GetComponent<CameraLayer>();
                if (layer != null && !layer.enabled) return;
            }
            Vector3 world = cam != null ? cam.ScreenToWorldPoint(new Vector3(t.Position.x, t.Position.y, 0f)) : (Vector3)t.Position;
            Transform best = null;
            float bestZ = float.MaxValue;
            foreach (var c in FindObjectsOfType<Collider>())
                Consider(c.enabled, c.bounds, c.transform, world, ref best, ref bestZ);
            foreach (var c in FindObjectsOfType<Collider2D>())
                Consider(c.enabled, c.bounds, c.transform, world, ref best, ref bestZ);
            if (best == null) return;
            t.Target = best;
            t.Hit = new TouchHit { Transform = best, Point = new Vector3(world.x, world.y, bestZ) };
            for (Transform p = best; p != null; p = p.parent)
                t.gestures.AddRange(p.GetComponents<Gesture>().Where(g => g.isActiveAndEnabled));
        }

        private static void Consider(bool enabled, Bounds b, Transform tr, Vector3 world, ref Transform best, ref float bestZ)
        {
            if (!enabled || !tr.gameObject.activeInHierarchy) return;
            if (world.x < b.min.x || world.x > b.max.x || world.y < b.min.y || world.y > b.max.y) return;
            if (b.center.z >= bestZ) return;
            bestZ = b.center.z;
            best = tr;
        }
    }
}

namespace TouchScript.Gestures
{
    public class GestureStateChangeEventArgs : EventArgs
    {
        public GestureStateChangeEventArgs(Gesture.GestureState state, Gesture.GestureState previousState)
        {
            State = state;
            PreviousState = previousState;
        }

        public Gesture.GestureState State { get; private set; }
        public Gesture.GestureState PreviousState { get; private set; }
    }

    public class Gesture : MonoBehaviour
    {
        public enum GestureState { Possible, Began, Changed, Ended, Cancelled, Failed, Recognized = Ended }

        private readonly List<ITouch> active = new List<ITouch>();
        private GestureState state = GestureState.Possible;

        public event EventHandler<GestureStateChangeEventArgs> StateChanged;

        public GestureState State
        {
            get { return state; }
            protected set
            {
                if (state == value && value != GestureState.Changed) return;
                GestureState previous = state;
                state = value;
                StateChanged?.Invoke(this, new GestureStateChangeEventArgs(value, previous));
                OnStateChanged(value);
            }
        }

        public GestureState PreviousState { get; private set; }

        public IList<ITouch> ActiveTouches { get { return active.AsReadOnly(); } }

        public int NumTouches { get { return active.Count; } }

        public Vector2 ScreenPosition { get; protected set; }

        public Vector2 PreviousScreenPosition { get; protected set; }

        public Vector2 NormalizedScreenPosition { get { return new Vector2(ScreenPosition.x / Screen.width, ScreenPosition.y / Screen.height); } }

        public void Cancel() { Cancel(false, false); }

        /// <summary>
        /// Both arguments are ignored. The gesture only forgets its own touches, reports Cancelled
        /// and returns to Possible. In TouchScript, cancelTouches also cancels those touches for
        /// every other gesture that holds them.
        /// </summary>
        public void Cancel(bool cancelTouches, bool returnTouches)
        {
            if (state == GestureState.Possible && active.Count == 0) return;
            active.Clear();
            State = GestureState.Cancelled;
            state = GestureState.Possible;
        }

        protected virtual void OnStateChanged(GestureState newState) { }

        protected virtual void OnBegan(ITouch touch) { }

        protected virtual void OnMoved(ITouch touch) { }

        protected virtual void OnEnded(ITouch touch) { }

        internal void TouchBegan(ITouch touch)
        {
            if (state != GestureState.Possible && active.Count == 0) state = GestureState.Possible;
            active.Add(touch);
            PreviousScreenPosition = ScreenPosition = touch.Position;
            OnBegan(touch);
        }

        internal void TouchMoved(ITouch touch)
        {
            if (!active.Contains(touch)) return;
            PreviousScreenPosition = ScreenPosition;
            ScreenPosition = touch.Position;
            OnMoved(touch);
        }

        internal void TouchEnded(ITouch touch, bool cancelled)
        {
            if (!active.Remove(touch)) return;
            PreviousScreenPosition = ScreenPosition;
            ScreenPosition = touch.Position;
            if (cancelled) { State = GestureState.Cancelled; state = GestureState.Possible; return; }
            OnEnded(touch);
            if (active.Count == 0 && state != GestureState.Possible) state = GestureState.Possible;
        }

        protected bool Moved(float limit) { return (ScreenPosition - startPosition).magnitude > limit; }

        internal Vector2 startPosition;
    }

    public class TapGesture : Gesture
    {
        private float began;

        public event EventHandler<EventArgs> Tapped;

        public float TimeLimit { get; set; } = float.PositiveInfinity;

        public float DistanceLimit { get; set; } = 30f;

        protected override void OnBegan(ITouch touch)
        {
            if (NumTouches != 1) return;
            began = Time.unscaledTime;
            startPosition = touch.Position;
        }

        protected override void OnMoved(ITouch touch)
        {
            if (State == GestureState.Possible && Moved(DistanceLimit)) State = GestureState.Failed;
        }

        protected override void OnEnded(ITouch touch)
        {
            if (NumTouches != 0 || State != GestureState.Possible) return;
            if (Time.unscaledTime - began > TimeLimit || Moved(DistanceLimit)) { State = GestureState.Failed; return; }
            State = GestureState.Recognized;
            Tapped?.Invoke(this, EventArgs.Empty);
        }
    }

    public class PressGesture : Gesture
    {
        public event EventHandler<EventArgs> Pressed;

        protected override void OnBegan(ITouch touch)
        {
            if (NumTouches != 1) return;
            State = GestureState.Recognized;
            Pressed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ReleaseGesture : Gesture
    {
        public event EventHandler<EventArgs> Released;

        protected override void OnEnded(ITouch touch)
        {
            if (NumTouches != 0) return;
            State = GestureState.Recognized;
            Released?.Invoke(this, EventArgs.Empty);
        }
    }

    public class LongPressGesture : Gesture
    {
        private float began = -1f;

        public event EventHandler<EventArgs> LongPressed;

        public float TimeToPress { get; set; } = 1f;

        public float DistanceLimit { get; set; } = 30f;

        protected override void OnBegan(ITouch touch)
        {
            if (NumTouches != 1) return;
            began = Time.unscaledTime;
            startPosition = touch.Position;
        }

        protected override void OnMoved(ITouch touch)
        {
            if (State == GestureState.Possible && Moved(DistanceLimit)) { began = -1f; State = GestureState.Failed; }
        }

        protected override void OnEnded(ITouch touch)
        {
            if (NumTouches == 0 && State == GestureState.Possible && began >= 0f) State = GestureState.Failed;
            began = -1f;
        }

        private void Update()
        {
            if (began < 0f || NumTouches == 0 || State != GestureState.Possible) return;
            if (Time.unscaledTime - began < TimeToPress) return;
            began = -1f;
            State = GestureState.Recognized;
            LongPressed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace TouchScript.Gestures.Simple
{
    public class SimplePanGesture : Gesture
    {
        private bool panning;

        public event EventHandler<EventArgs> PanStarted;
        public event EventHandler<EventArgs> Panned;
        public event EventHandler<EventArgs> PanCompleted;

        /// <summary>How far (in pixels) a touch moves before a pan starts.</summary>
        public float MovementThreshold { get; set; } = 30f;

        public Vector3 WorldDeltaPosition { get; private set; }

        protected override void OnBegan(ITouch touch)
        {
            if (NumTouches == 1) startPosition = touch.Position;
        }

        protected override void OnMoved(ITouch touch)
        {
            Vector2 delta = ScreenPosition - PreviousScreenPosition;
            Camera cam = Camera.main;
            // The world delta is the difference of the two screen points projected through
            // Camera.main at depth 0, or the raw pixel delta when there is no main camera. It does
            // not use the projection of the layer that hit the touch, as TouchScript does.
            WorldDeltaPosition = cam != null ? cam.ScreenToWorldPoint(ScreenPosition) - cam.ScreenToWorldPoint(PreviousScreenPosition) : (Vector3)delta;
            if (!panning)
            {
                if (!Moved(MovementThreshold)) return;
                panning = true;
                State = GestureState.Began;
                PanStarted?.Invoke(this, EventArgs.Empty);
            }
            State = GestureState.Changed;
            Panned?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnEnded(ITouch touch)
        {
            if (NumTouches != 0 || !panning) return;
            panning = false;
            State = GestureState.Ended;
            PanCompleted?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnStateChanged(GestureState newState)
        {
            if (newState == GestureState.Cancelled) panning = false;
        }
    }
}

namespace TouchScript.Gestures
{
    public class PanGesture : Simple.SimplePanGesture { }
}
