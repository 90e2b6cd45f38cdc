/*
 * Starts the pack opening overlay flow.
 */
using BravoNor.Engine.Data;

namespace BravoNor.PackOpening
{
    public interface PackOpeningOverlayViewFlowController
	{
        void StartFlow();
	}
}
