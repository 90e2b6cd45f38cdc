/*
 * Pools RectTransform clones of a template as a stack. Getting an instance takes the most recently
 * returned one and runs the revive hook, or clones the template and runs the creation hook when
 * the pool is empty. Returning runs the return hook and then stores the instance. The
 * delegate-based pooler forwards the three hooks to supplied actions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A simple object pool for all the shared FancyPanelItems in FancyPanel.
/// </summary>
namespace BravoNor.UI
{
    public abstract class BaseFancyPanelPooler : FancyPanelItemPool
    {

        protected readonly RectTransform Template;
        protected abstract void HandleReviveFromPool(RectTransform revived);
        protected abstract void HandleCreated(RectTransform created);
        protected abstract void HandleReturnedToPool(RectTransform returned);

        /// <summary>
        /// Only returned instances are held here; handed-out instances are not tracked.
        /// </summary>
        protected readonly List<RectTransform> DeadPool;

        public BaseFancyPanelPooler(RectTransform template)
        {
            this.DeadPool = new List<RectTransform>();
            this.Template = template;
        }

        public RectTransform GetTemplate()
        {
            return this.Template;
        }

        public RectTransform GetInstanceFromPool()
        {
            if (this.DeadPool.Count > 0)
            {
                // Last in, first out: after returning A then B, the next call gets B.
                RectTransform revived = this.DeadPool[this.DeadPool.Count - 1];
                this.DeadPool.RemoveAt(this.DeadPool.Count - 1);
                this.HandleReviveFromPool(revived);
                return revived;
            }
            else
            {
                // The clone is created without a parent; placing it is left to the creation hook
                // or the caller.
                GameObject go = GameObject.Instantiate(this.Template.gameObject);
                RectTransform created = go.GetComponent<RectTransform>();
                this.HandleCreated(created);
                return created;
            }
        }

        public void ReturnInstanceToPool(RectTransform instance)
        {
            // The hook runs before the instance is stored, so it can prepare the instance for its
            // idle state.
            this.HandleReturnedToPool(instance);
            this.DeadPool.Add(instance);
        }
    }

    /// <summary>
    /// Delegate-style, for classes that don't want to handle the concept of being pooled.
    /// </summary>
    public class DelegateBasedFancyPanelPooler : BaseFancyPanelPooler
    {
        private readonly Action<RectTransform> OnCreateAction;
        private readonly Action<RectTransform> OnReturnToPoolAction;
        private readonly Action<RectTransform> OnReviveFromPoolAction;

        /// <summary>
        /// Each action is invoked directly with no null check, so a null action throws when its
        /// hook runs.
        /// </summary>
        public DelegateBasedFancyPanelPooler(RectTransform template, Action<RectTransform> onCreateAction, Action<RectTransform> onReturnToPoolAction, Action<RectTransform> onReviveFromPoolAction) : base(template)
        {
            this.OnCreateAction = onCreateAction;
            this.OnReturnToPoolAction = onReturnToPoolAction;
            this.OnReviveFromPoolAction = onReviveFromPoolAction;
        }

        protected override void HandleReviveFromPool(RectTransform revived)
        {
            this.OnReviveFromPoolAction(revived);
        }

        protected override void HandleCreated(RectTransform created)
        {
            this.OnCreateAction(created);
        }

        protected override void HandleReturnedToPool(RectTransform returned)
        {
            this.OnReturnToPoolAction(returned);
        }
    }
}
