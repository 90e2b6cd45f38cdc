/*
 * Records screen changes as crash report keys. Every RecordStateChange call adds the top screen to
 * a rolling history of the last 20 visits. It then rewrites two values: the history, and a
 * per-layer dump of the current screen grid. The injected CrashReportEnhancer and TimeProvider
 * must be set before the first call.
 */
using System.Collections.Generic;
using System.Text;
using BravoNor.Crashlytics;
using strange.extensions.context.api;

namespace BravoNor.Common
{
    public class ScreenStackStateRecorder
    {
        /// <summary>
        /// Caps the queue, so after 25 changes it holds visits 6 through 25.
        /// </summary>
        const int SCREEN_HISTORY_SIZE = 20;

        [Inject]
        public CrashReportEnhancer CrashReportEnhancer
        {
            private get; set;
        }

        [Inject]
        public TimeProvider TimeProvider
        {
            private get; set;
        }

        /// <summary>
        /// Keeps counting past the cap, so each record shows the visit's absolute number rather
        /// than its position in the queue.
        /// </summary>
        int VisitedScreenCount;
        readonly Queue<ScreenRecord> MostRecentScreens = new Queue<ScreenRecord>();

        public virtual void RecordStateChange( ScreenGrid screenGrid )
        {
            AddRecentScreen( screenGrid );
            EmitRecentScreenListValue();
            EmitScreenStackValue( screenGrid );
        }

        private void AddRecentScreen( ScreenGrid screenGrid )
        {
            VisitedScreenCount++;

            ScreenRequest topScreen = screenGrid.GetTopScreen();
            // An empty grid still gets a record, named <NULL>.
            string screenName = topScreen != null ? topScreen.Name : "<NULL>";
            ScreenRecord r = new ScreenRecord()
            {
                ScreenCount = VisitedScreenCount,
                ScreenName = screenName,
                TimeStampString = TimeProvider.GetCurrentTimeStampString()
            };
            MostRecentScreens.Enqueue( r );

            // Drops the oldest records first, since the queue holds them in visit order.
            while ( MostRecentScreens.Count > SCREEN_HISTORY_SIZE )
            {
                MostRecentScreens.Dequeue();
            }
        }

        private void EmitRecentScreenListValue()
        {
            StringBuilder stringBuilder = new StringBuilder();
            bool isFirstItem = true;
            foreach( var screenRecord in MostRecentScreens )
            {
                if( !isFirstItem )
                {
                    stringBuilder.Append( ", " );
                }
                isFirstItem = false;

                // Appends ScreenRecord.ToString, which gives text such as [3, <timestamp>, Game],
                // [4, <timestamp>, DeckEditor].
                stringBuilder.Append( screenRecord );
            }

            // Overwrites the previous value each time rather than adding to it.
            CrashReportEnhancer.SetKeyValue( "ScreenHistory", stringBuilder.ToString() );
        }

        private void EmitScreenStackValue( ScreenGrid screenGrid )
        {
            StringBuilder stringBuilder = new StringBuilder();
            BuildStringForScreenStack( stringBuilder, screenGrid );
            string stackInfo = stringBuilder.ToString();

            CrashReportEnhancer.SetKeyValue( "ScreenStack", stackInfo );
        }

        private void BuildStringForScreenStack( StringBuilder stringBuilder, ScreenGrid screenGrid )
        {
            // Layers are numbered from 0 up to the active count the grid reports.
            int numLayers = screenGrid.GetNumberOfActiveLayers();

            for ( int layerIndex = 0; layerIndex < numLayers; layerIndex++ )
            {
                ScreenGrid.ScreenLayer layer = screenGrid.GetLayer( layerIndex );
                // Produces a line such as "- Layer 0", followed by one "   - ScreenRequest 0:
                // Game" line for each request in that layer.
                stringBuilder.AppendFormat( "- Layer {0}\n", layerIndex );

                BuildStringForScreenLayer( stringBuilder, layer );
            }
        }

        private void BuildStringForScreenLayer( StringBuilder stringBuilder, ScreenGrid.ScreenLayer layer )
        {
            for ( int i = 0; i < layer.ScreenRequests.Count; i++ )
            {
                ScreenRequest screen = layer.ScreenRequests[i];
                stringBuilder.AppendFormat( "   - ScreenRequest {0}: {1}\n", i, screen.Name );
            }
        }

        /// <summary>
        /// One history entry; its fields are set once, in AddRecentScreen.
        /// </summary>
        class ScreenRecord
        {
            public int ScreenCount;
            public string TimeStampString;
            public string ScreenName;

            public override string ToString()
            {
                return string.Format( "[{0}, {1}, {2}]", ScreenCount, TimeStampString, ScreenName );
            }
        }
    }
}
