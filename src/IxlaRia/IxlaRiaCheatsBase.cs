/*
 * Defers cheat registration until the cheat manager singleton exists, polling once per frame on
 * the injected coroutine runner. It then calls SubscribeCheats and, after a short wait,
 * PostSubscribeCheats. OnDestroy removes every command under the subclass's domain tag, and skips
 * removal if the manager is already gone.
 */
using System.Collections;
using IRoutineRunner = BravoNor.Engine.Utilities.IRoutineRunner;
using Carrot;
using strange.extensions.injector.api;
using UnityEngine;
using IInjectionBinder = strange.extensions.injector.api.IInjectionBinder;

namespace IxlaRia
{
    public abstract class IxlaRiaCheatsBase
    {
		[Inject]
        public IRoutineRunner CoroutineRunner { protected get; set; }

        public void Setup()
        {
            // CoroutineRunner must already be injected when Setup is called, since it is
            // dereferenced here.
            CoroutineRunner.StartCoroutine( WaitToSubscribeCheats() );
        }

        private IEnumerator WaitToSubscribeCheats()
        {
            while ( !CarrotCheatManager.Exists )
            {
                yield return null;
            }

            SubscribeCheats();

            // Let subscription actually happen.
            yield return new WaitForSeconds(0.01f);
            PostSubscribeCheats();
        }

        protected virtual void PostSubscribeCheats()
        { 
        }
        
        protected abstract string GetDomainTag();
        protected abstract void SubscribeCheats();

        public void OnDestroy()
        {
            UnsubscribeCheats();
        }

        private void UnsubscribeCheats()
        {
            if ( CarrotCheatManager.Exists )
            {
                CarrotCheatManager.Instance.RemoveAll( GetDomainTag() );
            }
        }
    }
}
