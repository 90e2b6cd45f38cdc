/*
 * Shows floating text labels above entities. EffectTagVisuals keeps a list of EffectFloaters for
 * each target. Showing a new floater starts it and lifts every older floater of that target by
 * StackingDistance. Each Update moves every floater up by SpeedY per second and asks its view to
 * hide once TimeBeforeFadingOut has passed. When the view reports it is hidden, the floater
 * destroys the view's GameObject and marks itself complete, and the next Update removes it from
 * its list. CreateFloaterView builds a view from the prefab under this object and registers it
 * with the given context.
 */
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Game
{
    public class EffectFloater
    {
        private readonly CardToolTipViewComponent View;
        private readonly string Text;
        private readonly Vector3 StartPosition;
        private readonly EffectFloaterAnimationConfig Timing;
        /// <summary>
        /// Set only by HandleViewHidden, so a floater stays incomplete until its view reports it is
        /// hidden.
        /// </summary>
        private bool Complete;
        private float StartTime;

        public EffectFloater(CardToolTipViewComponent view, string text, Vector3 startPosition, EffectFloaterAnimationConfig timing)
        {
            View = view;
            Text = text;
            StartPosition = startPosition;
            Timing = timing;
        }

        public void Start()
        {
            StartTime = Time.time;
            // The listener is attached before Show, so a hide that happens at any point afterwards
            // is caught.
            View.HiddenSignal.AddListener(HandleViewHidden);
            View.StaticPosition = StartPosition;
            View.Show(Text);
        }

        private void HandleViewHidden(CardToolTipViewComponent view)
        {
            Object.Destroy(View.gameObject);
            Complete = true;
        }

        public void Update()
        {
            if (!IsComplete())
            {
                UpdateViewPosition();
                UpdateRunTime();
            }
        }

        private void UpdateRunTime()
        {
            float runTime = Time.time - StartTime;
            // After the threshold, Hide is called on every Update until the hidden signal arrives.
            // With TimeBeforeFadingOut 1.5, every frame after 1.5 s calls Hide.
            if (runTime > Timing.TimeBeforeFadingOut)
            {
                View.Hide();
            }
        }

        private void UpdateViewPosition()
        {
            // Movement is scaled by smoothed frame time: SpeedY 2 over a 0.016 s frame lifts the
            // label by 0.032.
            var distance = new Vector3(0f, Timing.SpeedY * Time.smoothDeltaTime, 0f);
            UpdateViewPosition(distance);
        }

        private void UpdateViewPosition(Vector3 distance)
        {
            // The offset is added to the view's current target position, so the moves build up
            // over successive frames.
            Vector3 targetPosition = View.GetTargetPosition();
            targetPosition += distance;
            View.UpdatePosition(targetPosition, ToolTipPositionType.Basic);
        }

        public bool IsComplete()
        {
            return Complete;
        }

        /// <summary>
        /// Has no effect once the floater is complete.
        /// </summary>
        public void MoveUpBy(float height)
        {
            if (!IsComplete())
            {
                var distance = new Vector3(0f, height, 0f);
                UpdateViewPosition(distance);
            }
        }
    }

    /// <summary>
    /// Creates a target's list the first time it is asked for; lists are not removed when they
    /// become empty.
    /// </summary>
    public class EffectFloaterMap : Dictionary<int, List<EffectFloater>>
    {
        public List<EffectFloater> GetFloatersForTarget(int targetId)
        {
            List<EffectFloater> floaters;
            if (!TryGetValue(targetId, out floaters))
            {
                floaters = new List<EffectFloater>();
                this[targetId] = floaters;
            }
            return floaters;
        }
    }

    public class EffectTagVisuals : View
    {
        public CardToolTipViewComponent Prefab;
        public EffectFloaterAnimationConfig FloaterConfig;
        public float StackingDistance = 0.5f;
        public List<EffectVisualConfig> TextMap;
        private readonly EffectFloaterMap FloaterMap = new EffectFloaterMap();

        public void Show(int targetId, EffectFloater visual)
        {
            var floaters = FloaterMap.GetFloatersForTarget(targetId);
            floaters.Add(visual);
            visual.Start();

            // Runs after the add, and the loop stops before the last item, so only older floaters
            // move. When a third floater arrives, the first two rise by 0.5; the first has then
            // risen 1.0 in total.
            MakeRoomForNewFloater(floaters, StackingDistance);
        }

        private void MakeRoomForNewFloater(IList<EffectFloater> floaters, float distance)
        {
            for (int i = 0; i < floaters.Count - 1; ++i)
            {
                EffectFloater floater = floaters[i];
                floater.MoveUpBy(distance);
            }
        }

        public void Update()
        {
            foreach (KeyValuePair<int, List<EffectFloater>> floaterPair in FloaterMap)
            {
                // Walks backwards so that RemoveAt does not shift an unvisited floater into an
                // index already passed.
                for (var i = floaterPair.Value.Count-1; i > -1; --i)
                {
                    UpdateFloaterAt(floaterPair.Value, i);
                }
            }
        }

        private static void UpdateFloaterAt(IList<EffectFloater> floaters, int i)
        {
            EffectFloater floater = floaters[i];
            floater.Update();
            if (floater.IsComplete())
            {
                floaters.RemoveAt(i);
            }
        }

        public CardToolTipViewComponent CreateFloaterView(IContext context)
        {
            var instance = Object.Instantiate(Prefab.gameObject);
            // Passing false keeps the prefab's local transform values under the new parent.
            instance.transform.SetParent(transform, false);
            var view = instance.GetComponent<CardToolTipViewComponent>();
            // Registers the new view with the given context before it is returned.
            context.AddView(view);
            return view;
        }
    }
}
