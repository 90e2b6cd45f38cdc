/*
 * Resolves resource identifiers by asking an ordered list of interpreters in turn and returning
 * the first success. If a load is called while the list is empty, it first fills in a default
 * chain: an asset-bundle interpreter, added only when bundles are simulated or downloads are
 * enabled, then a Unity Resources interpreter. Interpreters added from outside before the first
 * load make the list non-empty, so the default chain is then never added. Once the defaults are
 * in, further additions are ignored. Unloading is broadcast to every interpreter.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Common
{
    public class IdInterpreterLoader : ResourceLoader
    {
        /// <summary>
        /// Becomes true once the default chain is built. After that,
        /// AddNewLowestPriorityInterpreter ignores new interpreters.
        /// </summary>
        private bool AddedInterpreters = false;
        readonly private List<IdInterpreter> Interpreters = new List<IdInterpreter>();

        [Inject]
        public AssetBundleManager AssetBundleManager { private get; set; }

        [Inject]
        public AssetPathProviderInterface PathProvider { private get; set; }

        [Inject]
        public UnityResourceLoader UnityResourceLoader { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }
        
        private void AddInterpreters()
        {
            // The manifest is cleared before the asset-bundle interpreter is built on the same
            // path provider.
            PathProvider.SetAssetPathsManifest( null );

            if( AssetBundlePrefs.SimulateBundles || !AssetBundlePrefs.DisableAssetBundleDownload )
            {
                AddNewLowestPriorityInterpreter( new AssetBundleInterpreter( AssetBundleManager, PathProvider ) );
            }
            // Always added last, so Unity Resources are tried only after the bundle interpreter,
            // if present, declines.
            AddNewLowestPriorityInterpreter( new ResourceLoaderInterpreter( UnityResourceLoader ) );
            AddedInterpreters = true;
        }

        public void AddNewLowestPriorityInterpreter( IdInterpreter newInterpreter )
        {
            // Appending puts the new interpreter after all earlier ones, so it is tried last.
            if( !AddedInterpreters )
            {
                Interpreters.Add( newInterpreter );
            }
        }

        public T LoadResource<T>( string identifier ) where T : UnityEngine.Object
        {
            // The message is passed as a lambda, so the string is built only if the logger calls
            // it.
            Logger.LogDebug( "RESOURCE_PROFILING", () => { return "Loading [sync] '" + identifier + "'"; } );
            var start = Time.realtimeSinceStartup;
            // An empty identifier is only logged. The lookup still goes through every interpreter.
            if( string.IsNullOrEmpty( identifier ) )
            {
                UnityEngine.Debug.LogError( "Trying to LoadResource using an empty string" );
            }

            if( Interpreters.Count == 0 )
            {
                UnityEngine.Debug.LogWarning( "Called IdInterpretLoader with no interpreters!" );
                AddInterpreters();
            }

            foreach( var interpreter in Interpreters )
            {
                T resource;

                if( interpreter.LoadResource( identifier, out resource ) )
                {
                    float loadElapsedTime = Time.realtimeSinceStartup - start;
                    // The elapsed time is in seconds and shown in ms with four decimals, e.g.
                    // 0.0123 s becomes "12.3000". It is logged only on a successful load.
                    Logger.LogDebug( "RESOURCE_PROFILING", () => { return "It took " + ( loadElapsedTime  * 1000 ).ToString ("0.0000") + " milliseconds to load '" + identifier + "'"; } );
                    return resource;
                }
            }
            // Null when no interpreter reported success.
            return null;
        }

        // Identifier could be either a ResourceString, AssetBundle path, or direct file path (without extension)
        public ResourceLoadRequest LoadResourceAsync<T>( string identifier, Action<T> onResourceLoaded ) where T : UnityEngine.Object
        {
            Logger.LogDebug( "RESOURCE_PROFILING", () => { return "Loading [async] '" + identifier + "'"; } );
            if( Interpreters.Count == 0 )
            {
                UnityEngine.Debug.LogWarning( "Called IdInterpretLoader with no interpreters!" );
                AddInterpreters();
            }

            foreach( var interpreter in Interpreters )
            {
                var action = onResourceLoaded;

                ResourceLoadRequest request;
                // The first interpreter that accepts the identifier owns the request and the
                // callback. Null is returned when none accepts it.
                if( interpreter.LoadResourceAsync( identifier, action, out request ) )
                {
                    return request;
                }
            }

            return null;
        }

        public I LoadResource<T, I>( string identifier ) where T : UnityEngine.Object, I where I : class
        {
            T result = LoadResource<T>( identifier );
            // T is constrained to I, so the cast yields null only when the load itself returned
            // null.
            return result as I;
        }

        public T LoadPrefab<T>( string identifier ) where T : class
        {
            Logger.LogDebug( "RESOURCE_PROFILING", () => { return "Loading prefab '" + identifier + "'"; } );
            var start = Time.realtimeSinceStartup;
            if( Interpreters.Count == 0 )
            {
                UnityEngine.Debug.LogWarning( "Called IdInterpretLoader with no interpreters!" );
                AddInterpreters();
            }

            foreach( var interpreter in Interpreters )
            {
                T resource;

                if( interpreter.LoadPrefab( identifier, out resource ) )
                {
                    float loadElapsedTime = Time.realtimeSinceStartup - start;
                    Logger.LogDebug( "RESOURCE_PROFILING", () => { return "It took " + ( loadElapsedTime * 1000 ).ToString ("0.0000") + " milliseconds to load '" + identifier + "'"; } );
                    return resource;
                }
            }
            return null;
        }

        public AsyncOperation UnloadUnusedAssets()
        {
            // Unity's global unload of unreferenced assets, independent of the interpreter list.
            return Resources.UnloadUnusedAssets();
        }

        public void UnloadAsset(string resourcePath)
        {
            // Sent to every interpreter, whichever one loaded the asset.
            for( int i = 0; i < this.Interpreters.Count; i++ )
            {
                this.Interpreters[i].UnloadAsset(resourcePath);
            }
        }
    }
}
